/*
 * A fixed-size dialog of four labelled boxes with OK and Cancel buttons. OK compares the trimmed
 * number with SWFLib.GenPID for the version passed to the constructor. On a match, the details are
 * saved and registered through Trial, and a message reports either outcome. Cancel ends the dialog
 * through its button's own DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraRex
{
	/// <summary>
	/// Takes the owner's details and the registration number; the number must match the Product
	/// ID that SWFLib.GenPID builds from them for this version.
	/// </summary>
	public class NewRegistration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblOrganisation;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Label lblRegNo;
		public System.Windows.Forms.TextBox txtName;
		public System.Windows.Forms.TextBox txtOrganisation;
		public System.Windows.Forms.TextBox txtEmail;
		public System.Windows.Forms.TextBox txtRegNo;
		public System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private string versionNo;

		public NewRegistration(MasterFrm frm, string version)
		{
			InitializeComponent();
			versionNo = version;
			this.Owner = frm;
		}

		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.lblOrganisation = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblRegNo = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtOrganisation = new System.Windows.Forms.TextBox();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.txtRegNo = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			AddField(this.lblName, "&Name:", this.txtName, 16);
			AddField(this.lblOrganisation, "&Organisation:", this.txtOrganisation, 44);
			AddField(this.lblEmail, "&E-mail:", this.txtEmail, 72);
			AddField(this.lblRegNo, "Registration &number:", this.txtRegNo, 100);
			this.btnOk.Location = new System.Drawing.Point(160, 136);
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(248, 136);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "&Cancel";
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(340, 172);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Nalanda Quickflash Registration";
			this.ResumeLayout(false);
		}

		private void AddField(Label label, string text, TextBox box, int top)
		{
			// Each label sits 3 pixels below its box so the texts line up, and the rows are 28
			// pixels apart.
			label.Location = new System.Drawing.Point(16, top + 3);
			label.Size = new System.Drawing.Size(120, 16);
			label.Text = text;
			box.Location = new System.Drawing.Point(140, top);
			box.Size = new System.Drawing.Size(184, 20);
			this.Controls.Add(label);
			this.Controls.Add(box);
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string regno = txtRegNo.Text.Trim();
			// An empty number is refused before GenPID runs; the name, organisation and e-mail are
			// passed as typed, without trimming.
			if (regno != "" && regno == SWFLib.GenPID(txtName.Text, txtOrganisation.Text, txtEmail.Text, versionNo))
			{
				Trial.Save(txtName.Text, txtOrganisation.Text, txtEmail.Text, regno);
				Trial.register();
				MessageBox.Show(this, "Thank you for registering Nalanda Quickflash.", "MelraRex", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(this, "The registration number is not valid. This copy stays unregistered.", "MelraRex", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			// The caller checks Trial.isregister() itself, so the dialog ends with OK either way.
			this.DialogResult = DialogResult.OK;
		}
	}
}
