using System;
using System.IO;
using System.Windows.Forms;

namespace Calranex.Utility
{
	/// <summary>
	/// Writes timestamped lines to a log file in the Logs folder beside the executable and counts the
	/// lines that begin with "(error)" and "(warning)". Lines logged after StopLogging are appended to the
	/// same file.
	/// </summary>
	public static class Logger
	{
		private static readonly object _lock = new object();
		private static StreamWriter _writer;
		private static bool _eventLogOutput;

		/// <summary>
		/// Debug-only lines, such as method entries, are written only while this is set.
		/// </summary>
		public static bool DebugMode { get; set; }

		/// <summary>
		/// While set, no line opens a message box.
		/// </summary>
		public static bool SuppressPopups { get; set; }

		public static string CurrentLogFileName { get; private set; } = "";

		/// <summary>
		/// The log file that StopLogging last closed.
		/// </summary>
		public static string MostRecentLogFileName { get; private set; } = "";

		public static int ErrorCount { get; private set; }
		public static int WarningCount { get; private set; }

		private static string LogFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

		public static bool CanCreateLogFile()
		{
			try
			{
				Directory.CreateDirectory(LogFolder);
				var probe = Path.Combine(LogFolder, Guid.NewGuid().ToString("N") + ".tmp");
				File.WriteAllText(probe, "");
				File.Delete(probe);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Opens a new file named from the prefix and the time, and starts the counts again.
		/// </summary>
		public static void StartLogging(string pFilePrefix, string pHeading)
		{
			lock (_lock)
			{
				_writer?.Dispose();
				Directory.CreateDirectory(LogFolder);
				CurrentLogFileName = Path.Combine(LogFolder, pFilePrefix + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
				_writer = new StreamWriter(CurrentLogFileName, true);
				ErrorCount = 0;
				WarningCount = 0;
			}
			Log("Log started: " + pHeading);
		}

		public static void StopLogging()
		{
			lock (_lock)
			{
				if (_writer == null)
				{
					return;
				}
				_writer.Dispose();
				_writer = null;
				MostRecentLogFileName = CurrentLogFileName;
			}
		}

		public static void FlushLogging()
		{
			lock (_lock)
			{
				_writer?.Flush();
			}
		}

		/// <summary>
		/// Lines flagged for the event log go to standard error once SetEventLogOutput(true) is called.
		/// </summary>
		public static void SetEventLogOutput(bool pOn)
		{
			_eventLogOutput = pOn;
		}

		public static void LogMethodEntry(string pMethodName, object pCaller)
		{
			if (!DebugMode)
			{
				return;
			}
			Log("[debug] Entering " + pMethodName + " on " + (pCaller as string ?? pCaller?.GetType().Name));
		}

		public static void Log(string pText, bool pAddTimeStamp = true, bool pWriteToFile = true, bool pWriteToConsole = false,
			bool pDebugOnly = false, bool pShowPopup = false, bool pWriteToEventLog = false, bool flush = false)
		{
			if (pDebugOnly && !DebugMode)
			{
				return;
			}
			var line = pAddTimeStamp ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + pText : pText;
			lock (_lock)
			{
				if (pWriteToFile && CurrentLogFileName.Length > 0)
				{
					if (_writer == null)
					{
						_writer = new StreamWriter(CurrentLogFileName, true);
					}
					_writer.WriteLine(line);
					if (flush)
					{
						_writer.Flush();
					}
					if (pText.StartsWith("(error)"))
					{
						ErrorCount++;
					}
					if (pText.StartsWith("(warning)"))
					{
						WarningCount++;
					}
				}
				if (pWriteToConsole)
				{
					Console.WriteLine(line);
				}
				if (pWriteToEventLog && _eventLogOutput)
				{
					Console.Error.WriteLine(line);
				}
			}
			if (pShowPopup && !SuppressPopups)
			{
				MessageBox.Show(pText);
			}
		}
	}
}
