using System;
using System.Windows.Forms;
using Microsoft.Win32;


namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(params string[] pCli)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain(pCli));
		}
	}
}
