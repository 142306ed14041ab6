using System;
using System.Threading;
using System.Threading.Tasks;
using IBM.Data.Informix;

namespace Calranex.Unity.Connection
{
	public enum ConnectionStatus
	{
		Null,
		ConnectingNow,
		Connected,
		FailedToAssociate
	}

	public delegate void ConnectionStatusChangeHandler(ConnectionServer pConnectionServer);

	/// <summary>
	/// A Connection server reached through its Informix directory database on port 20532.
	/// </summary>
	public class ConnectionServer
	{
		public const int DatabasePort = 20532;

		/// <summary>
		/// Raised on each status change; a background login raises it on the thread that started it.
		/// </summary>
		public event ConnectionStatusChangeHandler ConnectionStatusChange;

		public string DatabaseServerName { get; private set; } = "";
		public string DatabaseLoginName { get; private set; } = "";
		public string DatabaseLoginPassword { get; private set; } = "";
		public string DatabaseLastError { get; private set; } = "";
		public ConnectionStatus DatabaseConnectionStatus { get; private set; } = ConnectionStatus.Null;
		public string UnityVersionString { get; private set; } = "";
		public string PrimaryLocationObjectId { get; private set; } = "";
		public InformixDatabaseFunctions DatabaseFunctions { get; private set; }

		/// <summary>
		/// Signs in and reads the version and primary location. pHostAddress, when given, is
		/// reached in place of the server name; pInformixServerName and pDatabaseName default to
		/// the directory's own.
		/// </summary>
		public bool LoginDatabaseBlocking(string pLoginName, string pPassword, string pServerName, string pInformixServerName = "",
			string pDatabaseName = "", string pHostAddress = "")
		{
			var connected = Login(pLoginName, pPassword, pServerName, pInformixServerName, pDatabaseName, pHostAddress);
			ConnectionStatusChange?.Invoke(this);
			return connected;
		}

		/// <summary>
		/// Raises ConnectingNow, then signs in on a worker thread and raises Connected or
		/// FailedToAssociate on the calling thread's synchronization context (the UI thread).
		/// </summary>
		public void LoginDatabaseBackground(string pLoginName, string pPassword, string pServerName, string pInformixServerName,
			string pDatabaseName, string pHostAddress)
		{
			var context = SynchronizationContext.Current ?? new SynchronizationContext();
			DatabaseConnectionStatus = ConnectionStatus.ConnectingNow;
			ConnectionStatusChange?.Invoke(this);
			Task.Run(() =>
			{
				Login(pLoginName, pPassword, pServerName, pInformixServerName, pDatabaseName, pHostAddress);
				context.Post(state => ConnectionStatusChange?.Invoke(this), null);
			});
		}

		private bool Login(string pLoginName, string pPassword, string pServerName, string pInformixServerName, string pDatabaseName, string pHostAddress)
		{
			DatabaseServerName = pServerName;
			DatabaseLoginName = pLoginName;
			DatabaseLoginPassword = pPassword;
			DatabaseLastError = "";
			var connectionString = string.Format("Host={0};Service={1};Server={2};Database={3};User ID={4};Password={5};Protocol=onsoctcp",
				string.IsNullOrEmpty(pHostAddress) ? pServerName : pHostAddress, DatabasePort,
				string.IsNullOrEmpty(pInformixServerName) ? "unity" : pInformixServerName,
				string.IsNullOrEmpty(pDatabaseName) ? "unitydirectory" : pDatabaseName, pLoginName, pPassword);
			var functions = new InformixDatabaseFunctions(connectionString);
			try
			{
				using (var connection = new IfxConnection(connectionString))
				{
					connection.Open();
				}
			}
			catch (Exception ex)
			{
				DatabaseLastError = "Failed to connect to " + pServerName + ": " + ex.Message;
				DatabaseConnectionStatus = ConnectionStatus.FailedToAssociate;
				return false;
			}
			UnityVersionString = functions.GetSingleValueFromQuery("SELECT Version FROM vw_version", true, "");
			PrimaryLocationObjectId = functions.GetSingleValueFromQuery("SELECT ObjectId FROM vw_location WHERE IsPrimary = ?", true, "", 1);
			DatabaseFunctions = functions;
			DatabaseConnectionStatus = ConnectionStatus.Connected;
			return true;
		}
	}
}
