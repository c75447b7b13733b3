/*
 * Separates text from drawn shapes on PowerPoint slides and masters, and turns shapes into
 * exported images with XML records. There are two ways to split. In one, text is moved out of a
 * filled or outlined shape into a new textbox with no fill or line. In the other, a rectangle
 * carrying a textbox's formatting is placed behind the textbox, and the textbox's own fill and
 * line are hidden. The Split and Remove methods make at most one change per call and return false
 * after it, or true when a full pass finds nothing. Callers therefore repeat them until true, as
 * AdjustMasterTextBox does, because each change alters the Shapes collection and its indices.
 * Formatting moves between shapes through PickUp followed by Apply, which share the application's
 * format clipboard, so each PickUp must be applied before the next one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace MelraRex
{
	public partial class MasterFrm : System.Windows.Forms.Form
	{		
		/// <summary>
		/// Finds the first master shape that is neither a textbox nor a placeholder and still holds
		/// text, then moves that text into a new borderless textbox and returns false; returns true
		/// when no such shape is left. For arrow callouts the textbox covers only the callout body,
		/// using Adjustments[1] as a fraction of the shape's width or height.
		/// </summary>
		public bool SplitMasterShape(PowerPoint.Master m)
		{
			// The count is read once; this holds because the method returns as soon as it changes
			// the collection.
			int shpCount = m.Shapes.Count;

			PowerPoint.Shape pptShape = null;

			for( int j=1;j<=shpCount;j++)
			{
				pptShape = m.Shapes[j];
				if( pptShape.Type != MsoShapeType.msoTextBox && pptShape.Type != MsoShapeType.msoPlaceholder )
				{
					if( pptShape.HasTextFrame ==Microsoft.Office.Core.MsoTriState.msoTrue && pptShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue  )  //textbox
					{
						float rotation = pptShape.Rotation;

						float tLeft = pptShape.Left; //text Left
						float tTop =  pptShape.Top;  //text top   

						// The shape's box is saved so it can be written back after its text is
						// deleted, in case removing the text altered it.
						float sLeft = pptShape.Left;
						float sTop =  pptShape.Top;
						float sWidth = pptShape.Width;
						float sHeight = pptShape.Height;

						float textWidth = pptShape.Width;
						float textHeight = pptShape.Height;
									
						if( pptShape.Type == MsoShapeType.msoAutoShape )
						{
							if( pptShape.AutoShapeType == MsoAutoShapeType.msoShapeRightArrowCallout   )
							{
								if( pptShape.HorizontalFlip == MsoTriState.msoTrue )
									               tLeft = pptShape.Left + (1 - pptShape.Adjustments[1])*pptShape.Width;
    							
								// Right arrow callout: the body is the left part. Example: Width
								// 200 and Adjustments[1] 0.6 give textWidth 120; when flipped,
								// tLeft moves to Left + 0.4*200 = Left + 80.
								textWidth = pptShape.Width* pptShape.Adjustments[1];
							}
							else if( pptShape.AutoShapeType == MsoAutoShapeType.msoShapeLeftArrowCallout   )
							{
								// Left arrow callout: the body follows the arrow. Example: Width
								// 200 and Adjustments[1] 0.3 give tLeft = Left + 60 and textWidth
								// 140; when flipped, the body starts at Left.
								tLeft = pptShape.Left + pptShape.Width * pptShape.Adjustments[1];
								if( pptShape.HorizontalFlip == MsoTriState.msoTrue )
									tLeft = pptShape.Left;

								textWidth = (1 - pptShape.Adjustments[1])*pptShape.Width;
							}
							else if( pptShape.AutoShapeType == MsoAutoShapeType.msoShapeUpArrowCallout)
							{
								// Up arrow callout: the body sits at the bottom. Example: Height
								// 100 and Adjustments[1] 0.25 give textHeight 75 and tTop = Top +
								// 25; a vertical flip puts it back at Top.
								textHeight = (1 - pptShape.Adjustments[1])*pptShape.Height;
								tTop = pptShape.Top + (pptShape.Height - textHeight);
								if( pptShape.VerticalFlip == MsoTriState.msoTrue)
									tTop = pptShape.Top; //text top only
							}
							else if( pptShape.AutoShapeType == MsoAutoShapeType.msoShapeDownArrowCallout)
							{
								// Down arrow callout: the body stays at Top unless the shape is
								// flipped vertically, which moves it down by (1 - Adjustments[1])
								// of the height.
								if( pptShape.VerticalFlip == MsoTriState.msoTrue)
									tTop = pptShape.Top + pptShape.Height*(1 - pptShape.Adjustments[1]);
								
								textHeight = pptShape.Adjustments[1]*pptShape.Height;							
							}
						}

						// The new textbox is sized to the text area worked out above, not to the
						// whole shape.
						PowerPoint.Shape pptAddedShape = m.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal,
																		tLeft,tTop,textWidth, textHeight);
						//handle the mix
						pptShape.TextFrame.TextRange.Copy();
						// Copy and Paste go through the clipboard, so the text keeps its character
						// formatting.
						pptAddedShape.TextFrame.TextRange.Paste();
					
						// charCount is the number of characters in the pasted range; the next line
						// deletes the final character of that range.
						int charCount= pptAddedShape.TextFrame.TextRange.Characters(-1,-1).Count;
						pptAddedShape.TextFrame.TextRange.Characters(charCount,-1).Delete();
						// PickUp and Apply carry the original shape's formatting onto the textbox;
						// its fill and line are then hidden below so only the text shows.
						pptShape.PickUp();
						pptAddedShape.Apply();


						// Text is removed from the original so it is not drawn twice.
						pptShape.TextFrame.TextRange.Delete();

						//format back
						pptShape.Left = sLeft;
						pptShape.Top = sTop;
						pptShape.Width = sWidth;
						pptShape.Height = sHeight;
						pptAddedShape.Fill.Visible = MsoTriState.msoFalse;
						pptAddedShape.Line.Visible = MsoTriState.msoFalse;

						// A shape with neither fill nor line visible held nothing but the text, so
						// it is deleted.
						if( pptShape.Fill.Visible == MsoTriState.msoFalse &&  pptShape.Line.Visible == MsoTriState.msoFalse )
						{
							pptShape.Delete();
						}

						return false; //have to remove firstly
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Finds the first slide textbox or placeholder whose fill or line is visible and puts a
		/// rectangle with its formatting directly behind it. The box's own fill and line are then
		/// turned off, and the method returns false; it returns true when none is left. The
		/// rectangle is widened to fit the text when needed.
		/// </summary>
		public bool SplitTextBox( PowerPoint.Slide sldObj )
		{
			int shpCount = sldObj.Shapes.Count;

			PowerPoint.Shape pptShape = null;

			for( int j=1;j<=shpCount;j++)
			{
				pptShape = sldObj.Shapes[j];
				if( pptShape.Type == MsoShapeType.msoTextBox || pptShape.Type == MsoShapeType.msoPlaceholder ) 
				{
					if( pptShape.Fill.Visible !=Microsoft.Office.Core.MsoTriState.msoFalse || pptShape.Line.Visible != Microsoft.Office.Core.MsoTriState.msoFalse )  //textbox
					{
						float tLeft = pptShape.Left;
						float tTop =  pptShape.Top;

						//calculate textbox size
						float leftMargin = pptShape.TextFrame.MarginLeft;
						float rightMargin = pptShape.TextFrame.MarginRight;
						float textWidth = 0;
						// Placeholders are not measured, so textWidth stays 0 and only the two
						// margins count toward the minimum width.
						if( pptShape.Type != MsoShapeType.msoPlaceholder )
							textWidth = pptShape.TextFrame.TextRange.Characters(-1,-1).BoundWidth;

						// Example: margins of 7.2 each and a text bound width of 150 give 164.4; a
						// box 120 wide gets a rectangle 164.4 wide, while a box 200 wide keeps
						// 200.
						float newshapeWidth =  leftMargin + rightMargin + textWidth;	 
																				
						float shapeWidth = pptShape.Width;
						if( shapeWidth < newshapeWidth  )
							shapeWidth = newshapeWidth;

						float shapeHeight = pptShape.Height;
						
						//handle the mix
						pptShape.PickUp();

                        // The rectangle is added to the slide range selected in the active window,
                        // not directly to sldObj, so sldObj must be the slide shown there.
                        PowerPoint.Shape pptAddedShape = sldObj.Application.ActiveWindow.Selection.SlideRange.Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle,
							tLeft,tTop,shapeWidth, shapeHeight
							);
                        // The new shape is selected before Apply, and its size is set again
                        // afterwards so the picked-up format does not leave it at another size.
                        pptAddedShape.Select(MsoTriState.msoTrue);
						pptAddedShape.Apply();
						pptAddedShape.Width = shapeWidth;
						pptAddedShape.Height = shapeHeight;

						pptAddedShape.Rotation = pptShape.Rotation;

						// Hiding the box's fill and line means it no longer matches the test
						// above, so repeated calls move on to the next box.
						pptShape.Fill.Visible = MsoTriState.msoFalse;
						pptShape.Line.Visible = MsoTriState.msoFalse;
						// The rectangle is added at the top of the z-order and sent back until its
						// position is at most j. Example: j = 3, added at 6; three steps put it at
						// 3, and the textbox moves up to 4, so the rectangle lies just beneath it.
						while( pptAddedShape.ZOrderPosition > j  )
						{
							pptAddedShape.ZOrder( MsoZOrderCmd.msoSendBackward  );
						}
						return false; //have to remove firstly
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Repeats SplitMasterTextBox until a pass changes nothing. Each round turns off the fill
		/// and line of one box so that box stops matching, and the added rectangle is an autoshape,
		/// which does not match either, so the loop ends once every box is handled.
		/// </summary>
		public void AdjustMasterTextBox(PowerPoint.Master m)
		{
			bool done = false;
			while(  !done ) 
			{
				done = SplitMasterTextBox( m );
			}
		}
		/// <summary>
		/// Master version of SplitTextBox. It adds the rectangle straight to m.Shapes and keeps the
		/// box's own width without measuring the text.
		/// </summary>
		public bool SplitMasterTextBox( PowerPoint.Master m )
		{ 
			int shpCount = m.Shapes.Count;

			PowerPoint.Shape pptShape = null;

			for( int j=1;j<=shpCount;j++)
			{
				pptShape = m.Shapes[j];
				if( pptShape.Type == MsoShapeType.msoTextBox || pptShape.Type == MsoShapeType.msoPlaceholder ) 
				{
					if( pptShape.Fill.Visible !=Microsoft.Office.Core.MsoTriState.msoFalse || pptShape.Line.Visible != Microsoft.Office.Core.MsoTriState.msoFalse )  //textbox
					{
						float tLeft = pptShape.Left;
						float tTop =  pptShape.Top;
						
						float shapeWidth = pptShape.Width;
						float shapeHeight = pptShape.Height;
						
						//handle the mix
						pptShape.PickUp();

						PowerPoint.Shape pptAddedShape = m.Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, 
							tLeft,tTop,shapeWidth, shapeHeight
							);
						pptAddedShape.Select(MsoTriState.msoTrue);
						pptAddedShape.Apply();
						pptAddedShape.Height = shapeHeight;
						pptAddedShape.Width = shapeWidth;
						pptAddedShape.Rotation = pptShape.Rotation;

						pptShape.Fill.Visible = MsoTriState.msoFalse;
						pptShape.Line.Visible = MsoTriState.msoFalse;
						// Same z-order step as on slides: the rectangle ends at index j, directly
						// under the box it was split from.
						while( pptAddedShape.ZOrderPosition > j  )
						{
							pptAddedShape.ZOrder( MsoZOrderCmd.msoSendBackward  );
						}
						return false; //have to remove firstly
					}
				}
			}
			return true;
		}
		/// <summary>
		/// For the first slide autoshape with a visible fill or line that is a mixed shape or a
		/// LineCallout3 type and holds text, moves the text into a new borderless textbox placed
		/// just above the shape, and returns false. Returns true when none is found.
		/// </summary>
		private bool SplitShapeMixed(PowerPoint.Slide sldObj)
		{
			int shpCount = sldObj.Shapes.Count;

			PowerPoint.Shape pptShape = null;

			for( int j=1;j<=shpCount;j++)
			{
				pptShape = sldObj.Shapes[j];

				if( pptShape.Type !=MsoShapeType.msoTextBox && pptShape.Type != MsoShapeType.msoPlaceholder ) 
				{
					if( (pptShape.Fill.Visible == MsoTriState.msoTrue || pptShape.Line.Visible == MsoTriState.msoTrue)
						|| (pptShape.Fill.Visible == MsoTriState.msoTrue && pptShape.Line.Visible == MsoTriState.msoTrue) )
					{
						if( pptShape.AutoShapeType == MsoAutoShapeType.msoShapeMixed 
							|| pptShape.AutoShapeType.ToString().IndexOf("LineCallout3")>0   
							)
						{//Mixed shape
							if( pptShape.HasTextFrame == MsoTriState.msoTrue && pptShape.TextFrame.HasText ==  MsoTriState.msoTrue) //if Textbox exits
							{
								float shRotation = pptShape.Rotation;
								float sLeft = pptShape.Left;
								float sTop =  pptShape.Top;

								float tLeft = pptShape.Left;
								float tTop =  pptShape.Top;

								float shapeWidth = pptShape.Width;
								float shapeHeight = pptShape.Height;
								float textWidth = pptShape.Width;
								float textHeight = pptShape.Height;

								float tLeftMargin = pptShape.TextFrame.MarginLeft;
								float tTopMargin = pptShape.TextFrame.MarginTop;

								PowerPoint.Shape pptAddedShape = null;					

								// The shape's z-position is taken before the textbox is added,
								// because the addition shifts nothing below it and the textbox is
								// later placed at shOrder + 1.
								int shOrder = pptShape.ZOrderPosition;
								// Added through the active window's slide range, so sldObj must be
								// the slide shown there.
								pptAddedShape = sldObj.Application.ActiveWindow.Selection.SlideRange.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal,
									tLeft,tTop,textWidth,textHeight
									);
																	
								pptShape.TextFrame.TextRange.Copy();
								pptAddedShape.TextFrame.TextRange.Paste();

								int charCount= pptAddedShape.TextFrame.TextRange.Characters(-1,-1).Count;
								pptAddedShape.TextFrame.TextRange.Characters(charCount,-1).Delete();

								pptShape.TextFrame.TextRange.Delete();

								// For plain autoshapes wider than 20 points, other than oval and
								// arrow callouts, the textbox takes the shape's full box plus 2
								// points of width, along with its margins and anchors.
								if( pptShape.Type == MsoShapeType.msoAutoShape && pptShape.AutoShapeType != MsoAutoShapeType.msoShapeOvalCallout 
									&& pptShape.AutoShapeType != MsoAutoShapeType.msoShapeDownArrowCallout
									&& pptShape.AutoShapeType != MsoAutoShapeType.msoShapeUpArrowCallout
									&& pptShape.AutoShapeType != MsoAutoShapeType.msoShapeLeftArrowCallout 
									&& pptShape.AutoShapeType != MsoAutoShapeType.msoShapeRightArrowCallout
									&& pptShape.Width > 20
									)
								{
									pptAddedShape.Left = tLeft; 
									pptAddedShape.Top = tTop;

									pptAddedShape.Height = shapeHeight ;
									pptAddedShape.Width = shapeWidth  + 2;

									pptAddedShape.TextFrame.MarginLeft = tLeftMargin; 
									pptAddedShape.TextFrame.MarginTop = tTopMargin;
									pptAddedShape.TextFrame.VerticalAnchor = pptShape.TextFrame.VerticalAnchor;
									//bind anchor
									if( pptShape.TextFrame.HorizontalAnchor == MsoHorizontalAnchor.msoAnchorCenter )
									{
										// When text is centred horizontally the top margin is
										// doubled, and when it is anchored in the middle the left
										// margin is doubled. Example: a MarginTop of 3.6 becomes
										// 7.2.
										pptAddedShape.TextFrame.MarginTop = 2*pptShape.TextFrame.MarginTop;
									}
									if( pptShape.TextFrame.VerticalAnchor == MsoVerticalAnchor.msoAnchorMiddle )
									{
										pptAddedShape.TextFrame.MarginLeft = 2*pptShape.TextFrame.MarginLeft;
									}
									pptAddedShape.TextFrame.HorizontalAnchor = pptShape.TextFrame.HorizontalAnchor;
								}

								pptAddedShape.Fill.Visible = MsoTriState.msoFalse;
								pptAddedShape.Line.Visible = MsoTriState.msoFalse;
								// The textbox's line colour is set to its fill colour.
								pptAddedShape.Line.ForeColor.RGB = pptAddedShape.Fill.ForeColor.RGB ; //back-color
								pptAddedShape.TextFrame.WordWrap = MsoTriState.msoTrue;

								if( pptShape.Type != MsoShapeType.msoCallout 
								)
								{
									// For non-callout shapes, when the version string equals
									// "11.0", the original shape is moved 1 point left and down
									// and enlarged slightly.
									if( PowerPointAppObj.Version == "11.0"   )
									{ //fixed format
										pptShape.Left = sLeft-1;
										pptShape.Top = sTop+1;
										pptShape.Width = shapeWidth+1;
										pptShape.Height = shapeHeight+1.5f;
									}
								}
																	
								//AnimationSettings transfer
								if( pptShape.AutoShapeType == MsoAutoShapeType.msoShapeFlowchartConnector  || pptShape.AutoShapeType == MsoAutoShapeType.msoShapeOval )
								{
									// For ovals and flowchart connectors, both shapes are put back
									// at the saved origin, undoing the nudge above.
									pptShape.Left = sLeft; 
									pptShape.Top = sTop;
									pptAddedShape.Left = sLeft; 
									pptAddedShape.Top = sTop;
								}
								
								// Errors while copying animation are swallowed, so a shape without
								// usable animation settings still gets split.
								try
								{
									pptAddedShape.AnimationSettings.Animate = pptShape.AnimationSettings.Animate; 
								
									if( pptShape.AnimationSettings.Animate == MsoTriState.msoTrue )
									{
										// The text animates one step after its shape. If the
										// shape's fill or line is visible, the text wipes in from
										// the left with no delay; otherwise it reuses the shape's
										// entry effect.
										pptAddedShape.AnimationSettings.AnimationOrder = pptShape.AnimationSettings.AnimationOrder + 1;
									

										if( pptShape.Fill.Visible == MsoTriState.msoTrue || pptShape.Line.Visible == MsoTriState.msoTrue )
										{
											pptAddedShape.AnimationSettings.EntryEffect = PowerPoint.PpEntryEffect.ppEffectWipeLeft ;
											pptAddedShape.AnimationSettings.AdvanceMode = PowerPoint.PpAdvanceMode.ppAdvanceOnTime;
											pptAddedShape.AnimationSettings.AdvanceTime =0;
										}
										else
										{
											pptAddedShape.AnimationSettings.EntryEffect = pptShape.AnimationSettings.EntryEffect;
										}
									}
								}
								catch
								{}

								pptAddedShape.Rotation = shRotation;

								// Sends the textbox back until it sits just above the original.
								// Example: shOrder 2, added at 7; it is sent back four times to 3.
								while( pptAddedShape.ZOrderPosition > shOrder+1  )
								{
									pptAddedShape.ZOrder( MsoZOrderCmd.msoSendBackward );
                                }

								if( pptShape.Fill.Visible == MsoTriState.msoFalse && pptShape.Line.Visible == MsoTriState.msoFalse )
								{
									pptShape.Delete();
								}

								return false; 
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Turns one shape into an image block in the XML. CalcCalloutPos first fills the callout
		/// text offsets. Next, a copy carrying the shape's formatting is made: a rectangle for
		/// textboxes and placeholders, or the same AutoShapeType otherwise. Its adjustments are
		/// copied and its text removed, and the original's fill and line are hidden. The copy is
		/// exported to image files named after the shape plus sh and sl. Its geometry, image path
		/// and any click hyperlink are written out, the original's text is parsed, and the original
		/// is deleted, leaving the copy on the slide.
		/// </summary>
		private void SplitFormatShape(PowerPoint.Shape pptShape, PowerPoint.Slide sldObj, 
			XmlTextWriter xmlWriter, int sh, int sl, int trans)
		{
			//handle the callout properly
			double tLeft = 0;
			double tTop = 0; //text top offset

			// Convert.ToInt32 rounds to the nearest integer, with halves going to the even number,
			// so a height of 72.5 becomes 72.
			int heightSource = Convert.ToInt32(pptShape.Height);
			int widthSource = Convert.ToInt32(pptShape.Width);

			CalcCalloutPos(pptShape, ref tLeft, ref tTop, heightSource, widthSource);
	
			xmlWriter.WriteElementString("IsGrouped", "1");

			PowerPoint.Shape pptAddedObject = null;
			// PickUp comes before the new shape is added so that Apply on the copy receives the
			// original's format.
			pptShape.PickUp();

			if( pptShape.Type == MsoShapeType.msoTextBox || pptShape.Type == MsoShapeType.msoPlaceholder )
			{
				pptAddedObject = sldObj.Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle ,pptShape.Left,pptShape.Top,pptShape.Width,pptShape.Height);
			}
			else
			{
				pptAddedObject = sldObj.Shapes.AddShape(pptShape.AutoShapeType ,pptShape.Left,pptShape.Top,pptShape.Width,pptShape.Height);
			}

			pptAddedObject.Select(Microsoft.Office.Core.MsoTriState.msoTrue);
			pptAddedObject.Apply();

			pptAddedObject.TextFrame.AutoSize = pptShape.TextFrame.AutoSize; 
			// Position and size are written after Apply so the copy lines up with the original's
			// box.
			pptAddedObject.Left = pptShape.Left;
			pptAddedObject.Top = pptShape.Top;
			pptAddedObject.Height = pptShape.Height;
			pptAddedObject.Width = pptShape.Width;

			//handle special shape problems
			AdjustAddedShape( pptShape,pptAddedObject );
			// Rotated isosceles triangles are moved by 10 points right and 5 points down.
			if( pptShape.Type ==MsoShapeType.msoAutoShape && pptShape.AutoShapeType ==MsoAutoShapeType.msoShapeIsoscelesTriangle
				&& pptShape.Rotation ==90 )
			{
				pptShape.Left = pptShape.Left + 10;
				pptShape.Top = pptShape.Top + 5;
			}

			///////////////////////PPT default format
			pptAddedObject.TextFrame.TextRange.Delete();

			//handle the shadow of shapes
			if( pptAddedObject.AutoShapeType == MsoAutoShapeType.msoShapeRectangle && pptAddedObject.HasTextFrame == MsoTriState.msoTrue 
				&& pptAddedObject.Fill.Visible == MsoTriState.msoTrue  
				&& pptAddedObject.TextFrame.HasText == MsoTriState.msoFalse  )
			{
				if( PowerPointAppObj.Version == "11.0" )
				{
					pptAddedObject.Left = pptAddedObject.Left - pptAddedObject.Line.Weight;
					pptAddedObject.Top = pptAddedObject.Top; 
					pptAddedObject.Height = pptAddedObject.Height + 2.5f*pptAddedObject.Line.Weight;
					pptAddedObject.Width = pptAddedObject.Width + pptAddedObject.Line.Weight*3.0f;

				}

				if( PowerPointAppObj.Version == "10.0")
				{
					pptAddedObject.Left = pptAddedObject.Left - pptAddedObject.Line.Weight;
					pptAddedObject.Top = pptAddedObject.Top - 0.5f*pptAddedObject.Line.Weight;  
					pptAddedObject.Height = pptAddedObject.Height + 2.0f*pptAddedObject.Line.Weight;
					pptAddedObject.Width = pptAddedObject.Width + pptAddedObject.Line.Weight*2.5f;
				}
				else if( PowerPointAppObj.Version == "9.0" )
				{
					pptAddedObject.Left = pptAddedObject.Left ;
					pptAddedObject.Top = pptAddedObject.Top - 0.5f*pptAddedObject.Line.Weight; 
					pptAddedObject.Height = pptAddedObject.Height + 2.5f*pptAddedObject.Line.Weight;
					pptAddedObject.Width = pptAddedObject.Width + pptAddedObject.Line.Weight*2.5f;
				}
			}

			pptShape.Fill.Visible = MsoTriState.msoFalse;
			pptShape.Line.Visible = MsoTriState.msoFalse; //Remove original Invisible shapes

			try
			{
                // A rotated shape that word-wraps and fits its size to its text has wrapping
                // switched off before the AutoSize setting below; errors are ignored.
                if (pptShape.TextFrame.WordWrap == MsoTriState.msoTrue
                    && pptShape.TextFrame.AutoSize == PowerPoint.PpAutoSize.ppAutoSizeShapeToFitText
                    && pptShape.Rotation > 0)
                {//status conversion
                    pptShape.TextFrame.WordWrap = MsoTriState.msoFalse;
                }
			}
			catch 
			{}

            pptShape.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeShapeToFitText; //resize autoshape 

			//Other properties
			float bHeight = pptAddedObject.Height-0.5f;
			float bWidth = pptAddedObject.Width ;
			float bLeft = pptAddedObject.Left+1;
			float bTop = pptAddedObject.Top+1;

			/////////////////w/o transparency
			float bRotation = pptShape.Rotation;
			int iLeftPos = Convert.ToInt32(bLeft) ;//new 
			int iTopPos = Convert.ToInt32(bTop);
			string name = pptAddedObject.AutoShapeType.ToString();

			if (pptAddedObject.Type == MsoShapeType.msoAutoShape || pptAddedObject.Type == MsoShapeType.msoCallout )
			{
				// Callout types report the text offsets from CalcCalloutPos as their location
				// instead of the copy's corner.
				if (pptAddedObject.AutoShapeType == MsoAutoShapeType.msoShapeOvalCallout ||
					pptAddedObject.AutoShapeType == MsoAutoShapeType.msoShapeRectangularCallout ||
					pptAddedObject.AutoShapeType == MsoAutoShapeType.msoShapeRoundedRectangularCallout ||
					pptAddedObject.AutoShapeType == MsoAutoShapeType.msoShapeCloudCallout ||
					name.IndexOf("LineCallout")>0 )
				{
					iLeftPos = Convert.ToInt32(tLeft);//callout
					iTopPos = Convert.ToInt32(tTop); //callout
				}
			}

			//animation settings
			try
			{
				pptAddedObject.AnimationSettings.Animate = pptShape.AnimationSettings.Animate; 

				if( pptShape.AnimationSettings.Animate == MsoTriState.msoTrue )
				{
					pptAddedObject.AnimationSettings.EntryEffect = pptShape.AnimationSettings.EntryEffect;
				}
			}
			catch
			{}

			// The copy is sent back until it lies strictly below the original.
			while( pptAddedObject.ZOrderPosition >= pptShape.ZOrderPosition   )
			{
				pptAddedObject.ZOrder( MsoZOrderCmd.msoSendBackward );
            }

			//write rotation angle for Layout background independently
			xmlWriter.WriteElementString("BlockRotation", bRotation.ToString());

			xmlWriter.WriteElementString("LocationX", iLeftPos.ToString());
			xmlWriter.WriteElementString("LocationY", iTopPos.ToString());
			xmlWriter.WriteElementString("Height", bHeight.ToString());
			xmlWriter.WriteElementString("Width", bWidth.ToString());
			
			// The file names come from the shape's name with invalid file-name characters changed
			// to '_', followed by sh, a dash and sl.
			string shpName = ShapeFileName(pptShape);

			//with transparency -- shadow settings
			if( pptAddedObject.Fill.Transparency > 0)
			{
				if( PowerPointAppObj.Version == "9.0" )
				{
					//for jpeg and gif export
					pptAddedObject.Export(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".wmf",
						PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);

					pptAddedObject.Export(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".bmp",
						PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);
					
					pptAddedObject.Export(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".jpg",
						PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);

					//end image export
					Image srcImage = Image.FromFile(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".bmp", true);
					int BMPXs = srcImage.Width;
					int BMPYs = srcImage.Height;
					srcImage.Dispose();

					File.Delete(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".bmp");
					
					srcImage = Image.FromFile(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".wmf", true);
					Bitmap bitmap = new Bitmap(srcImage,BMPXs,BMPYs);
					bitmap.Save(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-A"+sl.ToString()  +".png" , System.Drawing.Imaging.ImageFormat.Png);
					bitmap.Dispose();
					srcImage.Dispose();

					// In this path a hyperlink is written only when the shape is not grouped.
					if( !IsGrouped(pptShape) )
					{
						try
						{
							// The click hyperlink address is written as ShpUrl; any error while
							// reading it just leaves that element out.
							if (pptShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action ==
								PowerPoint.PpActionType.ppActionHyperlink)
							{
								PowerPoint.Hyperlink pptHL = pptShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
								string sURL = pptHL.Address;
								xmlWriter.WriteElementString("ShpUrl", sURL);
							}
						}
						catch
						{}
					}
					xmlWriter.WriteElementString("Image", currentAssemblyPath+"\\"+shpName+sh.ToString()+"-A"+sl.ToString()  +".png" );
				}
				else
				{
					pptAddedObject.Export(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".png",
						PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);

					pptAddedObject.Export(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".jpg",
						PowerPoint.PpShapeFormat.ppShapeFormatJPG, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);
		
					try
					{
						if (pptShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action ==
							PowerPoint.PpActionType.ppActionHyperlink)
						{
							PowerPoint.Hyperlink pptHL = pptShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
							string sURL = pptHL.Address;
							xmlWriter.WriteElementString("ShpUrl", sURL);
						}
					}
					catch
					{}

					xmlWriter.WriteElementString("Image", currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()  +".jpg" );
				}
			}
			else
			{
			
				// Opaque shapes are exported as BMP and WMF. The BMP gives the pixel size. The WMF
				// is loaded and saved as a "-A" WMF, the first WMF is deleted, and the "-A" copy
				// is reloaded, scaled to the BMP size and saved as a "-A" PNG before that WMF is
				// deleted too.
				pptAddedObject.Export(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".bmp",
					PowerPoint.PpShapeFormat.ppShapeFormatBMP, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);

				pptAddedObject.Export(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".wmf",
					PowerPoint.PpShapeFormat.ppShapeFormatWMF, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);

				Image srcImage = Image.FromFile(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".bmp", false);
		
				int BMPYs = srcImage.Height;
				int BMPXs = srcImage.Width;
				srcImage.Dispose();

				Bitmap bitmap = new Bitmap(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".wmf");
				bitmap.Save(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-A"+sl.ToString()+".wmf", System.Drawing.Imaging.ImageFormat.Wmf);						

				bitmap.Dispose();

				File.Delete(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-"+sl.ToString()+".wmf");

				srcImage = Image.FromFile(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-A"+sl.ToString()+".wmf", true);

				bitmap = new Bitmap(srcImage, BMPXs, BMPYs);
				bitmap.Save(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-A"+sl.ToString()+".png", System.Drawing.Imaging.ImageFormat.Png);
				bitmap.Dispose();
				srcImage.Dispose();
				File.Delete(currentAssemblyPath+"\\"+shpName+sh.ToString()+"-A"+sl.ToString()+".wmf");

				try
				{
					if (pptShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action ==
						PowerPoint.PpActionType.ppActionHyperlink)
					{
						PowerPoint.Hyperlink pptHL = pptShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
						string sURL = pptHL.Address;
						xmlWriter.WriteElementString("ShpUrl", sURL);
					}
				}
				catch
				{}

				xmlWriter.WriteElementString("Image", currentAssemblyPath+"\\"+shpName+sh.ToString()+"-A"+sl.ToString()  +".png" );
			}

			// Text data and text hyperlinks are written only when the original shape has text.
			if( pptShape.TextFrame.HasText == MsoTriState.msoTrue  )
			{			
				ParsTextData(pptShape, sldObj, xmlWriter);
				InsertHyperlink( pptShape, sldObj,xmlWriter);
			}

			// Deleting the original shrinks the slide's Shapes collection, which callers looping
			// over it must allow for.
			pptShape.Delete();
		}

		private static string ShapeFileName(PowerPoint.Shape pptShape)
		{
			string name = pptShape.Name;
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name;
		}

		/// <summary>
		/// Copies adjustment handles from index 1 upward until an access throws, which ends the
		/// loop. Example: a shape with two adjustments copies 1 and 2, and index 3 throws. A
		/// failure while setting a value also stops the copy.
		/// </summary>
		private void AdjustAddedShape(PowerPoint.Shape pptShape, PowerPoint.Shape shpObject  )
		{
			int i = 0;
			while( i != -1 )
			{
				try
				{
					shpObject.Adjustments[i+1] = pptShape.Adjustments[i+1];
					i++;
				}
				catch
				{
					i = -1;
				}
			}

		}

		/// <summary>
		/// Deletes the first slide autoshape that has no text, is not a mixed shape, and has
		/// neither fill nor line visible, then returns false. Returns true after a full pass with
		/// nothing deleted, so callers repeat it.
		/// </summary>
		public bool RemoveInvisibleShapes(PowerPoint.Slide sldObj)
		{
			int shpCount = sldObj.Shapes.Count;

			PowerPoint.Shape pptShape = null;

			for( int j=1;j<=shpCount;j++)
			{
				pptShape = sldObj.Shapes[j];

				Boolean isTargetRec = false;

				// Autoshapes that hold text are exempt, even when nothing else about them is
				// visible.
				if( pptShape.Type == MsoShapeType.msoAutoShape && pptShape.HasTextFrame ==Microsoft.Office.Core.MsoTriState.msoTrue && pptShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue   )
				{//simple rectangle
					isTargetRec = true;
				}

				if( pptShape.Type == MsoShapeType.msoAutoShape  && !isTargetRec  && pptShape.AutoShapeType != MsoAutoShapeType.msoShapeMixed ) //make sure the CallOut error has no effect
				{
					if( pptShape.Fill.Visible == MsoTriState.msoFalse && pptShape.Line.Visible == MsoTriState.msoFalse )
					{
						pptShape.Delete();

						return false; //have to remove firstly
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Master version of RemoveInvisibleShapes. Here shapes that hold text are not exempt, so
		/// an invisible autoshape is deleted together with its text.
		/// </summary>
		public bool RemoveInvisibleMasterShapes(PowerPoint.Master m)
		{
			int shpCount = m.Shapes.Count;

			PowerPoint.Shape pptShape = null;

			for( int j=1;j<=shpCount;j++)
			{
				pptShape = m.Shapes[j];

				if( pptShape.AutoShapeType != MsoAutoShapeType.msoShapeMixed && pptShape.Type == MsoShapeType.msoAutoShape  ) //make sure the CallOut error has no effect
				{
					if( pptShape.Fill.Visible == MsoTriState.msoFalse && pptShape.Line.Visible == MsoTriState.msoFalse )
					{
						pptShape.Delete();

						return false; //have to remove firstly
					}
				}
			}
			return true;
		}
	}
}
