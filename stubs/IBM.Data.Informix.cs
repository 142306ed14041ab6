// Stand-in for IBM's Informix .NET provider (IBM.Data.Informix), which no registry here serves.
// Only the members that ConnectionServer calls, working on the stand-in Connection server
// (StandInServer.cs): the Host in the connection string chooses the server's file, the sign-in is
// checked, '?' parameters bind in order, fn_tolower works, and the csp_distributionlist*
// procedures do their work on the stand-in's tables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using StandIns;

namespace IBM.Data.Informix
{
	public enum IfxType
	{
		Char,
		VarChar
	}

	public sealed class IfxConnection : IDisposable
	{
		private readonly string _connectionString;
		internal SqliteConnection Inner;

		public IfxConnection(string pConnectionString)
		{
			_connectionString = pConnectionString;
		}

		public void Open()
		{
			// Only Host, User ID and Password are read here. The real provider also uses Service,
			// Server, Database and Protocol to reach the Informix instance, and this stub ignores
			// them.
			var builder = new DbConnectionStringBuilder { ConnectionString = _connectionString };
			Inner = StandInServer.SignIn(Value(builder, "Host"), Value(builder, "User ID"), Value(builder, "Password"));
		}

		private static string Value(DbConnectionStringBuilder pBuilder, string pKey)
		{
			object value;
			return pBuilder.TryGetValue(pKey, out value) ? Convert.ToString(value) : "";
		}

		public void Close()
		{
			Inner?.Dispose();
			Inner = null;
		}

		public void Dispose()
		{
			Close();
		}
	}

	public sealed class IfxParameter
	{
		public IfxParameter() { }

		public IfxParameter(string pParameterName, IfxType pType)
		{
			ParameterName = pParameterName;
			IfxType = pType;
		}

		public string ParameterName { get; set; }
		public IfxType IfxType { get; set; }
		public object Value { get; set; }
		public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
	}

	public sealed class IfxParameterCollection
	{
		internal readonly List<IfxParameter> Items = new List<IfxParameter>();

		public IfxParameter Add(IfxParameter pParameter)
		{
			Items.Add(pParameter);
			return pParameter;
		}
	}

	public sealed class IfxCommand : IDisposable
	{
		private static readonly Regex ProcedureCall = new Regex(@"^\s*EXECUTE\s+PROCEDURE\s+(\w+)\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex NamedArgument = new Regex(@"^\s*(\w+)\s*=\s*\?\s*$");

		private readonly IfxConnection _connection;

		public IfxCommand(string pCommandText, IfxConnection pConnection)
		{
			CommandText = pCommandText;
			_connection = pConnection;
		}

		public string CommandText { get; set; }
		public IfxParameterCollection Parameters { get; } = new IfxParameterCollection();

		public IfxDataReader ExecuteReader(CommandBehavior pBehavior)
		{
			var reader = Sqlite().ExecuteReader();
			return new IfxDataReader(reader, pBehavior == CommandBehavior.CloseConnection ? _connection : null);
		}

		public object ExecuteScalar()
		{
			var call = ProcedureCall.Match(CommandText);
			if (call.Success)
			{
				return RunProcedure(call);
			}
			using (var command = Sqlite())
			{
				return command.ExecuteScalar();
			}
		}

		internal SqliteCommand Sqlite()
		{
			return StandInServer.Command(_connection.Inner, CommandText, Parameters.Items.Select(p => p.Value).ToArray());
		}

		// "EXECUTE PROCEDURE name(pA=?, pB=?)": arguments are named, their values bound in order.
		private object RunProcedure(Match pCall)
		{
			var args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			var names = pCall.Groups[2].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			for (var i = 0; i < names.Length; i++)
			{
				var name = NamedArgument.Match(names[i]);
				if (!name.Success || i >= Parameters.Items.Count)
				{
					throw new ArgumentException("Invalid argument list for " + pCall.Groups[1].Value + ": " + pCall.Groups[2].Value);
				}
				args[name.Groups[1].Value] = Convert.ToString(Parameters.Items[i].Value);
			}
			Func<string, string> arg = pName => args.ContainsKey(pName) ? args[pName] : "";
			var cn = _connection.Inner;
			// Only these three procedure names are run here; any other name throws. A real server
			// runs any stored procedure it holds.
			switch (pCall.Groups[1].Value.ToLowerInvariant())
			{
				case "csp_distributionlistcreate":
					return StandInServer.CreateList(cn, arg("pAlias"), arg("pDisplayName"), arg("pDtmfAccessId"));
				case "csp_distributionlistmembercreate":
					return StandInServer.AddMember(cn, arg("pDistributionListObjectId"), arg("pMemberGlobalUserObjectId"),
						arg("pMemberContactObjectId"), arg("pMemberDistributionListObjectId"));
				case "csp_distributionlistmemberdelete":
					StandInServer.DeleteMember(cn, arg("pObjectId"));
					return null;
				default:
					throw new ArgumentException("Routine (" + pCall.Groups[1].Value + ") can not be resolved.");
			}
		}

		/// <summary>
		/// This does nothing, unlike the provider's IfxCommand, whose Dispose releases the
		/// command's resources.
		/// </summary>
		public void Dispose() { }
	}

	public sealed class IfxDataReader : IDisposable
	{
		private readonly SqliteDataReader _reader;
		private readonly IfxConnection _closeWith;

		internal IfxDataReader(SqliteDataReader pReader, IfxConnection pCloseWith)
		{
			_reader = pReader;
			_closeWith = pCloseWith;
		}

		public bool Read()
		{
			return _reader.Read();
		}

		public object this[string pName] => _reader[_reader.GetOrdinal(pName)];

		public void Dispose()
		{
			_reader.Dispose();
			_closeWith?.Close();
		}
	}

	public sealed class IfxDataAdapter : IDisposable
	{
		private readonly IfxCommand _command;

		public IfxDataAdapter(IfxCommand pCommand)
		{
			_command = pCommand;
		}

		public int Fill(DataTable pTable)
		{
			using (var command = _command.Sqlite())
			using (var adapter = new SqliteDataAdapter(command))
			{
				return adapter.Fill(pTable);
			}
		}

		public void Dispose() { }
	}
}
