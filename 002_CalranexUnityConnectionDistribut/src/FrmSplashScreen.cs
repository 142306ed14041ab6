using System.Drawing;
using System.Windows.Forms;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	/// <summary>
	/// A small "working" window shown while a job runs. Its Cancel button ends ShowDialog with
	/// DialogResult.Cancel; the job closes it with DialogResult.OK when done.
	/// </summary>
	public class FrmSplashScreen : Form
	{
		private readonly Label _labelSplash;
		private readonly Button _buttonCancel;

		public FrmSplashScreen()
		{
			_labelSplash = new Label { Location = new Point(12, 8), Size = new Size(260, 32), TextAlign = ContentAlignment.MiddleCenter };
			_buttonCancel = new Button { Location = new Point(97, 44), Size = new Size(90, 28), Text = "&Cancel", DialogResult = DialogResult.Cancel };
			Controls.Add(_labelSplash);
			Controls.Add(_buttonCancel);
			CancelButton = _buttonCancel;
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(284, 100);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Distribution List Syncher";
		}

		public string SplashLabelText
		{
			get { return _labelSplash.Text; }
			set { _labelSplash.Text = value; }
		}

		public bool CancelButtonVisible
		{
			get { return _buttonCancel.Visible; }
			set { _buttonCancel.Visible = value; }
		}
	}
}
