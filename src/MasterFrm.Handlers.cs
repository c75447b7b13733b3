/*
 * Holds the main converter window's conversion settings and event handlers. It starts a movie
 * through SWFLib at the slide's size and copies master-slide text onto it line by line. It also
 * writes hyperlinked text runs as HyperLink elements, which FormatXml later reads back into the
 * movie. The control handlers keep the output options consistent: the SWF and EXE ticks enable
 * their path boxes and browse buttons, SCORM clears the e-book and LMS ticks, and ticking either
 * of those forces SWF output with individual slide movies. Browse dialogs fill a path box and its
 * FinalDestination field together, and the logos and purchase link open web pages.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MelraRex
{
	public partial class MasterFrm : System.Windows.Forms.Form
	{
		#region Conversion state
		/// <summary>
		/// Static, so the SWF and EXE destination paths are shared by every MasterFrm instance and
		/// outlive a closed form.
		/// </summary>
		protected static string SWFDestinationPath = "";
		protected static string EXEDestinationPath = "";
		public string FinalDestinationSwf = "";
		public string FinalDestinationExe = "";
		protected int UserRange = 0;
		protected string cvZipFile = null;
		protected bool IsConverting = false;
		protected bool bManualAlpha = false;
		#endregion

		#region Movie
		/// <summary>
		/// Starts a new movie of the slide's size with the chosen picture quality.
		/// </summary>
		public void InitSWFCreation(int width, int height)
		{
			MovieWidth = width;
			MovieHeight = height;
			MovieInfo info = new MovieInfo();
			info.Width = width;
			info.Height = height;
			// The enums go over as their ordinals: Size720x540 is 0, and picQuality Default,
			// Medium and High are 0, 1 and 2.
			SWFLib.InitSWF(info, (int)SSize, (int)pQuality);
		}

		/// <summary>
		/// Puts a master shape's text on the movie line by line, measured by the text bounds as
		/// ParsTextData measures slide text.
		/// </summary>
		private void ParsMasterTextData(PowerPoint.Shape pptShape, int master)
		{
			PowerPoint.TextRange text = pptShape.TextFrame.TextRange;
			// The line count is read once before the loop, so lines are visited by index from 1 up
			// to that count.
			for (int lineID = 1, lineCount = text.Lines(-1, -1).Count; lineID <= lineCount; lineID++)
			{
				// TrimText drops surrounding spaces and breaks, so a line of only whitespace
				// becomes empty and the next check skips it.
				PowerPoint.TextRange line = text.Lines(lineID, -1).TrimText();
				if (line.Text == "")
					continue;
				TextInf inf = new TextInf();
				// Bounds, font and style come from the trimmed line, but the rotation is the whole
				// shape's, so every line of a rotated shape gets the same angle.
				inf.Line = new TextInfo(line.Text, line.Font.Name, line.BoundLeft, line.BoundTop, line.BoundWidth, line.BoundHeight,
					line.Font.Size, line.Font.Color.RGB, line.Font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue,
					line.Font.Italic == Microsoft.Office.Core.MsoTriState.msoTrue, line.Font.Underline == Microsoft.Office.Core.MsoTriState.msoTrue,
					pptShape.Rotation);
				// Each line is inserted on its own, and every line carries the shape's
				// ZOrderPosition.
				SWFLib.InsertText(master, true, master, false, inf, 0, pptShape.ZOrderPosition);
			}
		}

		/// <summary>
		/// Writes each hyperlinked run of the shape's text, with its bounds, for FormatXml.
		/// </summary>
		private void InsertHyperlink(PowerPoint.Shape pptShape, PowerPoint.Slide sldObj, XmlTextWriter xmlWriter)
		{
			// Any exception, for example from a shape with no text frame, ends the whole loop, and
			// runs already written stay in the XML.
			try
			{
				PowerPoint.TextRange text = pptShape.TextFrame.TextRange;
				for (int run = 1, runCount = text.Runs(-1, -1).Count; run <= runCount; run++)
				{
					PowerPoint.TextRange runText = text.Runs(run, -1);
					// Only the on-click action counts, so a run with just a mouse-over hyperlink
					// is not written.
					PowerPoint.ActionSetting action = runText.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick];
					if (action.Action != PowerPoint.PpActionType.ppActionHyperlink)
						continue;
					xmlWriter.WriteStartElement("HyperLink");
					// Convert.ToInt32 rounds halves to even, so 72.5 becomes 72 and 73.5 becomes
					// 74; FormatXml reads these values back as integers.
					xmlWriter.WriteElementString("LinkX", Convert.ToInt32(runText.BoundLeft).ToString());
					xmlWriter.WriteElementString("LinkY", Convert.ToInt32(runText.BoundTop).ToString());
					xmlWriter.WriteElementString("LinkWidth", Convert.ToInt32(runText.BoundWidth).ToString());
					xmlWriter.WriteElementString("LinkHeight", Convert.ToInt32(runText.BoundHeight).ToString());
					xmlWriter.WriteElementString("Url", action.Hyperlink.Address);
					xmlWriter.WriteEndElement();
				}
			}
			catch (Exception)
			{
				// A shape without text has no links to write.
			}
		}
		#endregion

		#region Control handlers
		private void ChkSwf_CheckedChanged(object sender, System.EventArgs e)
		{
			// The browse button is enabled and visible only while SWF output is ticked, and
			// pcbBrowseForSwf takes its place when unticked.
			this.txtSwfTargetPath.Enabled = this.chkSwf.Checked;
			this.btnBrowseForSwf.Enabled = this.btnBrowseForSwf.Visible = this.chkSwf.Checked;
			this.pcbBrowseForSwf.Visible = !this.chkSwf.Checked;
		}

		private void chkExe_CheckedChanged(object sender, System.EventArgs e)
		{
			// The same switching as for SWF, applied to the EXE path controls.
			this.txtExeTargetPath.Enabled = this.chkExe.Checked;
			this.btnBrowseForExe.Enabled = this.btnBrowseForExe.Visible = this.chkExe.Checked;
			this.pcbBrowseForExe.Visible = !this.chkExe.Checked;
		}

		private void rdbCompletePresentation_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio handlers read rdbDetailedRange, so whichever button fires, the range box
			// is enabled only for a detailed range.
			this.txtSlideRange.Enabled = this.rdbDetailedRange.Checked;
		}

		private void rdbDetailedRange_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtSlideRange.Enabled = this.rdbDetailedRange.Checked;
		}

		private void btnBrowseForSwf_Click(object sender, System.EventArgs e)
		{
			// The dialog starts at the box's current text; cancelling returns null and leaves both
			// the box and FinalDestinationSwf unchanged.
			string folder = BrowseForFolder(this.txtSwfTargetPath.Text);
			if (folder != null)
				this.txtSwfTargetPath.Text = FinalDestinationSwf = folder;
		}

		private void btnBrowseForExe_Click(object sender, System.EventArgs e)
		{
			string folder = BrowseForFolder(this.txtExeTargetPath.Text);
			if (folder != null)
				this.txtExeTargetPath.Text = FinalDestinationExe = folder;
		}

		private string BrowseForFolder(string start)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = start;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				return dlg.SelectedPath;
			return null;
		}

		// SCORM packages, e-books and LMS courses each write their own imsmanifest.xml, and the
		// SCORM branch removes the folders the other two leave, so SCORM excludes them.
		private void chkSCORMCompliant_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unticking e-book and LMS runs their handlers, which act only on a tick, so nothing
			// cascades back.
			if (this.chkSCORMCompliant.Checked)
				this.chkEbook.Checked = this.chkNalandaLMS.Checked = false;
		}

		// The e-book and LMS outputs exist only in the individual-SWF branch.
		private void chkIndividualSWF_CheckedChanged(object sender, System.EventArgs e)
		{
			// Their handlers do nothing on an untick, so clearing them here starts no further
			// changes.
			if (!this.chkIndividualSWF.Checked)
				this.chkEbook.Checked = this.chkNalandaLMS.Checked = false;
		}

		private void chkEbook_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chkEbook.Checked)
				SelectPlayerOutput();
		}

		private void chkNalandaLMS_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chkNalandaLMS.Checked)
				SelectPlayerOutput();
		}

		// The players are copied beside the slide movies in the SWF output.
		private void SelectPlayerOutput()
		{
			// Ticking individual SWF runs its handler, which clears e-book and LMS only on an
			// untick, so the box just ticked stays ticked.
			this.chkSwf.Checked = true;
			this.chkIndividualSWF.Checked = true;
			// The SCORM handler acts only when ticked, so this untick does not clear e-book or LMS
			// again.
			this.chkSCORMCompliant.Checked = false;
		}

		private void pcbFenleBexLogo_Click(object sender, System.EventArgs e)
		{
			OpenPage("http://www.fenlebex.com");
		}

		private void pcbFenleBexLogo_MouseEnter(object sender, System.EventArgs e)
		{
			// The hand cursor marks the logo as clickable, and MouseLeave restores the default.
			this.pcbFenleBexLogo.Cursor = Cursors.Hand;
		}

		private void pcbFenleBexLogo_MouseLeave(object sender, System.EventArgs e)
		{
			this.pcbFenleBexLogo.Cursor = Cursors.Default;
		}

		private void pcbMelraRexLogo_Click(object sender, System.EventArgs e)
		{
			OpenPage("http://www.fenlebex.com/nalanda/quickflash");
		}

		private void lnkPurchase_Click(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OpenPage("http://www.fenlebex.com/buy/quickflash?Source=MelraRex&Type=Buy");
		}

		private void OpenPage(string url)
		{
			try
			{
				// Any failure to start the browser, such as iexplore.exe being missing, is
				// swallowed, and the click does nothing.
				Process.Start("iexplore.exe", url);
			}
			catch (Exception)
			{
			}
		}

		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
			AboutDialog about = new AboutDialog(this, 0, 0, VERSION);
			about.ShowDialog(this);
		}

		/// <summary>
		/// After the registration dialog the licence labels show the state.
		/// </summary>
		private void btnRegistration_Click(object sender, System.EventArgs e)
		{
			NewRegistration registration = new NewRegistration(this, VERSION);
			// NewRegistration ends with OK after any OK click, whether the number was valid or
			// not, so the labels refresh whenever OK was pressed; only Cancel skips the refresh.
			if (registration.ShowDialog(this) == DialogResult.OK)
				ShowLicenseStatus();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
