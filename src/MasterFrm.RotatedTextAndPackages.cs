/*
 * Prepares PowerPoint shapes for export and then writes the packaging files for the resulting
 * course. One method splits a rotated text box with several formatting runs into one label per
 * run, placing each label over its run. Another writes each bullet into its paragraph's text as
 * literal characters and then hides the real bullets. The remaining methods build the output: a
 * zip of a folder's top-level files, a flat copy of one folder into another, a SCORM 1.2
 * imsmanifest.xml, and the AICC files Course.crs, .cst, .au and .des. The manifest and AICC
 * writers depend on form state (SWFProcessPath, pptFileName, checkboxes and target flags) and
 * write under the swf or exe subfolder of SWFProcessPath.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;


namespace MelraRex
{
    public partial class MasterFrm : System.Windows.Forms.Form
    {
        //***********PowerPoint Method starts************************************
        private void CorrectRotatedText(PowerPoint.Shape pptShape,int master)
        {
            // Any exception in the body is swallowed, so a failure partway leaves the labels
            // already added and the original box still present.
            try 
            {
                // Only plain text boxes qualify; autoshapes, placeholders and other shape types
                // are returned untouched.
                if (pptShape.Type!=MsoShapeType.msoTextBox)
                {

                    return;
                }
                // A rotation of exactly 0 needs no correction.
                if(pptShape.Rotation ==0)
                {
                    return;
                }
                // Runs(-1,-1) yields the whole run collection, so runCount is the number of
                // formatting runs; only boxes with two or more runs are split.
                int runCount =pptShape.TextFrame.TextRange.Runs(-1,-1).Count;
                if(runCount ==1)
                {
                    return;
                }
                else
                {
                    // Starts as the original box's z-order position and is updated after each
                    // label, so the labels end up stacked near the original's depth in run order.
                    int oriZorder = pptShape.ZOrderPosition;
                    for(int run=1;run<=runCount;run++)
                    {
                        // Characters(-1,-1) on a run covers the whole run, so iCharLen is its
                        // length; the select then copy puts the run's formatted text on the
                        // clipboard, which the paste into the new label reads back.
                        int iCharLen =pptShape.TextFrame.TextRange.Runs(run,-1).Characters(-1,-1).Length;
                        pptShape.TextFrame.TextRange.Runs(run,-1).Characters(1,iCharLen).Select();
                        pptShape.TextFrame.TextRange.Runs(run,-1).Characters(1,iCharLen).Copy();
                        PowerPoint.Shape newShape;
                        // master picks the target collection: 1 is the slide master, 2 the title
                        // master, anything else the slide range of the active window's selection.
                        // Every label starts at the same fixed spot (left 88.75 = 49.25 + 39.5,
                        // top 399.25) and is moved onto its run further down.
                        if (master ==1 )
                        {
                            newShape =PowerPointAppObj.ActivePresentation.SlideMaster.Shapes.AddLabel(MsoTextOrientation.msoTextOrientationHorizontal,49.25f+ 39.5f,399.25f,14.5f,36);
                        }
                        else if (master ==2 )
                        {
                            newShape =PowerPointAppObj.ActivePresentation.TitleMaster.Shapes.AddLabel(MsoTextOrientation.msoTextOrientationHorizontal,49.25f+ 39.5f,399.25f,14.5f,36);
                        }
                        else
                        {
                            newShape =PowerPointAppObj.ActiveWindow.Selection.SlideRange.Shapes.AddLabel(MsoTextOrientation.msoTextOrientationHorizontal,49.25f+ 39.5f,399.25f,14.5f,36);
                        }
                        // With wrapping off, the pasted run stays on one line instead of wrapping
                        // at the label's 14.5-point starting width.
                        newShape.TextFrame.WordWrap =MsoTriState.msoFalse ;
                        // An empty range at character 1 serves as the insertion point, so the
                        // paste keeps the run's own formatting.
                        newShape.TextFrame.TextRange.Characters(1,0).Select();
                        newShape.TextFrame.TextRange.Paste();
                        // The rotation is copied before measuring, so both RotatedBounds calls
                        // below describe text under the same rotation.
                        newShape.Rotation =pptShape.Rotation;
                        
                        float left,top,width,height,rotleft,rotTop,rotWidth,rotHeight;
                        // Only the first two out values, one corner point of the rotated run, are
                        // used; the second call overwrites them, which is why they are copied into
                        // oriLeft and oriTop first.
                        pptShape.TextFrame.TextRange.Runs(run,-1).RotatedBounds(out left,out top,out width,out height,out rotleft,out rotTop,out rotWidth,out rotHeight);

                        float oriLeft = left;
                        float oriTop = top;
                        newShape.TextFrame.TextRange.RotatedBounds(out left,out top,out width,out height,out rotleft,out rotTop,out rotWidth,out rotHeight);
                        // The label is moved by minus the difference of the two corners. Example:
                        // run corner (120, 300), label corner (95, 410) gives newLeft -25 and
                        // newTop 110, so the label moves 25 right and 110 up and its corner lands
                        // on (120, 300).
                        float newLeft =left-oriLeft;
                        float newTop = top - oriTop;


                        newShape.IncrementTop(-newTop);
                        newShape.IncrementLeft(-newLeft);


                        // Sends the label back one step at a time until it is no higher than the
                        // remembered position.
                        while(newShape.ZOrderPosition >oriZorder)
                        {
                            newShape.ZOrder(MsoZOrderCmd.msoSendBackward);
                        }
                        oriZorder=newShape.ZOrderPosition;
                        
                        
                        
                        // A pasted run can bring a trailing paragraph break; when the text is
                        // longer than 2 characters and ends in CR LF, those two are removed, e.g.
                        // "Hi\r\n" becomes "Hi". Any error here is ignored, so one label's failure
                        // does not stop the next run.
                        try
                        {
                            char[] tempc = newShape.TextFrame.TextRange.Text.ToCharArray();
                            if(tempc.Length>2)
                                if(tempc[tempc.GetUpperBound(0)-1].ToString()=="\r" && tempc[tempc.GetUpperBound(0)].ToString()=="\n")
                            {
                                newShape.TextFrame.TextRange.Text=newShape.TextFrame.TextRange.Text.Substring(0,newShape.TextFrame.TextRange.Text.Length-2);    
                            }

                        }
                        catch
                        {
                        }
                    }
                    // The original box is deleted only after every run has its own label.
                    pptShape.Delete();
                }
            }
            catch 
            {
            }
        }
        /// <summary>
        /// Turns each bulleted paragraph's bullet into literal text at the start of that paragraph,
        /// then switches bullets off for the whole shape, so the rendered text shows the bullet
        /// characters directly.
        /// </summary>
        private void CorrectRotatedBullet(PowerPoint.Shape pptShape)
        {
            string prefix="";            
            // Autoshapes are always processed; text boxes only when they contain some text. Other
            // shape types are left as they are.
            if(pptShape.Type==MsoShapeType.msoAutoShape || (pptShape.Type==MsoShapeType.msoTextBox && pptShape.TextFrame.TextRange.Text!=""))
            {
                // Font and size for the spacing characters placed after each bullet; tFontSize is
                // replaced by each paragraph's own size.
                string tFont="Arial";
                int tFontSize=24;
                int paraCount= pptShape.TextFrame.TextRange.Paragraphs(-1,-1).Count ;
                // Stays 1 unless the first paragraph is a non-blank bulleted one; the prefix and
                // spaceCount computed there are reused for every later paragraph.
                int spaceCount=1;
                for(int para=1;para<=paraCount;para++)
                {
                    PowerPoint.ParagraphFormat tParaFormat=pptShape.TextFrame.TextRange.Paragraphs(para,-1).ParagraphFormat ;
                    string p =pptShape.TextFrame.TextRange.Paragraphs(para,-1).Text ;
                    p=p.Trim();
                    // Paragraphs that are blank after trimming get no bullet text.
                    if(p!="")
                    {
                        // The size is read from the paragraph itself.
                        tFontSize =(int)pptShape.TextFrame.TextRange.Paragraphs(para,-1).Font.Size;
                        
                        // Anything other than msoFalse, including a mixed state, counts as
                        // bulleted.
                        if(tParaFormat.Bullet.Visible!=MsoTriState.msoFalse)
                        {
                            // The indent gap is measured only on paragraph 1; if that paragraph is
                            // blank or unbulleted, prefix stays empty.
                            if(para==1)
                            {
                                float shLeft=  pptShape.Left;
                                float shTop= pptShape.Top;
                                float MLeft =pptShape.TextFrame.MarginLeft;
                                float MTop= pptShape.TextFrame.MarginTop;
                                int IndentL= pptShape.TextFrame.TextRange.Paragraphs(para,-1).IndentLevel;
                                float iFirst	= pptShape.TextFrame.Ruler.Levels[IndentL].FirstMargin;
                                float iLeft		= pptShape.TextFrame.Ruler.Levels[IndentL].LeftMargin;
                                
                                // sLeft is where the bullet starts: shape left, plus left margin,
                                // plus the smaller of the first-line and left indents at the
                                // paragraph's ruler level. sLeft2 is where the paragraph's text
                                // box begins.
                                float sLeft =shLeft+ MLeft +Math.Min(iFirst,iLeft);
                                float sTop	= pptShape.TextFrame.TextRange.Paragraphs(para,-1).BoundTop;
                                float sLeft2= pptShape.TextFrame.TextRange.Paragraphs(para,-1).BoundLeft;
                                // A space is taken as the shape's bullet font size divided by
                                // 2.75, rounded. Example: bullet size 24 gives 9; a gap of 136 -
                                // 100 = 36 gives spaceCount 4 and a prefix of 3 spaces.
                                int iBulletFontSize = Convert.ToInt32((pptShape.TextFrame.TextRange.ParagraphFormat.Bullet.Font.Size/2.75));
                                spaceCount =(int) ((sLeft2-sLeft)/iBulletFontSize);
                                // A negative gap is counted by its size, so the prefix never goes
                                // negative.
                                spaceCount = Convert.ToInt32(Math.Abs(spaceCount));
                                
                                for(int i=0;i<spaceCount-1;i++)
                                {
                                    prefix +=" ";
                                }
                                
                            }
                            
                            // Numbered bullets become the number plus ")" for the Arabic
                            // paren-right style and the number plus "." for every other numbered
                            // style, e.g. 3 gives "3)" or "3."; no extra space is added before the
                            // prefix.
                            if(pptShape.TextFrame.TextRange.Paragraphs(para,-1).ParagraphFormat.Bullet.Type ==PowerPoint.PpBulletType.ppBulletNumbered)
                            {
                                int number=pptShape.TextFrame.TextRange.Paragraphs(para,-1).ParagraphFormat.Bullet.Number ;
                                PowerPoint.PpNumberedBulletStyle style =pptShape.TextFrame.TextRange.Paragraphs(para,-1).ParagraphFormat.Bullet.Style ; 
                                string numBul;
                                if(style ==PowerPoint.PpNumberedBulletStyle.ppBulletArabicParenRight)
                                {
                                    numBul = number.ToString() +")";
                                }
                                else
                                {
                                    numBul = number.ToString()+".";
                                }
                                pptShape.TextFrame.TextRange.Paragraphs(para,-1).Text= numBul + prefix + pptShape.TextFrame.TextRange.Paragraphs(para,-1).Text;
                            }
                            else
                            {	
                                // Other bullets use the bullet's character code as a char,
                                // followed by one space and the prefix.
                                pptShape.TextFrame.TextRange.Paragraphs(para,-1).Text= 	Convert.ToChar(pptShape.TextFrame.TextRange.Paragraphs(para,-1).ParagraphFormat.Bullet.Character).ToString()
                                    + " " + prefix + pptShape.TextFrame.TextRange.Paragraphs(para,-1).Text;
                            }
                            
                            // Spacing before is cleared, line spacing set to single and the
                            // paragraph's earlier font size reapplied after the text is rewritten.
                            pptShape.TextFrame.TextRange.Paragraphs(para,-1).ParagraphFormat.SpaceBefore=0.0f;
                            pptShape.TextFrame.TextRange.Paragraphs(para,-1).ParagraphFormat.SpaceWithin=1.0f;
                            pptShape.TextFrame.TextRange.Paragraphs(para,-1).Font.Size=tFontSize;
                            // bullet is the first character; text covers spaceCount - 1 characters
                            // starting at character 2, e.g. characters 2 to 4 when spaceCount is
                            // 4, and gets Arial at the paragraph's size.
                            PowerPoint.TextRange bullet= pptShape.TextFrame.TextRange.Paragraphs(para,-1).Characters(1,1); 
                            PowerPoint.TextRange text = pptShape.TextFrame.TextRange.Paragraphs(para,-1).Characters(2,spaceCount-1);
                            text.Font.Name=tFont;
                            text.Font.Size=tFontSize;
                            try
                            {
                                // The inserted character code belongs to the bullet's font, so the
                                // first character takes that font's name; a failure to read or set
                                // it is ignored.
                                bullet.Font.Name=pptShape.TextFrame.TextRange.Paragraphs(para,-1).ParagraphFormat.Bullet.Font.Name;
                            }
                            catch{}
                        }
                    }
                }
                // Hidden only after every paragraph has been rewritten, so the literal text takes
                // the bullets' place.
                pptShape.TextFrame.TextRange.ParagraphFormat.Bullet.Visible=MsoTriState.msoFalse;
            }
        }
        /// <summary>
        /// Zips the top-level files of SourceDir, without subfolders, into zipFileNameNPath and
        /// returns that same path.
        /// </summary>
        private static string MakeZipFile(string zipFileNameNPath, string SourceDir)
        {
            FileStream fs = File.Create(zipFileNameNPath);
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(fs);
            string[] filenames = Directory.GetFiles(SourceDir);
           
            foreach (string file in filenames)
            {

                // The test runs on the full path in upper case, so any path containing ".zip"
                // anywhere, in a folder name too, is skipped.
                if(file.ToUpper().IndexOf(".ZIP") == -1)
                   {
                        // make sure the zip file is not added to itself
                        int compLevel=6;
                        int BlockSize=2400;

                        if ( File.Exists(file) ) 
                        {
                            // Opening that file
                            FileStream fStrm = new FileStream(file, FileMode.Open, FileAccess.Read); 

                            // Creating the zip entry
                            ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Path.GetFileName(file));
                            // Entries are named by file name only, so the archive is flat; the
                            // compression level is set for each entry.
                            s.PutNextEntry(theEntry);
                            s.SetLevel(compLevel); // ( 0 - store only to 9 - means best compression )

                        
                            // Creating byte array (BlockSize = 2400)
                            byte[] b_array = new byte[BlockSize];

                            // Reading fist Bytes
                            int intRead = fStrm.Read(b_array, 0, b_array.Length);

                            // Writing the first Bytes to output stream
                            s.Write(b_array, 0, intRead);

                            // Reading remaining bytes from the file
                            while (intRead < fStrm.Length)
                            {
                                // Copies in 2400-byte blocks until the count read reaches the file
                                // length. Example: a 5000-byte file is read as 2400, 2400 and 200.
                                int intBytesCount = fStrm.Read(b_array, 0, b_array.Length);

                                // Writing byte array to output stream
                                s.Write(b_array, 0, intBytesCount);

                                // Adding byte count which we have already written to the file
                                intRead = intRead + intBytesCount;
                            }

                            // Closing the file    
                            fStrm.Close();
                        }
                   }
                
            }
            // Closing the zip file
            s.Finish();
            // Finish completes the archive before the stream is closed.
            s.Close();
            return zipFileNameNPath;
        }
        /// <summary>
        /// Copies the top-level files of src into dest, overwriting files of the same name;
        /// subfolders are not copied.
        /// </summary>
        public static bool CopyAllFiles(string src,string dest)
        {
            // Listed outside the try, so a missing src throws out of the method instead of
            // returning false.
            string[] ss = Directory.GetFiles(src); 
            try
            {
                // Creates dest, and any missing parent folders, if not already there.
                Directory.CreateDirectory(dest);
                foreach (string temp in ss)
                {
                    // The cut keeps the leading backslash, e.g. "C:\a\b.swf" gives "\b.swf", so
                    // dest is joined without adding a separator.
                    string aa = temp.Substring(temp.LastIndexOf("\\"));
                    File.Copy(temp,dest + aa,true);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes a SCORM 1.2 imsmanifest.xml with one item and one matching resource per entry of
        /// SWFList, a semicolon-separated list of file paths. Returns false on any exception.
        /// </summary>
        protected bool CreateIMSMANIFEST(string TargetPath,string SWFList)
        {
            string CourseName,strOrg;
            System.Xml.XmlTextWriter w = null;
            try
            {
				// The package title is the text before the first "." in the whole list, with
				// spaces removed, e.g. "Intro Module.swf;..." gives "IntroModule". A list with no
				// "." throws and returns false.
				strOrg	= SWFList.Substring(0,SWFList.IndexOf("."));
				strOrg= strOrg.Replace(" ","");
                CourseName = pptFileName;
                if(chkSwf.Checked)
                {
                    // chkSwf chooses whether the manifest goes into the swf or the exe subfolder.
                    w = new System.Xml.XmlTextWriter(SWFProcessPath + "swf\\imsmanifest.xml",null);
                }
                else
                {
                    w = new System.Xml.XmlTextWriter(SWFProcessPath + "exe\\imsmanifest.xml", null);
                }
                w.Formatting = System.Xml.Formatting.Indented;
                // The XML declaration is written with standalone="no".
                w.WriteStartDocument(false);
                // A fixed comment follows the declaration.
                w.WriteComment("Produced by Nalanda QuickFlash SCORM Producer, Copyright Example Courseware Ltd. All Rights Reserved");
                // Root element with identifier, version and namespace declarations for IMS content
                // packaging, ADL and XML Schema instance.
                w.WriteStartElement("manifest");
                w.WriteAttributeString("identifier", "SCORM");
                w.WriteAttributeString("version","1.1");
                w.WriteAttributeString("xmlns","http://www.imsproject.org/xsd/imscp_rootv1p1p2");
                w.WriteAttributeString("xmlns:adlcp","http://www.adlnet.org/xsd/adlcp_rootv1p2");
                w.WriteAttributeString("xmlns:xsi","http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xsi:schemaLocation","http://www.imsproject.org/xsd/imscp_rootv1p1p2 imscp_rootv1p1p2.xsd http://www.imsglobal.org/xsd/imsmd_rootv1p2p1 imsmd_rootv1p2p1.xsd http://www.adlnet.org/xsd/adlcp_rootv1p2 adlcp_rootv1p2.xsd");
                // LOM metadata: most elements are written empty; only the title, metadata scheme,
                // format and the rights and classification source/value pairs carry text.
                w.WriteStartElement("metadata");
                w.WriteElementString("schema", "ADL SCORM");
                w.WriteElementString("schemaversion", "1.2");
                w.WriteStartElement("lom","http://www.imsglobal.org/xsd/imsmd_rootv1p2p1");
                w.WriteStartElement("general");
                w.WriteStartElement("title");
                w.WriteElementString("langstring",strOrg);
                w.WriteEndElement();
                w.WriteStartElement("catalogentry");
                w.WriteStartElement("catalog");
                w.WriteEndElement();
                w.WriteStartElement("entry");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","en");
                w.WriteEndElement();
                w.WriteEndElement(); //entry
                w.WriteEndElement();//catalogentry
                w.WriteStartElement("description");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","en");
                w.WriteEndElement();
                w.WriteEndElement(); //description
                w.WriteStartElement("keyword");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","en");  
                w.WriteEndElement(); //keyword>langstring
                w.WriteEndElement(); //keyword end
                w.WriteEndElement();	//general end
                w.WriteStartElement("lifecycle");
                w.WriteEndElement(); //Lifecycle end
                w.WriteStartElement("metametadata");
                w.WriteElementString("metadatascheme", "LOM-1.0");
                w.WriteEndElement();
                w.WriteStartElement("technical");
                w.WriteElementString("format", "text/html");
                w.WriteStartElement("location");
                w.WriteAttributeString("type", "URI");
                w.WriteEndElement();
                w.WriteEndElement(); // technical end
                w.WriteStartElement("educational");
                w.WriteStartElement("typicallearningtime");
                w.WriteStartElement("datetime");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("rights");
                w.WriteStartElement("cost");
                w.WriteStartElement("source");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","x-none");
                w.WriteString("LOM-WD6.1");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("value");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","x-none");
                w.WriteString("no");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("copyrightandotherrestrictions");
                w.WriteStartElement("source");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","x-none"); 
                w.WriteString("LOM-WD6.1");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("value");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","x-none"); 
                w.WriteString("no");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("description");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","en");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("classification");
                w.WriteStartElement("purpose");
                w.WriteStartElement("source");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","x-none");
                w.WriteString("LOM-WD6.1");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("value");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","x-none"); 
                w.WriteString("Educational Objective");
                w.WriteEndElement();
                w.WriteEndElement();                
                w.WriteEndElement();
                w.WriteStartElement("description");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","en");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("description");
                w.WriteStartElement("langstring");
                w.WriteAttributeString("xml:lang","en");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();//lom
                w.WriteEndElement();//metadata
                // One organization, titled with pptFileName, holds one item per listed file.
                w.WriteStartElement("organizations");
                w.WriteStartElement("organization");
                w.WriteAttributeString("identifier","SCORM_ORG");
                w.WriteAttributeString("structure","heirarchical");
                w.WriteElementString("title",CourseName);
                // Both loops skip empty entries and any path containing "controller_.swf", so
                // items and resources match one to one.
                string[] SWFLst= SWFList.Split(new Char[]{';'});
                foreach(string tempFile in SWFLst)
                {
                    if(tempFile!="" && tempFile.LastIndexOf("controller_.swf")==-1)
                    {
                        // Title is the file name without folder and extension; the identifier is
                        // its upper case with spaces removed. Example: "C:\out\Slide001_Intro
                        // Page.swf" gives "Slide001_Intro Page" and "SLIDE001_INTROPAGE".
                        string Title = tempFile.Substring(tempFile.LastIndexOf("\\")+1);
                        Title = Title.Substring(0,Title.LastIndexOf("."));
                        string temp1 = Title.ToUpper();
                        temp1 = temp1.Replace(" ","");
                        w.WriteStartElement("item");
                        w.WriteAttributeString("identifier",temp1);
                        // Must equal the resource identifier written in the resources loop, which
                        // is built from the same entry the same way.
                        w.WriteAttributeString("identifierref",temp1 + "_IDREF");
                        w.WriteAttributeString("isvisible","true");
                        // Under NQBook or NalandaLMS the title may be shortened and a timeout
                        // element of 20 is added to the item.
                        if(NQBook || NalandaLMS)
                        {
                            // For these targets, a title of up to 9 characters is kept whole.
                            // Otherwise the first 9 characters ("Slide001_") are cut off.
                            if(Title.Length<=9)
                                w.WriteElementString("title",Title);
                            else
                                w.WriteElementString("title",Title.Substring(9));
                        }
                        else
                        {
                            w.WriteElementString("title",Title);
                        }
                        if(NQBook || NalandaLMS)
                        {
                            w.WriteElementString("timeout","20");
                        }
                        w.WriteEndElement();
                    }
                }
                
                w.WriteEndElement();//organziation end
                w.WriteEndElement();//organizations end
                
                
                w.WriteStartElement("resources");
                foreach(string tempFile in SWFLst)
                {
                    if(tempFile!="" && tempFile.LastIndexOf("controller_.swf")==-1)
                    {
                        string Title = tempFile.Substring(tempFile.LastIndexOf("\\")+1);
                        Title = Title.Substring(0,Title.LastIndexOf("."));
                        string temp1 = Title.ToUpper();
                        temp1 = temp1.Replace(" ","");
                        w.WriteStartElement("resource");
                        // Resource identifier, the counterpart of the item's identifierref.
                        w.WriteAttributeString("identifier",temp1 + "_IDREF");
                        w.WriteAttributeString("type","webcontent");
                        // Under NQBook or NalandaLMS both hrefs are the list entry as given;
                        // otherwise they name an .htm page of the same title.
                        if (NQBook || NalandaLMS)
                        {
                            w.WriteAttributeString("href", tempFile);
                        }
                        else
                        {
                            w.WriteAttributeString("href", Title + ".htm");
                        }
                        w.WriteAttributeString("adlcp:scormtype","sco");
                        w.WriteStartElement("file");
                        if (NQBook || NalandaLMS)
                        {
                            w.WriteAttributeString("href", tempFile);
                        }
                        else
                        {
                            w.WriteAttributeString("href", Title + ".htm");
                        }
                        w.WriteEndElement();
                        w.WriteEndElement(); 
                    }
                }
                w.WriteEndElement();//resources
                
                
                w.WriteEndElement();//</manifest>
                w.WriteEndDocument();
                w.Close();
                // When the exe option is also checked and a manifest exists in the swf folder, it
                // is copied over the exe folder's manifest.
                if (chkExe.Checked && File.Exists(SWFProcessPath + "swf\\imsmanifest.xml"))
                {
                    File.Copy(SWFProcessPath + "swf\\imsmanifest.xml", SWFProcessPath + "exe\\imsmanifest.xml", true);
                }
            }
            catch(Exception)
            {
                // Closing the writer releases the file; whatever had been written stays on disk.
                if (w != null)
                    w.Close();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds the AICC course files in the swf subfolder of SWFProcessPath from Course.crs and
        /// Course.au templates next to the executable, then copies each into dest, overwriting.
        /// Returns false on failure inside the try.
        /// </summary>
        private bool CreateAICCFiles(string src,string dest, string SWFList)
        {
            string[] swfLst = Directory.GetFiles(src,"*.htm");
            string SwfFileList = SWFList;
            char[] ch  ={ ';' };
            // The split list replaces the directory listing. Cols is the entry count minus one, so
            // a list with a trailing ";" counts each file once: "a.swf;b.swf;" gives Cols 2,
            // Fields 3 and course ID "a".
            swfLst = SwfFileList.Split(ch);
            int Cols = swfLst.Length - 1;
            // Outside the try, so a first entry without "." throws out of the method.
            string CrsID =swfLst[0].Substring(0,swfLst[0].LastIndexOf("."));
            int Fields = Cols + 1;
            string AUList;
            string entryid;
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                // Templates are read from the folder of the running assembly.
                string LoadPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                fs = new FileStream(LoadPath + "\\Course.crs",FileMode.Open,FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                AUList = sr.ReadToEnd();
                // The course ID fills both the ID and the title placeholders.
                AUList = AUList.Replace("<<ID>>",CrsID);
                AUList = AUList.Replace("<<Title>>",CrsID);
                AUList = AUList.Replace("<<Fields>>",Convert.ToString(Fields,10));
                AUList = AUList.Replace("<<SWFFiles>>",Convert.ToString(Cols,10));
                sw =new StreamWriter(SWFProcessPath + "swf\\Course.crs");
                sw.Write(AUList);
                sw.Close();
                sr.Close();
                fs.Close();
                // An existing Course.crs in dest is overwritten. The same applies to the .cst, .au
                // and .des copies.
                File.Copy(SWFProcessPath + "swf\\Course.crs",dest + "\\Course.crs",true);
                // The .cst file: a header row of "Block" and one "Member" per unit, then a "Root"
                // row listing the unit IDs.
                AUList = "\"Block\"";
                for(int I =1; I<=Cols; I++)
                {
                    AUList+= ",\"Member\"";
                }
                AUList+= "\r\n";
                AUList+= "\"Root\"";
                for(int I =1; I<=Cols; I++)
                {
                    // IDs are "A" plus the index padded to three digits: 7 gives A007, 42 gives
                    // A042, 123 gives A123.
                    if(I<10)
                    {
                        entryid= "00" + I.ToString();			
                    }
                    else if(I<100)
                    {
                        entryid= "0" + I.ToString();
                    }
                    else
                    {
                        entryid= I.ToString();
                    }
                    entryid = "A" + entryid;
                    AUList = AUList + ",\"" + entryid + "\"";
                }
                sw =new StreamWriter(SWFProcessPath + "swf\\Course.cst");
                sw.Write(AUList);
                sw.Close();
                File.Copy(SWFProcessPath + "swf\\Course.cst",dest + "\\Course.cst",true);
                fs=new FileStream(LoadPath + "\\Course.au",FileMode.Open,FileAccess.Read);
                sr=new StreamReader(fs);
                AUList= sr.ReadToEnd();				
                
                // One line per unit is appended to the .au template: ID, type "Presentation", the
                // list entry as both command line and file name, empty fields, "Flash", then more
                // empty fields; each line ends with a comma.
                for(int I =1; I<=Cols; I++)
                {
                    AUList += "\r\n";
                    if(I<10)
                    {
                        entryid= "00" + I.ToString();			
                    }
                    else if(I<100)
                    {
                        entryid= "0" + I.ToString();
                    }
                    else
                    {
                        entryid= I.ToString();
                    }
                    entryid = "A" + entryid;
                    AUList = AUList + "\"" + entryid + "\","; //System_ID
                    AUList += "\"Presentation\",";    //Type
                    // swfLst[I-1] covers entries 0 to Cols-1, leaving out the last split entry.
                    AUList = AUList + "\"" + swfLst[I-1] + "\",";  //Command_Line
                    AUList = AUList + "\"" + swfLst[I-1] + "\",";  //File_Name
                    AUList += "\"\",";				//Mastery_Score
                    AUList += "\"\",";				//Max_Time_Allowed
                    AUList += "\"\",";				//Time_Limit_Action
                    AUList += "\"\",";				//System_Vendor
                    AUList += "\"Flash\",";				//Core Vendor (3.4 and Beyond)
                    AUList += "\"\",";
                    AUList += "\"\",";
                    AUList += "\"\","; 
                }
                sw =new StreamWriter(SWFProcessPath + "swf\\Course.au");
                sw.Write(AUList);
                sw.Close();
                sr.Close();
                fs.Close();
                File.Copy(SWFProcessPath + "swf\\Course.au",dest + "\\Course.au",true);
                // The .des file: a header row, then per unit its ID, an empty developer ID, the
                // list entry as title and an empty description.
                AUList= "\"system_id\",\"developer_id\",\"title\",\"description\"";
                for(int I =1; I<=Cols; I++)
                {
                    AUList+= "\r\n";
                    if(I<10)
                    {
                        entryid= "00" + I.ToString();			
                    }
                    else if(I<100)
                    {
                        entryid= "0" + I.ToString();
                    }
                    else
                    {
                        entryid= I.ToString();
                    }
                    entryid = "A" + entryid;
                    AUList = AUList + "\"" + entryid + "\"" + ",";
                    AUList += "\"\",";
                    AUList = AUList + "\"" + swfLst[I-1] + "\"" + ",";
                    AUList += "\"\","; 
                }
                
                sw =new StreamWriter(SWFProcessPath + "swf\\Course.des");
                sw.Write(AUList);
                sw.Close();
                sr.Close();
                fs.Close();
                File.Copy(SWFProcessPath + "swf\\Course.des",dest + "\\Course.des",true);
            }
            catch
            {
                // Closes the last writer and stream opened; files already written or copied
                // remain.
                if (sw != null) sw.Close();
                if (fs != null) fs.Close();
                return false;
            }
            return true;
        }
    }
}
