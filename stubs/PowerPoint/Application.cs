// Plain stand-in for PowerPoint (the host program), not PowerPoint itself: the application, its
// open presentations, its one document window and the selection in it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface _Application
    {
        Presentation ActivePresentation { get; }
        DocumentWindow ActiveWindow { get; }
        Presentations Presentations { get; }
        string Version { get; }
        CommandBars CommandBars { get; }
    }

    public class Application : _Application
    {
        internal readonly List<Presentation> OpenList = new List<Presentation>();
        internal object Clipboard;          // copied text (List<Ch>) or copied shapes (List<Shape>)
        internal Shape PickedUp;            // format picked up by Shape.PickUp()
        /// <summary>
        /// In this stub, Version returns the version of the last opened file, whereas PowerPoint's
        /// Application.Version reports the version of PowerPoint itself.
        /// </summary>
        internal string LastVersion = "11.0";
        internal int Untitled;

        public Application()
        {
            Presentations = new Presentations(this);
            // In this stub, one window exists from the start, even before any presentation is
            // open; in PowerPoint, ActiveWindow raises an error when no document window is open.
            ActiveWindow = new DocumentWindow(this);
            CommandBars = new CommandBars();
        }

        /// <summary>The most recently opened or added presentation that is still open.</summary>
        public Presentation ActivePresentation =>
            OpenList.Count > 0 ? OpenList[OpenList.Count - 1] : throw new COMException("No presentation is open.");

        public DocumentWindow ActiveWindow { get; }
        public Presentations Presentations { get; }
        public CommandBars CommandBars { get; }

        /// <summary>The Version of the presentation file opened last ("11.0" when it names none).</summary>
        public string Version => LastVersion;
    }

    public class Presentations
    {
        private readonly Application app;

        internal Presentations(Application app) { this.app = app; }

        /// <summary>
        /// This stub ignores WithWindow, here and in Open; PowerPoint makes no window for a
        /// presentation added or opened with WithWindow set to msoFalse.
        /// </summary>
        public Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            var p = new Presentation(app) { UntitledName = "Presentation" + (++app.Untitled), Version = app.LastVersion };
            p.SlideMaster = new Master(p, "SlideMaster");
            p.TitleMaster = new Master(p, "TitleMaster");
            app.OpenList.Add(p);
            return p;
        }

        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse,
            MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            Presentation p = PresentationFile.Load(app, FileName);
            if (Untitled == MsoTriState.msoTrue)
            {
                p.FsPath = "";
                p.UntitledName = "Presentation" + (++app.Untitled);
            }
            p.ReadOnly = ReadOnly == MsoTriState.msoTrue;
            app.LastVersion = p.Version;
            app.OpenList.Add(p);
            return p;
        }

        public Presentation OpenOld(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse,
            MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
            => Open(FileName, ReadOnly, Untitled, WithWindow);
    }

    public class DocumentWindow
    {
        internal DocumentWindow(Application app)
        {
            View = new View(app);
            Selection = new Selection(app);
        }

        public PpViewType ViewType { get; set; } = PpViewType.ppViewNormal;
        public View View { get; }
        public Selection Selection { get; }
    }

    public class View
    {
        private readonly Application app;

        internal View(Application app) { this.app = app; }

        /// <summary>Makes slide <paramref name="index"/> of the active presentation the current one.</summary>
        public void GotoSlide(int index)
        {
            Presentation p = app.ActivePresentation;
            if (index < 1 || index > p.SlideList.Count)
                throw new ArgumentOutOfRangeException(nameof(index), "No slide " + index);
            p.CurrentSlide = index;
            app.ActiveWindow.Selection.Set(null, null, p.SlideList[index - 1].Shapes);
        }
    }

    public class Selection
    {
        private readonly Application app;
        private ShapeRange shapes;
        private TextRange text;
        private Shapes container;

        internal Selection(Application app) { this.app = app; }

        internal void Set(ShapeRange shapeRange, TextRange textRange, Shapes slideShapes)
        {
            shapes = shapeRange;
            text = textRange;
            container = slideShapes;
        }

        public ShapeRange ShapeRange => shapes ?? throw new COMException("No shape is selected.");
        public TextRange TextRange => text ?? throw new COMException("No text is selected.");

        /// <summary>The slide (or master) of the selection, else the current slide of the active presentation.</summary>
        public SlideRange SlideRange
        {
            get
            {
                if (container != null && app.OpenList.Contains(container.Pres))
                    return new SlideRange(container);
                Presentation p = app.ActivePresentation;
                if (p.SlideList.Count == 0)
                    throw new COMException("The presentation has no slides.");
                int i = Math.Max(1, Math.Min(p.CurrentSlide, p.SlideList.Count));
                return new SlideRange(p.SlideList[i - 1].Shapes);
            }
        }
    }

    public class SlideRange
    {
        internal SlideRange(Shapes shapes) { Shapes = shapes; }
        public Shapes Shapes { get; }
    }
}
