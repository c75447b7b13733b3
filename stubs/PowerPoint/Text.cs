// Plain stand-in for PowerPoint (the host program), not PowerPoint itself: a shape's text frame
// and ranges of its text. Text is a list of characters, each with its character and paragraph
// format; paragraphs end with '\r'. Lines are laid out plainly: a character is font size * 0.5
// points wide, a line font size * 1.2 high, and lines wrap at the frame's width when WordWrap is on.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Holds a shape's text as a flat list of characters, each pointing at a character format and a
    /// paragraph format that several characters may share, and exposes it through TextFrame and
    /// through TextRange views that hold start and end offsets into that list. Edits through a
    /// range go to TextFrame.Replace, SetChars or SetParas, which call Edited. Edited marks the
    /// shape changed and, under shape-to-fit auto-size, resizes it from a fresh Layout. Units
    /// splits the list into characters, runs, paragraphs, sentences or laid-out lines, and
    /// TextRange.Part, ParaAt and BulletNumber work from those spans. Font, ParagraphFormat and
    /// BulletFormat read the format at the range's start and write to every character or paragraph
    /// the range touches.
    /// </summary>
    internal sealed class CharFmt
    {
        public string Name = "Arial", Link;
        public float Size = 18, Baseline;
        public int Color;
        public bool Bold, Italic, Underline;

        public CharFmt Clone() => (CharFmt)MemberwiseClone();
        public bool Same(CharFmt o) => Name == o.Name && Size == o.Size && Color == o.Color && Bold == o.Bold
            && Italic == o.Italic && Underline == o.Underline && Baseline == o.Baseline && Link == o.Link;
    }

    internal sealed class ParaFmt
    {
        public int Indent = 1;
        public PpParagraphAlignment Align = PpParagraphAlignment.ppAlignLeft;
        public float SpaceBefore, SpaceAfter, SpaceWithin = 1;
        public bool RuleBefore = true, RuleAfter = true, RuleWithin = true;
        public int Bullet;                  // 0 none, 1 a character, 2 numbered
        public int BulletChar = 8226, BulletStart = 1;
        public PpNumberedBulletStyle BulletStyle = (PpNumberedBulletStyle)3;
        public string BulletFont = "";      // "" = the text's font
        public float BulletSize = 1;
        public int? BulletColor;            // null = the text's colour

        public ParaFmt Clone() => (ParaFmt)MemberwiseClone();
    }

    internal sealed class Ch
    {
        public char C;
        public CharFmt F;
        public ParaFmt P;

        public Ch(char c, CharFmt f, ParaFmt p) { C = c; F = f; P = p; }
        public Ch Copy() => new Ch(C, F, P);
    }

    internal enum Unit { Char, Run, Paragraph, Sentence, Line }

    public class TextFrame
    {
        internal Shape Shape;
        internal List<Ch> Chars = new List<Ch>();
        internal CharFmt DefF = new CharFmt();      // format of text typed into an empty frame
        internal ParaFmt DefP = new ParaFmt();
        internal float MarginL = 7.2f, MarginT = 3.6f, MarginR = 7.2f, MarginB = 3.6f;
        internal bool Wrap = true;
        internal PpAutoSize Auto = (PpAutoSize)1;
        internal MsoHorizontalAnchor AnchorH = (MsoHorizontalAnchor)1;
        internal MsoVerticalAnchor AnchorV = (MsoVerticalAnchor)1;
        internal MsoTextOrientation Orient = MsoTextOrientation.msoTextOrientationHorizontal;
        internal float[] First = { 0, 36, 72, 108, 144 }, Left = { 0, 36, 72, 108, 144 };   // ruler levels 1-5

        internal TextFrame(Shape shape) { Shape = shape; }

        internal TextFrame CloneFor(Shape shape)
        {
            var f = (TextFrame)MemberwiseClone();
            f.Shape = shape;
            f.Chars = Chars.Select(c => c.Copy()).ToList();
            f.First = (float[])First.Clone();
            f.Left = (float[])Left.Clone();
            return f;
        }

        public PpAutoSize AutoSize
        {
            get => Auto;
            set { Auto = value; Edited(); }
        }

        public MsoHorizontalAnchor HorizontalAnchor { get => AnchorH; set { AnchorH = value; Shape.Changed(); } }
        public MsoVerticalAnchor VerticalAnchor { get => AnchorV; set { AnchorV = value; Shape.Changed(); } }
        public float MarginLeft { get => MarginL; set { MarginL = value; Edited(); } }
        public float MarginTop { get => MarginT; set { MarginT = value; Edited(); } }
        /// <summary>
        /// In this stub MarginRight can only be read, unlike PowerPoint, where it can also be set.
        /// </summary>
        public float MarginRight => MarginR;
        public MsoTriState WordWrap { get => Host.Tri(Wrap); set { Wrap = value != MsoTriState.msoFalse; Edited(); } }
        public MsoTriState HasText => Host.Tri(Chars.Count > 0);
        /// <summary>
        /// In this stub Orientation can only be read, unlike PowerPoint, where it can also be set.
        /// </summary>
        public MsoTextOrientation Orientation => Orient;
        public Ruler Ruler => new Ruler(this);
        public TextRange TextRange => new TextRange(this, 0, Chars.Count, 1);

        internal Application App => Shape.Owner?.Pres.App ?? throw new COMException("The shape is not on a slide.");
        internal string Slice(int s, int e) => new string(Chars.Skip(s).Take(e - s).Select(c => c.C).ToArray());

        /// <summary>After an edit: the presentation is changed and an auto-sized shape fits its text again.</summary>
        internal void Edited()
        {
            Shape.Changed();
            if (Auto != PpAutoSize.ppAutoSizeShapeToFitText)
                return;
            float height = Layout(out List<Line> lines, out _);
            Shape.height = MarginT + height + MarginB;
            if (!Wrap)
                Shape.width = lines.Max(l => l.Right) - Shape.left + MarginR;
        }

        internal void Replace(int s, int e, List<Ch> with)
        {
            if (Chars.Count > 0 && with.Count == 0 && e - s == Chars.Count)
            {
                DefF = Chars[0].F;
                DefP = Chars[0].P;
            }
            Chars.RemoveRange(s, e - s);
            Chars.InsertRange(s, with);
            Edited();
        }

        /// <summary>The format text typed at <paramref name="pos"/> gets.</summary>
        internal CharFmt FmtAt(int pos) => pos < Chars.Count ? Chars[pos].F : Chars.Count > 0 ? Chars[Chars.Count - 1].F : DefF;

        internal ParaFmt ParaAt(int pos)
        {
            var (s, e) = Units(Unit.Paragraph).First(u => u.e > pos || u.e == Chars.Count);
            return s < e ? Chars[s].P : s > 0 ? Chars[s - 1].P : DefP;
        }

        internal void SetChars(int s, int e, Action<CharFmt> change)
        {
            if (Chars.Count == 0)
                change(DefF = DefF.Clone());
            for (int i = s; i < e; i++)
            {
                CharFmt f = Chars[i].F.Clone();
                change(f);
                Chars[i].F = f;
            }
            Edited();
        }

        /// <summary>Changes the format of every paragraph the span s..e touches.</summary>
        internal void SetParas(int s, int e, Action<ParaFmt> change)
        {
            foreach (var (ps, pe) in Units(Unit.Paragraph).Where(u => u.s < Math.Max(e, s + 1) && (u.e > s || u.e == Chars.Count)))
            {
                ParaFmt p = (ps < pe ? Chars[ps].P : DefP).Clone();
                change(p);
                if (ps == pe)
                    DefP = p;
                for (int i = ps; i < pe; i++)
                    Chars[i].P = p;
            }
            Edited();
        }

        /// <summary>A numbered paragraph's number: the start value of its list plus the numbered paragraphs of its level before it in that list.</summary>
        internal int BulletNumber(int pos)
        {
            var paras = Units(Unit.Paragraph);
            ParaFmt P(int i) => paras[i].s < paras[i].e ? Chars[paras[i].s].P : DefP;
            int k = paras.FindIndex(u => u.e > pos || u.e == Chars.Count), first = k, count = 0;
            for (int j = k - 1; j >= 0 && (P(j).Indent > P(k).Indent || (P(j).Indent == P(k).Indent && P(j).Bullet == 2)); j--)
                if (P(j).Indent == P(k).Indent)
                {
                    first = j;
                    count++;
                }
            return P(first).BulletStart + count;
        }

        /// <summary>The spans (start, end) of the frame's paragraphs, runs, sentences, lines or characters.</summary>
        internal List<(int s, int e)> Units(Unit kind)
        {
            var units = new List<(int s, int e)>();
            int n = Chars.Count;
            if (kind == Unit.Char)
            {
                for (int i = 0; i < n; i++)
                    units.Add((i, i + 1));
                return units;
            }
            if (kind == Unit.Line)
            {
                Layout(out List<Line> lines, out _);
                return lines.Where(l => l.Start < l.End).Select(l => (l.Start, l.End)).ToList();
            }
            int st = 0;
            for (int i = 0; i < n; i++)
                if (Chars[i].C == '\r')
                {
                    units.Add((st, i + 1));
                    st = i + 1;
                }
            if (st < n || n == 0 || Chars[n - 1].C == '\r')
                units.Add((st, n));     // the last paragraph, maybe empty
            if (kind == Unit.Paragraph)
                return units;
            var parts = new List<(int s, int e)>();
            foreach (var (ps, pe) in units)
            {
                int start = ps;
                for (int i = ps + 1; i < pe; i++)
                {
                    bool cut;
                    if (kind == Unit.Run)
                        cut = Chars[i].C != '\r' && !Chars[i].F.Same(Chars[i - 1].F);
                    else
                    {
                        // a sentence ends after ". ", "! " or "? " and the spaces that follow
                        int j = i - 1;
                        while (j > ps && Chars[j].C == ' ')
                            j--;
                        cut = Chars[i].C != ' ' && Chars[i].C != '\r' && Chars[i - 1].C == ' ' && ".!?".IndexOf(Chars[j].C) >= 0;
                    }
                    if (cut)
                    {
                        parts.Add((start, i));
                        start = i;
                    }
                }
                if (start < pe)
                    parts.Add((start, pe));
            }
            return parts;
        }

        internal struct Box { public float X, Y, W, H; }

        internal sealed class Line { public int Start, End; public float Top, Height, Right; }

        /// <summary>
        /// Lays the text out: x from the shape's left + left margin + the ruler indent of the
        /// paragraph's level, y from the shape's top + top margin + the lines before (+ space
        /// before and after paragraphs). boxes[i] is character i's box; boxes[Count] the caret after
        /// the text. Returns the height of the text.
        /// </summary>
        internal float Layout(out List<Line> lines, out Box[] boxes)
        {
            lines = new List<Line>();
            int n = Chars.Count;
            boxes = new Box[n + 1];
            float inner = Shape.width - MarginL - MarginR, y = 0;
            foreach (var (ps, pe) in Units(Unit.Paragraph))
            {
                ParaFmt pf = ps < pe ? Chars[ps].P : ps > 0 ? Chars[ps - 1].P : DefP;
                int level = Math.Max(1, Math.Min(5, pf.Indent)) - 1;
                float unit = (ps < pe ? Chars[ps].F.Size : FmtAt(ps).Size) * 1.2f;
                y += pf.RuleBefore ? pf.SpaceBefore * unit : pf.SpaceBefore;
                int k = ps;
                do
                {
                    float indent = k == ps && pf.Bullet == 0 ? First[level] : Left[level];
                    float avail = inner - indent, w = 0;
                    int start = k, lastSpace = -1;
                    while (k < pe)
                    {
                        char c = Chars[k].C;
                        if (c == '\r' || c == '\v' || c == '\n')
                        {
                            k++;
                            break;
                        }
                        float cw = Width(k);
                        if (Wrap && k > start && c != ' ' && w + cw > avail)
                        {
                            if (lastSpace >= start)
                                k = lastSpace + 1;
                            break;
                        }
                        if (c == ' ')
                            lastSpace = k;
                        w += cw;
                        k++;
                    }
                    float size = start < k ? Enumerable.Range(start, k - start).Max(i => Chars[i].F.Size) : FmtAt(start).Size;
                    float height = pf.RuleWithin ? size * 1.2f * pf.SpaceWithin : pf.SpaceWithin;
                    if (height <= 0)
                        height = size * 1.2f;
                    int visibleEnd = k;
                    while (visibleEnd > start && char.IsWhiteSpace(Chars[visibleEnd - 1].C))
                        visibleEnd--;
                    float textWidth = Enumerable.Range(start, visibleEnd - start).Sum(i => Width(i));
                    float x = indent + (pf.Align == PpParagraphAlignment.ppAlignCenter ? Math.Max(0, (avail - textWidth) / 2)
                        : pf.Align == PpParagraphAlignment.ppAlignRight ? Math.Max(0, avail - textWidth) : 0);
                    boxes[start] = new Box { X = x, Y = y, H = height };   // the caret of an empty line
                    for (int i = start; i < k; i++)
                    {
                        boxes[i] = new Box { X = x, Y = y, W = Width(i), H = height };
                        x += boxes[i].W;
                    }
                    lines.Add(new Line { Start = start, End = k, Top = y, Height = height, Right = x });
                    y += height;
                } while (k < pe);
                y += pf.RuleAfter ? pf.SpaceAfter * unit : pf.SpaceAfter;
            }
            if (n > 0 && lines.Last().End > lines.Last().Start)
                boxes[n] = new Box { X = boxes[n - 1].X + boxes[n - 1].W, Y = boxes[n - 1].Y, H = boxes[n - 1].H };
            float room = Shape.height - MarginT - MarginB - y;
            float dy = (int)AnchorV == 3 ? room / 2 : (int)AnchorV == 4 ? room : 0;
            float ox = Shape.left + MarginL, oy = Shape.top + MarginT + Math.Max(0, dy);
            for (int i = 0; i <= n; i++)
            {
                boxes[i].X += ox;
                boxes[i].Y += oy;
            }
            foreach (Line l in lines)
            {
                l.Top += oy;
                l.Right += ox;
            }
            return y;
        }

        private float Width(int i) => Chars[i].C == '\r' || Chars[i].C == '\v' || Chars[i].C == '\n' ? 0
            : Chars[i].F.Size * (Chars[i].C == '\t' ? 2f : 0.5f);
    }

    public class Ruler
    {
        internal Ruler(TextFrame frame) { Levels = new RulerLevels(frame); }
        public RulerLevels Levels { get; }
    }

    public class RulerLevels
    {
        private readonly TextFrame frame;

        internal RulerLevels(TextFrame frame) { this.frame = frame; }

        public RulerLevel this[int Index] =>
            Index >= 1 && Index <= 5 ? new RulerLevel(frame.First[Index - 1], frame.Left[Index - 1]) : throw new ArgumentOutOfRangeException(nameof(Index), "Ruler levels are 1 to 5.");
    }

    public class RulerLevel
    {
        internal RulerLevel(float first, float left)
        {
            FirstMargin = first;
            LeftMargin = left;
        }

        public float FirstMargin { get; }
        public float LeftMargin { get; }
    }

    /// <summary>
    /// A span of a frame's text. Its parts (Characters, Runs, Paragraphs, Sentences, Lines) are
    /// counted from 1; (-1, -1) means all of them, (i, -1) part i, and a part past the last gives an
    /// empty range. Edits through a range change the frame.
    /// </summary>
    public class TextRange
    {
        internal readonly TextFrame Fr;
        internal int S, E;

        internal TextRange(TextFrame frame, int start, int end, int count)
        {
            Fr = frame;
            S = start;
            E = end;
            Count = count;
        }

        public int Count { get; }
        public int Length => E - S;

        public string Text
        {
            get => Fr.Slice(S, E);
            set
            {
                CharFmt f = S < E ? Fr.Chars[S].F : S > 0 ? Fr.Chars[S - 1].F : Fr.FmtAt(S);
                ParaFmt p = Fr.ParaAt(S);
                Fr.Replace(S, E, value.Select(c => new Ch(c, f, p)).ToList());
                E = S + value.Length;
            }
        }

        public TextRange Characters(int Start = -1, int Length = -1) => Part(Unit.Char, Start, Length);
        public TextRange Runs(int Start = -1, int Length = -1) => Part(Unit.Run, Start, Length);
        public TextRange Paragraphs(int Start = -1, int Length = -1) => Part(Unit.Paragraph, Start, Length);
        public TextRange Sentences(int Start = -1, int Length = -1) => Part(Unit.Sentence, Start, Length);
        public TextRange Lines(int Start = -1, int Length = -1) => Part(Unit.Line, Start, Length);

        private TextRange Part(Unit kind, int start, int length)
        {
            bool whole = S == 0 && E == Fr.Chars.Count;
            var parts = new List<(int s, int e)>();
            foreach (var (us, ue) in Fr.Units(kind))
            {
                int s = Math.Max(us, S), e = Math.Min(ue, E);
                if (s < e || (us == ue && (whole || S == E) && us >= S && us <= E))
                    parts.Add((s, e));
            }
            if (start == -1 && length == -1)
                return parts.Count == 0 ? new TextRange(Fr, S, S, 0) : new TextRange(Fr, parts[0].s, parts.Last().e, parts.Count);
            start = Math.Max(1, start);
            if (length == -1)
                length = 1;
            if (start > parts.Count)
                return new TextRange(Fr, E, E, 0);
            if (length <= 0)
                return new TextRange(Fr, parts[start - 1].s, parts[start - 1].s, 0);
            int last = Math.Min(parts.Count, start + length - 1);
            return new TextRange(Fr, parts[start - 1].s, parts[last - 1].e, last - start + 1);
        }

        public TextRange Find(string FindWhat, int After = 0, MsoTriState MatchCase = MsoTriState.msoFalse, MsoTriState WholeWords = MsoTriState.msoFalse)
        {
            string text = Text;
            var how = MatchCase == MsoTriState.msoTrue ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int from = Math.Max(0, After); !string.IsNullOrEmpty(FindWhat) && from <= text.Length;)
            {
                int i = text.IndexOf(FindWhat, from, how);
                if (i < 0)
                    return null;
                int j = i + FindWhat.Length;
                if (WholeWords != MsoTriState.msoTrue || ((i == 0 || !char.IsLetterOrDigit(text[i - 1])) && (j == text.Length || !char.IsLetterOrDigit(text[j]))))
                    return new TextRange(Fr, S + i, S + j, 1);
                from = i + 1;
            }
            return null;
        }

        /// <summary>The range without leading and trailing white space and paragraph marks.</summary>
        public TextRange TrimText()
        {
            int s = S, e = E;
            while (s < e && char.IsWhiteSpace(Fr.Chars[s].C)) s++;
            while (e > s && char.IsWhiteSpace(Fr.Chars[e - 1].C)) e--;
            return new TextRange(Fr, s, e, 1);
        }

        /// <summary>Copies the formatted text; a range reaching the end of the text also copies a paragraph mark.</summary>
        public void Copy()
        {
            List<Ch> copied = Fr.Chars.GetRange(S, E - S).Select(c => c.Copy()).ToList();
            if (E > S && E == Fr.Chars.Count)
                copied.Add(new Ch('\r', Fr.Chars[E - 1].F, Fr.Chars[E - 1].P));
            Fr.App.Clipboard = copied;
        }

        /// <summary>
        /// This stub pastes only a list of characters that Copy stored on the stub application, and
        /// throws otherwise. PowerPoint instead pastes from the system clipboard.
        /// </summary>
        public TextRange Paste()
        {
            if (!(Fr.App.Clipboard is List<Ch> copied))
                throw new COMException("The clipboard holds no text.");
            Fr.Replace(S, E, copied.Select(c => c.Copy()).ToList());
            E = S + copied.Count;
            return new TextRange(Fr, S, E, 1);
        }

        public void Delete()
        {
            Fr.Replace(S, E, new List<Ch>());
            E = S;
        }

        public void Select() => Fr.App.ActiveWindow.Selection.Set(new ShapeRange(new List<Shape> { Fr.Shape }), this, Fr.Shape.Owner);

        public Font Font => new Font(this, false);
        public ParagraphFormat ParagraphFormat => new ParagraphFormat(this);
        public int IndentLevel => Fr.ParaAt(S).Indent;
        public ActionSettings ActionSettings => new ActionSettings(Fr.FmtAt(S).Link, Text, MsoHyperlinkType.msoHyperlinkRange);

        private RectangleF Bounds()
        {
            Fr.Layout(out _, out TextFrame.Box[] boxes);
            if (S == E)
                return new RectangleF(boxes[S].X, boxes[S].Y, 0, boxes[S].H);
            float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
            for (int i = S; i < E; i++)
            {
                l = Math.Min(l, boxes[i].X);
                t = Math.Min(t, boxes[i].Y);
                r = Math.Max(r, boxes[i].X + boxes[i].W);
                b = Math.Max(b, boxes[i].Y + boxes[i].H);
            }
            return RectangleF.FromLTRB(l, t, r, b);
        }

        public float BoundLeft => Bounds().Left;
        public float BoundTop => Bounds().Top;
        public float BoundWidth => Bounds().Width;
        public float BoundHeight => Bounds().Height;

        /// <summary>The corners (upper left, upper right, lower right, lower left) of the bounds turned with the shape.</summary>
        public void RotatedBounds(out float X1, out float Y1, out float X2, out float Y2, out float X3, out float Y3, out float X4, out float Y4)
        {
            RectangleF r = Bounds();
            Shape sh = Fr.Shape;
            double a = sh.Rotation * Math.PI / 180, cx = sh.left + sh.width / 2, cy = sh.top + sh.height / 2;
            void Turn(float x, float y, out float rx, out float ry)
            {
                rx = (float)(cx + (x - cx) * Math.Cos(a) - (y - cy) * Math.Sin(a));
                ry = (float)(cy + (x - cx) * Math.Sin(a) + (y - cy) * Math.Cos(a));
            }
            Turn(r.Left, r.Top, out X1, out Y1);
            Turn(r.Right, r.Top, out X2, out Y2);
            Turn(r.Right, r.Bottom, out X3, out Y3);
            Turn(r.Left, r.Bottom, out X4, out Y4);
        }
    }

    /// <summary>The font of a range's first character (setting applies to the whole range), or of its paragraph's bullet.</summary>
    public class Font
    {
        private readonly TextRange r;
        private readonly bool bullet;

        internal Font(TextRange range, bool bullet)
        {
            r = range;
            this.bullet = bullet;
        }

        private CharFmt F => r.Fr.FmtAt(r.S);
        private ParaFmt P => r.Fr.ParaAt(r.S);

        /// <summary>
        /// In this stub BaselineOffset, Bold, Italic, Underline, Subscript and Superscript can only
        /// be read, unlike PowerPoint, where each can also be set.
        /// </summary>
        public float BaselineOffset => F.Baseline;
        public MsoTriState Bold => Host.Tri(F.Bold);
        public MsoTriState Italic => Host.Tri(F.Italic);
        public MsoTriState Underline => Host.Tri(F.Underline);
        public MsoTriState Subscript => Host.Tri(F.Baseline < 0);
        public MsoTriState Superscript => Host.Tri(F.Baseline > 0);

        public ColorFormat Color => bullet
            ? new ColorFormat(() => P.BulletColor ?? F.Color, v => r.Fr.SetParas(r.S, r.E, p => p.BulletColor = v))
            : new ColorFormat(() => F.Color, v => r.Fr.SetChars(r.S, r.E, f => f.Color = v));

        public float Size
        {
            get => bullet ? F.Size * P.BulletSize : F.Size;
            set
            {
                if (bullet) { float size = F.Size; r.Fr.SetParas(r.S, r.E, p => p.BulletSize = value / size); }
                else r.Fr.SetChars(r.S, r.E, f => f.Size = value);
            }
        }

        public string Name
        {
            get => bullet && P.BulletFont != "" ? P.BulletFont : F.Name;
            set
            {
                if (bullet) r.Fr.SetParas(r.S, r.E, p => p.BulletFont = value);
                else r.Fr.SetChars(r.S, r.E, f => f.Name = value);
            }
        }
    }

    /// <summary>The format of a range's first paragraph (setting applies to every paragraph of the range).</summary>
    public class ParagraphFormat
    {
        private readonly TextRange r;

        internal ParagraphFormat(TextRange range) { r = range; }

        private ParaFmt P => r.Fr.ParaAt(r.S);

        /// <summary>
        /// In this stub Alignment, the three line-rule flags and SpaceAfter can only be read,
        /// unlike PowerPoint, where they can also be set.
        /// </summary>
        public PpParagraphAlignment Alignment => P.Align;
        public MsoTriState LineRuleAfter => Host.Tri(P.RuleAfter);
        public MsoTriState LineRuleBefore => Host.Tri(P.RuleBefore);
        public MsoTriState LineRuleWithin => Host.Tri(P.RuleWithin);
        public float SpaceAfter => P.SpaceAfter;
        public float SpaceBefore { get => P.SpaceBefore; set => r.Fr.SetParas(r.S, r.E, p => p.SpaceBefore = value); }
        public float SpaceWithin { get => P.SpaceWithin; set => r.Fr.SetParas(r.S, r.E, p => p.SpaceWithin = value); }
        public BulletFormat Bullet => new BulletFormat(r);
    }

    public class BulletFormat
    {
        private readonly TextRange r;

        internal BulletFormat(TextRange range) { r = range; }

        private ParaFmt P => r.Fr.ParaAt(r.S);

        /// <summary>
        /// In this stub Character, RelativeSize, Style and Type can only be read, unlike
        /// PowerPoint, where they can also be set.
        /// </summary>
        public int Character => P.BulletChar;
        public Font Font => new Font(r, true);
        public int Number => r.Fr.BulletNumber(r.S);
        public float RelativeSize => P.BulletSize;
        public PpNumberedBulletStyle Style => P.BulletStyle;
        public PpBulletType Type => (PpBulletType)P.Bullet;

        /// <summary>Hiding a bullet takes it away; showing one gives a paragraph without a bullet the bullet character.</summary>
        public MsoTriState Visible
        {
            get => Host.Tri(P.Bullet != 0);
            set => r.Fr.SetParas(r.S, r.E, p => p.Bullet = value == MsoTriState.msoFalse ? 0 : Math.Max(1, p.Bullet));
        }
    }
}
