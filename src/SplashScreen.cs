/*
 * Load starts a 1.5-second timer whose first tick stops it and closes the form, so ShowDialog
 * returns about 1.5 seconds after the window appears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraRex
{
	/// <summary>
	/// Shown modally when the main window loads; it closes itself after a moment.
	/// </summary>
	public class SplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Timer tmrClose;

		public SplashScreen()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.tmrClose = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Text = "Nalanda Quickflash 3.0";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.tmrClose.Interval = 1500;
			this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(360, 160);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.SplashScreen_Load);
			this.ResumeLayout(false);
		}

		private void SplashScreen_Load(object sender, System.EventArgs e)
		{
			this.tmrClose.Start();
		}

		private void tmrClose_Tick(object sender, System.EventArgs e)
		{
			// The timer is stopped first so no second tick fires on the closing form.
			this.tmrClose.Stop();
			this.Close();
		}
	}
}
