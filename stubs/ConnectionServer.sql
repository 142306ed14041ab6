-- Stand-in for a Connection server's directory (the server itself is a host program that is not
-- rebuilt here). Run into one SQLite file per server name, in the folder that the environment
-- variable CXN_STANDIN_SERVERS names, e.g.:  sqlite3 "$CXN_STANDIN_SERVERS/cuc1.sqlite" < ConnectionServer.sql
PRAGMA foreign_keys = ON;

CREATE TABLE tbl_version (Version TEXT NOT NULL);
CREATE TABLE tbl_signin (UserName TEXT NOT NULL COLLATE NOCASE PRIMARY KEY, Password TEXT NOT NULL);
CREATE TABLE tbl_location (ObjectId TEXT PRIMARY KEY, DisplayName TEXT NOT NULL, IsPrimary INTEGER NOT NULL DEFAULT 0);
CREATE TABLE tbl_globaluser (
    ObjectId TEXT PRIMARY KEY,
    Alias TEXT NOT NULL COLLATE NOCASE UNIQUE,
    DisplayName TEXT,
    IsTemplate INTEGER NOT NULL DEFAULT 0,
    LocationObjectId TEXT NOT NULL REFERENCES tbl_location(ObjectId));
CREATE TABLE tbl_contact (
    ObjectId TEXT PRIMARY KEY,
    Alias TEXT NOT NULL COLLATE NOCASE UNIQUE,
    DisplayName TEXT,
    IsTemplate INTEGER NOT NULL DEFAULT 0);
CREATE TABLE tbl_distributionlist (
    ObjectId TEXT PRIMARY KEY,
    Alias TEXT NOT NULL COLLATE NOCASE,
    DisplayName TEXT NOT NULL,
    DtmfAccessId TEXT,
    LocationObjectId TEXT NOT NULL REFERENCES tbl_location(ObjectId),
    UNIQUE (Alias, LocationObjectId));
-- One row per membership: exactly one of the three member columns is set.
CREATE TABLE tbl_distributionlistmember (
    ObjectId TEXT PRIMARY KEY,
    DistributionListObjectId TEXT NOT NULL REFERENCES tbl_distributionlist(ObjectId),
    MemberGlobalUserObjectId TEXT REFERENCES tbl_globaluser(ObjectId),
    MemberContactObjectId TEXT REFERENCES tbl_contact(ObjectId),
    MemberDistributionListObjectId TEXT REFERENCES tbl_distributionlist(ObjectId),
    CHECK ((MemberGlobalUserObjectId IS NOT NULL) + (MemberContactObjectId IS NOT NULL)
         + (MemberDistributionListObjectId IS NOT NULL) = 1));
-- A member already in a list is refused, as the directory does.
CREATE UNIQUE INDEX ix_member_once ON tbl_distributionlistmember (DistributionListObjectId,
    IFNULL(MemberGlobalUserObjectId, ''), IFNULL(MemberContactObjectId, ''), IFNULL(MemberDistributionListObjectId, ''));

CREATE VIEW vw_version AS SELECT Version FROM tbl_version;
CREATE VIEW vw_location AS SELECT ObjectId, DisplayName, IsPrimary FROM tbl_location;
CREATE VIEW vw_globaluser AS SELECT ObjectId, Alias, DisplayName, IsTemplate, LocationObjectId FROM tbl_globaluser;
CREATE VIEW vw_contact AS SELECT ObjectId, Alias, DisplayName, IsTemplate FROM tbl_contact;
CREATE VIEW vw_distributionlist AS SELECT ObjectId, Alias, DisplayName, DtmfAccessId, LocationObjectId FROM tbl_distributionlist;
CREATE VIEW vw_distributionlistmember AS
    SELECT m.ObjectId, m.DistributionListObjectId, m.MemberGlobalUserObjectId, m.MemberContactObjectId,
           m.MemberDistributionListObjectId, COALESCE(u.Alias, c.Alias, l.Alias) AS Alias,
           IFNULL(u.IsTemplate, 0) AS IsUserTemplate, IFNULL(c.IsTemplate, 0) AS IsContactTemplate
    FROM tbl_distributionlistmember m
    LEFT JOIN tbl_globaluser u ON u.ObjectId = m.MemberGlobalUserObjectId
    LEFT JOIN tbl_contact c ON c.ObjectId = m.MemberContactObjectId
    LEFT JOIN tbl_distributionlist l ON l.ObjectId = m.MemberDistributionListObjectId;

-- Seed: two locations, a few users (one a template), two contacts, a list homed here and one
-- homed on the other location, and one administrator sign-in.
INSERT INTO tbl_version VALUES ('14.0.1.10000-1');
INSERT INTO tbl_signin VALUES ('admin', 'Passw0rd!');
INSERT INTO tbl_location VALUES ('6f1e2a10-0000-4000-8000-000000000001', 'cuc-primary', 1);
INSERT INTO tbl_location VALUES ('6f1e2a10-0000-4000-8000-000000000002', 'cuc-branch', 0);
INSERT INTO tbl_globaluser VALUES ('7a000000-0000-4000-8000-000000000001', 'jsmith', 'John Smith', 0, '6f1e2a10-0000-4000-8000-000000000001');
INSERT INTO tbl_globaluser VALUES ('7a000000-0000-4000-8000-000000000002', 'mjones', 'Mary Jones', 0, '6f1e2a10-0000-4000-8000-000000000001');
INSERT INTO tbl_globaluser VALUES ('7a000000-0000-4000-8000-000000000003', 'akhan', 'Amir Khan', 0, '6f1e2a10-0000-4000-8000-000000000001');
INSERT INTO tbl_globaluser VALUES ('7a000000-0000-4000-8000-000000000004', 'lchen', 'Li Chen', 0, '6f1e2a10-0000-4000-8000-000000000002');
INSERT INTO tbl_globaluser VALUES ('7a000000-0000-4000-8000-000000000005', 'voicemailusertemplate', 'Voice Mail User Template', 1, '6f1e2a10-0000-4000-8000-000000000001');
INSERT INTO tbl_contact VALUES ('7c000000-0000-4000-8000-000000000001', 'supplierdesk', 'Supplier Desk', 0);
INSERT INTO tbl_contact VALUES ('7c000000-0000-4000-8000-000000000002', 'partnerline', 'Partner Line', 0);
INSERT INTO tbl_distributionlist VALUES ('7d000000-0000-4000-8000-000000000001', 'sales', 'Sales Team', '5100', '6f1e2a10-0000-4000-8000-000000000001');
INSERT INTO tbl_distributionlist VALUES ('7d000000-0000-4000-8000-000000000002', 'branchstaff', 'Branch Staff', '5200', '6f1e2a10-0000-4000-8000-000000000002');
INSERT INTO tbl_distributionlistmember VALUES ('7e000000-0000-4000-8000-000000000001', '7d000000-0000-4000-8000-000000000001', '7a000000-0000-4000-8000-000000000001', NULL, NULL);
INSERT INTO tbl_distributionlistmember VALUES ('7e000000-0000-4000-8000-000000000002', '7d000000-0000-4000-8000-000000000001', '7a000000-0000-4000-8000-000000000002', NULL, NULL);
INSERT INTO tbl_distributionlistmember VALUES ('7e000000-0000-4000-8000-000000000003', '7d000000-0000-4000-8000-000000000001', '7a000000-0000-4000-8000-000000000005', NULL, NULL);
INSERT INTO tbl_distributionlistmember VALUES ('7e000000-0000-4000-8000-000000000004', '7d000000-0000-4000-8000-000000000002', '7a000000-0000-4000-8000-000000000004', NULL, NULL);
