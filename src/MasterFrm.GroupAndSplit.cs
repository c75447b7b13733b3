/*
 * Takes apart and rebuilds PowerPoint shapes on slides and masters, and breaks strings or text
 * ranges into pieces. ReGroupImg clears the shared strGroup field and calls UnGroupImg, which
 * ungroups text-holding groups recursively and appends the names of the pieces without text, each
 * followed by ';'. ReGroupImg then groups those names again, so text-holding pieces are left
 * loose. AdjustTextBox, AdjustShape and AdjustMasterShape call a single-change pass over and over
 * until it returns true. A pass such as SplitShape moves the text of one shape into a new text box
 * and returns false at once, because the shape collection it was walking has changed. The
 * selection, view and text-box code acts on the active PowerPoint window, so the slide being
 * worked on must be the one shown there.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
namespace MelraRex
{
	public partial class MasterFrm : System.Windows.Forms.Form
	{

		/// <summary>
		/// Ungroups pptShape only when it is a group and ShapeHasText reports text in it, then
		/// handles each member. A nested group is handed back to this method. For any other member,
		/// the group's animation is copied onto it, and its name is added to strGroup unless it
		/// counts as holding text. A group that is not ungrounded is judged as a single shape, and
		/// its own name may go into strGroup.
		/// </summary>
		private void UnGroupImg(PowerPoint.Shape pptShape)
		{
			bool ungroup = false;
			try
			{
				// Reading GroupItems throws when the shape is not a group. The catch then leaves
				// ungroup false, so non-groups are never ungrouped here.
				int itemCount = pptShape.GroupItems.Count;
				// A group with text is broken up. A group without text stays whole and is sorted
				// the same way as a single member below.
				if(this.ShapeHasText(pptShape))
					
					ungroup = true;
				else
				{
					bool holdsText = false;
					// Text boxes count as holding text only when unrotated. A rotated text box is
					// treated like a picture and goes into the regroup list.
					if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
					{
						if(pptShape.Rotation != 0.0)
							holdsText = false;
						else 
							holdsText = true;	
					}
					else if ( pptShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && pptShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
						holdsText = true;
						
					// Shapes without text are listed for regrouping. Text shapes stay out of the
					// list, and a text shape with no visible line or fill is brought to the front
					// of the z-order.
					if(holdsText != true)
						strGroup = strGroup + pptShape.Name + ";" ;
					else 
						if(pptShape.Line.Visible != Microsoft.Office.Core.MsoTriState.msoTrue && pptShape.Fill.Visible != Microsoft.Office.Core.MsoTriState.msoTrue)
						pptShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoBringToFront);
					ungroup = false;
					
				}
			}
			catch(Exception)
			{
				ungroup = false;
					
			}
				
			if(ungroup == true)
			{
				// The group's entry effect, animate flag and order are read before Ungroup, which
				// replaces the group with its members. The members then receive these settings.
				PowerPoint.PpEntryEffect orgEntryEffect;
				Microsoft.Office.Core.MsoTriState orgAnimate;
				int orgOrder = 0;
				orgEntryEffect = pptShape.AnimationSettings.EntryEffect;
				orgAnimate = pptShape.AnimationSettings.Animate;
				if(pptShape.AnimationSettings.Animate == Microsoft.Office.Core.MsoTriState.msoTrue)
					orgOrder = pptShape.AnimationSettings.AnimationOrder;

				PowerPoint.ShapeRange pptRange;
				pptRange = pptShape.Ungroup();
				// ShapeRange indexes start at 1, so the loop runs from 1 to Count inclusive.
				for(int i =1 ; i <= pptRange.Count ; i++ )
				{
					if(pptRange[i].Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
						this.UnGroupImg(pptRange[i]);
					else
					{
						bool holdsText	= false;
						if(pptRange[i].Type == Microsoft.Office.Core.MsoShapeType.msoTextBox)
						{
							if(pptRange[i].Rotation != 0.0 )
								holdsText	= false;
							else 
								holdsText = true;	
						}
						else if(pptRange[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && pptRange[i].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue || (pptRange[i].AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRightArrow  && pptRange[i].Rotation > 90))
							holdsText = true;
							
						if(holdsText != true)
							strGroup = strGroup + pptRange[i].Name + ";" ;
						else 
							if(pptRange[i].Line.Visible != Microsoft.Office.Core.MsoTriState.msoTrue && pptRange[i].Fill.Visible != Microsoft.Office.Core.MsoTriState.msoTrue)
							pptRange[i].ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoBringToFront);
						// A member that rejects an animation setting is skipped silently, and the
						// loop goes on with the next member.
						try
						{

							if(orgAnimate == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								pptRange[i].AnimationSettings.Animate = Microsoft.Office.Core.MsoTriState.msoTrue;
								pptRange[i].AnimationSettings.EntryEffect = orgEntryEffect;
								// Every animated member gets the same AnimationOrder as the group.
								// Whatever PowerPoint does with equal orders decides their final
								// sequence.
								pptRange[i].AnimationSettings.AnimationOrder = orgOrder ; 
							}
							else
								pptRange[i].AnimationSettings.Animate = Microsoft.Office.Core.MsoTriState.msoFalse;		
						}
						catch
						{
							
							}
					}
					

				}
					
			}
			
		}

		/// <summary>
		/// Splits pptShape with UnGroupImg and groups the pieces without text into one new group,
		/// which takes over the original animation. The return value is true in every case,
		/// including when grouping fails.
		/// </summary>
		private bool ReGroupImg(PowerPoint.Shape pptShape,PowerPoint.Slide sld)
		{
			
			// Select acts on the active window, so the window is switched to slide view and moved
			// to this slide before any shapes are selected.
			ActiveDocObj.Application.ActiveWindow.ViewType=PowerPoint.PpViewType.ppViewSlide;
			ActiveDocObj.Application.ActiveWindow.View.GotoSlide(sld.SlideIndex);

			// The original animation is saved before UnGroupImg runs, since that call may remove
			// pptShape from the slide.
			int orgOrder = 0;
			PowerPoint.PpEntryEffect orgEntryEffect;
			Microsoft.Office.Core.MsoTriState orgAnimate;
			orgEntryEffect = pptShape.AnimationSettings.EntryEffect;
			orgAnimate = pptShape.AnimationSettings.Animate;
			if(orgAnimate == Microsoft.Office.Core.MsoTriState.msoTrue)
				orgOrder = pptShape.AnimationSettings.AnimationOrder;

			// UnGroupImg only appends to strGroup, so the field is cleared first. Otherwise names
			// left over from an earlier call would join this group.
			strGroup = "";
			this.UnGroupImg(pptShape);

			char[] delimiter = {';'};
			// Each name is followed by ';'; the empty entry after the last one is dropped.
			string[] sArray =strGroup.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

			try
			{
				// Shapes are looked up by name. An unknown name, or fewer than two names (grouping
				// needs at least two shapes), makes this block throw, and the catch below hides
				// it. The shapes then stay ungrouped.
				PowerPoint.ShapeRange pptRange = sld.Shapes.Range(sArray);
				pptRange.Select(Microsoft.Office.Core.MsoTriState.msoTrue);
				PowerPoint.Shape grpShape = pptRange.Group();
				
				// An animated original gives the new group the same order and entry effect. An
				// unanimated original leaves the group as PowerPoint created it.
				if(orgAnimate == Microsoft.Office.Core.MsoTriState.msoTrue)
				{
				grpShape.AnimationSettings.Animate = Microsoft.Office.Core.MsoTriState.msoTrue;
				grpShape.AnimationSettings.AnimationOrder = orgOrder ; 
				grpShape.AnimationSettings.EntryEffect = orgEntryEffect;
				}
			}
			catch(Exception)
			{
				}
			return true;
			

		}

		
		/// <summary>
		/// Recursively ungroups groups that ShapeHasText reports as holding text, like UnGroupImg,
		/// but collects no names and changes no z-order. Non-groups and groups without text are
		/// left unchanged.
		/// </summary>
		private void UnGroup(PowerPoint.Shape pptShape)
		{
			bool ungroup = false;
			
			try
			{
				// Reading GroupItems throws for a shape that is not a group. The catch then leaves
				// ungroup false.
				int itemCount = pptShape.GroupItems.Count;
				if(this.ShapeHasText(pptShape))
					
					ungroup = true;
				else
				{
					
					ungroup = false;
					
				}
			}
			catch(Exception)
			{
				ungroup = false;

			}
				
			if(ungroup == true)
			{
				PowerPoint.PpEntryEffect orgEntryEffect;
				Microsoft.Office.Core.MsoTriState orgAnimate;
				int orgOrder = 0;
				orgEntryEffect = pptShape.AnimationSettings.EntryEffect;
				orgAnimate = pptShape.AnimationSettings.Animate;
				// The group's animation is captured before Ungroup removes the group.
				if(pptShape.AnimationSettings.Animate == Microsoft.Office.Core.MsoTriState.msoTrue)
					orgOrder = pptShape.AnimationSettings.AnimationOrder;
				PowerPoint.ShapeRange pptRange = pptShape.Ungroup();
				for(int i = 1 ; i <= pptRange.Count ; i++)
				{
					if(pptRange[i].Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
					{
						
					
						this.UnGroup(pptRange[i]);
						
						
					}
					else
					{
						// When the group was animated, only the entry effect is copied; each
						// member's Animate flag and order are not set here. A failure is shown in
						// a message box, and the loop then continues.
						try
						{

							if(orgAnimate == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								pptRange[i].AnimationSettings.EntryEffect = orgEntryEffect;
							}
							else
								pptRange[i].AnimationSettings.Animate = Microsoft.Office.Core.MsoTriState.msoFalse;		
						}
						catch (Exception oErr)
						{
							MessageBox.Show(oErr.GetBaseException().ToString());
						}
						
					}
					
				}
				
			}
			
		}

		/// <summary>
		/// Groups every line shape on the slide that has no animation. The result is false if the
		/// range, selection or grouping throws, for example when fewer than two such lines exist.
		/// Unlike GroupAllConnector, it does not switch the window to the slide first.
		/// </summary>
		private bool GroupAllPics(PowerPoint.Slide sld)
		{
			string shapeNames = "";

			char[] delimiter = {';'};

			foreach(PowerPoint.Shape pptShape in sld.Shapes)
			{
				// Animated lines are left out so their own animation order is kept.
				if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoLine && pptShape.AnimationSettings.Animate ==Microsoft.Office.Core.MsoTriState.msoFalse)
				{
					shapeNames = shapeNames + pptShape.Name + ";";
				}
			}

			// The empty entry after the trailing ';' is dropped.
			string[] names =shapeNames.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

			

			try
			{
				PowerPoint.ShapeRange pptRange = sld.Shapes.Range(names);
				pptRange.Select(Microsoft.Office.Core.MsoTriState.msoTrue);
				pptRange.Group();
			}
			catch(Exception )
			{
				return false;
				}
			return true;	
		}

		/// <summary>
		/// Groups every unanimated connector on the slide into one group. The window is first
		/// switched to slide view and moved to this slide so that Select can act on it. The result
		/// is false on any failure, including when fewer than two connectors qualify.
		/// </summary>
		private bool GroupAllConnector(PowerPoint.Slide sld)
		{
			string shapeNames = "";

			char[] delimiter = {';'};

			foreach(PowerPoint.Shape pptShape in sld.Shapes)
			{
				if(pptShape.Connector == Microsoft.Office.Core.MsoTriState.msoTrue && pptShape.AnimationSettings.Animate ==Microsoft.Office.Core.MsoTriState.msoFalse)
				{
					shapeNames = shapeNames + pptShape.Name + ";";
				}
			}

			string[] names =shapeNames.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

			

			try
			{
				PowerPoint.ShapeRange pptRange = sld.Shapes.Range(names);
				ActiveDocObj.Application.ActiveWindow.ViewType=PowerPoint.PpViewType.ppViewSlide;
				ActiveDocObj.Application.ActiveWindow.View.GotoSlide(sld.SlideIndex);

				pptRange.Select(Microsoft.Office.Core.MsoTriState.msoTrue);
				pptRange.Group();
			}
			catch(Exception )
			{
				return false;
				}
			return true;	
		}


		/// <summary>
		/// Calls SplitTextBox until it returns true. Each false result means one change was made
		/// and the slide must be scanned again.
		/// </summary>
		public void AdjustTextBox(PowerPoint.Slide sldObj)
		{
			bool done = false;
			while(done == false)
			{
				done = SplitTextBox(sldObj);
			}
		}



		/// <summary>
		/// Cuts each non-null line longer than 120 characters into its first 120 characters and the
		/// rest. The rest is not cut again, so a 300-character line gives 120 and 180. The result
		/// holds room for five extra pieces and ends in nulls. If more than five lines are cut, the
		/// index runs past the array, the catch ends the work, and the pieces gathered so far are
		/// returned.
		/// </summary>
		public string[] SplitTextFurther(string[] Line)
		{
			
			int sIndex=0;
			int LenOfArray=Line.Length;
			string[] Paragraph = new String[LenOfArray+5];
					
			try
			{
				int Index;
				int pIndex = 0;
				for(Index=0; Index<Line.Length; Index++)
				{
					sIndex = 0;
					if(Line[Index] != null)
					{
						if(Line[Index].Length > 120)
						{
							// Example: a 150-character line gives characters 0 to 119 as the first
							// piece and 120 to 149 as the second.
							Paragraph[pIndex++]=(new string(Line[Index].Substring(sIndex,120-sIndex).ToCharArray()));
							sIndex = 120;
						}
						Paragraph[pIndex++]=(new string(Line[Index].Substring(sIndex).ToCharArray()));
					}
				}
			}
			catch(Exception ){}
			
			return Paragraph;
		}

		/// <summary>
		/// Cuts each line at its first tab into the text before the tab and the text after it,
		/// dropping the tab. Null entries and entries that are a lone tab are skipped. Only the
		/// first tab is used, so "a\tb\tc" gives "a" and "b\tc". A tab at position 0 is not cut,
		/// because IndexOf must be greater than 0. The array has five spare slots and trailing
		/// nulls; overflow is caught as in SplitTextFurther.
		/// </summary>
		public string[] SplitTab(string[] Line)
		{
			
			int sIndex=0;
			int LenOfArray=Line.Length;
			string[] Paragraph = new String[LenOfArray+5];
					
			try
			{
				int Index;
				int pIndex = 0;
				for(Index=0; Index<Line.Length; Index++)
				{
					sIndex = 0;
					if(Line[Index] != null && Line[Index] != "\t")
					{
						if(Line[Index].IndexOf("\t") >0)
						{
							int xIndex = Line[Index].IndexOf("\t");
							Paragraph[pIndex++]=(new string(Line[Index].Substring(sIndex,xIndex-sIndex).ToCharArray()));
							sIndex = xIndex +1;
						}
						Paragraph[pIndex++]=(new string(Line[Index].Substring(sIndex).ToCharArray()));
					}
				}
			}
			catch(Exception ){}
			
			return Paragraph;
		}

		/// <summary>
		/// Splits text at paragraph and line breaks (\r, \n, \v) and wherever the font changes
		/// between adjacent characters. The array is sized to the run count plus the text's
		/// length plus 10, more than the pieces there can be.
		/// </summary>
		public string[] SplitTextfromRange(PowerPoint.TextRange Line)
		{

			int sIndex=0;
			int LenOfArray=Line.Runs(-1,-1).Count;
			string[] Paragraph = new String[LenOfArray+Line.Text.Length+10];

			try
			{
				int Index;
				int pIndex = 0;
				// Starts at 1 because each character is compared with the one before it.
				// Text[Index] is 0-based, while Characters(...) is 1-based, so the character
				// before it is Characters(Index,1) and the character itself Characters(Index+1,1).
				for(Index=1; Index<Line.Text.Length; Index++)
				{
				
					
					// A break character closes the current piece and is dropped, with the next
					// piece starting after it. For "ab\rcd" this gives "ab", then "cd" from the
					// final step. Two breaks in a row, such as \r\n, produce an empty piece. A
					// break at position 0 is never tested, so it stays inside the first piece.
					if(Line.Text[Index]=='\r' ||  Line.Text[Index]=='\n' || Line.Text[Index]=='\v')
					{
							
						Paragraph[pIndex++]=(new string(Line.Text.Substring(sIndex,Index-sIndex).ToCharArray()));
						sIndex = Index+1;
						
					
					}
					else
					{
					
						// A and B are the fonts of the characters at 0-based positions Index-1 and
						// Index. When they differ, the piece ends before Index. For "abCD" with a
						// new font at C, Index 2 yields "ab" and the next piece starts at "C". A
						// font change right after a break can yield an empty piece.
						PowerPoint.Font A,B;
						A = Line.Characters(Index,1).Font;
						B = Line.Characters(Index+1,1).Font;
						if(A.Name != B.Name || 
							A.Color.RGB != B.Color.RGB || 
							A.Size != B.Size ||
							A.Bold != B.Bold ||
							(A.Bold == Microsoft.Office.Core.MsoTriState.msoTrue && B.Bold == Microsoft.Office.Core.MsoTriState.msoFalse) ||
							(A.Bold == Microsoft.Office.Core.MsoTriState.msoFalse && B.Bold == Microsoft.Office.Core.MsoTriState.msoTrue) ||
							A.Italic != B.Italic ||
							A.Underline != B.Underline ||
							(A.Superscript == Microsoft.Office.Core.MsoTriState.msoTrue && B.Superscript == Microsoft.Office.Core.MsoTriState.msoFalse) ||
							(A.Superscript == Microsoft.Office.Core.MsoTriState.msoFalse && B.Superscript == Microsoft.Office.Core.MsoTriState.msoTrue)
							)
						{
							Paragraph[pIndex++]=(new string(Line.Text.Substring(sIndex,Index-sIndex).ToCharArray()));
							sIndex = Index;
						}

					}
				}
				// Whatever follows the last cut becomes the final piece. Empty text skips the loop
				// and gives a single empty piece.
				Paragraph[pIndex++]=(new string(Line.Text.Substring(sIndex).ToCharArray()));
			}
			catch(Exception)
			{
				// On any COM or index failure the user sees a message, and the pieces gathered so
				// far are returned with nulls after them.
				MessageBox.Show("Error with Text formatting");
			}

			return Paragraph;
		}

		

		/// <summary>
		/// First runs SplitShapeMixed until it reports no more work. It then runs
		/// RemoveInvisibleShapes until that also returns true. Each loop ends only when its pass
		/// returns true.
		/// </summary>
		public void AdjustShape(PowerPoint.Slide sldObj)
		{

			bool done = false;

			while(done == false)
			{
				done = SplitShapeMixed(sldObj);
			}

			done = false;
			while(done == false)
			{
				done = RemoveInvisibleShapes(sldObj);
			}
			
		}


		/// <summary>
		/// Finds the first shape with text that is neither a text box nor a placeholder. Its text
		/// goes into a new borderless text box placed over the text area, the shape's own text is
		/// deleted, and false is returned. True means no such shape is left. Deleting the text is
		/// what keeps the next pass from picking the same shape again.
		/// </summary>
		public bool SplitShape_old(PowerPoint.Slide sldObj)
		{
			int noOfShapes = sldObj.Shapes.Count;
			PowerPoint.Shape pptShape=null;
			for(int index=1;index <= noOfShapes ; index++)
			{
				pptShape = sldObj.Shapes[index];
				if(pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoTextBox &&
					pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
				{
					
					if(pptShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && pptShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
					{
						float heading_rotation = pptShape.Rotation;
						float lOrg,tOrg;
						float Shape_Y,Shape_X,Shape_Width,Shape_Height;
						float TextShape_X,TextShape_Y;
						float TextShape_Width,TextShape_Height;
						float org_LMargin,org_TMargin;
						lOrg = pptShape.Left;
						tOrg = pptShape.Top;
						TextShape_X = Shape_X = pptShape.Left;
						TextShape_Y = Shape_Y = pptShape.Top;
						Shape_Width = pptShape.Width;
						Shape_Height = pptShape.Height;
						TextShape_Height = pptShape.Height;
						TextShape_Width = pptShape.Width;
						org_LMargin = pptShape.TextFrame.MarginLeft;
						org_TMargin = pptShape.TextFrame.MarginTop;

						// For callouts the text box covers only the body, not the pointer.
						// Adjustments[1] is read as a fraction of the size. A right-arrow callout
						// 200 wide with an adjustment of 0.6 gets a box 120 wide. When flipped
						// horizontally, that box starts 0.4×200 = 80 points to the right.
						if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape)
						{
							if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRightArrowCallout)
							{
								if(pptShape.HorizontalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_X = Shape_X + ((1-pptShape.Adjustments[1])*pptShape.Width);
								TextShape_Width = pptShape.Width*pptShape.Adjustments[1];

							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeLeftArrowCallout)
							{
								TextShape_X = Shape_X + (pptShape.Width*pptShape.Adjustments[1]);
								if(pptShape.HorizontalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_X = Shape_X;
								TextShape_Width = ((1-pptShape.Adjustments[1])*pptShape.Width);
							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeUpArrowCallout)
							{
								// For an up-arrow callout with height 100 and an adjustment of
								// 0.3, the box is 70 high and starts 30 points down. When flipped
								// vertically, it starts at the top instead.
								TextShape_Height = (1-pptShape.Adjustments[1])*pptShape.Height;
								TextShape_Y = Shape_Y + (pptShape.Height - TextShape_Height);
								if(pptShape.VerticalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_Y = Shape_Y;
							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeDownArrowCallout)
							{
								if(pptShape.VerticalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_Y = Shape_Y + (pptShape.Height*(1-pptShape.Adjustments[1]));
								TextShape_Height = pptShape.Adjustments[1]*pptShape.Height;

							}

							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeOvalCallout)
							{
								// For an oval callout 100 wide, the box is 73 wide and starts
								// (100−73)/2 = 13.5 points in. It starts 18% of the height down
								// and is 80% of the height tall.
								TextShape_Y = Shape_Y + (0.18F*pptShape.Height);
								TextShape_X = Shape_X + ((pptShape.Width - (0.73F*pptShape.Width))/2);
								TextShape_Width = 0.73F*pptShape.Width;
								TextShape_Height = 0.80F*pptShape.Height;

								
							}
							else
							{
								TextShape_Height = Shape_Height;
								TextShape_Width = Shape_Width+2;

									
							}
						}
						
						PowerPoint.Shape NewTextBox;
						int OrgZPos = pptShape.ZOrderPosition;
						NewTextBox = sldObj.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal,TextShape_X,TextShape_Y,
						TextShape_Width,TextShape_Height);
						// The text goes through the clipboard, which keeps its formatting but
						// overwrites whatever the clipboard held before. The final character of
						// the pasted range is then deleted.
						pptShape.TextFrame.TextRange.Copy();
						NewTextBox.TextFrame.TextRange.Paste();
			
						int OrgNoChar = NewTextBox.TextFrame.TextRange.Characters(-1,-1).Count;
						NewTextBox.TextFrame.TextRange.Characters(OrgNoChar).Delete();
						
						pptShape.TextFrame.TextRange.Delete();
						// Plain autoshapes wider than 20 get a box laid over the whole shape with
						// a small offset and the shape's margins and anchors. A centred horizontal
						// anchor doubles the top margin, and a middle vertical anchor doubles the
						// left margin.
						if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeOvalCallout &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeDownArrowCallout &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeUpArrowCallout &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeLeftArrowCallout &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeRightArrowCallout &&
							pptShape.Width > 20)
						{
							NewTextBox.Left = lOrg+4;
							NewTextBox.Top = tOrg+1;
							NewTextBox.Height = Shape_Height;
							NewTextBox.Width = Shape_Width+2;
							NewTextBox.TextFrame.MarginLeft = org_LMargin;
							NewTextBox.TextFrame.MarginTop = org_TMargin;
							NewTextBox.TextFrame.VerticalAnchor = pptShape.TextFrame.VerticalAnchor;
							if(pptShape.TextFrame.HorizontalAnchor== Microsoft.Office.Core.MsoHorizontalAnchor.msoAnchorCenter)
								NewTextBox.TextFrame.MarginTop = 2.0F * pptShape.TextFrame.MarginTop;
							if(pptShape.TextFrame.VerticalAnchor == Microsoft.Office.Core.MsoVerticalAnchor.msoAnchorMiddle)
								NewTextBox.TextFrame.MarginLeft = 2.0F * pptShape.TextFrame.MarginLeft;
							NewTextBox.TextFrame.HorizontalAnchor = pptShape.TextFrame.HorizontalAnchor;					
						}
					
					

						NewTextBox.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;			
						NewTextBox.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;			

						// Non-callouts are shifted right and down by their line weight, then set
						// back to the saved size. Callouts move 2 points up and left.
						if(pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoCallout)
						{
							pptShape.Left = lOrg + pptShape.Line.Weight;
							pptShape.Top = tOrg + pptShape.Line.Weight;
							pptShape.Width = Shape_Width;
							pptShape.Height = Shape_Height;
						}
						else 
						{
							pptShape.Left = lOrg-2;
							pptShape.Top = tOrg-2;
						}

						// An animated shape's text box follows one step later in the animation
						// order. When the shape has a visible fill or line, the text wipes in from
						// the left with no delay. Otherwise the text box copies the shape's own
						// entry effect.
						try
						{
							NewTextBox.AnimationSettings.Animate = pptShape.AnimationSettings.Animate;
							if(pptShape.AnimationSettings.Animate ==Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								NewTextBox.AnimationSettings.AnimationOrder = pptShape.AnimationSettings.AnimationOrder +1; 
								if(pptShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue || pptShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									NewTextBox.AnimationSettings.EntryEffect = PowerPoint.PpEntryEffect.ppEffectWipeLeft;
									NewTextBox.AnimationSettings.AdvanceMode = PowerPoint.PpAdvanceMode.ppAdvanceOnTime;
									NewTextBox.AnimationSettings.AdvanceTime = 0;
								}
								else
									NewTextBox.AnimationSettings.EntryEffect = pptShape.AnimationSettings.EntryEffect;
									
							}
						}
						catch
						{
						}
						
					

						NewTextBox.Rotation = heading_rotation;
				

						// A new text box sits at the top of the z-order. It is sent back one step
						// at a time until it lies just above the original shape. A shape at
						// position 3 on a 5-shape slide leaves the text box at 4.
						while(NewTextBox.ZOrderPosition > (OrgZPos+1)  )
							NewTextBox.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendBackward);
						// A shape with neither a fill nor a line would show nothing once its text
						// is gone, so it is deleted.
						if(pptShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoFalse &&pptShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoFalse)
							pptShape.Delete();
						 // Stops after a single shape, because the added text box and any deletion
						 // change the count and indexes this loop relies on.
						 return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Does the same single-shape pass as SplitShape_old, with several differences. Autoshapes
		/// with no visible line and no fill keep their text. The text box turns on word wrap and is
		/// placed without the extra offsets. Shape shifting depends on the PowerPoint version, and
		/// ovals and flowchart connectors keep their original place.
		/// </summary>
		public bool SplitShape(PowerPoint.Slide sldObj)
		{
			int noOfShapes = sldObj.Shapes.Count;
			PowerPoint.Shape pptShape=null;
			for(int index=1;index <= noOfShapes ; index++)
			{
				pptShape = sldObj.Shapes[index];
				bool lineBool = false;
				if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape && pptShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoFalse && pptShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoFalse)
					lineBool = true;
				if(pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoTextBox &&
					pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoPlaceholder && !lineBool)
				{
					
					if(pptShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && pptShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
					{
						float heading_rotation = pptShape.Rotation;
						float lOrg,tOrg;
						float Shape_Y,Shape_X,Shape_Width,Shape_Height;
						float TextShape_X,TextShape_Y;
						float TextShape_Width,TextShape_Height;
						float org_LMargin,org_TMargin;
						lOrg = pptShape.Left;
						tOrg = pptShape.Top;
						TextShape_X = Shape_X = pptShape.Left;
						TextShape_Y = Shape_Y = pptShape.Top;
						Shape_Width = pptShape.Width;
						Shape_Height = pptShape.Height;
						TextShape_Height = pptShape.Height;
						TextShape_Width = pptShape.Width;
						org_LMargin = pptShape.TextFrame.MarginLeft;
						org_TMargin = pptShape.TextFrame.MarginTop;

						if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape)
						{
							if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRightArrowCallout)
							{
								if(pptShape.HorizontalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_X = Shape_X + ((1-pptShape.Adjustments[1])*pptShape.Width);
								TextShape_Width = pptShape.Width*pptShape.Adjustments[1];

							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeLeftArrowCallout)
							{
								TextShape_X = Shape_X + (pptShape.Width*pptShape.Adjustments[1]);
								if(pptShape.HorizontalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_X = Shape_X;
								TextShape_Width = ((1-pptShape.Adjustments[1])*pptShape.Width);
							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeUpArrowCallout)
							{
								TextShape_Height = (1-pptShape.Adjustments[1])*pptShape.Height;
								TextShape_Y = Shape_Y + (pptShape.Height - TextShape_Height);
								if(pptShape.VerticalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_Y = Shape_Y;
							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeDownArrowCallout)
							{
								if(pptShape.VerticalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_Y = Shape_Y + (pptShape.Height*(1-pptShape.Adjustments[1]));
								TextShape_Height = pptShape.Adjustments[1]*pptShape.Height;

							}

							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeOvalCallout)
							{
								TextShape_Y = Shape_Y + (0.18F*pptShape.Height);
								TextShape_X = Shape_X + ((pptShape.Width - (0.73F*pptShape.Width))/2);
								TextShape_Width = 0.73F*pptShape.Width;
								TextShape_Height = 0.80F*pptShape.Height;

								
							}
							else
							{
								TextShape_Height = Shape_Height;
								TextShape_Width = Shape_Width+2;

									
							}
						}
						
						PowerPoint.Shape NewTextBox;
						int OrgZPos = pptShape.ZOrderPosition;

						// The text box is added to the slide range selected in the active window,
						// not to sldObj directly. The caller must therefore have sldObj selected
						// there, or the box lands on another slide.
						NewTextBox = sldObj.Application.ActiveWindow.Selection.SlideRange.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal,TextShape_X,TextShape_Y,
							TextShape_Width,TextShape_Height);


						pptShape.TextFrame.TextRange.Copy();
						NewTextBox.TextFrame.TextRange.Paste();
			
						int OrgNoChar = NewTextBox.TextFrame.TextRange.Characters(-1,-1).Count;
						NewTextBox.TextFrame.TextRange.Characters(OrgNoChar).Delete();
						
						pptShape.TextFrame.TextRange.Delete();
						if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeOvalCallout &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeDownArrowCallout &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeUpArrowCallout &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeLeftArrowCallout &&
							pptShape.AutoShapeType != Microsoft.Office.Core.MsoAutoShapeType.msoShapeRightArrowCallout &&
							pptShape.Width > 20)
						{
							NewTextBox.Left = lOrg;
							NewTextBox.Top = tOrg;
							NewTextBox.Height = Shape_Height;
							NewTextBox.Width = Shape_Width+2;
							NewTextBox.TextFrame.MarginLeft = org_LMargin;
							NewTextBox.TextFrame.MarginTop = org_TMargin;
							NewTextBox.TextFrame.VerticalAnchor = pptShape.TextFrame.VerticalAnchor;
							if(pptShape.TextFrame.HorizontalAnchor== Microsoft.Office.Core.MsoHorizontalAnchor.msoAnchorCenter)
								NewTextBox.TextFrame.MarginTop = 2.0F * pptShape.TextFrame.MarginTop;
							if(pptShape.TextFrame.VerticalAnchor == Microsoft.Office.Core.MsoVerticalAnchor.msoAnchorMiddle)
								NewTextBox.TextFrame.MarginLeft = 2.0F * pptShape.TextFrame.MarginLeft;
							NewTextBox.TextFrame.HorizontalAnchor = pptShape.TextFrame.HorizontalAnchor;					
						}
					
					

						NewTextBox.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;			
						NewTextBox.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;			
				
						NewTextBox.TextFrame.WordWrap = Microsoft.Office.Core.MsoTriState.msoTrue;

						if(pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoCallout)
						{
							float tf;
							// Version is compared as a string. Only "11.0" shifts the shape by
							// three times its line weight; every other version shifts it by one
							// line weight. Callout-type shapes are not moved in this method.
							if(PowerPointAppObj.Version != "11.0")
								tf = 1;
							else 
								tf = 3;
							pptShape.Left = lOrg + (tf*pptShape.Line.Weight);
							pptShape.Top = tOrg + (tf*pptShape.Line.Weight);
							pptShape.Width = Shape_Width;
							pptShape.Height = Shape_Height;
						}
						// Ovals and flowchart connectors are put back at their original corner,
						// undoing the shift above. Their text boxes start at that same corner.
						if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeFlowchartConnector || pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeOval)

						{
							pptShape.Left = lOrg ;
							pptShape.Top = tOrg ;
							NewTextBox.Left = lOrg;
							NewTextBox.Top = tOrg;

						}

						try
						{
							NewTextBox.AnimationSettings.Animate = pptShape.AnimationSettings.Animate;
							if(pptShape.AnimationSettings.Animate ==Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								NewTextBox.AnimationSettings.AnimationOrder = pptShape.AnimationSettings.AnimationOrder +1; 
								if(pptShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue || pptShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									NewTextBox.AnimationSettings.EntryEffect = PowerPoint.PpEntryEffect.ppEffectWipeLeft;
									NewTextBox.AnimationSettings.AdvanceMode = PowerPoint.PpAdvanceMode.ppAdvanceOnTime;
									NewTextBox.AnimationSettings.AdvanceTime = 0;
								}
								else
									NewTextBox.AnimationSettings.EntryEffect = pptShape.AnimationSettings.EntryEffect;
									
							}
						}
						catch
						{
						}
						
					

						NewTextBox.Rotation = heading_rotation;
				

						while(NewTextBox.ZOrderPosition > (OrgZPos+1)  )
							NewTextBox.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendBackward);
						if(pptShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoFalse &&pptShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoFalse)
							pptShape.Delete();
						 return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Works like SplitShape_old on one shape per call, with some differences. Only the five
		/// callout kinds get a reshaped text box. Every autoshape, callouts included, then gets the
		/// full-size layout offset by 1 point. Only the animate flag and order are carried over. It
		/// returns false after one change and true when none remain.
		/// </summary>
		public bool TextFormat(PowerPoint.Slide sldObj)
		{
			int noOfShapes = sldObj.Shapes.Count;
			PowerPoint.Shape pptShape=null;
			for(int index=1;index <= noOfShapes ; index++)
			{
				pptShape = sldObj.Shapes[index];
				if(pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoTextBox &&
					pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
				{
					
					if(pptShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && pptShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
					{
						float heading_rotation = pptShape.Rotation;
						float lOrg,tOrg;
						float Shape_Y,Shape_X,Shape_Width,Shape_Height;
						float TextShape_X,TextShape_Y;
						float TextShape_Width,TextShape_Height;
						float org_LMargin,org_TMargin;
						lOrg = pptShape.Left;
						tOrg = pptShape.Top;
						TextShape_X = Shape_X = pptShape.Left;
						TextShape_Y = Shape_Y = pptShape.Top;
						Shape_Width = pptShape.Width;
						Shape_Height = pptShape.Height;
						TextShape_Height = pptShape.Height;
						TextShape_Width = pptShape.Width;
						org_LMargin = pptShape.TextFrame.MarginLeft;
						org_TMargin = pptShape.TextFrame.MarginTop;

						if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape)
						{
							if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRightArrowCallout)
							{
								if(pptShape.HorizontalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_X = Shape_X + ((1-pptShape.Adjustments[1])*pptShape.Width);
								TextShape_Width = pptShape.Width*pptShape.Adjustments[1];

							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeLeftArrowCallout)
							{
								TextShape_X = Shape_X + (pptShape.Width*pptShape.Adjustments[1]);
								if(pptShape.HorizontalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_X = Shape_X;
								TextShape_Width = ((1-pptShape.Adjustments[1])*pptShape.Width);
							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeUpArrowCallout)
							{
								TextShape_Height = (1-pptShape.Adjustments[1])*pptShape.Height;
								TextShape_Y = Shape_Y + (pptShape.Height - TextShape_Height);
								if(pptShape.VerticalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_Y = Shape_Y;
							}
							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeDownArrowCallout)
							{
								if(pptShape.VerticalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
									TextShape_Y = Shape_Y + (pptShape.Height*(1-pptShape.Adjustments[1]));
								TextShape_Height = pptShape.Adjustments[1]*pptShape.Height;

							}

							else if(pptShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeOvalCallout)
							{
								TextShape_Y = Shape_Y + (0.18F*pptShape.Height);
								TextShape_X = Shape_X + ((pptShape.Width - (0.73F*pptShape.Width))/2);
								TextShape_Width = 0.73F*pptShape.Width;
								TextShape_Height = 0.80F*pptShape.Height;

								
							}
						}
						
						PowerPoint.Shape NewTextBox;
						int OrgZPos = pptShape.ZOrderPosition;
						// As in SplitShape, the text box goes onto the slide range selected in the
						// active window.
						NewTextBox = sldObj.Application.ActiveWindow.Selection.SlideRange.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal,TextShape_X,TextShape_Y,
							TextShape_Width,TextShape_Height);
						pptShape.TextFrame.TextRange.Copy();
						NewTextBox.TextFrame.TextRange.Paste();
			
						int OrgNoChar = NewTextBox.TextFrame.TextRange.Characters(-1,-1).Count;
						NewTextBox.TextFrame.TextRange.Characters(OrgNoChar).Delete();
						
						pptShape.TextFrame.TextRange.Delete();
						if(pptShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape)
						{
							NewTextBox.Left = lOrg+1;
							NewTextBox.Top = tOrg+1;
							NewTextBox.Height = Shape_Height;
							NewTextBox.Width = Shape_Width;
							NewTextBox.TextFrame.MarginLeft = org_LMargin;
							NewTextBox.TextFrame.MarginTop = org_TMargin;
							NewTextBox.TextFrame.VerticalAnchor = pptShape.TextFrame.VerticalAnchor;
							if(pptShape.TextFrame.HorizontalAnchor== Microsoft.Office.Core.MsoHorizontalAnchor.msoAnchorCenter)
								NewTextBox.TextFrame.MarginTop = 2.0F * pptShape.TextFrame.MarginTop;
							if(pptShape.TextFrame.VerticalAnchor == Microsoft.Office.Core.MsoVerticalAnchor.msoAnchorMiddle)
								NewTextBox.TextFrame.MarginLeft = 2.0F * pptShape.TextFrame.MarginLeft;
							NewTextBox.TextFrame.HorizontalAnchor = pptShape.TextFrame.HorizontalAnchor;					
						}
					
					

						NewTextBox.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;			
						NewTextBox.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;			
				
						if(pptShape.Type != Microsoft.Office.Core.MsoShapeType.msoCallout)
						{
							pptShape.Left = lOrg + pptShape.Line.Weight;
							pptShape.Top = tOrg + pptShape.Line.Weight;
							pptShape.Width = Shape_Width;
							pptShape.Height = Shape_Height;
						}
						else 
						{
							pptShape.Left = lOrg-2;
							pptShape.Top = tOrg-2;
						}

						try
						{
							NewTextBox.AnimationSettings.Animate = pptShape.AnimationSettings.Animate;
							if(pptShape.AnimationSettings.Animate ==Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								NewTextBox.AnimationSettings.AnimationOrder = pptShape.AnimationSettings.AnimationOrder +1; 
								
							}
						}
						catch
						{
						}
						
					

						NewTextBox.Rotation = heading_rotation;
				

						while(NewTextBox.ZOrderPosition > (OrgZPos+1)  )
							NewTextBox.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendBackward);
						if(pptShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoFalse &&pptShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoFalse)
							pptShape.Delete();
						 return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Applies the same two-stage loop as AdjustShape to a slide master. SplitMasterShape and
		/// then RemoveInvisibleMasterShapes are each repeated until they return true.
		/// </summary>
		public void  AdjustMasterShape(PowerPoint.Master m)
		{

			bool done = false;

			while(done == false)
			{
				done = SplitMasterShape(m);
			}

			done = false;
			while(done == false)
			{
				done = RemoveInvisibleMasterShapes(m);
			}
			
			
		}
	    
	}


	}
