// Plain stand-in for PowerPoint (the host program), not PowerPoint itself: shapes on a slide or
// master, ranges of them, groups, and exporting a shape as a plain picture.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Shapes : IEnumerable
    {
        internal readonly Presentation Pres;
        internal readonly List<Shape> List = new List<Shape>();   // z-order, back to front

        internal Shapes(Presentation pres) { Pres = pres; }

        public int Count => List.Count;
        public Shape this[object Index] => Shape.Pick(List, Index);

        /// <summary>The title placeholder; throws when the slide has none.</summary>
        public Shape Title => List.Find(s => s.Ph == "title" || s.Ph == "ctrTitle") ?? throw new COMException("This slide has no title.");

        public Shape AddLabel(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
            => AddText(Orientation, Left, Top, Width, Height, false);

        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
            => AddText(Orientation, Left, Top, Width, Height, true);

        private Shape AddText(MsoTextOrientation orientation, float left, float top, float width, float height, bool wrap)
        {
            Shape s = Shape.Create(MsoShapeType.msoTextBox, MsoAutoShapeType.msoShapeMixed, left, top, width, height);
            s.Frame.Orient = orientation;
            s.Frame.Wrap = wrap;
            s.Frame.Auto = PpAutoSize.ppAutoSizeShapeToFitText;
            return Add(s);
        }

        public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
            => Add(Shape.Create(MsoShapeType.msoAutoShape, Type, Left, Top, Width, Height));

        /// <summary>Pastes the shapes last copied with Shape.Copy() on top of the others.</summary>
        public ShapeRange Paste()
        {
            // Only shapes kept by this stub's Shape.Copy can be pasted, and anything else throws.
            // PowerPoint's Paste reads the Windows clipboard, so it also accepts text or pictures
            // copied elsewhere.
            if (!(Pres.App.Clipboard is List<Shape> copied))
                throw new COMException("The clipboard holds no shapes.");
            return new ShapeRange(copied.Select(c => Add(c.Clone())).ToList());
        }

        /// <summary>The shapes named (or numbered) in Index, a name or number or an array of them.</summary>
        public ShapeRange Range(object Index = null)
        {
            if (Index == null)
                return new ShapeRange(List.ToList());
            IEnumerable keys = Index is Array a ? a : new[] { Index };
            return new ShapeRange(keys.Cast<object>().Select(k => Shape.Pick(List, k)).ToList());
        }

        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();

        /// <summary>Puts a shape on top; it and the shapes in it keep their names where these are new here.</summary>
        internal Shape Add(Shape s)
        {
            s.Attach(this, null);
            List.Add(s);
            foreach (Shape c in Shape.Flatten(new[] { s }))
                if (c.name == null || Shape.Flatten(List).Count(o => o.name == c.name) > 1)
                    c.name = NewName(c.BaseName);
            Pres.Changed();
            return s;
        }

        /// <summary>"Rectangle 7": the kind of shape and one more than the highest number in use here.</summary>
        internal string NewName(string baseName)
        {
            int max = 0;
            foreach (Shape s in Shape.Flatten(List))
            {
                Match m = Regex.Match(s.name ?? "", @" (\d+)$");
                if (m.Success)
                    max = Math.Max(max, int.Parse(m.Groups[1].Value));
            }
            return baseName + " " + (max + 1);
        }
    }

    public class ShapeRange
    {
        internal readonly List<Shape> Items;

        internal ShapeRange(List<Shape> items) { Items = items; }

        public int Count => Items.Count;
        public string Name => Items[0].Name;
        public float Rotation => Items[0].Rotation;
        public TextFrame TextFrame => Items[0].TextFrame;
        public Shape this[object Index] => Shape.Pick(Items, Index);

        public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth = 0, int ScaleHeight = 0, PpExportMode ExportMode = PpExportMode.ppRelativeToSlide)
            => Items[0].Export(PathName, Filter, ScaleWidth, ScaleHeight, ExportMode);

        /// <summary>
        /// Replace is ignored in this stub, so the range always becomes the whole selection. In
        /// PowerPoint, msoFalse adds the range to the shapes already selected.
        /// </summary>
        public void Select(MsoTriState Replace = MsoTriState.msoTrue)
            => Items[0].Owner.Pres.App.ActiveWindow.Selection.Set(this, null, Items[0].Owner);

        /// <summary>Makes one group shape of the range's shapes, in the place of the topmost of them.</summary>
        public Shape Group()
        {
            List<Shape> siblings = Items[0].Siblings;
            if (Items.Count < 2 || Items.Any(s => s.Siblings != siblings) || Items.Distinct().Count() != Items.Count)
                throw new COMException("Group needs two or more shapes of one slide.");
            int at = Items.Max(s => siblings.IndexOf(s)) - (Items.Count - 1);
            Shape g = Shape.Create(MsoShapeType.msoGroup, MsoAutoShapeType.msoShapeMixed, 0, 0, 0, 0);
            g.Children = Items.OrderBy(s => siblings.IndexOf(s)).ToList();
            foreach (Shape s in Items)
                siblings.Remove(s);
            g.name = Items[0].Owner.NewName("Group");
            g.Attach(Items[0].Owner, Items[0].Parent);
            siblings.Insert(at, g);
            g.Changed();
            return g;
        }
    }

    public class GroupShapes
    {
        private readonly List<Shape> items;

        internal GroupShapes(List<Shape> items) { this.items = items; }

        public int Count => items.Count;
        public Shape this[object Index] => Shape.Pick(items, Index);
    }

    public class Shape
    {
        internal Shapes Owner;              // the slide's or master's shapes (also for shapes in groups)
        internal Shape Parent;              // the group this shape is in, if any
        internal List<Shape> Children;      // a group's shapes (absolute positions)
        internal MsoShapeType Kind;
        internal MsoAutoShapeType Auto = MsoAutoShapeType.msoShapeMixed;
        internal string name, Ph, Src, Link;
        internal float left, top, width, height, rotation;
        internal bool HFlip, VFlip, TransparentBg;
        internal bool FillVisible, LineVisible;
        internal int FillColor = 0xFFFFFF, LineColor, LinePattern;
        internal float FillTransparency, LineWeight = 0.75f;
        internal TextFrame Frame;
        internal MsoConnectorType? Conn;
        internal MsoCalloutType? CalloutKind;
        internal PpMediaType Media = PpMediaType.ppMediaTypeSound;
        internal List<float> Adj = new List<float>();
        internal bool Animate;
        internal PpEntryEffect Effect;
        internal int Order;
        internal PpAdvanceMode Advance = (PpAdvanceMode)1;
        internal float AdvanceSeconds;

        internal Shape() { }

        /// <summary>A new shape of a kind with the host's defaults for it.</summary>
        internal static Shape Create(MsoShapeType kind, MsoAutoShapeType auto, float left, float top, float width, float height)
        {
            var s = new Shape { Kind = kind, Auto = auto, left = left, top = top, width = width, height = height };
            bool filled = kind == MsoShapeType.msoAutoShape || kind == MsoShapeType.msoCallout || kind == MsoShapeType.msoFreeform;
            s.FillVisible = filled;
            s.FillColor = filled ? 0xFFCC99 : 0xFFFFFF;     // light blue
            s.LineVisible = filled || kind == MsoShapeType.msoLine;
            if (filled || kind == MsoShapeType.msoTextBox || kind == MsoShapeType.msoPlaceholder)
                s.Frame = new TextFrame(s);
            if (filled && s.Frame != null)
            {
                s.Frame.DefP.Align = PpParagraphAlignment.ppAlignCenter;
                s.Frame.AnchorV = MsoVerticalAnchor.msoAnchorMiddle;
            }
            if (kind == MsoShapeType.msoGroup)
                s.Children = new List<Shape>();
            s.Adj = DefaultAdjustments(auto);
            return s;
        }

        private static List<float> DefaultAdjustments(MsoAutoShapeType auto)
        {
            switch (auto)
            {
                case MsoAutoShapeType.msoShapeRightArrow: return new List<float> { 0.5f, 0.5f };
                case MsoAutoShapeType.msoShapeRectangularCallout:
                case MsoAutoShapeType.msoShapeRoundedRectangularCallout:
                case MsoAutoShapeType.msoShapeOvalCallout:
                case MsoAutoShapeType.msoShapeCloudCallout: return new List<float> { -0.2083f, 0.625f };
                case MsoAutoShapeType.msoShapeLineCallout1:
                case MsoAutoShapeType.msoShapeRightArrowCallout:
                case MsoAutoShapeType.msoShapeLeftArrowCallout:
                case MsoAutoShapeType.msoShapeUpArrowCallout:
                case MsoAutoShapeType.msoShapeDownArrowCallout: return new List<float> { 0.65f, 0.25f, 0.25f, 0.5f };
                default: return new List<float>();
            }
        }

        /// <summary>The background of a slide or master as a shape named "Background".</summary>
        internal static ShapeRange BackgroundShape(Shapes owner, int color)
        {
            var s = new Shape { Kind = MsoShapeType.msoAutoShape, name = "Background", Owner = owner,
                FillVisible = true, FillColor = color, width = owner.Pres.SlideWidth, height = owner.Pres.SlideHeight };
            return new ShapeRange(new List<Shape> { s });
        }

        internal static Shape Pick(List<Shape> list, object index)
        {
            if (index is string name)
                return list.Find(s => s.name == name) ?? throw new ArgumentException("No shape named \"" + name + "\"");
            int i = Convert.ToInt32(index);
            if (i < 1 || i > list.Count)
                throw new ArgumentOutOfRangeException(nameof(index), "No shape " + index);
            return list[i - 1];
        }

        /// <summary>The shapes and, after each group, the shapes in it.</summary>
        internal static IEnumerable<Shape> Flatten(IEnumerable<Shape> shapes)
        {
            foreach (Shape s in shapes)
            {
                yield return s;
                if (s.Children != null)
                    foreach (Shape c in Flatten(s.Children))
                        yield return c;
            }
        }

        internal string BaseName
        {
            get
            {
                switch (Kind)
                {
                    case MsoShapeType.msoAutoShape:
                        return Auto == MsoAutoShapeType.msoShapeRectangle ? "Rectangle" : Auto == MsoAutoShapeType.msoShapeOval ? "Oval" : "AutoShape";
                    case MsoShapeType.msoTextBox: return "Text Box";
                    case MsoShapeType.msoPlaceholder: return Ph == "title" || Ph == "ctrTitle" ? "Title" : "Text Placeholder";
                    case MsoShapeType.msoEmbeddedOLEObject: return "Object";
                    default: return Kind.ToString().Substring(3);
                }
            }
        }

        internal void Attach(Shapes owner, Shape parent)
        {
            Owner = owner;
            Parent = parent;
            if (Children != null)
                foreach (Shape c in Children)
                    c.Attach(owner, this);
        }

        internal Shape Clone()
        {
            var c = (Shape)MemberwiseClone();
            c.Owner = null;
            c.Parent = null;
            c.Adj = new List<float>(Adj);
            c.Children = Children?.Select(k => k.Clone()).ToList();
            c.Frame = Frame?.CloneFor(c);
            return c;
        }

        internal List<Shape> Siblings => Parent != null ? Parent.Children : Owner.List;
        internal void Changed() => Owner?.Pres.Changed();
        private Application App => Owner?.Pres.App ?? throw new COMException("The shape is not on a slide.");
        private bool IsGroup => Kind == MsoShapeType.msoGroup && Children.Count > 0;

        public ActionSettings ActionSettings => new ActionSettings(Link, "", MsoHyperlinkType.msoHyperlinkShape);
        public Adjustments Adjustments => new Adjustments(this);
        public AnimationSettings AnimationSettings => new AnimationSettings(this);
        public MsoAutoShapeType AutoShapeType => Auto;
        public CalloutFormat Callout => CalloutKind is MsoCalloutType t ? new CalloutFormat(t) : throw new COMException("This shape is not a callout.");
        public MsoTriState Connector => Host.Tri(Conn != null);
        public ConnectorFormat ConnectorFormat => Conn is MsoConnectorType t ? new ConnectorFormat(t) : throw new COMException("This shape is not a connector.");
        public FillFormat Fill => new FillFormat(this);
        public GroupShapes GroupItems => Kind == MsoShapeType.msoGroup ? new GroupShapes(Children) : throw new COMException("This shape is not a group.");
        public MsoTriState HasTextFrame => Host.Tri(Frame != null);
        public MsoTriState HorizontalFlip => Host.Tri(HFlip);
        public MsoTriState VerticalFlip => Host.Tri(VFlip);
        public LineFormat Line => new LineFormat(this);
        public LinkFormat LinkFormat => Src != null ? new LinkFormat(Host.Win(Src)) : throw new COMException("This shape links no file.");
        public PpMediaType MediaType => Kind == MsoShapeType.msoMedia ? Media : throw new COMException("This shape is not a media object.");
        public string Name => name;
        public PictureFormat PictureFormat => Kind == MsoShapeType.msoPicture ? new PictureFormat(this) : throw new COMException("This shape is not a picture.");
        public TextFrame TextFrame => Frame ?? throw new COMException("This shape has no text frame.");
        public MsoShapeType Type => Kind;
        public int ZOrderPosition => Siblings.IndexOf(this) + 1;

        public float Left
        {
            get => IsGroup ? Children.Min(c => c.Left) : left;
            set
            {
                if (IsGroup) { float d = value - Left; foreach (Shape c in Children) c.Left += d; }
                else left = value;
                Changed();
            }
        }

        public float Top
        {
            get => IsGroup ? Children.Min(c => c.Top) : top;
            set
            {
                if (IsGroup) { float d = value - Top; foreach (Shape c in Children) c.Top += d; }
                else top = value;
                Changed();
            }
        }

        public float Width
        {
            get => IsGroup ? Children.Max(c => c.Left + c.Width) - Left : width;
            set
            {
                if (IsGroup)
                {
                    float l = Left, f = Width > 0 ? value / Width : 1;
                    foreach (Shape c in Children) { c.Left = l + (c.Left - l) * f; c.Width *= f; }
                }
                else width = value;
                Changed();
            }
        }

        public float Height
        {
            get => IsGroup ? Children.Max(c => c.Top + c.Height) - Top : height;
            set
            {
                if (IsGroup)
                {
                    float t = Top, f = Height > 0 ? value / Height : 1;
                    foreach (Shape c in Children) { c.Top = t + (c.Top - t) * f; c.Height *= f; }
                }
                else height = value;
                Changed();
            }
        }

        public float Rotation
        {
            get => rotation;
            set { rotation = ((value % 360) + 360) % 360; Changed(); }
        }

        public void IncrementLeft(float Increment) => Left += Increment;
        public void IncrementTop(float Increment) => Top += Increment;

        public void PickUp() => App.PickedUp = Clone();

        /// <summary>Gives this shape the fill and line picked up last with PickUp().</summary>
        public void Apply()
        {
            Shape p = App.PickedUp ?? throw new COMException("No format has been picked up.");
            FillVisible = p.FillVisible; FillColor = p.FillColor; FillTransparency = p.FillTransparency;
            LineVisible = p.LineVisible; LineColor = p.LineColor; LineWeight = p.LineWeight; LinePattern = p.LinePattern;
            Changed();
        }

        /// <summary>
        /// The copy stays in this stub's Application object and never reaches the Windows
        /// clipboard, unlike PowerPoint's Copy, which puts the shape there.
        /// </summary>
        public void Copy() => App.Clipboard = new List<Shape> { Clone() };

        public void Delete()
        {
            Siblings.Remove(this);
            Changed();
        }

        /// <summary>
        /// Replace is ignored here as well, so this shape always replaces the selection. PowerPoint
        /// extends the current selection when Replace is msoFalse.
        /// </summary>
        public void Select(MsoTriState Replace = MsoTriState.msoTrue)
            => App.ActiveWindow.Selection.Set(new ShapeRange(new List<Shape> { this }), null, Owner);

        /// <summary>Puts a group's shapes in its place and returns them.</summary>
        public ShapeRange Ungroup()
        {
            if (Kind != MsoShapeType.msoGroup)
                throw new COMException("This shape is not a group.");
            List<Shape> siblings = Siblings;
            int at = siblings.IndexOf(this);
            siblings.RemoveAt(at);
            siblings.InsertRange(at, Children);
            foreach (Shape c in Children)
                c.Attach(Owner, Parent);
            Changed();
            return new ShapeRange(Children.ToList());
        }

        public void ZOrder(MsoZOrderCmd ZOrderCmd)
        {
            List<Shape> siblings = Siblings;
            int i = siblings.IndexOf(this);
            // Only msoBringToFront and msoSendBackward move the shape in this stub. msoSendToBack
            // and msoBringForward leave the order as it is, whereas PowerPoint moves the shape to
            // the back or one step forward for them.
            if (ZOrderCmd == MsoZOrderCmd.msoBringToFront)
            {
                siblings.RemoveAt(i);
                siblings.Add(this);
            }
            else if (ZOrderCmd == MsoZOrderCmd.msoSendBackward && i > 0)
            {
                siblings[i] = siblings[i - 1];
                siblings[i - 1] = this;
            }
            Changed();
        }

        /// <summary>
        /// Writes a plain picture of the shape, one pixel a point: its fill colour (transparent
        /// where the fill is hidden), a picture's file scaled, a line's stroke; text is not drawn.
        /// WMF and EMF cannot be written here, so those files hold PNG data.
        /// </summary>
        public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth = 0, int ScaleHeight = 0, PpExportMode ExportMode = PpExportMode.ppRelativeToSlide)
        {
            float w = Width, h = Height;
            int pw = ScaleWidth > 0 ? ScaleWidth : Math.Max(1, (int)Math.Round(w));
            int ph = ScaleHeight > 0 ? ScaleHeight : Math.Max(1, (int)Math.Round(h));
            ImageFormat format = Filter == PpShapeFormat.ppShapeFormatGIF ? ImageFormat.Gif
                : Filter == PpShapeFormat.ppShapeFormatJPG ? ImageFormat.Jpeg
                : Filter == PpShapeFormat.ppShapeFormatBMP ? ImageFormat.Bmp : ImageFormat.Png;
            using (var bmp = new Bitmap(pw, ph, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.ScaleTransform(pw / Math.Max(w, 1f), ph / Math.Max(h, 1f));
                    g.TranslateTransform(-Left, -Top);
                    Draw(g);
                }
                using (FileStream fs = File.Create(PathName))
                    bmp.Save(fs, format);
            }
        }

        private void Draw(Graphics g)
        {
            if (Children != null)
            {
                foreach (Shape c in Children)
                    c.Draw(g);
                return;
            }
            if (Kind == MsoShapeType.msoPicture && Src != null && File.Exists(Src))
            {
                using (var ms = new MemoryStream(File.ReadAllBytes(Src)))
                using (Image img = Image.FromStream(ms))
                    g.DrawImage(img, left, top, width, height);
                return;
            }
            if (FillVisible)
                using (var brush = new SolidBrush(Color.FromArgb((int)Math.Round(255 * (1 - FillTransparency)), ToColor(FillColor))))
                {
                    if (Auto == MsoAutoShapeType.msoShapeOval)
                        g.FillEllipse(brush, left, top, width, height);
                    else
                        g.FillRectangle(brush, left, top, width, height);
                }
            if (Kind == MsoShapeType.msoLine && LineVisible)
                using (var pen = new Pen(ToColor(LineColor), Math.Max(1, LineWeight)))
                    g.DrawLine(pen, HFlip ? left + width : left, VFlip ? top + height : top, HFlip ? left : left + width, VFlip ? top : top + height);
        }

        internal static Color ToColor(int rgb) => Color.FromArgb(rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF);
    }
}
