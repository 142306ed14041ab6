#pragma warning disable 1591

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	public partial class FormLoginOdbc : global::System.Windows.Forms.Form
	{
		private static global::Calranex.UnityConnection.DistributionListSyncCsv.FormLoginOdbc defaultInstance;

		public FormLoginOdbc()
		{
			this.InitializeComponent();
			if (FormLoginOdbc.defaultInstance == null)
			{
				FormLoginOdbc.defaultInstance = this;
			}
		}

		public static FormLoginOdbc Default
		{
			get
			{
				if (FormLoginOdbc.defaultInstance == null)
				{
					FormLoginOdbc.defaultInstance = new global::Calranex.UnityConnection.DistributionListSyncCsv.FormLoginOdbc();
					FormLoginOdbc.defaultInstance.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(FormLoginOdbc.defaultInstance_FormClosed);
				}
				return FormLoginOdbc.defaultInstance;
			}
		}

		private static void defaultInstance_FormClosed(object sender, global::System.Windows.Forms.FormClosedEventArgs e)
		{
			FormLoginOdbc.defaultInstance = null;
		}

		[global::System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		internal global::System.Windows.Forms.PictureBox LogoPictureBox;
		internal global::System.Windows.Forms.Label UsernameLabel;
		internal global::System.Windows.Forms.Label PasswordLabel;
		internal global::System.Windows.Forms.TextBox txtUserName;
		internal global::System.Windows.Forms.TextBox txtPassword;
		internal global::System.Windows.Forms.Button buttonOK;
		internal global::System.Windows.Forms.Button buttonCancel;
		private global::System.ComponentModel.Container components;

		[global::System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::Calranex.UnityConnection.DistributionListSyncCsv.FormLoginOdbc));
			this.UsernameLabel = new global::System.Windows.Forms.Label();
			this.PasswordLabel = new global::System.Windows.Forms.Label();
			this.txtUserName = new global::System.Windows.Forms.TextBox();
			this.txtPassword = new global::System.Windows.Forms.TextBox();
			this.txtPort = new global::System.Windows.Forms.TextBox();
			this.Label1 = new global::System.Windows.Forms.Label();
			this.Label2 = new global::System.Windows.Forms.Label();
			this.buttonOK = new global::System.Windows.Forms.Button();
			this.buttonCancel = new global::System.Windows.Forms.Button();
			this.buttonHelp = new global::System.Windows.Forms.Button();
			this.LogoPictureBox = new global::System.Windows.Forms.PictureBox();
			this.txtServerName = new global::System.Windows.Forms.ComboBox();
			((global::System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// UsernameLabel
			// 
			this.UsernameLabel.Location = new global::System.Drawing.Point(133, 69);
			this.UsernameLabel.Name = "UsernameLabel";
			this.UsernameLabel.Size = new global::System.Drawing.Size(220, 23);
			this.UsernameLabel.TabIndex = 4;
			this.UsernameLabel.Text = "&User name";
			this.UsernameLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.Location = new global::System.Drawing.Point(133, 106);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new global::System.Drawing.Size(220, 23);
			this.PasswordLabel.TabIndex = 6;
			this.PasswordLabel.Text = "&Password";
			this.PasswordLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new global::System.Drawing.Point(135, 89);
			this.txtUserName.MaxLength = 40;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new global::System.Drawing.Size(221, 20);
			this.txtUserName.TabIndex = 5;
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new global::System.Drawing.Point(135, 126);
			this.txtPassword.MaxLength = 40;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new global::System.Drawing.Size(221, 20);
			this.txtPassword.TabIndex = 7;
			// 
			// txtPort
			// 
			this.txtPort.Enabled = false;
			this.txtPort.Location = new global::System.Drawing.Point(135, 52);
			this.txtPort.MaxLength = 8;
			this.txtPort.Name = "txtPort";
			this.txtPort.ReadOnly = true;
			this.txtPort.Size = new global::System.Drawing.Size(90, 20);
			this.txtPort.TabIndex = 3;
			this.txtPort.Text = "20532";
			// 
			// Label1
			// 
			this.Label1.Location = new global::System.Drawing.Point(133, 32);
			this.Label1.Name = "Label1";
			this.Label1.Size = new global::System.Drawing.Size(220, 23);
			this.Label1.TabIndex = 2;
			this.Label1.Text = "&Port";
			this.Label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Label2
			// 
			this.Label2.Location = new global::System.Drawing.Point(133, -4);
			this.Label2.Name = "Label2";
			this.Label2.Size = new global::System.Drawing.Size(220, 23);
			this.Label2.TabIndex = 0;
			this.Label2.Text = "&Server Name";
			this.Label2.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonOK
			// 
			this.buttonOK.Image = global::Calranex.UnityConnection.DistributionListSyncCsv.Properties.Resources.ok_24;
			this.buttonOK.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.buttonOK.Location = new global::System.Drawing.Point(149, 158);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new global::System.Drawing.Size(100, 30);
			this.buttonOK.TabIndex = 9;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new global::System.EventHandler(this.OK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Image = global::Calranex.UnityConnection.DistributionListSyncCsv.Properties.Resources.x_24;
			this.buttonCancel.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.buttonCancel.Location = new global::System.Drawing.Point(255, 158);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new global::System.Drawing.Size(100, 30);
			this.buttonCancel.TabIndex = 10;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new global::System.EventHandler(this.Cancel_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Image = global::Calranex.UnityConnection.DistributionListSyncCsv.Properties.Resources.help_24;
			this.buttonHelp.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.buttonHelp.Location = new global::System.Drawing.Point(12, 158);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new global::System.Drawing.Size(100, 30);
			this.buttonHelp.TabIndex = 8;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new global::System.EventHandler(this.buttonHelp_Click);
			// 
			// LogoPictureBox
			// 
			this.LogoPictureBox.Image = global::Calranex.UnityConnection.DistributionListSyncCsv.Properties.Resources.authentication_lock_128;
			this.LogoPictureBox.Location = new global::System.Drawing.Point(-3, 12);
			this.LogoPictureBox.Name = "LogoPictureBox";
			this.LogoPictureBox.Size = new global::System.Drawing.Size(128, 129);
			this.LogoPictureBox.TabIndex = 0;
			this.LogoPictureBox.TabStop = false;
			// 
			// txtServerName
			// 
			this.txtServerName.FormattingEnabled = true;
			this.txtServerName.Location = new global::System.Drawing.Point(135, 15);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new global::System.Drawing.Size(221, 21);
			this.txtServerName.TabIndex = 1;
			this.txtServerName.SelectedIndexChanged += new global::System.EventHandler(this.txtServerName_SelectedIndexChanged);
			// 
			// FormLoginOdbc
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			// Setting CancelButton gives the button DialogResult Cancel, which would close the dialog before Cancel_Click asks.
			this.buttonCancel.DialogResult = global::System.Windows.Forms.DialogResult.None;
			this.ClientSize = new global::System.Drawing.Size(368, 197);
			this.Controls.Add(this.txtServerName);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.txtPort);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.UsernameLabel);
			this.Controls.Add(this.LogoPictureBox);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLoginOdbc";
			this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Calranex Unity Connection Remote Login";
			this.Load += new global::System.EventHandler(this.RemoteLogin_Load);
			this.Shown += new global::System.EventHandler(this.frmRemoteLogin_Shown);
			((global::System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		internal global::System.Windows.Forms.TextBox txtPort;
		internal global::System.Windows.Forms.Label Label1;
		internal global::System.Windows.Forms.Label Label2;
		internal global::System.Windows.Forms.Button buttonHelp;
		internal global::System.Windows.Forms.ComboBox txtServerName;
	}
}

#pragma warning restore 1591
