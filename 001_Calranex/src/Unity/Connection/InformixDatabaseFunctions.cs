using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calranex.Utility;
using IBM.Data.Informix;

namespace Calranex.Unity.Connection
{
	/// <summary>
	/// Queries and stored procedure calls on a Connection server's directory database. Each call
	/// opens its own connection; query values bind to the '?' marks in order. With pLogErrors set, a
	/// failure is also written to the log.
	/// </summary>
	public class InformixDatabaseFunctions
	{
		private readonly string _connectionString;
		private string _procName = "";
		private readonly List<IfxParameter> _procParams = new List<IfxParameter>();

		public InformixDatabaseFunctions(string pConnectionString)
		{
			_connectionString = pConnectionString;
		}

		private IfxCommand NewCommand(IfxConnection pConnection, string pQuery, object[] pParams)
		{
			var command = new IfxCommand(pQuery, pConnection);
			foreach (var value in pParams ?? new object[0])
			{
				command.Parameters.Add(new IfxParameter { Value = value });
			}
			return command;
		}

		private DbFetchResult Failed(string pQuery, Exception pError, bool pLogErrors)
		{
			var result = new DbFetchResult { Successful = false, SQLQuery = pQuery, ErrorDetails = pError.Message };
			if (pLogErrors)
			{
				Logger.Log("(error) database call failed: " + result);
			}
			return result;
		}

		public DbFetchResult FillDataTableBlocking(string pQuery, out DataTable pTable, bool pLogErrors, params object[] pParams)
		{
			pTable = new DataTable();
			try
			{
				using (var connection = new IfxConnection(_connectionString))
				{
					connection.Open();
					using (var command = NewCommand(connection, pQuery, pParams))
					using (var adapter = new IfxDataAdapter(command))
					{
						return new DbFetchResult { Successful = true, SQLQuery = pQuery, RowsAffected = adapter.Fill(pTable) };
					}
				}
			}
			catch (Exception ex)
			{
				return Failed(pQuery, ex, pLogErrors);
			}
		}

		/// <summary>
		/// The first column of the first row as text, or pDefault when there is none or the query fails.
		/// </summary>
		public string GetSingleValueFromQuery(string pQuery, bool pLogErrors, string pDefault, params object[] pParams)
		{
			try
			{
				using (var connection = new IfxConnection(_connectionString))
				{
					connection.Open();
					using (var command = NewCommand(connection, pQuery, pParams))
					{
						var value = command.ExecuteScalar();
						return value == null || value == DBNull.Value ? pDefault : value.ToString();
					}
				}
			}
			catch (Exception ex)
			{
				Failed(pQuery, ex, pLogErrors);
				return pDefault;
			}
		}

		/// <summary>
		/// The reader holds its connection open; disposing the reader closes it.
		/// </summary>
		public DbFetchResult FillDataReader(string pQuery, out IfxDataReader pReader, bool pLogErrors, params object[] pParams)
		{
			pReader = null;
			var connection = new IfxConnection(_connectionString);
			try
			{
				connection.Open();
				using (var command = NewCommand(connection, pQuery, pParams))
				{
					pReader = command.ExecuteReader(CommandBehavior.CloseConnection);
				}
				return new DbFetchResult { Successful = true, SQLQuery = pQuery };
			}
			catch (Exception ex)
			{
				connection.Dispose();
				return Failed(pQuery, ex, pLogErrors);
			}
		}

		public void StartNewCommand(string pProcName)
		{
			_procName = pProcName;
			_procParams.Clear();
		}

		public void AddCommandParam(string pName, IfxType pType, object pValue, bool pIsOutput)
		{
			_procParams.Add(new IfxParameter(pName, pType)
			{
				Value = pValue,
				Direction = pIsOutput ? ParameterDirection.Output : ParameterDirection.Input
			});
		}

		public DbFetchResult ExecuteProc()
		{
			string returnValue;
			return ExecuteProc(out returnValue);
		}

		/// <summary>
		/// Runs the procedure set up by StartNewCommand with its named parameters; pReturnValue is
		/// the first value it returns, or "".
		/// </summary>
		public DbFetchResult ExecuteProc(out string pReturnValue)
		{
			pReturnValue = "";
			var query = "EXECUTE PROCEDURE " + _procName + "(" + string.Join(", ", _procParams.Select(p => p.ParameterName + "=?")) + ")";
			try
			{
				using (var connection = new IfxConnection(_connectionString))
				{
					connection.Open();
					using (var command = new IfxCommand(query, connection))
					{
						_procParams.ForEach(p => command.Parameters.Add(p));
						var value = command.ExecuteScalar();
						pReturnValue = value == null || value == DBNull.Value ? "" : value.ToString();
						return new DbFetchResult { Successful = true, SQLQuery = query, RowsAffected = 1 };
					}
				}
			}
			catch (Exception ex)
			{
				return Failed(query, ex, false);
			}
		}
	}
}
