/*
 * Converts PowerPoint content for the form: it computes where callout and connector shapes really
 * start, runs the form's start-up checks and writes each text shape's paragraphs, bullets and text
 * pieces as XML. The load handler compares a stored registry value with one generated from the
 * registration details, then sets the title, shows the splash dialog, fills the output paths from
 * the active presentation and finally shows the licence state. ParsTextData writes into an
 * XmlTextWriter supplied and owned by the caller. It nests Paragraph, Bullet and TextBox elements
 * inside whatever element the caller has open, and it sets the form member textColor as it goes.
 * CheckFont replaces a font name that is not installed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Win32;
using CylinderTrackBar;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace MelraRex
{	
	public partial class MasterFrm:Form
	{
		#region Methods
		/// <summary>
		/// Adjustments on callouts and connectors are fractions of the shape's size. A negative
		/// value means the tail or bend reaches left of or above the box, so the origin is moved by
		/// that fraction. For example, Width 200 and X -0.25 move left by -50. Positive values leave
		/// the shape's own Left/Top.
		/// </summary>
		private void CalcCalloutPos(PowerPoint.Shape pptShape ,ref double left ,ref double top  ,int h,int w)
		{
			//Callout Coordinates
			left=pptShape.Left;
			top=pptShape.Top;
			// X and Y stay 0 unless an adjustment is read, and a 0 never moves the origin, so a
			// shape of any other kind comes back with its plain Left/Top.
			float X =0;
			float Y =0;
			float height=pptShape.Height;
			float width=pptShape.Width;
			//AutoShape
			if (pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape)
			{
				// Only these four rectangle, rounded, oval and cloud callouts read two adjustments
				// here; any other autoshape goes on to the connector check and, if it is not a
				// connector either, keeps its Left/Top.
				if ((pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangularCallout)||
					(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRoundedRectangularCallout)||
					(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeOvalCallout)||
					(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeCloudCallout))
				{
					// If the shape exposes fewer adjustments than read here, left/top keep the plain
					// Left/Top set above.
					try
					{
						X =pptShape.Adjustments[1];
						Y =pptShape.Adjustments[2];
					}
					catch (Exception)
					{
						return ;
					}
					if(X<0)
					{
						// Example: Left 100, Width 200 and X -0.25 give left = 100 + 200 * -0.25 =
						// 50.
						left = left + width*X;
					}
					if(Y<0)
					{
						top = top + height*Y;
					}
				}//Connector
				else if (pptShape.Connector == Microsoft.Office.Core.MsoTriState.msoTrue)
				{
					height=pptShape.Height;
					width=pptShape.Width;
					// Straight connectors carry no adjustment and keep their origin; elbow and
					// curved connectors read only the first adjustment, and any other connector
					// type matches no case and keeps Left/Top.
					switch (pptShape.ConnectorFormat.Type)
					{
							//Straight
						case Microsoft.Office.Core.MsoConnectorType.msoConnectorStraight :
							//No curvednorAdjustments
							break;
							//Elbow Point 3
						case Microsoft.Office.Core.MsoConnectorType.msoConnectorElbow:
							try
							{
								X = pptShape.Adjustments[1];
							}
							catch (Exception)
							{
								return ;
							}
							if(X<0)
							{
								// Only rotations 0 and 270 are handled. At 270 the first
								// adjustment runs along the height, so it shifts top instead of left.
								if(pptShape.Rotation ==0 )
								{
									if(X<0)
									{
										// Example: Width 120 and X -0.5 move left from 40 to 40 -
										// 60 = -20.
										left = left + width*X;
									}
								}
								else if(pptShape.Rotation ==270)
								{
									if(X<0)
									{
										// Example: Height 80 and X -0.25 move top from 200 to 180.
										top = top + height*X;
									}
								}
							}
							break;
							//Curved
						case Microsoft.Office.Core.MsoConnectorType.msoConnectorCurve:
							// Curved connectors use the same rule as elbows: first adjustment
							// only, and only at rotation 0 or 270.
							try
							{
								X = pptShape.Adjustments[1];
							}
							catch (Exception)
							{
								return ;
							}
							if(X<0)
							{
								if(pptShape.Rotation ==0 )
								{
									if(X<0)
									{
										left = left + width*X;
									}
								}
								else if(pptShape.Rotation ==270)
								{
									if(X<0)
									{
										top = top + height*X;
									}
								}
							}
							break;
					}
				}
			}//Callout
			else if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoCallout)
			{
				// Every callout type other than the single-line callout reads two adjustments like
				// the box callouts above; the single-line kind is handled next by its
				// Callout.Type.
				if ( pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeLineCallout1)
				{
					height=pptShape.Height;
					width=pptShape.Width;
					try
					{	
						X =pptShape.Adjustments[1];
						Y =pptShape.Adjustments[2];
					}
					catch (Exception)
					{
						return ;
					}
					if(X<0)
					{
						left = left + width*X;
					}
					if(Y<0)
					{
						top = top + height*Y;
					}
				}
				else if ((pptShape.Callout.Type == Microsoft.Office.Core.MsoCalloutType.msoCalloutOne ) || 
					(pptShape.Callout.Type == Microsoft.Office.Core.MsoCalloutType.msoCalloutTwo ) ||
					(pptShape.Callout.Type == Microsoft.Office.Core.MsoCalloutType.msoCalloutThree ))
				{
					height=pptShape.Height;
					width=pptShape.Width;
					try
					{
						X = pptShape.Adjustments[1];
						Y = pptShape.Adjustments[2];
					}
					catch (Exception)
					{
						return ;
					}
					if(X<0)
					{
						left = left + width*X;
					}
					if(Y<0)
					{
						top = top + height*Y;
					}
				}
				else  if (pptShape.Callout.Type == Microsoft.Office.Core.MsoCalloutType.msoCalloutFour) 
				{
					// Callout type four has two points, so four adjustments are read: 1 and 3 are
					// horizontal fractions, and 2 and 4 are vertical ones.
					height=pptShape.Height;
					width=pptShape.Width;
					float X1 ;
					float Y1;
					float X2 ;
					float Y2 ;
					try
					{
						X1 = pptShape.Adjustments[1];
						Y2 = pptShape.Adjustments[2];
						X2 = pptShape.Adjustments[3];
						Y1 = pptShape.Adjustments[4];
					}
					catch (Exception)
					{
						return ;
					}
					// The more negative value of each pair is used, so the origin covers both
					// points. Example: X1 -0.2 and X2 -0.6 give X -0.6. X1 0.3 and X2 -0.1 give X
					// -0.1. If both are zero or more, X stays 0.
					if(X1<0)
					{
						if (X1<X2)
							X = X1;
						else
							X = X2;
					}
					else if(X2<0)
					{
						if (X2<X1)
							X = X2;
						else
							X = X1;
					}
					// The same choice as for X; the first adjustment read is stored in Y2 and the
					// fourth in Y1.
					if(Y1<0)
					{
						if (Y1<Y2)
							Y = Y1;
						else
							Y = Y2;
					}
					else if(Y2<0)
					{
						if (Y2<Y1)
							Y = Y2;
						else
							Y = Y1;
					}
					if(X<0)
					{
						left = left + width*X;
					}
					if(Y<0)
					{
						top = top + height*Y;
					}
				}
			}
			else
			{
				// Shapes that are neither autoshapes nor callouts keep Left/Top as set at the
				// start.
				return ;
			}
		}
		#endregion
		#region MasterFrm_Load

		/// <summary>
		/// ShowDialog blocks until the splash form closes. A form shown modally is not disposed on
		/// close, so Dispose is called here.
		/// </summary>
		public void ShowSplashScreen()
		{
			SplashScreen frm = new SplashScreen();
			frm.ShowDialog();
			frm.Dispose();
		}

#region Form Load function
		/// <summary>
		/// The steps run in a fixed order: registration check, title, modal splash, default control
		/// states, then licence status last.
		/// </summary>
		private void MasterFrm_Load(object sender, System.EventArgs e)
		{
			//check any new version installed
			string name="";
			string organisation="";
			string email="";
			string s="";

			Trial.GetRegInfo(ref name,ref organisation,ref email);

			Microsoft.Win32.RegistryKey k,t;

			try
			{
				k = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Software\\MelraRex");
				t = k.OpenSubKey("Regno");
				s= (string)t.GetValue("Value");
			}
			catch
			{
			}

			// The ID is built from the registration details and VERSION. The stored registry data
			// is deleted only when this ID differs from s and Trial.isregister() also reports
			// true.
			string newPID = SWFLib.GenPID(name, organisation, email, VERSION);
			if(newPID != s && Trial.isregister())
			{
				//Reset Trial period information
				MessageBox.Show("A new version of MelraRex Installed. Resetting the Trial Period","MelraRex",MessageBoxButtons.OK);
				SWFLib.DeleteRegistry();
			}
			
			//check for trial period
			int days = Trial.istrial();
			// A positive day count from Trial.istrial() picks the trial title; ShowLicenseStatus
			// checks registration separately later.
			if(  days > 0 )
			{
				this.Text = "Ixritro Quickflash Trial Version";
			}else{
				this.Text = "Ixritro Quickflash 3.0";
			}
			// The splash is modal, so every following setup step runs only after it is closed.
			ShowSplashScreen();

			this.chkInsertControl.Checked=false;
			this.rdbCompletePresentation.Checked=true;	
			this.txtSlideRange.Enabled=false;
			this.txtSlideRange.BackColor = System.Drawing.Color.White;
			try
			{	
				// Reading Slides.Count throws when no presentation is active. The catch then
				// disables conversion and leaves both target paths as they were; otherwise both
				// SWF and EXE targets start in the presentation's folder.
				int i = Connect.applicationObject.ActivePresentation.Slides.Count;//If No Presentation then it will go to catch block
				this.txtSwfTargetPath.Text = FinalDestinationSwf = Connect.applicationObject.ActivePresentation.Path;
				this.txtExeTargetPath.Text = FinalDestinationExe = Connect.applicationObject.ActivePresentation.Path;  
			}
			catch
			{
				 MessageBox.Show("Please Open a PowerPoint Presentation before starting conversion","MelraRex",MessageBoxButtons.OK, MessageBoxIcon.Information);
				 this.btnConvertToFlash.Enabled = false;
			}
			// Defaults: SWF output on, EXE path box disabled but kept white, and the EXE browse
			// button swapped for its picture box.
			this.chkSwf.Checked=true;
			this.txtExeTargetPath.Enabled=false;
			this.txtExeTargetPath.BackColor = System.Drawing.Color.White;
			this.btnBrowseForExe.Hide();
			this.pcbBrowseForExe.Show();

			this.pcbBrowseForSwf.Hide();

			// This runs after the presentation check, so an expired trial disables conversion even
			// when a presentation is open.
			ShowLicenseStatus();
		}

		/// <summary>
		/// Shows the licensee, or the trial days left; an expired trial disables converting.
		/// </summary>
		private void ShowLicenseStatus()
		{
			//Set License Information
			if(Trial.isregister())
			{
				string name="";
				string organisation="";
				string email="";
				// The registration details are read again here, since the load handler's copies
				// are local to it.
				Trial.GetRegInfo(ref name,ref organisation,ref email);
				this.lnkLicenseStatus.Text = "This copy of ixritro quickflash is licensed to:";
				string strMessage = "";
				// A null or empty email shows the name alone; otherwise the name and email are
				// joined with a comma.
				if(email==null || email=="")
				{
					strMessage = name;
				}else{
					strMessage = name + ", " + email;
				}
				this.lnkLicenseInfo.Text = strMessage;
				// Refresh repaints the labels right away.
				this.lnkLicenseStatus.Refresh();
				this.lnkLicenseInfo.Refresh();
				this.lnkPurchase.Hide();
			}else{
				int days = Trial.istrial();
				// Zero days means expired and disables conversion; any other value is shown with a
				// second call to Trial.istrial().
				if( days == 0 )
				{	
					this.lnkLicenseStatus.Text="Your trial period has expired.";
					this.btnConvertToFlash.Enabled = false;
				}else{
					this.lnkLicenseStatus.Text="Trial version for " + Trial.istrial() + " days";
				}
			}
		}
#endregion
		#endregion
		
		#region ParseTextData
		/// <summary>
		/// This function parses the text data of a shape on the slide for a call to a function that parses the text 
		/// data of a shape, means for formatted data which has different formats for the different portion of the text
		/// data 
		/// </summary>
		/// <param name="pptShape">Shape whose text is parsed</param>
		/// <param name="sldObj">Slide type object gives the slide object</param>
		/// <param name="xmlWriter">XmlTextWriter object used to save all the text for the current slide object</param>
		/// <returns>true if no text box was written</returns>
		public bool ParsTextData(PowerPoint.Shape pptShape,PowerPoint.Slide sldObj , System.Xml.XmlTextWriter xmlWriter)
		{
			// isText stays true until the first TextBox is written. newpara records whether a
			// Paragraph element is open. underlined carries a hyperlink's underline into the next
			// TextBox and is reset after each one.
			bool isText=true;
			bool newpara=false;
			string underlined="0";
			try
			{
				// shapelevel is the first paragraph's indent level. Only paragraphs at that level
				// open a new Paragraph element, and deeper ones are written inside the last one.
				// Example: levels 1, 2, 2, 1 give two Paragraph elements, the first holding three
				// paragraphs.
				int parcount = pptShape.TextFrame.TextRange.Paragraphs(-1,-1).Count;
				int shapelevel=pptShape.TextFrame.TextRange.Paragraphs(1,-1).IndentLevel;//to check paragraphs or linebreak para
				for (int indexID=1;indexID<=parcount;indexID++)
				{
					PowerPoint.ParagraphFormat ParaFormat = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).ParagraphFormat;
					string strText = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Text;
					strText = strText.Trim();
					// A paragraph that is blank after trimming writes nothing and neither closes
					// nor opens a Paragraph.
					if(strText !="")//BlankLine
					{
						if(pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).IndentLevel==shapelevel)
						{
							if(indexID>1)
							{
								// The previous Paragraph is closed before the next opens. newpara
								// stays true afterwards, so the last one is closed after the loop.
								if(newpara)
									xmlWriter.WriteEndElement();
							}
							xmlWriter.WriteStartElement("Paragraph");
							newpara=true;
						}
						//BULLET CODE START
						if(ParaFormat.Bullet.Visible != Microsoft.Office.Core.MsoTriState.msoFalse)
						{
							// The bullet's x is shape Left + text-frame left margin + the smaller
							// ruler margin at this indent level. Example: 100 + 7.2 + min(0, 27) =
							// 107.2, written as 107.
							float l = pptShape.Left;
							float ml = pptShape.TextFrame.MarginLeft;
							int  indentLevel = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).IndentLevel;
							float fm = pptShape.TextFrame.Ruler.Levels[indentLevel].FirstMargin;
							float lm = pptShape.TextFrame.Ruler.Levels[indentLevel].LeftMargin ;
							float fml =   Math.Min(fm,lm);
							float x = (l + ml + fml) ;
							xmlWriter.WriteStartElement("Bullet");
		
							PowerPoint.TextRange bulletText=pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Characters(1,-1); 
							xmlWriter.WriteElementString("Bullet_X",Convert.ToInt32(x).ToString());
							// A bullet smaller than its text is moved down by half the size gap.
							// Example: font 20 and RelativeSize 0.5 add 20 * 0.5 / 2 = 5.
							float y = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).BoundTop  ;
							if(ParaFormat.Bullet.RelativeSize !=1)
							{
								y  = y +(pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Font.Size *(1-ParaFormat.Bullet.RelativeSize))/2;
							}
							xmlWriter.WriteElementString("Bullet_Y",y.ToString());
							xmlWriter.WriteElementString("Bullet_Color",ParaFormat.Bullet.Font.Color.RGB.ToString()); 
							if (ParaFormat.Bullet.Type==PowerPoint.PpBulletType.ppBulletNumbered)
							{
								xmlWriter.WriteElementString("Bullet_Type","Bullet_Numbered");
								// Numbered bullets end in ")" only for the ArabicParenRight style;
								// every other numbered style writes the number and ".", as in 3
								// and "3.".
								int buln=ParaFormat.Bullet.Number;
								string bulltext="";
								if(ParaFormat.Bullet.Style ==PowerPoint.PpNumberedBulletStyle.ppBulletArabicParenRight)
								{
									bulltext=buln.ToString()+")";
								}
								else
								{
									bulltext=buln.ToString() +".";
								}
								// A blank paragraph font name falls back to the font of the
								// paragraph's first character.
								string bulfont=pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Font.Name;
								if (bulfont.Trim()=="")
								{
									bulfont=pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Characters(1,1).Font.Name;
								}
								xmlWriter.WriteElementString("Bullet_Font",bulfont);
								// The written size is the first character's size times
								// RelativeSize times 0.7. Example: 20 * 1 * 0.7 = 14.
								int bulsize = Convert.ToInt32(bulletText.Font.Size *ParaFormat.Bullet.RelativeSize*0.7);
								xmlWriter.WriteElementString("Bullet_Size",bulsize.ToString());
								xmlWriter.WriteElementString("Bullet_Character",bulltext);
							}
							else
							{
								xmlWriter.WriteElementString("Bullet_Type","Bullet");
								string bulfont=ParaFormat.Bullet.Font.Name;
								xmlWriter.WriteElementString("Bullet_Font",bulfont);
								int bulsize = Convert.ToInt32(bulletText.Font.Size *ParaFormat.Bullet.RelativeSize*0.7);
								xmlWriter.WriteElementString("Bullet_Size",bulsize.ToString());
								string bulltext = ParaFormat.Bullet.Character.ToString();
								xmlWriter.WriteElementString("Bullet_Character",bulltext);
							}
							xmlWriter.WriteEndElement();
											
						}//BULLET CODE END
						// Degree starts at the shape's rotation for each paragraph and is changed
						// only for vertical Far East text below.
						float Degree = pptShape.Rotation;
						//Take each sentence
						for (int sentenceCount = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Sentences(-1,-1).Count, sentenceID = 1; sentenceID <= sentenceCount; sentenceID++)
						{
							//Considering Each Line Of Sentence
							int blankcount = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Sentences(sentenceID,-1).Lines(-1,-1).Count;
							// A sentence with no lines raises the loop bound by one, so the next
							// sentence index is still visited, up to one index a character.
							if(blankcount ==0 && sentenceCount < pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Length)//To Blank Lines Without enter characters
							{
								sentenceCount++;
							}
							else
							{
								// Each line is trimmed, and lines that are empty after trimming
								// are skipped.
								for (int lineID = 1; lineID <= blankcount ; lineID++)
								{
									PowerPoint.TextRange strLineText = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Sentences(sentenceID,-1).Lines(lineID,-1) ;
									strLineText = strLineText.TrimText();
									if (strLineText.TrimText().Text !="" )
									{
										string fulltext = strLineText.Text;
										string separators = "\t\r\n\v";//\t, \r, \n, \v
										char[] delimiters= separators.ToCharArray();
										string[]pieces= null;
										// A line with one formatting run is split on tab, CR, LF
										// and VT; a line with several runs goes through
										// SplitTextfromRange. Both results pass through
										// SplitTextFurther and SplitTab in that order.
										if(strLineText.Runs(-1,-1).Count<=1)
										{
											pieces = fulltext.Split(delimiters);
										}
										else
										{
											pieces = SplitTextfromRange(strLineText);
										}
										string[] shortPieces=SplitTextFurther(pieces);
										string[] tabPieces = SplitTab(shortPieces);
										// oldindex is where the next search in fulltext starts, so
										// a repeated word maps to its next occurrence. count
										// counts every piece, empty ones too, so count > 1 means
										// the piece is not the first.
										int oldindex=0;
										int count=0;
										foreach (string text in tabPieces)
										{
											count++;
											if(text!="" && text!=null && text.Trim()!="")
											{
												int strIndex = fulltext.IndexOf(text,oldindex,fulltext.Length-oldindex);
												oldindex = text.Length +strIndex;
												// strIndex is 0-based and Characters is 1-based,
												// hence +1; the range asked for is one character
												// longer than the piece.
												PowerPoint.TextRange pptTextRange = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Sentences(sentenceID,-1).Lines(lineID,-1).Characters(strIndex+1,text.Length+1);
												if (pptTextRange.Text.Length>0)
												{
														// For each range hyperlink on the slide, its display
														// text is found in the paragraph. If that text
														// equals this piece and the piece's click action is
														// a hyperlink, the piece takes colour scheme accent
														// 2 and is marked underlined.
														int linkCount =sldObj.Hyperlinks.Count;
													textColor = pptTextRange.Font.Color.RGB;
													for(int ix=1 ; ix<=linkCount ;ix++)
													{
														PowerPoint.Hyperlink  hyp = sldObj.Hyperlinks[ix];
														if (hyp.Type == Microsoft.Office.Core.MsoHyperlinkType.msoHyperlinkRange)
														{
															string linkText = hyp.TextToDisplay.ToString();
															int index = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Text.IndexOf(linkText);
															PowerPoint.TextRange linkRange = pptShape.TextFrame.TextRange.Paragraphs(indexID,-1).Characters(index+1,linkText.Length);
															if(linkRange!=null)
															{
																PowerPoint.PpActionType  iActionType;
																try
																{
																	// When Version is "11.0" the action is read through
																	// _Index(1); otherwise it is read through the
																	// mouse-click indexer. If either read fails, the
																	// piece is treated as a hyperlink.
																	if(this.PowerPointAppObj.Version=="11.0")
																		iActionType = ((PowerPoint.ActionSetting)pptTextRange.ActionSettings._Index(1)).Action ;
																	else
																		iActionType = pptTextRange.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action;
																}
																catch(Exception)
																{
																	iActionType= PowerPoint.PpActionType.ppActionHyperlink;
																}
																string domText = linkRange.Text;
																if(domText==text && iActionType==PowerPoint.PpActionType.ppActionHyperlink)
																{
																	textColor = sldObj.ColorScheme.get_Colors(PowerPoint.PpColorSchemeIndex.ppAccent2).RGB;
																	underlined="1";
																}
															}
														}
													}

												// From here on the shape counts as having text, and
												// the caller receives false.
												isText=false;
								
												xmlWriter.WriteStartElement("TextBox");
												xmlWriter.WriteElementString("FontName",pptTextRange.Font.Name);
												xmlWriter.WriteElementString("Color",textColor.ToString());
												// Spacing is written only when the matching rule
												// flag is true, with 10 added to SpaceBefore.
												// Example: 0.5 becomes 10.5. Otherwise 0 is written.
												if (pptTextRange.ParagraphFormat.LineRuleBefore == Microsoft.Office.Core.MsoTriState.msoTrue)
													xmlWriter.WriteElementString("SpaceBefore",(pptTextRange.ParagraphFormat.SpaceBefore +10).ToString());
												else
													xmlWriter.WriteElementString("SpaceBefore",System.Convert.ToString(0));
												if (pptTextRange.ParagraphFormat.LineRuleAfter == Microsoft.Office.Core.MsoTriState.msoTrue)
													xmlWriter.WriteElementString("SpaceAfter",pptTextRange.ParagraphFormat.SpaceAfter.ToString());
												else
													xmlWriter.WriteElementString("SpaceAfter",System.Convert.ToString(0));
												if (pptTextRange.ParagraphFormat.LineRuleWithin == Microsoft.Office.Core.MsoTriState.msoTrue)
													xmlWriter.WriteElementString("SpaceWithin",pptTextRange.ParagraphFormat.SpaceWithin.ToString());
												else
													xmlWriter.WriteElementString("SpaceWithin",System.Convert.ToString(0));
												xmlWriter.WriteElementString("Allingment",System.Convert.ToString(pptTextRange.ParagraphFormat.Alignment));
												//Checking For Italic Font
												if(pptTextRange.Font.Italic == Microsoft.Office.Core.MsoTriState.msoTrue || pptTextRange.Runs(1,1).Font.Italic ==Microsoft.Office.Core.MsoTriState.msoTrue)
													xmlWriter.WriteElementString("Italic","1");
												else
													xmlWriter.WriteElementString("Italic","0");
												//Checking For Bold Font
												if(pptTextRange.Font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue|| pptTextRange.Runs(1,1).Font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
													xmlWriter.WriteElementString("Bold","1");
												else
													xmlWriter.WriteElementString("Bold","0");
												//Checking For Underlined Font
												if (pptTextRange.Font.Underline == Microsoft.Office.Core.MsoTriState.msoTrue || pptTextRange.Runs(1,1).Font.Underline == Microsoft.Office.Core.MsoTriState.msoTrue  )
													xmlWriter.WriteElementString("Underlined","1");
												else
													xmlWriter.WriteElementString("Underlined",underlined);
												underlined="0";
												xmlWriter.WriteElementString("FontName",pptTextRange.Font.Name);
												xmlWriter.WriteElementString("Color",textColor.ToString());
												float oldx=0;
												float oldy =0;
												float newx =0;
												float newy =0;
												float newx1=0;
												float newy1 =0;
												float newx2=0;
												float newy2 =0;
												//CASE WITH HIGH ROTATION
												if (pptShape.Rotation > 180)
												{
													pptTextRange.RotatedBounds(out oldx,out oldy, out newx,out newy,out newx1,out newy1, out newx2, out newy2);
												}
												// The default position is the range's bound left and
												// top. Every piece after the first is moved right by
												// half its first character's width, for example +4
												// for an 8-point-wide character.
												float x = pptTextRange.BoundLeft ;
												float y = pptTextRange.BoundTop ;
												if (text != "" &&  count >1)
												{
													x = pptTextRange.BoundLeft + pptTextRange.Characters(1,1).BoundWidth/2;
												}
												if (pptShape.Rotation > 180)
												{
													// Above 180 degrees the position comes from the
													// rotated first point, moved by half the text width
													// and twice the text-frame margins.
													x = oldx - pptTextRange.BoundWidth/2 + 2* pptShape.TextFrame.MarginLeft +10;
													y =  oldy - pptTextRange.BoundWidth/2 - 2* pptShape.TextFrame.MarginTop -15;
												}
												// At exactly 90 degrees the shape's own position is
												// used, 5 points to the left.
												if ( pptShape.Rotation == 90)
												{
													x = pptShape.Left -5;
													y =  pptShape.Top ;
												}
												if ( pptShape.Rotation == 270)
												{
													// At 270 degrees, each 50-point step from 0 up to
													// the shape's Top lowers ad1 and ad2 by one.
													// Example: Top 120 runs the loop three times, giving
													// 7 and 7. Then x drops by Left/50 + 1 (7/4 in
													// integer division), and y rises by 2 * 7 / 4 = 3.5.
													float topStep=0;
													int ad1 = 10 ; 
													float ad2 =10;
													while(topStep <=  pptShape.Top)
													{
														topStep = topStep + 50;
														ad1 = ad1 -1;
														ad2 = ad2 - 1;
													}
													x = x - pptShape.Left/50 - ad1/4 ;
													y =  y +2* ad2 / 4;
												}

												//Code Change For Superscript And Subscript
												if(pptTextRange.Runs(-1,-1).Count>1)
													pptTextRange = pptTextRange.Runs(1,1);
								
												// A superscript moves y up by height times
												// BaselineOffset below 180 degrees. Example: height
												// 20 and offset 0.3 give 6. At 180 degrees or more
												// it moves y down and x left instead.
												if (pptTextRange.Font.Superscript == Microsoft.Office.Core.MsoTriState.msoTrue|| pptTextRange.Runs(1,1).Font.Superscript == Microsoft.Office.Core.MsoTriState.msoTrue)
												{
													if (pptShape.Rotation < 180)
													{
														y =pptTextRange.BoundTop - pptTextRange.BoundHeight*pptTextRange.Font.BaselineOffset;
													}
													else
													{
														y =pptTextRange.BoundTop + pptTextRange.BoundHeight*pptTextRange.Font.BaselineOffset;
														x= x-pptTextRange.BoundHeight*pptTextRange.Font.BaselineOffset*2;
													}
												}
												else if (pptTextRange.Font.Subscript == Microsoft.Office.Core.MsoTriState.msoTrue)
												{
													// Subscript first uses the same formula with x reset
													// to the bound left. It then picks a band by
													// rotation: 2 to 70, 70 to 90, other nonzero below
													// 180, above 180, or exactly 180. Rotations from 0
													// to 2 keep the first formula.
													y= pptTextRange.BoundTop - pptTextRange.BoundHeight*pptTextRange.Font.BaselineOffset;
													x=pptTextRange.BoundLeft ;
													if (pptShape.Rotation > 2 && pptShape.Rotation < 70 )
													{
														y =pptTextRange.BoundTop + pptTextRange.BoundHeight;
														x=  x- pptTextRange.BoundHeight  ;
													}
													else if (pptShape.Rotation >= 70 && pptShape.Rotation <= 90)
													{
														y =pptTextRange.BoundTop + pptTextRange.BoundHeight - pptTextRange.BoundHeight*1.5F;
														x= x- pptTextRange.BoundHeight*1.5F;
													}
													else if (pptShape.Rotation < 180 && pptShape.Rotation != 0)
													{
														y=pptTextRange.BoundTop - pptTextRange.BoundHeight*pptTextRange.Font.BaselineOffset;
														x= x- pptTextRange.BoundHeight*2;
													}
													else if (pptShape.Rotation > 180)
													{
														y=pptTextRange.BoundTop + pptTextRange.BoundHeight*pptTextRange.Font.BaselineOffset;
														x= x-pptTextRange.BoundHeight*pptTextRange.Font.BaselineOffset*2;
													}
													else if (pptShape.Rotation == 180)
													{
														y =pptTextRange.BoundTop - pptTextRange.BoundHeight*1.5F;
													}
													
												}
												// A size of zero or less marks mixed sizes, so the
												// first run's size is copied onto the range. If that
												// fails, the whole shape ends here: the open TextBox
												// and Paragraph are closed and the current isText is
												// returned.
												if(pptTextRange.Font.Size<=0)
												{
													try
													{
														PowerPoint.TextRange firstRun = pptTextRange.Runs(1,1);
														pptTextRange.Font.Size = firstRun.Font.Size;
													}
													catch
													{
														xmlWriter.WriteEndElement();
														if(newpara)
															xmlWriter.WriteEndElement();
														return isText;
													}
												}
												if(pptTextRange.Font.Size<=0)
													continue;
												// For the first piece of a shape at least as wide as
												// the slide master, x is pulled left so the text
												// ends 30 points inside. Example: master 720, x 500
												// and width 260 give an edge of 760 > 690, so x
												// becomes 430.
												if (text !="" &&  count<=1)//TO PREVENT LINE CUT IN BOTH SIDES, LEFT FIRST CHAR
												{
													if (pptShape.Width >= sldObj.Master.Width)
													{
														if (pptTextRange.BoundWidth+x > sldObj.Master.Width-30)
															x=x-(pptTextRange.BoundWidth+x-(sldObj.Master.Width-30));
													}
												}
												
											
												// Vertical Far East text adds 90 to Degree, moves x
												// left by the text width and moves y down by 6.
												if (pptShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVerticalFarEast )
												{
													Degree = Degree+90 ;
													x= x-pptTextRange.BoundWidth;
													y= y+6;
												}
												xmlWriter.WriteElementString("LineLocationX",Convert.ToString(x)); 
												xmlWriter.WriteElementString("LineLocationY",Convert.ToString(y)); 
												xmlWriter.WriteElementString("Height",Convert.ToString(pptTextRange.BoundHeight)); 
												// Above 180 degrees the shape's width is written
												// instead of the text width.
												if (pptShape.Rotation > 180)
													xmlWriter.WriteElementString("Width",Convert.ToString(pptShape.Width)); 
												else
													xmlWriter.WriteElementString("Width",Convert.ToString(pptTextRange.BoundWidth)); 
												xmlWriter.WriteElementString("Size",Convert.ToString(pptTextRange.Font.Size)); 
												xmlWriter.WriteElementString("Rotation",Convert.ToString(Degree)); 
												xmlWriter.WriteElementString("Line",text); 
												// The end marker and close are written for every
												// piece whose TextBox was started.
												xmlWriter.WriteElementString("End_Of_TextBox_Lines","1");
												xmlWriter.WriteEndElement();
												}
											}
										}
									}
								}
							
							}
						}
					}

				}
				// Closes the Paragraph still open from the last non-blank top-level paragraph.
				if(newpara)
				{
					xmlWriter.WriteEndElement();
				}
				return isText;
			}
			catch(Exception ex)
			{
				// Any exception is shown as a message with its base exception, and isText is
				// returned as it stood.
				MessageBox.Show(ex.GetBaseException().ToString()); 
				return isText;
			}

		}
		#endregion

		//To Check Font Of the textblock
		private void CheckFont(ref string fontname)
		{
			// The name is compared with each installed family's name for language 0. The match is
			// case-sensitive, and the loop does not stop at the first hit.
			bool flag = false;
			// The Graphics object is needed only to list the font families and is disposed right
			// after.
			System.Drawing.Graphics gObj = this.CreateGraphics();
			//Getting FontFamily For Each Font
			System.Drawing.FontFamily[] fontfamily = System.Drawing.FontFamily.GetFamilies(gObj);
			gObj.Dispose();
			foreach (FontFamily font  in fontfamily)
			{
				if (fontname == font.GetName(0))
				{
					flag=true;
				}
			}
			if (flag==false)
			{
				// Any name with no installed match is replaced by Webdings through the ref
				// parameter.
				fontname="Webdings";
			}
		}
}
}
