/*
 * Runs one PowerPoint-to-Flash conversion when the convert button is clicked. It checks the output
 * choices and saves the user's presentation. It then saves a working copy, temp.ppt, in a
 * timestamped folder and edits rotated text boxes on that copy's slides and masters. It builds the
 * slide list and calls convert, either once per slide or once for the whole range. It then copies
 * or zips the swf and exe subfolders into the chosen destinations and reopens the original file.
 * Form fields carry state between these steps and the helper calls: SWFProcessPath, ListSWF,
 * CurrentSlideNo, CurrentSlideTitle and pQuality. The finally block deletes the timestamped folder
 * on every exit once SWFProcessPath holds a path.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using Extensibility;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Core;
using System.Reflection;

namespace MelraRex
{
	public partial class MasterFrm : System.Windows.Forms.Form
	{
		private void btnConvertToFlash_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Fields from a previous run are cleared. OrgFileName stays null until the working
				// copy is made, which keeps the catch block from reopening a file that was never
				// replaced.
				CurrentSlideNo = 0;
				CurrentSlideTitle = null;
				OrgFileName = null;
				if (FinalDestinationExe == "" && chkExe.Checked)
				{
					System.Windows.Forms.MessageBox.Show("Please select a location to create the .EXE file", "MelraRex", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (FinalDestinationSwf == "" && chkSwf.Checked)
				{
					System.Windows.Forms.MessageBox.Show("Please select a location to create the .SWF file", "MelraRex", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (chkSwf.Checked == false && chkExe.Checked == false)
				{
					System.Windows.Forms.MessageBox.Show("Please select the output type of the conversion (SWF / EXE).", "MelraRex", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;

				}

				ArrayList slideRange = null;

				PowerPointAppObj = Connect.applicationObject;
				ActiveDocObj = PowerPointAppObj.ActivePresentation;

				// PowerPoint reports an empty Path for a presentation that has never been written
				// to disk, so there is no file to reopen after conversion.
				if (ActiveDocObj.Path == "")
				{
					MessageBox.Show("Presentation Not Saved. Please Save the presentation before conversion", "Ixritro Quick Flash", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// Pending edits are written to the original file first. The file is reopened from
				// disk at the end, so unsaved changes would otherwise be lost.
				if (ActiveDocObj.Saved != MsoTriState.msoTrue)
				{
					ActiveDocObj.Save();
				}
				#region Capture Destination Path
				if (chkSwf.Checked)
				{
					SWFDestinationPath = this.txtSwfTargetPath.Text;
				}
				if (chkExe.Checked)
				{
					EXEDestinationPath = this.txtExeTargetPath.Text;

					// The EXE destination is created here; the SWF destination is created further
					// down, after it may have been replaced by the EXE path.
					if (!Directory.Exists(EXEDestinationPath))
					{
						Directory.CreateDirectory(EXEDestinationPath);
					}
				}
				#endregion

				if (rdbDetailedRange.Checked)
				{
					UserRange = 1;

					// A null result from the parser ends the click with no message here. Only the
					// last entry of the parsed list is compared with the slide count.
					slideRange = RangeParser.Pars(txtSlideRange.Text);

					if (slideRange == null)
					{
						return;
					}
					if (Convert.ToInt32(slideRange[slideRange.Count - 1].ToString()) > ActiveDocObj.Slides.Count)
					{
						MessageBox.Show(this, "Please provide range properly", "MelraRex Converter");
						this.Show();
						return;
					}
				}



				// The trailing backslash is trimmed so that the later joins with "\\" give a
				// single separator. For example, "D:\Out\" becomes "D:\Out".
				if (SWFDestinationPath.EndsWith("\\"))
				{
					SWFDestinationPath = SWFDestinationPath.Substring(0, SWFDestinationPath.Length - 1);
				}
				if (EXEDestinationPath.EndsWith("\\"))
				{
					EXEDestinationPath = EXEDestinationPath.Substring(0, EXEDestinationPath.Length - 1);
				}

				//if Swf Convertion is not done then Exe destination path is taken
				if (!chkSwf.Checked)
				{
					// With only EXE output chosen, the temporary work folder is built under the
					// EXE destination.
					SWFDestinationPath = EXEDestinationPath;
				}

				if (!Directory.Exists(SWFDestinationPath))
				{
					Directory.CreateDirectory(SWFDestinationPath);
				}

				//Generating Unique Name for the Main Temporery folder
				TempFolder = System.DateTime.Now.ToString("yyyyMMddhhmmss");


				// If a folder with this timestamp already exists, the clock is read again until
				// the text changes. This can spin for up to a second.
				while (Directory.Exists(SWFDestinationPath + "\\" + TempFolder) == true)
				{
					TempFolder = System.DateTime.Now.ToString("yyyyMMddhhmmss");
				}
				//create Temporery and main folder
				SWFProcessPath = SWFDestinationPath + "\\" + TempFolder + "\\";
				// The work folder ends with a backslash, so the subfolder names are appended
				// directly. The swf and exe subfolders are what gets copied or zipped later.
				Directory.CreateDirectory(SWFProcessPath);
				Directory.CreateDirectory(SWFProcessPath + "output");
				Directory.CreateDirectory(SWFProcessPath + "ppt");
				Directory.CreateDirectory(SWFProcessPath + "swf");
				Directory.CreateDirectory(SWFProcessPath + "exe");
				currentAssemblyPath = SWFProcessPath + "output";

				//Finding home of Executing Assembly
				// Keeps only the folder part of the assembly location. The bundled player and
				// e-book files are copied from this folder.
				HomeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				// The original full name is captured before SaveAs, because after SaveAs the open
				// presentation is the temp.ppt copy. All edits below therefore land in the copy.
				OrgFileName = ActiveDocObj.FullName;
				// Drops the extension. For example, "Deck.ppt" gives "Deck", which names the output
				// folders and zip files.
				pptFileName = Path.GetFileNameWithoutExtension(ActiveDocObj.Name);

				//To place temp.ppt in seperate folder 
				ActiveDocObj.SaveAs(SWFProcessPath + "ppt\\temp.ppt", PowerPoint.PpSaveAsFileType.ppSaveAsPresentation, Microsoft.Office.Core.MsoTriState.msoFalse);

				// The presentation is re-read after SaveAs so that ActiveDocObj refers to the copy
				// now shown in the window.
				ActiveDocObj = PowerPointAppObj.ActivePresentation;
				PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewSlide;
				ActiveDocObj.Application.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;

				// The checks run in order, so if more than one is checked, the last one wins
				// (High). With none checked, pQuality keeps its earlier value.
				if (radDefault.Checked)
				{
					pQuality = picQuality.Default;
				}
				if (radMedium.Checked)
				{
					pQuality = picQuality.Medium;
				}
				if (radHigh.Checked)
				{
					pQuality = picQuality.High;
				}
				//Correcting the Shapes which are rotated
				ActiveDocObj.Application.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
				// These flags make each master, found by the names "SlideMaster" and
				// "TitleMaster", get handled only once. masterPending marks that a master view was
				// just opened for the current slide. Masters with any other name are never
				// handled.
				bool slideMasterDone, masterPending, titleMasterDone;
				slideMasterDone = false;
				masterPending = false;
				titleMasterDone = false;
				foreach (PowerPoint.Slide Sld in ActiveDocObj.Slides)
				{

					// Errors on one slide are swallowed, so the pass goes on with the next slide.
					try
					{
						PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
						// The slide is shown in the window because the shapes are changed through
						// Select and ActiveWindow.Selection, which act on what the window
						// displays.
						PowerPointAppObj.ActiveWindow.View.GotoSlide(Sld.SlideIndex);

						foreach (PowerPoint.Shape sh in Sld.Shapes)
						{
							if (sh.Type == Office.MsoShapeType.msoTextBox)
							{
								// Any nonzero rotation, negative included, switches the text box
								// to resize its shape to fit its text.
								if (sh.Rotation != 0)
								{
									sh.Select(Microsoft.Office.Core.MsoTriState.msoTrue);
									PowerPointAppObj.ActiveWindow.Selection.ShapeRange.TextFrame.TextRange.Select();
									PowerPointAppObj.ActiveWindow.Selection.ShapeRange.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeShapeToFitText;
								}
							}
						}


						// Once both masters are done, the remaining slides only get their own
						// shapes handled.
						if ((slideMasterDone == true) && (titleMasterDone == true))
						{
							continue;
						}

						if (Sld.Master.Name == "SlideMaster" && slideMasterDone == false)
						{

							// The window is switched to the master view so that the master's
							// shapes can be selected through ActiveWindow.Selection below.
							PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewSlideMaster;
							slideMasterDone = true;
							masterPending = true;
						}
						if (Sld.Master.Name == "TitleMaster" && titleMasterDone == false)
						{
							PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewTitleMaster;
							titleMasterDone = true;
							masterPending = true;
						}
						if (masterPending == true)
						{
							masterPending = false;
							foreach (PowerPoint.Shape np in Sld.Master.Shapes)
							{
								if (np.Type == Office.MsoShapeType.msoTextBox)
								{
									if (np.Rotation != 0)
									{
										np.Select(Microsoft.Office.Core.MsoTriState.msoTrue);
										PowerPointAppObj.ActiveWindow.Selection.ShapeRange.TextFrame.TextRange.Select();
										PowerPointAppObj.ActiveWindow.Selection.ShapeRange.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeShapeToFitText;
									}
								}
							}
						}
					}
					catch
					{

					}
					
				}

				ActiveDocObj.Save();

				/* This Block would change the color of each "Line" in the TextRange which are rotated*/
				foreach (PowerPoint.Slide Sld in ActiveDocObj.Slides)
				{

					foreach (PowerPoint.Shape sh in Sld.Shapes)
					{
						if (sh.Type == Office.MsoShapeType.msoTextBox)
						{
							// Only positive rotations are handled in this pass. Negative ones,
							// which the previous pass included, are skipped here.
							if (sh.Rotation > 0)
							{
								// Paragraphs(-1, -1).Count gives the paragraph count. Bullets are
								// hidden on each paragraph, indexed from 1.
								for (int icount = sh.TextFrame.TextRange.Paragraphs(-1, -1).Count, jcount = 1; jcount <= icount; jcount++)
								{
									sh.TextFrame.TextRange.Paragraphs(jcount, -1).ParagraphFormat.Bullet.Visible = MsoTriState.msoFalse;
								}

								// Non-blank lines are collected by walking runs, then sentences,
								// then lines, all 1-based. Lines made only of whitespace are left
								// out.
								ArrayList lines = new ArrayList();
								for (int P = 1; P <= sh.TextFrame.TextRange.Runs(-1, -1).Count; P++)
								{
									for (int S = 1; S <= sh.TextFrame.TextRange.Runs(P, -1).Sentences(-1, -1).Count; S++)
									{
										int lineCount = sh.TextFrame.TextRange.Runs(P, -1).Sentences(S, -1).Lines(-1, -1).Count;
										if (lineCount != 0)
										{
											for (int C = 1; C <= lineCount; C++)
											{
												PowerPoint.TextRange T = sh.TextFrame.TextRange.Runs(P, -1).Sentences(S, -1).Lines(C, -1);
												if (T.TrimText().Text != "")
												{
													lines.Add(T);
												}
											}
										}
									}
								}
								// Each collected line gets its own colour shift of 1, 2, 3 and so
								// on, in collection order. It is added below 30000 and subtracted
								// otherwise. For example, a first line at 255 becomes 256 and a
								// second line at 40000 becomes 39998.
								int I = 1;
								foreach (PowerPoint.TextRange line in lines)
								{
									if (line.Font.Color.RGB < 30000)
									{
										line.Font.Color.RGB = line.Font.Color.RGB + I;
										I++;
									}
									else
									{
										line.Font.Color.RGB = line.Font.Color.RGB - I;
										I++;
									}
								}
							}
						}
					}
				}

				ActiveDocObj.Save();
				slideMasterDone = false;
				titleMasterDone = false;
				masterPending = false;

				// The master flags are reset for a second pass over the masters. No view switch is
				// needed here, because nothing is selected. Rotated master lines are only shifted
				// upward by 1, 2, 3 and so on, without the 30000 branch and without hiding
				// bullets.
				foreach (PowerPoint.Slide Slde in ActiveDocObj.Slides)
				{

					if ((slideMasterDone == false) || (titleMasterDone == false))
					{
						if (Slde.Master.Name == "SlideMaster" && slideMasterDone == false)
						{

							slideMasterDone = true;
							masterPending = true;
						}
						if (Slde.Master.Name == "TitleMaster" && titleMasterDone == false)
						{
							titleMasterDone = true;
							masterPending = true;
						}
						if (masterPending == true)
						{
							masterPending = false;
							foreach (PowerPoint.Shape np in Slde.Master.Shapes)
							{
								if (np.Type == Office.MsoShapeType.msoTextBox)
								{
									if (np.Rotation > 0)
									{
										ArrayList lines = new ArrayList();
										for (int P = 1; P <= np.TextFrame.TextRange.Runs(-1, -1).Count; P++)
										{
											for (int S = 1; S <= np.TextFrame.TextRange.Runs(P, -1).Sentences(-1, -1).Count; S++)
											{
												int lineCount = np.TextFrame.TextRange.Runs(P, -1).Sentences(S, -1).Lines(-1, -1).Count;
												if (lineCount != 0)
												{
													for (int C = 1; C <= lineCount; C++)
													{
														PowerPoint.TextRange T = np.TextFrame.TextRange.Runs(P, -1).Sentences(S, -1).Lines(C, -1);
														if (T.TrimText().Text != "")
														{
															lines.Add(T);
														}
													}
												}
											}
										}
										int I = 1;
										foreach (PowerPoint.TextRange line in lines)
										{
											line.Font.Color.RGB = line.Font.Color.RGB + I;
											I++;
										}
									}
								}
							}

						}
					}
				}

				ActiveDocObj.Save();
				ActiveDocObj.Application.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
				// The range is parsed and checked again against the edited copy, with the same
				// silent return on a null result.
				if (rdbDetailedRange.Checked)
				{
					UserRange = 1;

					slideRange = RangeParser.Pars(txtSlideRange.Text);

					if (slideRange == null)
					{
						return;
					}
					if (Convert.ToInt32(slideRange[slideRange.Count - 1].ToString()) > ActiveDocObj.Slides.Count)
					{
						MessageBox.Show(this, "Please provide range properly", "MelraRex Converter");
						this.Show();
						return;
					}
				}

				// For the whole presentation, the list holds every slide's SlideNumber in order.
				// With neither option checked, slideRange stays null.
				if (rdbCompletePresentation.Checked)
				{
					UserRange = 0;
					slideRange = new ArrayList();
					for (int SldCount1 = 1; SldCount1 <= ActiveDocObj.Slides.Count; SldCount1++)
					{
						slideRange.Add(ActiveDocObj.Slides[SldCount1].SlideNumber);

					}

				}

				#region If indivisual Swf checkbox is checked
				if (chkIndividualSWF.Checked)
				{
					p = new Progress();
					// The progress maximum is the full slide count, not the length of the range,
					// and showWithVal receives the slide number.
					p.CylinderTrackBar1.Maximum = ActiveDocObj.Slides.Count;
					p.Show();
					foreach (int sn in slideRange)
					{
						CurrentSlideNo = sn;
						try
						{
							// A slide without a title throws here, and the catch leaves
							// CurrentSlideTitle null. Tabs and line breaks become spaces and the
							// text is cut to 25 characters. Characters not allowed in file names
							// are then removed by splitting on them and re-joining the pieces. For
							// example, "Q1: Sales/Costs" becomes "Q1 SalesCosts".
							CurrentSlideTitle = ActiveDocObj.Slides[sn].Shapes.Title.TextFrame.TextRange.Text;
							CurrentSlideTitle = CurrentSlideTitle.Replace("\t", " ");
							CurrentSlideTitle = CurrentSlideTitle.Replace("\n", " ");
							CurrentSlideTitle = CurrentSlideTitle.Replace("\v", " ");

							int Ln = CurrentSlideTitle.Length;
							string TmpName = CurrentSlideTitle.Substring(0, Math.Min(Ln, 25));
							string Str = @"\/:*?" + "\"" + @"<>|" + "\t" + "\r" + "\n" + "\v";
							Char[] splitChar = Str.ToCharArray();

							string[] tokens = TmpName.Split(splitChar);
							// Concatenating onto null in C# treats null as an empty string, so the
							// first token starts the result.
							CurrentSlideTitle = null;
							foreach (string title in tokens)
							{
								CurrentSlideTitle = CurrentSlideTitle + title;
							}
						}
						catch (System.Exception)
						{
							CurrentSlideTitle = null;
						}
						// Each slide is converted alone by passing a one-element list.
						// CurrentSlideNo and CurrentSlideTitle are set for that slide beforehand.
						ArrayList oneSlide = new ArrayList();
						oneSlide.Add(sn);
						convert(currentAssemblyPath, oneSlide);
						p.showWithVal(sn);
						p.Invalidate();
						p.Update();
					}
					p.Dispose();

					// The edited copy is saved and closed, and the user's original file is
					// reopened. A Version of "9.0" takes the OpenOld path.
					ActiveDocObj.Save();
					ActiveDocObj.Close();

					if (PowerPointAppObj.Version != "9.0") //2002 onwards
					{
						PowerPointAppObj.Presentations.Open(OrgFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);

					}
					else
					{
						PowerPointAppObj.Presentations.OpenOld(OrgFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
					}

					File.Delete(currentAssemblyPath + "\\temp.ppt");
					ActiveDocObj = PowerPointAppObj.ActivePresentation;
					IntPtr handle = new IntPtr(0);

					// These paths are built from the text boxes, not from the trimmed fields.
					// Per-slide output lands in <path>\<name>_SWF and <path>\<name>_EXE.
					string FinalDestination = this.txtSwfTargetPath.Text + "\\" + pptFileName;
					string FinalDestination2 = this.txtExeTargetPath.Text + "\\" + pptFileName;

					#region If SCORM is checked
					// If SCORM is checked then check for Swf and Exe checked to create Zip file
					if (chkSCORMCompliant.Checked)
					{
						// SCORM output gets a manifest built from ListSWF, then zips of the swf
						// and exe work folders in the destinations. cvZipFile keeps the result of
						// the last zip made.
						CreateIMSMANIFEST(FinalDestination, ListSWF);

						if (chkSwf.Checked)
						{
							cvZipFile = MakeZipFile(SWFDestinationPath + "\\" + pptFileName + "_SWF.zip", SWFProcessPath + "swf\\");
						}
						if (chkExe.Checked)
						{
							cvZipFile = MakeZipFile(EXEDestinationPath + "\\" + pptFileName + "_EXE.zip", SWFProcessPath + "exe\\");
						}
					}
					#endregion

					// The e-book and player files are copied into the swf work folder after any
					// SCORM zip was made, so they are not inside that zip. They do reach the _SWF
					// folder through the copy below.
					if (chkEbook.Checked)
					{
						CreateIMSMANIFEST(FinalDestination, ListSWF);
						File.Copy(HomeDir + "\\nqbook.swf", SWFProcessPath + "swf\\nqbook.swf", true);
						File.Copy(HomeDir + "\\nqbook.htm", SWFProcessPath + "swf\\nqbook.htm", true);
					}

					if (chkNalandaLMS.Checked)
					{
						CreateIMSMANIFEST(FinalDestination, ListSWF);
						File.Copy(HomeDir + "\\nqPCPlayer.swf", SWFProcessPath + "swf\\nqPCPlayer.swf", true);
						File.Copy(HomeDir + "\\NQF_Player.htm", SWFProcessPath + "swf\\NQF_Player.htm", true);
					}
					// ListSWF is cleared so that the next run starts with an empty list.
					ListSWF = "";
					if (chkSwf.Checked)
					{
						CopyAllFiles(SWFProcessPath + "swf\\", FinalDestination + "_SWF");

					}
					if (chkExe.Checked)
					{ 
						CopyAllFiles(SWFProcessPath + "exe\\", FinalDestination2 + "_EXE");
					}
					if (chkEbook.Checked)
					{
						try
						{

							// Failures to start the browser are ignored.
							System.Diagnostics.Process.Start("iexplore.exe", "\"" + FinalDestination + "_SWF\\nqbook.htm\"");
						}
						catch { }
					}
					if (chkNalandaLMS.Checked)
					{
						try
						{
							System.Diagnostics.Process.Start("iexplore.exe", "\"" + FinalDestination + "_SWF\\NQF_Player.htm\"");
						}
						catch { }
					}

					// Without SCORM, the output folders are opened in the shell. With SCORM, the
					// _SWF and _EXE folders are deleted, so only the zip files remain, and delete
					// errors are ignored.
					if (!chkSCORMCompliant.Checked)
					{
						if (chkSwf.Checked)
						{
							PlatformInterop.ShellExecute(handle, "open", FinalDestination + "_SWF", null, default(string), 1);
						}
						if (chkExe.Checked)
						{
							PlatformInterop.ShellExecute(handle, "open", FinalDestination2 + "_EXE", null, default(string), 1);

						}
					}
					else
					{
						//If SCORM is checked
						try
						{
                            if (chkSwf.Checked && Directory.Exists(FinalDestination + "_SWF"))
                            {
                                Directory.Delete(FinalDestination + "_SWF", true);
                            }
                            if (chkExe.Checked && Directory.Exists(FinalDestination2 + "_EXE"))
                            {
                                Directory.Delete(FinalDestination2 + "_EXE", true);

                            }
						}
						catch
						{ }
					}
				}
				#endregion
				else
				{
					// The whole range goes through a single convert call. Its output is then
					// copied straight into the destination folders, or zipped for SCORM and AICC.
					convert(currentAssemblyPath, slideRange);

					#region If SCORM is not checked
					// If SCORM is not checked...
					if (!chkSCORMCompliant.Checked)
					{
						if (chkSwf.Checked)
						{
							CopyAllFiles(SWFProcessPath + "swf\\", SWFDestinationPath);				
						}
						if (chkExe.Checked)
						{
							CopyAllFiles(SWFProcessPath + "exe\\", EXEDestinationPath);
						}
					}
					#endregion

					#region If SCORM is checked
					if (chkSCORMCompliant.Checked)
					{
						CreateIMSMANIFEST(this.txtSwfTargetPath.Text,ListSWF);
						if (chkSwf.Checked)
						{
							cvZipFile = MakeZipFile(SWFDestinationPath + "\\" + pptFileName + "_SWF.zip", SWFProcessPath+"swf\\");
						}
						if (chkExe.Checked)
						{
							cvZipFile = MakeZipFile(EXEDestinationPath + "\\" + pptFileName + "_EXE.zip", SWFProcessPath + "exe\\");
						}
					}
					if (chkAICCCompliant.Checked)
					{
						// AICC files are written into the swf work folder first, so the zip at the
						// SWF destination, named <name>.zip, includes them.
						CreateAICCFiles(SWFProcessPath + "swf\\",this.txtSwfTargetPath.Text,ListSWF);
						cvZipFile = MakeZipFile(SWFDestinationPath + "\\" + pptFileName + ".zip", SWFProcessPath + "swf\\");
					}
					#endregion
					ListSWF = "";
				}

				// Both the per-slide and the whole-range paths end here. The working copy is
				// closed, the original is reopened and the window is returned to normal view.
				ActiveDocObj.Close();
				if (PowerPointAppObj.Version != "9.0") //2002 onwards
				{
					PowerPointAppObj.Presentations.Open(OrgFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);

				}
				else
				{
					PowerPointAppObj.Presentations.OpenOld(OrgFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
				}

				ActiveDocObj = PowerPointAppObj.ActivePresentation;
				PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewSlide;
				ActiveDocObj.Application.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
			}
			catch (System.Exception)
			{
				MessageBox.Show("There are some Unknown object(s) in this Presentation\nWhich could not be read properly. Conversion will not\nContinue or may have some problem.\nClick OK to terminate the conversion.", " NQ F L A S H ", MessageBoxButtons.OK, MessageBoxIcon.Stop);

				// On failure, the copy is closed and the original is reopened so the user is not
				// left editing temp.ppt; before the copy is made the user's own file stays open.
				if (p != null)
					p.Dispose();
				if (PowerPointAppObj != null && OrgFileName != null && ActiveDocObj.FullName != OrgFileName)
				{
					ActiveDocObj.Close();
					if (PowerPointAppObj.Version != "9.0") //2002 onwards
					{
						PowerPointAppObj.Presentations.Open(OrgFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);

					}
					else
					{
						PowerPointAppObj.Presentations.OpenOld(OrgFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
					}
					ActiveDocObj = PowerPointAppObj.ActivePresentation;
					PowerPointAppObj.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewSlide;
					ActiveDocObj.Application.ActiveWindow.ViewType = PowerPoint.PpViewType.ppViewNormal;
				}

				try
				{
					System.Threading.Thread.CurrentThread.Abort();
				}
				catch
				{ }
			}
			finally
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();

				// SWFProcessPath ends with a backslash, so dropping the last character gives the
				// folder path. The folder is removed recursively on success, on failure and on any
				// early return after the path was set.
				if (!string.IsNullOrEmpty(SWFProcessPath) && Directory.Exists(SWFProcessPath.Substring(0, SWFProcessPath.Length - 1)))
				{
					Directory.Delete(SWFProcessPath.Substring(0, SWFProcessPath.Length - 1), true);
				}
			}
		}
	}
}
