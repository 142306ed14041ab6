/*
 * Builds the About dialog entirely in code: a label with the application's product name, version
 * and company, read from its assembly attributes, and one OK button, in a fixed-size box centred
 * on its owner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	/// <summary>
	/// The About box: product name, version and maker.
	/// </summary>
	public class FormAbout : Form
	{
		public FormAbout()
		{
			var labelAbout = new Label
			{
				Location = new Point(12, 12),
				Size = new Size(300, 70),
				Text = Application.ProductName + "\nVersion " + Application.ProductVersion + "\n" + Application.CompanyName +
					"\n\nKeeps public distribution lists in step with CSV files."
			};
			var buttonOk = new Button { Location = new Point(222, 90), Size = new Size(90, 28), Text = "&OK", DialogResult = DialogResult.OK };
			Controls.Add(labelAbout);
			Controls.Add(buttonOk);
			// Enter and Esc both press the OK button, so either key closes the dialog with
			// DialogResult.OK.
			AcceptButton = buttonOk;
			CancelButton = buttonOk;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(324, 130);
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About " + Application.ProductName;
		}
	}
}
