/*
 * Modal dialog that collects the Oracle username, password and instance for the install's database
 * connection. The caller shows it, checks for an OK result, then reads the three text boxes
 * through DbUsername, DbPassword and DbInstance before disposing it. The OK and Cancel handlers
 * only set DialogResult, which ends ShowDialog; Enter and Escape reach the same buttons through
 * AcceptButton and the form's cancel button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OracleClient;

namespace GALRENO.Deployment
{
	/// <summary>
	/// Summary description for DataBaseConnection.
	/// </summary>
	public class DataBaseConnection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button OkButton;
		/// <summary>
		/// This field hides Form.CancelButton, so InitializeComponent sets the form's own cancel
		/// button through base.CancelButton.
		/// </summary>
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.TextBox textUsername;
		private System.Windows.Forms.TextBox textPassword;
		private System.Windows.Forms.TextBox textInstance;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private InstallationConfig mConfig;

		/// <summary>
		/// The controls are built before the null check, so a null config throws only after
		/// InitializeComponent has run.
		/// </summary>
		public DataBaseConnection(InstallationConfig config)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			if(config == null)
			{
				throw new ArgumentNullException("config", "Configuration must be supplied");
			}
			mConfig = config;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textInstance = new System.Windows.Forms.TextBox();
			this.textPassword = new System.Windows.Forms.TextBox();
			this.textUsername = new System.Windows.Forms.TextBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label3,
																					this.label2,
																					this.label1,
																					this.textInstance,
																					this.textPassword,
																					this.textUsername});
			this.groupBox1.Location = new System.Drawing.Point(8, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 120);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "UNI-form Database Connection";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "Instance";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "Password";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Username";
			// 
			// textInstance
			// 
			this.textInstance.Location = new System.Drawing.Point(184, 88);
			this.textInstance.Name = "textInstance";
			this.textInstance.TabIndex = 2;
			this.textInstance.Text = "";
			// 
			// textPassword
			// 
			this.textPassword.Location = new System.Drawing.Point(184, 56);
			this.textPassword.Name = "textPassword";
			this.textPassword.PasswordChar = '*';
			this.textPassword.TabIndex = 1;
			this.textPassword.Text = "";
			// 
			// textUsername
			// 
			this.textUsername.Location = new System.Drawing.Point(184, 24);
			this.textUsername.Name = "textUsername";
			this.textUsername.TabIndex = 0;
			this.textUsername.Text = "";
			// 
			// OkButton
			// 
			this.OkButton.AccessibleDescription = "OK Button";
			this.OkButton.AccessibleName = "OK";
			this.OkButton.Location = new System.Drawing.Point(136, 144);
			this.OkButton.Name = "OkButton";
			this.OkButton.TabIndex = 1;
			this.OkButton.Text = "OK";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(224, 144);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.TabIndex = 2;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// DataBaseConnection
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			base.CancelButton = this.CancelButton;
			this.ClientSize = new System.Drawing.Size(312, 174);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DataBaseConnection";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "UNI-form DataBase Connection";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Each property passes the text box text through unchanged: an untouched box gives an
		/// empty string, and nothing is trimmed.
		/// </summary>
		public string DbUsername
		{
			get {return textUsername.Text;}
			set {textUsername.Text = value;}
		}
		public string DbPassword
		{
			get {return textPassword.Text;}
			set {textPassword.Text = value;}
		}
		public string DbInstance
		{
			get {return textInstance.Text;}
			set {textInstance.Text = value;}
		}
	}
}
