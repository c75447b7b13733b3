/*
 * Shows the trial message chosen by the day count, and OK closes the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraRex
{
	/// <summary>
	/// The trial notice shown before the main window while the copy is unregistered.
	/// </summary>
	public class TrialDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTrial;
		private System.Windows.Forms.Button btnOk;

		public TrialDialog(int days)
		{
			InitializeComponent();
			// Only 0 selects the expiry text; 5, for example, gives the sentence with 5 days left.
			if (days == 0)
			{
				this.lblTrial.Text = "Your trial period has expired.\nPlease register to continue converting presentations.";
			}
			else
			{
				this.lblTrial.Text = "This is a trial version. " + days + " days are left in your trial period.";
			}
		}

		private void InitializeComponent()
		{
			this.lblTrial = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblTrial.Location = new System.Drawing.Point(16, 16);
			this.lblTrial.Size = new System.Drawing.Size(312, 48);
			this.lblTrial.Name = "lblTrial";
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(136, 72);
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.Text = "&OK";
			this.AcceptButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(344, 108);
			this.Controls.Add(this.lblTrial);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Nalanda Quickflash Trial";
			this.ResumeLayout(false);
		}
	}
}
