/*
 * Turns the slide description that convert writes into a Flash movie through SWFLib. FormatXml
 * loads the whole XML, then for each Slide element sets the background and passes every Shape to
 * InsertShape. It then adds a blank when the slide is marked blank, closes the frame, and ends
 * with EndCreateMovie. InsertShape adds a shape's sound, picture, text lines with bullets and
 * hyperlinks in that order, reading child elements through Text, which yields null for a missing
 * one. The finished movie is saved as SWF and/or EXE, and an HTML page is made for HTML or SCORM
 * output.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MelraRex
{
    public partial class SWFCreator
    {
        /// <summary>
        /// Reads the Slides.xml that convert writes and puts each slide on the movie, one frame a
        /// slide, then writes the movie into the processing area's swf\ and exe\ folders as the
        /// ticked outputs ask.
        /// </summary>
        private void FormatXml(XmlTextReader reader, string args)
        {
            // The whole file is read before the movie is touched: the master pass calls Create
            // while Slides.xml is still being written, and that read fails here without effect.
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);

            bool firstslide = true;
            foreach (XmlElement slide in doc.DocumentElement.SelectNodes("Slide"))
            {
                // A TitleMaster_Started element selects template 2, and its absence selects
                // template 1.
                int stemplate = slide["TitleMaster_Started"] != null ? 2 : 1;
                bool dms = Text(slide, "DisplayMasterShapes") == "1";
                // The defaults differ: a missing DisplayMasterShapes hides master shapes, but a
                // missing FollowMasterBackground follows the master, because only "0" asks for the
                // custom background.
                bool fmb = Text(slide, "FollowMasterBackground") != "0";

                SWFLib.SetSlide(fmb);
                if (!fmb)
                {
                    GenImageJPEG(0, true, dms, stemplate, firstslide, Text(slide, "CustBackground"), 0, 0, 0, null, 0, 0, 0);
                }
                foreach (XmlElement shape in slide.SelectNodes("Shape"))
                {
                    InsertShape(shape, dms, stemplate, firstslide);
                }
                if (slide["Blank"] != null)
                {
                    SWFLib.InsertBlank(dms, stemplate, 0);
                }
                // StopFrame closes this slide's frame, so each Slide element yields exactly one
                // frame.
                SWFLib.StopFrame();
                // Only the first slide is passed firstslide true, including to InsertSound.
                firstslide = false;
            }
            SWFLib.EndCreateMovie();

            // Individual movies are named "Slide" + three digits, then "_" and the title, which
            // is the form CreateIMSMANIFEST cuts its titles from.
            if (frm.IndividualSWF)
            {
                // The format pads to three digits: slide 7 with title "Intro" gives
                // "Slide007_Intro.swf", while slide 1234 stays four digits.
                SWFfile = string.Format("Slide{0:000}", frm.CurrentSlideNo);
                if (!string.IsNullOrEmpty(frm.CurrentSlideTitle))
                    SWFfile += "_" + frm.CurrentSlideTitle;
                SWFfile += ".swf";
            }
            else
            {
                SWFfile = frm.pptFileName + ".swf";
            }
            if (frm.chkSwf.Checked)
            {
                // ProcessingArea is joined without a separator, so it must end in a backslash.
                SWFLib.CreateSWF(MasterFrm.ProcessingArea + "swf\\" + SWFfile);
            }
            if (frm.chkExe.Checked)
            {
                // The EXE takes the SWF's base name, so "Slide007_Intro.swf" becomes
                // "Slide007_Intro.exe".
                SWFLib.CreateSWFEXE(MasterFrm.ProcessingArea + "exe\\" + Path.GetFileNameWithoutExtension(SWFfile) + ".exe");
            }
            if (frm.chkFlashnHTM.Checked || frm.SCORMCompliant)
            {
                CreateHTML(SWFfile, SWFfile, MasterFrm.DestinationPath);
            }
        }

        private void InsertShape(XmlElement shape, bool dms, int stemplate, bool firstslide)
        {
            // Convert.ToInt32 and Convert.ToSingle turn a missing (null) value into 0, but
            // Enum.Parse on the next line throws, so every shape needs a Transition.
            int zOrder = Convert.ToInt32(Text(shape, "ZOrder"));
            // Enum.Parse accepts either a PpEntryEffect name or its number as text.
            int trans = (int)(PowerPoint.PpEntryEffect)Enum.Parse(typeof(PowerPoint.PpEntryEffect), Text(shape, "Transition"));
            float appearAfter = shape["AutomaticAppear"] == null ? 0 : Convert.ToSingle(Text(shape, "AutomaticAppear"));

            if (shape["MediaFilePath"] != null)
            {
                SWFLib.InsertSound(Text(shape, "MediaFilePath"), firstslide);
            }

            string image = Text(shape, "Image");
            if (image != null)
            {
                int x = Convert.ToInt32(Text(shape, "LocationX"));
                int y = Convert.ToInt32(Text(shape, "LocationY"));
                float rot = Convert.ToSingle(Text(shape, "Rotation"));
                // The suffix test is case-sensitive, so a name ending in ".JPG" goes to
                // GenImagePNG.
                if (image.EndsWith(".jpg"))
                    GenImageJPEG(0, false, dms, stemplate, firstslide, image, x, y, rot, Text(shape, "ShpUrl"), trans, zOrder, appearAfter);
                else
                    GenImagePNG(0, dms, stemplate, firstslide, image, x, y, rot, Text(shape, "ShpUrl"), trans, zOrder, appearAfter);
            }

            // Bullets and text lines in the order ParsTextData wrote them; a piece whose range
            // turned out empty has no Line.
            ArrayList lines = new ArrayList();
            // The union returns nodes in document order, so bullets and lines keep their
            // interleaved order; the [Line] filter drops text boxes without a Line element.
            foreach (XmlElement piece in shape.SelectNodes(".//Bullet | .//TextBox[Line]"))
            {
                if (piece.Name == "Bullet")
                {
                    string bullet = Text(piece, "Bullet_Character");
                    // For type Bullet, the character element holds a character code, so "65"
                    // becomes "A".
                    if (Text(piece, "Bullet_Type") == "Bullet")
                        bullet = ((char)Convert.ToInt32(bullet)).ToString();
                    // A bullet's box is size wide and 1.2 times size high: size 20 gives 20 by 24.
                    float size = Convert.ToSingle(Text(piece, "Bullet_Size"));
                    lines.Add(new TextInfo(bullet, Text(piece, "Bullet_Font"), Convert.ToSingle(Text(piece, "Bullet_X")),
                        Convert.ToSingle(Text(piece, "Bullet_Y")), size, size * 1.2f, size,
                        Convert.ToInt32(Text(piece, "Bullet_Color")), false, false, false, 0));
                }
                else
                {
                    lines.Add(new TextInfo(Text(piece, "Line"), Text(piece, "FontName"), Convert.ToSingle(Text(piece, "LineLocationX")),
                        Convert.ToSingle(Text(piece, "LineLocationY")), Convert.ToSingle(Text(piece, "Width")),
                        Convert.ToSingle(Text(piece, "Height")), Convert.ToSingle(Text(piece, "Size")),
                        Convert.ToInt32(Text(piece, "Color")), Text(piece, "Bold") == "1", Text(piece, "Italic") == "1",
                        Text(piece, "Underlined") == "1", Convert.ToSingle(Text(piece, "Rotation"))));
                }
            }
            // A shape without bullets or lines adds no text shape.
            if (lines.Count > 0)
            {
                TextInfo[] textArr = (TextInfo[])lines.ToArray(typeof(TextInfo));
                SWFLib.InsertShape(0, dms, stemplate, firstslide, textArr, trans, textArr.Length, zOrder, appearAfter, isHideAfter);
            }

            foreach (XmlElement link in shape.SelectNodes("HyperLink"))
            {
                // SWFLib takes the width and height before x and y, which is the reverse of how
                // the elements are named.
                SWFLib.InsertHyperLink(0, stemplate, Convert.ToInt32(Text(link, "LinkWidth")), Convert.ToInt32(Text(link, "LinkHeight")),
                    Convert.ToInt32(Text(link, "LinkX")), Convert.ToInt32(Text(link, "LinkY")), Text(link, "Url"));
            }
        }

        private static string Text(XmlElement parent, string name)
        {
            // Callers rely on the null returned here: comparisons with it are false and
            // conversions of it give 0.
            XmlElement child = parent[name];
            return child == null ? null : child.InnerText;
        }
    }
}
