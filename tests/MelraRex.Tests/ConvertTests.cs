// Conversions pressed through the converter window on the sample presentation, and the rules
// they rest on.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using MelraRex;
using Xunit;

namespace MelraRex.Tests
{
    /// <summary>
    /// Each test converts a copy of the sample through MasterFrm and then checks the files written,
    /// the windows Dialogs recorded and the log lines of the SWFLib, shell and browser calls.
    /// </summary>
    public class ConvertTests
    {
        /// <summary>Opens the converter, lets the test set its options, presses Convert To Flash.</summary>
        private static Dialogs Convert(Host host, Action<MasterFrm> options)
        {
            // The action runs while the window is up. Dialogs then closes any window still open,
            // including messages raised by the conversion.
            Dialogs dialogs = new Dialogs().On<MasterFrm>(f =>
            {
                options(f);
                f.btnConvertToFlash.PerformClick();
            });
            // Disposing here rethrows any exception the action threw. Seen remains readable
            // afterwards, so callers can still check the messages.
            using (dialogs)
                host.PressConvert();
            return dialogs;
        }

        /// <summary>Width and height in twips and the frame count from an uncompressed SWF header.</summary>
        private static int[] Movie(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            // "FWS" marks an uncompressed SWF. The little-endian length in bytes 4 to 7 must equal
            // the real file size.
            Assert.Equal("FWS", System.Text.Encoding.ASCII.GetString(b, 0, 3));
            Assert.Equal(b.Length, BitConverter.ToInt32(b, 4));
            // Byte 8 begins the frame RECT. Its top 5 bits give nbits, the width of each of its
            // four fields Xmin, Xmax, Ymin and Ymax. The variable bit counts from byte 8 and
            // starts at 5 to skip that field.
            int nbits = b[8] >> 3, bit = 5;
            // This reads nbits bits MSB-first from the running bit offset as an unsigned value,
            // which is enough for the non-negative sizes checked here.
            Func<int> next = () => { int v = 0; for (int i = 0; i < nbits; i++, bit++) v = (v << 1) | ((b[8 + bit / 8] >> (7 - bit % 8)) & 1); return v; };
            // Xmin and Ymin are skipped, so the width and height returned are Xmax and Ymax.
            next(); int width = next(); next(); int height = next();
            // The RECT takes ceil((5 + 4·nbits) / 8) bytes. For nbits = 15 that is 65 bits, or 9
            // bytes, so end = 17. A 2-byte frame rate follows, then the frame count at end + 2.
            int end = 8 + (5 + 4 * nbits + 7) / 8;
            return new[] { width, height, BitConverter.ToUInt16(b, end + 2) };
        }

        private static string[] Texts(Host host)
        {
            // Each inserted shape is logged on one line, with its text pieces written as ["text"
            // font size color ….
            return host.Log.Where(l => l.StartsWith("SWFLib: InsertShape")).ToArray();
        }

        /// <summary>A host with the sample, one slide (the stand-in's XML) added, opened.</summary>
        private static Host WithSlide(string slide)
        {
            Host host = new Host(openSample: false);
            // The sample is XML text, so the slide is added last by inserting it before the
            // closing presentation tag. It is then opened, not read-only and with a window.
            File.WriteAllText(host.PathOf("Sample.ppt"), File.ReadAllText(host.PathOf("Sample.ppt")).Replace("</presentation>", slide + "</presentation>"));
            host.App.Presentations.Open(host.PathOf("Sample.ppt"), Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
            return host;
        }

        [Fact]
        public void WholePresentationToSwfWithHtmlPage()
        {
            using (new TrialState())
            using (Host host = new Host())
            {
                Dialogs dialogs;
                // Another reader holding the page template open still lets it be read.
                using (new FileStream(Path.Combine(Path.GetDirectoryName(typeof(MasterFrm).Assembly.Location), "format_no_scorm.htm"), FileMode.Open, FileAccess.Read, FileShare.Read))
                    dialogs = Convert(host, f => f.chkFlashnHTM.Checked = true);

                // 720 × 540 points at 20 twips per point, with one frame for each of the sample's
                // four slides.
                Assert.Equal(new[] { 720 * 20, 540 * 20, 4 }, Movie(host.PathOf("Sample.swf")));
                Assert.Contains("Sample.swf", File.ReadAllText(host.PathOf("Sample.htm")));
                Assert.Contains(Texts(host), l => l.Contains("\"Agenda\""));
                // The linked words of the second paragraph are their own piece, in Accent2 and underlined.
                Assert.Contains(Texts(host), l => l.Contains("[\"our web site\" Arial 24 #CC6633 u1"));
                Assert.Contains(host.Log, l => l.StartsWith("SWFLib: InsertSound") && l.Contains("chime.mp3"));
                Assert.Contains(host.Log, l => l.StartsWith("SWFLib: InsertHyperLink") && l.Contains("http://example.com/site"));
                // No subfolder may remain in the host folder after the conversion.
                Assert.Empty(Directory.GetDirectories(host.Folder));
                // Afterwards the user's presentation must again be the active one.
                Assert.Equal("Sample.ppt", host.App.ActivePresentation.Name);
                Assert.False(dialogs.Saw("Unknown object"), string.Join("\n", dialogs.Seen));
            }
        }

        [Fact]
        public void MovieStartsAtTheFirstSlideWhateverItsMaster()
        {
            using (new TrialState())
            using (Host host = new Host(openSample: false))
            {
                string sample = host.PathOf("Sample.ppt");
                // Moving the first slide off TitleMaster must still give four frames and exactly
                // one InitSWF call at the presentation's size.
                File.WriteAllText(sample, File.ReadAllText(sample).Replace("<slide master=\"TitleMaster\">", "<slide master=\"SlideMaster\">"));
                host.App.Presentations.Open(sample, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                Convert(host, f => { });

                Assert.Equal(new[] { 720 * 20, 540 * 20, 4 }, Movie(host.PathOf("Sample.swf")));
                Assert.Single(host.Log, l => l.StartsWith("SWFLib: InitSWF size=720x540"));
            }
        }

        [Fact]
        public void LongLinesTabsAndFormatChangesSplitIntoWholePieces()
        {
            // 13 copies make 130 digits. With wrapping off, the expected split is the first 120
            // digits, then the last "0123456789", then "Tail" after the tab.
            string digits = string.Concat(Enumerable.Repeat("0123456789", 13));
            using (new TrialState())
            using (Host host = WithSlide("<slide master=\"SlideMaster\"><shape type=\"TextBox\" name=\"Text Box 1\" left=\"0\" top=\"100\" width=\"720\" height=\"100\">" +
                "<text wordWrap=\"false\" font=\"Arial\" size=\"4\" color=\"#000000\"><p><r>" + digits + "&#9;Tail</r></p>" +
                "<p><r>Name:&#9;Alpha </r><r bold=\"true\">Beta</r></p></text></shape></slide>"))
            {
                Convert(host, f => { });

                // Exactly one shape line may hold "Tail", so all of this slide's text must come
                // from the one text box.
                string slide = Texts(host).Single(l => l.Contains("Tail"));
                // Each piece must appear whole, followed at once by its font and size. "Name:" is
                // split from "Alpha " at the tab, and the bold "Beta" forms a piece of its own.
                foreach (string piece in new[] { digits.Substring(0, 120), "0123456789", "Tail", "Name:", "Beta" })
                    Assert.Contains("[\"" + piece + "\" Arial 4 ", slide);
            }
        }

        [Fact]
        public void TurnedWhiteTextConverts()
        {
            using (new TrialState())
            using (Host host = WithSlide("<slide master=\"SlideMaster\"><shape type=\"TextBox\" name=\"Text Box 1\" left=\"100\" top=\"200\" width=\"300\" height=\"80\" rotation=\"30\">" +
                "<text font=\"Arial\" size=\"18\" color=\"#FFFFFF\"><p><r>White text that is turned</r></p></text></shape></slide>"))
            {
                Dialogs dialogs = Convert(host, f => { });

                Assert.False(dialogs.Saw("Unknown object"), string.Join("\n", dialogs.Seen));
                // Five frames: the sample's four slides plus the added turned, white-text slide.
                Assert.Equal(5, Movie(host.PathOf("Sample.swf"))[2]);
            }
        }

        [Fact]
        public void AFolderThatCannotBeMadeLeavesTheUsersPresentationOpen()
        {
            using (new TrialState())
            using (Host host = new Host())
            {
                // A plain file called "taken" means the folder taken\out cannot be created. The
                // conversion must fail with its message and still leave Sample.ppt active.
                File.WriteAllText(host.PathOf("taken"), "");
                Dialogs dialogs = Convert(host, f => f.txtSwfTargetPath.Text = host.PathOf("taken", "out"));

                Assert.True(dialogs.Saw("Unknown object"), string.Join("\n", dialogs.Seen));
                Assert.Equal("Sample.ppt", host.App.ActivePresentation.Name);
            }
        }

        [Fact]
        public void PageRangeConvertsOnlyItsSlides()
        {
            using (new TrialState())
            using (Host host = new Host())
            {
                Convert(host, f =>
                {
                    f.Find<RadioButton>("rdbDetailedRange").Checked = true;
                    f.Find<TextBox>("txtSlideRange").Text = "1, 3";
                });

                // "1, 3" keeps slides 1 and 3 only, giving two frames and no "Agenda" text.
                Assert.Equal(2, Movie(host.PathOf("Sample.swf"))[2]);
                Assert.Contains(Texts(host), l => l.Contains("\"Welcome to Quick Flash\""));
                Assert.Contains(Texts(host), l => l.Contains("\"Shapes\""));
                Assert.DoesNotContain(Texts(host), l => l.Contains("\"Agenda\""));
            }
        }

        [Fact]
        public void BadPageRangeGivesMessageAndConvertsNothing()
        {
            using (new TrialState())
            using (Host host = new Host())
            {
                Dialogs dialogs = Convert(host, f =>
                {
                    f.Find<RadioButton>("rdbDetailedRange").Checked = true;
                    f.Find<TextBox>("txtSlideRange").Text = "2-x";
                    // Two presses are made: this one with "2-x", then the helper's own press with
                    // "9", which is past the sample's four slides. Both messages are expected, and
                    // neither press may write a movie or leave a folder.
                    f.btnConvertToFlash.PerformClick();
                    f.Find<TextBox>("txtSlideRange").Text = "9";
                });

                Assert.True(dialogs.Saw("Invalid arguments in range..."), string.Join("\n", dialogs.Seen));
                Assert.True(dialogs.Saw("Please provide range properly"));
                Assert.False(File.Exists(host.PathOf("Sample.swf")));
                Assert.Empty(Directory.GetDirectories(host.Folder));
            }
        }

        [Fact]
        public void ProjectorGoesIntoTheExeFolder()
        {
            using (new TrialState())
            using (Host host = new Host())
            {
                Convert(host, f =>
                {
                    f.chkSwf.Checked = false;
                    f.chkExe.Checked = true;
                    f.txtExeTargetPath.Text = host.PathOf("projector");
                });

                // With SWF output off and EXE output on, Sample.exe is written in the given
                // folder. Movie checks that it starts with an uncompressed SWF header whose length
                // matches the file.
                Assert.Equal(4, Movie(host.PathOf("projector", "Sample.exe"))[2]);
                Assert.False(File.Exists(host.PathOf("Sample.swf")));
            }
        }

        [Fact]
        public void IndividualMoviesAreNamedAfterSlidesAndTheFolderOpened()
        {
            using (new TrialState())
            using (Host host = new Host())
            {
                Convert(host, f => f.chkIndividualSWF.Checked = true);

                // The names are sorted because GetFiles does not promise any order.
                string[] movies = Directory.GetFiles(host.PathOf("Sample_SWF"), "*.swf").Select(Path.GetFileName).OrderBy(n => n).ToArray();
                // Movies go to a <name>_SWF folder. Each is named with a three-digit slide number
                // and the slide title.
                Assert.Equal(new[] { "Slide001_Welcome to Quick Flash.swf", "Slide002_Agenda.swf", "Slide003_Shapes.swf", "Slide004_Sound.swf" }, movies);
                // Each individual movie holds a single frame.
                Assert.Equal(1, Movie(host.PathOf("Sample_SWF", movies[1]))[2]);
                Assert.True(host.Logged("ShellExecute: open " + host.PathOf("Sample_SWF")), string.Join("\n", host.Log));
            }
        }

        [Fact]
        public void ScormPackageZipsManifestListingEachMovie()
        {
            using (new TrialState())
            using (Host host = new Host())
            {
                Convert(host, f =>
                {
                    f.chkIndividualSWF.Checked = true;
                    f.chkSCORMCompliant.Checked = true;
                });

                // With SCORM, the folder is zipped into Sample_SWF.zip beside the presentation,
                // and the folder itself must then be gone.
                using (ZipFile zip = new ZipFile(host.PathOf("Sample_SWF.zip")))
                {
                    XmlDocument manifest = new XmlDocument();
                    manifest.Load(zip.GetInputStream(zip.GetEntry("imsmanifest.xml")));
                    XmlNamespaceManager ns = new XmlNamespaceManager(manifest.NameTable);
                    ns.AddNamespace("cp", "http://www.imsproject.org/xsd/imscp_rootv1p1p2");
                    // Each manifest resource points to a slide's htm page. The zip must also hold
                    // the movies, lms_functions.js and controller_.swf.
                    string[] hrefs = manifest.SelectNodes("//cp:resource/@href", ns).Cast<XmlNode>().Select(n => n.Value).ToArray();
                    Assert.Equal(new[] { "Slide001_Welcome to Quick Flash.htm", "Slide002_Agenda.htm", "Slide003_Shapes.htm", "Slide004_Sound.htm" }, hrefs);
                    foreach (string file in hrefs.Concat(new[] { "Slide002_Agenda.swf", "lms_functions.js", "controller_.swf" }))
                        Assert.NotNull(zip.GetEntry(file));
                }
                Assert.False(Directory.Exists(host.PathOf("Sample_SWF")));
            }
            // The whole presentation, whose slide master has shapes: the catalogue title is its name.
            using (new TrialState())
            using (Host host = new Host())
            {
                Convert(host, f => f.chkSCORMCompliant.Checked = true);

                using (ZipFile zip = new ZipFile(host.PathOf("Sample_SWF.zip")))
                {
                    XmlDocument manifest = new XmlDocument();
                    manifest.Load(zip.GetInputStream(zip.GetEntry("imsmanifest.xml")));
                    // local-name() matches the title whatever namespace the metadata uses.
                    Assert.Equal("Sample", manifest.SelectSingleNode("//*[local-name()='general']/*[local-name()='title']").InnerText);
                }
            }
        }

        [Fact]
        public void EbookAndLmsCourseGetManifestAndPlayersBesideTheMoviesAndOpen()
        {
            using (new TrialState())
            using (Host host = new Host())
            {
                Convert(host, f =>
                {
                    f.Find<CheckBox>("chkEbook").Checked = true;
                    f.Find<CheckBox>("chkNalandaLMS").Checked = true;
                });

                // The e-book and LMS files stay unzipped beside the movies, and the page of each
                // player is opened in the browser.
                foreach (string file in new[] { "imsmanifest.xml", "nqbook.swf", "nqbook.htm", "nqPCPlayer.swf", "NQF_Player.htm", "Slide003_Shapes.swf" })
                    Assert.True(File.Exists(host.PathOf("Sample_SWF", file)), file);
                Assert.True(host.Logged("iexplore: " + host.PathOf("Sample_SWF", "nqbook.htm")), string.Join("\n", host.Log));
                Assert.True(host.Logged("iexplore: " + host.PathOf("Sample_SWF", "NQF_Player.htm")));
            }
        }

        [Fact]
        public void RangeParserSortsMergesAndRefusesBadInput()
        {
            // RangeParser is not public, so its static Pars method is found by reflection. It
            // returns an ArrayList of slide numbers, or null.
            MethodInfo pars = typeof(Trial).Assembly.GetType("MelraRex.RangeParser").GetMethod("Pars");
            Func<string, int[]> parse = s => { ArrayList r = (ArrayList)pars.Invoke(null, new object[] { s }); return r == null ? null : r.Cast<int>().ToArray(); };
            // No Host is needed: Dialogs closes the message boxes Pars opens while the call is
            // blocked.
            using (Dialogs dialogs = new Dialogs())
            {
                // 5, then 1 to 3, then 2 again are sorted, and the duplicate 2 is dropped, giving
                // 1, 2, 3, 5.
                Assert.Equal(new[] { 1, 2, 3, 5 }, parse("5,1-3,2"));
                // Spaces are ignored, and the reversed range 5-3 still gives 3, 4 and 5.
                Assert.Equal(new[] { 3, 4, 5, 7 }, parse(" 7 , 5-3 "));
                Assert.Null(parse("1;2"));
                Assert.True(dialogs.Saw("Invalid arguments in range..."));
                // "1-2-3" and the empty string each give the "Invalid string" message, so two are
                // counted.
                Assert.Null(parse("1-2-3"));
                Assert.Null(parse(""));
                Assert.Equal(2, dialogs.Seen.Count(s => s.Contains("Invalid string of slides to convert")));
            }
        }

        [Fact]
        public void ManifestTitlesAndHrefsFollowTheOutputKind()
        {
            string work = Path.Combine(Path.GetTempPath(), "melrarex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, "swf"));
            // SWFProcessPath is a private static field. It is saved and restored in finally so
            // that later tests see the form's own value.
            FieldInfo processPath = typeof(MasterFrm).GetField("SWFProcessPath", BindingFlags.NonPublic | BindingFlags.Static);
            object savedPath = processPath.GetValue(null);
            MethodInfo create = typeof(MasterFrm).GetMethod("CreateIMSMANIFEST", BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                processPath.SetValue(null, work + "\\");
                using (MasterFrm frm = new MasterFrm())
                {
                    frm.chkSwf.Checked = true;
                    frm.pptFileName = "Course";
                    Func<string[]> titles = () =>
                    {
                        // The list ends with a semicolon. controller_.swf is in it, yet only two
                        // items are expected back.
                        Assert.True((bool)create.Invoke(frm, new object[] { work, "Slide001_Intro.swf;Slide002.swf;controller_.swf;" }));
                        XmlDocument manifest = new XmlDocument();
                        manifest.Load(Path.Combine(work, "swf", "imsmanifest.xml"));
                        // Each item's title is paired with the href of the resource its
                        // identifierref names.
                        return manifest.GetElementsByTagName("item").Cast<XmlElement>().Select(i => i["title"].InnerText + "=" +
                            manifest.SelectSingleNode("//*[@identifier='" + i.GetAttribute("identifierref") + "']/@href").Value).ToArray();
                    };
                    // Plain SWF output keeps the whole file name as the title and points to the
                    // htm page.
                    Assert.Equal(new[] { "Slide001_Intro=Slide001_Intro.htm", "Slide002=Slide002.htm" }, titles());
                    frm.Find<CheckBox>("chkEbook").Checked = true;
                    // For the e-book, the SlideNNN_ prefix is dropped where a title follows it, so
                    // "Slide002" stays as it is, and the href is the movie itself.
                    Assert.Equal(new[] { "Intro=Slide001_Intro.swf", "Slide002=Slide002.swf" }, titles());
                }
            }
            finally
            {
                processPath.SetValue(null, savedPath);
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void ZipTakesTheFolderFilesButNoZipAndNoFolderNames()
        {
            string work = Path.Combine(Path.GetTempPath(), "melrarex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, "swf"));
            File.WriteAllText(Path.Combine(work, "swf", "a.swf"), new string('x', 5000));
            File.WriteAllText(Path.Combine(work, "swf", "b.htm"), "page");
            File.WriteAllText(Path.Combine(work, "swf", "old.zip"), "zip");
            try
            {
                MethodInfo zipIt = typeof(MasterFrm).GetMethod("MakeZipFile", BindingFlags.NonPublic | BindingFlags.Static);
                // MakeZipFile is given the zip path and the folder. The expected entries are bare
                // file names, without old.zip.
                zipIt.Invoke(null, new object[] { work + "\\swf\\package.zip", work + "\\swf\\" });
                using (ZipFile zip = new ZipFile(Path.Combine(work, "swf", "package.zip")))
                {
                    Assert.Equal(new[] { "a.swf", "b.htm" }, zip.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray());
                    // A size of 5000 shows that the whole file was stored.
                    Assert.Equal(5000, zip.GetEntry("a.swf").Size);
                }
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }
    }
}
