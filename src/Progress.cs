/*
 * A fixed dialog without a control box, so the user cannot close it; the caller sets
 * CylinderTrackBar1.Maximum, then calls showWithVal for each step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelraRex
{
	/// <summary>
	/// The window convert shows while it works through the slides.
	/// </summary>
	public class Progress : System.Windows.Forms.Form
	{
		public CylinderTrackBar.CylinderTrackBar CylinderTrackBar1;
		private System.Windows.Forms.Label lblStatus;

		public Progress()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.CylinderTrackBar1 = new CylinderTrackBar.CylinderTrackBar();
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.lblStatus.Location = new System.Drawing.Point(16, 12);
			this.lblStatus.Size = new System.Drawing.Size(328, 16);
			this.lblStatus.Text = "Converting...";
			this.CylinderTrackBar1.Location = new System.Drawing.Point(16, 36);
			this.CylinderTrackBar1.Size = new System.Drawing.Size(328, 24);
			this.ClientSize = new System.Drawing.Size(360, 76);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.CylinderTrackBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Converting to Flash";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Moves the bar to the given slide.
		/// </summary>
		public void showWithVal(int val)
		{
			this.CylinderTrackBar1.Value = val;
			// With Maximum 12, val 3 gives the label "Converting slide 3 of 12".
			this.lblStatus.Text = "Converting slide " + val + " of " + this.CylinderTrackBar1.Maximum;
			// Refresh repaints at once instead of waiting for the message loop.
			this.Refresh();
		}
	}
}
