// Plain stand-in for PowerPoint (the host program), not PowerPoint itself: a presentation, its
// slides and masters, and publishing it as a web page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface _Presentation
    {
        Application Application { get; }
        string FullName { get; }
        string Name { get; }
        string Path { get; }
        MsoTriState Saved { get; }
        Slides Slides { get; }
        Master SlideMaster { get; }
        Master TitleMaster { get; }
        PublishObjects PublishObjects { get; }
        void Close();
        void Save();
        void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsPresentation, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoFalse);
    }

    public class Presentation : _Presentation
    {
        internal readonly Application App;
        internal readonly List<Slide> SlideList = new List<Slide>();
        internal string FsPath = "";        // the file, in this system's form; "" while untitled
        internal string UntitledName;
        internal string Version = "11.0";
        internal float SlideWidth = 720, SlideHeight = 540;
        internal int CurrentSlide = 1;
        internal bool ReadOnly, Dirty;

        internal Presentation(Application app)
        {
            App = app;
            Slides = new Slides(this);
            PublishObjects = new PublishObjects(this);
        }

        internal void Changed() => Dirty = true;

        public Application Application => App;
        public string FullName => FsPath == "" ? Name : Host.Win(FsPath);
        public string Name => FsPath == "" ? UntitledName : System.IO.Path.GetFileName(FsPath);
        public string Path => FsPath == "" ? "" : Host.Win(System.IO.Path.GetDirectoryName(FsPath));
        /// <summary>
        /// Read-only in this stub, whereas PowerPoint also lets Saved be set.
        /// </summary>
        public MsoTriState Saved => Host.Tri(!Dirty);
        public Slides Slides { get; }
        public Master SlideMaster { get; internal set; }
        public Master TitleMaster { get; internal set; }
        public PublishObjects PublishObjects { get; }

        public void Close() => App.OpenList.Remove(this);

        public void Save()
        {
            if (FsPath == "")
                throw new COMException("The presentation has never been saved: use SaveAs.");
            if (ReadOnly)
                throw new COMException(Name + " is read-only.");
            PresentationFile.Save(this, FsPath);
            Dirty = false;
        }

        /// <summary>
        /// FileFormat and EmbedTrueTypeFonts are ignored in this stub. Whatever the file's
        /// extension, the stub's XML format is written, and the presentation then counts as
        /// writable and saved.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsPresentation, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoFalse)
        {
            string fs = Host.FsFull(FileName);
            PresentationFile.Save(this, fs);
            FsPath = fs;
            ReadOnly = Dirty = false;
        }
    }

    public class Slides : IEnumerable
    {
        private readonly Presentation pres;

        internal Slides(Presentation pres) { this.pres = pres; }

        public int Count => pres.SlideList.Count;

        public Slide this[object index]
        {
            get
            {
                int i = Convert.ToInt32(index);
                if (i < 1 || i > pres.SlideList.Count)
                    throw new ArgumentOutOfRangeException(nameof(index), "No slide " + index);
                return pres.SlideList[i - 1];
            }
        }

        /// <summary>
        /// Layout is ignored in this stub: every new slide starts empty and follows SlideMaster,
        /// while PowerPoint adds the placeholders of the chosen layout.
        /// </summary>
        public Slide Add(int Index, PpSlideLayout Layout)
        {
            var slide = new Slide(pres, pres.SlideMaster);
            pres.SlideList.Insert(Math.Max(0, Math.Min(pres.SlideList.Count, Index - 1)), slide);
            pres.Changed();
            return slide;
        }

        public IEnumerator GetEnumerator() => pres.SlideList.ToArray().GetEnumerator();
    }

    public class Slide
    {
        internal readonly Presentation Pres;
        internal int? OwnBackColor, OwnAccent2;
        internal bool Follow = true, Display = true;

        internal Slide(Presentation pres, Master master)
        {
            Pres = pres;
            Master = master;
            Shapes = new Shapes(pres);
        }

        public Application Application => Pres.App;
        public ShapeRange Background => Shape.BackgroundShape(Shapes, Follow ? Master.BackColor : OwnBackColor ?? Master.BackColor);
        public ColorScheme ColorScheme => new ColorScheme(OwnAccent2 ?? Master.Accent2);
        public MsoTriState DisplayMasterShapes => Host.Tri(Display);
        public MsoTriState FollowMasterBackground => Host.Tri(Follow);
        public Hyperlinks Hyperlinks => new Hyperlinks(Shapes.List);
        public Master Master { get; }
        public Shapes Shapes { get; }
        public int SlideIndex => Pres.SlideList.IndexOf(this) + 1;
        /// <summary>
        /// PowerPoint's SlideNumber counts from the first slide number set in page setup, while
        /// this stub always gives SlideIndex.
        /// </summary>
        public int SlideNumber => SlideIndex;
    }

    public class Master
    {
        private readonly Presentation pres;
        internal int BackColor = 0xFFFFFF, Accent2;

        internal Master(Presentation pres, string name)
        {
            this.pres = pres;
            Name = name;
            Shapes = new Shapes(pres);
        }

        public ShapeRange Background => Shape.BackgroundShape(Shapes, BackColor);
        public float Height => pres.SlideHeight;
        public float Width => pres.SlideWidth;
        public string Name { get; }
        public Shapes Shapes { get; }
    }

    public class ColorScheme
    {
        private readonly int accent2;

        internal ColorScheme(int accent2) { this.accent2 = accent2; }

        /// <summary>
        /// PowerPoint gives any colour of the scheme, while this stub throws ArgumentException for
        /// every index but ppAccent2.
        /// </summary>
        public RGBColor get_Colors(PpColorSchemeIndex SchemeColor) =>
            SchemeColor == PpColorSchemeIndex.ppAccent2 ? new RGBColor(accent2) : throw new ArgumentException("The stand-in keeps only Accent2 of a colour scheme.");
    }

    public class RGBColor
    {
        internal RGBColor(int rgb) { RGB = rgb; }
        public int RGB { get; }
    }

    /// <summary>Every text-run hyperlink of a slide's shapes, then every shape click hyperlink.</summary>
    public class Hyperlinks
    {
        private readonly List<Hyperlink> links = new List<Hyperlink>();

        internal Hyperlinks(List<Shape> shapes)
        {
            foreach (Shape s in Shape.Flatten(shapes))
                if (s.Frame != null)
                    foreach (var (start, end) in s.Frame.Units(Unit.Run))
                        if (start < end && s.Frame.Chars[start].F.Link is string address)
                            links.Add(new Hyperlink(address, s.Frame.Slice(start, end).TrimEnd('\r'), MsoHyperlinkType.msoHyperlinkRange));
            foreach (Shape s in Shape.Flatten(shapes))
                if (s.Link != null)
                    links.Add(new Hyperlink(s.Link, "", MsoHyperlinkType.msoHyperlinkShape));
        }

        public int Count => links.Count;
        public Hyperlink this[int Index] => links[Index - 1];
    }

    public class Hyperlink
    {
        internal Hyperlink(string address, string text, MsoHyperlinkType type)
        {
            Address = address;
            TextToDisplay = text;
            Type = type;
        }

        public string Address { get; }
        public string TextToDisplay { get; }
        public MsoHyperlinkType Type { get; }
    }

    public class PublishObjects
    {
        private readonly PublishObject only;

        internal PublishObjects(Presentation pres) { only = new PublishObject(pres); }

        public PublishObject this[int Index] =>
            Index == 1 ? only : throw new ArgumentOutOfRangeException(nameof(Index), "A presentation has one publish object.");
    }

    /// <summary>
    /// Publish() writes FileName as a plain HTML page of the slides' text and copies the sound
    /// files the published slides link into "&lt;FileName without extension&gt;_files" beside it.
    /// </summary>
    public class PublishObject
    {
        private readonly Presentation pres;

        internal PublishObject(Presentation pres) { this.pres = pres; }

        public string FileName { get; set; } = "";
        public int RangeStart { get; set; } = 1;
        public int RangeEnd { get; set; }
        public PpPublishSourceType SourceType { get; set; }

        /// <summary>
        /// SourceType is never read here, so the slides from RangeStart to RangeEnd are published
        /// whatever it says, while PowerPoint's ppPublishAll publishes every slide. A RangeEnd
        /// below 1 means the last slide and a RangeStart below 1 means the first, so RangeStart 2
        /// with RangeEnd 0 on five slides publishes slides 2 to 5.
        /// </summary>
        public void Publish()
        {
            string sep = FileName.Contains("\\") ? "\\" : "/";
            int dot = FileName.LastIndexOf('.');
            string folder = (dot > FileName.LastIndexOfAny(new[] { '\\', '/' }) ? FileName.Substring(0, dot) : FileName) + "_files";
            string folderName = folder.Substring(folder.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            Directory.CreateDirectory(folder);
            var html = new StringBuilder("<html>\n<head><title>" + Esc(pres.Name) + "</title></head>\n<body>\n");
            int last = RangeEnd < 1 ? pres.SlideList.Count : Math.Min(RangeEnd, pres.SlideList.Count);
            for (int i = Math.Max(1, RangeStart); i <= last; i++)
            {
                html.Append("<div class=\"slide\">\n<h2>Slide ").Append(i).Append("</h2>\n");
                foreach (Shape s in Shape.Flatten(pres.SlideList[i - 1].Shapes.List))
                {
                    if (s.Frame != null && s.Frame.Chars.Count > 0)
                        html.Append("<p>").Append(Esc(s.Frame.Slice(0, s.Frame.Chars.Count)).Replace("\r", "<br>")).Append("</p>\n");
                    if (s.Kind == MsoShapeType.msoMedia && s.Src != null && File.Exists(s.Src))
                    {
                        string name = System.IO.Path.GetFileName(s.Src);
                        File.Copy(s.Src, folder + sep + name, true);
                        html.Append("<p><a href=\"").Append(Esc(folderName + "/" + name)).Append("\">").Append(Esc(name)).Append("</a></p>\n");
                    }
                }
                html.Append("</div>\n");
            }
            File.WriteAllText(FileName, html.Append("</body>\n</html>\n").ToString());
        }

        private static string Esc(string s) => System.Security.SecurityElement.Escape(s);
    }

    /// <summary>Path and value helpers.</summary>
    internal static class Host
    {
        /// <summary>A path as this system's file calls want it ('\' is a separator here too).</summary>
        internal static string Fs(string path) => System.IO.Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        internal static string FsFull(string path) => System.IO.Path.GetFullPath(Fs(path));
        /// <summary>A path as PowerPoint reports it, with '\' separators.</summary>
        internal static string Win(string path) => path.Replace('/', '\\');
        internal static MsoTriState Tri(bool b) => b ? MsoTriState.msoTrue : MsoTriState.msoFalse;
    }
}
