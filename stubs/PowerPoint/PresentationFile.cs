// Plain stand-in for PowerPoint (the host program), not PowerPoint itself: reads and writes the
// stand-in's own presentation file, a plain XML format (not PowerPoint's .ppt format):
//
//   <presentation version="11.0" width="720" height="540">
//     <master name="SlideMaster" background="#FFFFFF" accent2="#3366CC"> shapes </master>
//     <slide master="TitleMaster" background="#FFFFCC" followMasterBackground="false"
//            displayMasterShapes="true" accent2="#..."> shapes </slide>
//   </presentation>
//   shape: <shape type="AutoShape|TextBox|Placeholder|Picture|Group|Line|Media|Freeform|Callout|..."
//            name left top width height rotation flipH flipV autoshape="Rectangle" ph="title|ctrTitle|subTitle|body"
//            src="logo.png" media="Sound" transparentBackground connector="Elbow" callout="One"
//            adjustments="0.5 -0.2" href="http://...">
//            <fill visible color transparency/> <line visible color weight pattern/>
//            <anim animate effect="Cut" order advance="OnTime" time/>
//            <text marginLeft marginTop marginRight marginBottom wordWrap autoSize anchorH anchorV orientation font size color>
//              <level n="1" first="0" left="27"/>
//              <p indent align spaceBefore spaceAfter spaceWithin lineRuleBefore lineRuleAfter lineRuleWithin
//                 bullet="char|numbered" bulletChar bulletStart bulletStyle bulletFont bulletSize bulletColor>
//                <r font size color bold italic underline baseline href>text</r></p></text>
//            child shapes (of a group) </shape>
// Colours are #RRGGBB; enumerations are PowerPoint's names without their prefix (or numbers);
// files named by src are found beside the presentation file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    internal static class PresentationFile
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static Presentation Load(Application app, string fileName)
        {
            string fs = Host.FsFull(fileName);
            var doc = new XmlDocument { PreserveWhitespace = true };
            using (XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings { CheckCharacters = false }))
                doc.Load(reader);
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "presentation")
                throw new IOException(fileName + " is not a presentation of the PowerPoint stand-in.");
            string dir = Path.GetDirectoryName(fs);
            var p = new Presentation(app)
            {
                FsPath = fs,
                Version = Str(root, "version", "11.0"),
                SlideWidth = Num(root, "width", 720),
                SlideHeight = Num(root, "height", 540),
            };
            p.SlideMaster = new Master(p, "SlideMaster");
            p.TitleMaster = new Master(p, "TitleMaster");
            foreach (XmlElement e in Elements(root, "master"))
            {
                Master m = Str(e, "name", "SlideMaster") == "TitleMaster" ? p.TitleMaster : p.SlideMaster;
                m.BackColor = Color(e, "background", 0xFFFFFF);
                m.Accent2 = Color(e, "accent2", 0);
                ReadShapes(e, m.Shapes, dir);
            }
            foreach (XmlElement e in Elements(root, "slide"))
            {
                var slide = new Slide(p, Str(e, "master", "SlideMaster") == "TitleMaster" ? p.TitleMaster : p.SlideMaster)
                {
                    Follow = Bool(e, "followMasterBackground", true),
                    Display = Bool(e, "displayMasterShapes", true),
                };
                if (e.HasAttribute("background"))
                    slide.OwnBackColor = Color(e, "background", 0);
                if (e.HasAttribute("accent2"))
                    slide.OwnAccent2 = Color(e, "accent2", 0);
                ReadShapes(e, slide.Shapes, dir);
                p.SlideList.Add(slide);
            }
            return p;
        }

        private static void ReadShapes(XmlElement parent, Shapes shapes, string dir)
        {
            foreach (XmlElement e in Elements(parent, "shape"))
                shapes.Add(ReadShape(e, dir));
            shapes.Pres.Dirty = false;
        }

        private static Shape ReadShape(XmlElement e, string dir)
        {
            Shape s = Shape.Create(Enum<MsoShapeType>(e, "type", "mso", MsoShapeType.msoAutoShape),
                Enum<MsoAutoShapeType>(e, "autoshape", "msoShape", MsoAutoShapeType.msoShapeMixed),
                Num(e, "left", 0), Num(e, "top", 0), Num(e, "width", 0), Num(e, "height", 0));
            s.name = e.HasAttribute("name") ? e.GetAttribute("name") : null;
            s.rotation = Num(e, "rotation", 0);
            s.HFlip = Bool(e, "flipH", false);
            s.VFlip = Bool(e, "flipV", false);
            s.Ph = e.HasAttribute("ph") ? e.GetAttribute("ph") : null;
            // Pictures and sounds are kept as paths to outside files, resolved against the
            // presentation's own folder, whereas PowerPoint stores inserted pictures inside the
            // presentation itself.
            s.Src = e.HasAttribute("src") ? Path.GetFullPath(Path.Combine(dir, Host.Fs(e.GetAttribute("src")))) : null;
            s.Media = Enum(e, "media", "ppMediaType", PpMediaType.ppMediaTypeSound);
            s.TransparentBg = Bool(e, "transparentBackground", false);
            if (e.HasAttribute("connector"))
                s.Conn = Enum(e, "connector", "msoConnector", MsoConnectorType.msoConnectorStraight);
            if (e.HasAttribute("callout"))
                s.CalloutKind = Enum(e, "callout", "msoCallout", MsoCalloutType.msoCalloutOne);
            if (e.HasAttribute("adjustments"))
                s.Adj = e.GetAttribute("adjustments").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, Inv)).ToList();
            s.Link = e.HasAttribute("href") ? e.GetAttribute("href") : null;
            if (Elements(e, "fill").FirstOrDefault() is XmlElement fill)
            {
                s.FillVisible = Bool(fill, "visible", true);
                s.FillColor = Color(fill, "color", s.FillColor);
                s.FillTransparency = Num(fill, "transparency", 0);
            }
            if (Elements(e, "line").FirstOrDefault() is XmlElement line)
            {
                s.LineVisible = Bool(line, "visible", true);
                s.LineColor = Color(line, "color", 0);
                s.LineWeight = Num(line, "weight", 0.75f);
                s.LinePattern = (int)Num(line, "pattern", 0);
            }
            if (Elements(e, "anim").FirstOrDefault() is XmlElement anim)
            {
                s.Animate = Bool(anim, "animate", true);
                s.Effect = Enum(anim, "effect", "ppEffect", (PpEntryEffect)0);
                s.Order = (int)Num(anim, "order", 0);
                s.Advance = Enum(anim, "advance", "ppAdvance", (PpAdvanceMode)1);
                s.AdvanceSeconds = Num(anim, "time", 0);
            }
            if (s.Frame != null && Elements(e, "text").FirstOrDefault() is XmlElement text)
                ReadText(text, s.Frame);
            if (s.Children != null)
                foreach (XmlElement c in Elements(e, "shape"))
                    s.Children.Add(ReadShape(c, dir));
            return s;
        }

        private static void ReadText(XmlElement e, TextFrame f)
        {
            f.MarginL = Num(e, "marginLeft", f.MarginL);
            f.MarginT = Num(e, "marginTop", f.MarginT);
            f.MarginR = Num(e, "marginRight", f.MarginR);
            f.MarginB = Num(e, "marginBottom", f.MarginB);
            f.Wrap = Bool(e, "wordWrap", f.Wrap);
            f.Auto = Enum(e, "autoSize", "ppAutoSize", f.Auto);
            f.AnchorH = Enum(e, "anchorH", "msoAnchor", f.AnchorH);
            f.AnchorV = Enum(e, "anchorV", "msoAnchor", f.AnchorV);
            f.Orient = Enum(e, "orientation", "msoTextOrientation", f.Orient);
            f.DefF = ReadFont(e, f.DefF);
            foreach (XmlElement level in Elements(e, "level"))
            {
                int n = Math.Max(1, Math.Min(5, (int)Num(level, "n", 1))) - 1;
                f.First[n] = Num(level, "first", f.First[n]);
                f.Left[n] = Num(level, "left", f.Left[n]);
            }
            List<XmlElement> paras = Elements(e, "p").ToList();
            for (int i = 0; i < paras.Count; i++)
            {
                XmlElement p = paras[i];
                ParaFmt d = f.DefP;
                var pf = new ParaFmt
                {
                    Indent = (int)Num(p, "indent", d.Indent),
                    Align = Enum(p, "align", "ppAlign", d.Align),
                    SpaceBefore = Num(p, "spaceBefore", d.SpaceBefore),
                    SpaceAfter = Num(p, "spaceAfter", d.SpaceAfter),
                    SpaceWithin = Num(p, "spaceWithin", d.SpaceWithin),
                    RuleBefore = Bool(p, "lineRuleBefore", d.RuleBefore),
                    RuleAfter = Bool(p, "lineRuleAfter", d.RuleAfter),
                    RuleWithin = Bool(p, "lineRuleWithin", d.RuleWithin),
                    Bullet = Array.IndexOf(new[] { "none", "char", "numbered" }, Str(p, "bullet", "none")),
                    BulletChar = (int)Num(p, "bulletChar", d.BulletChar),
                    BulletStart = (int)Num(p, "bulletStart", d.BulletStart),
                    BulletStyle = Enum(p, "bulletStyle", "ppBullet", d.BulletStyle),
                    BulletFont = Str(p, "bulletFont", d.BulletFont),
                    BulletSize = Num(p, "bulletSize", d.BulletSize),
                    BulletColor = p.HasAttribute("bulletColor") ? Color(p, "bulletColor", 0) : d.BulletColor,
                };
                pf.Bullet = Math.Max(0, pf.Bullet);
                CharFmt last = f.Chars.Count > 0 ? f.Chars[f.Chars.Count - 1].F : f.DefF;
                foreach (XmlElement r in Elements(p, "r"))
                {
                    last = ReadFont(r, f.DefF);
                    foreach (char c in r.InnerText)
                        f.Chars.Add(new Ch(c, last, pf));
                }
                if (i < paras.Count - 1)
                    f.Chars.Add(new Ch('\r', last, pf));
                else if (f.Chars.Count == 0)
                    f.DefP = pf;
            }
        }

        private static CharFmt ReadFont(XmlElement e, CharFmt d) => new CharFmt
        {
            Name = Str(e, "font", d.Name),
            Size = Num(e, "size", d.Size),
            Color = Color(e, "color", d.Color),
            Bold = Bool(e, "bold", d.Bold),
            Italic = Bool(e, "italic", d.Italic),
            Underline = Bool(e, "underline", d.Underline),
            Baseline = Num(e, "baseline", d.Baseline),
            Link = e.HasAttribute("href") ? e.GetAttribute("href") : d.Link,
        };

        internal static void Save(Presentation p, string fs)
        {
            string dir = Path.GetDirectoryName(fs);
            // Missing folders are created first, so saving into a new folder succeeds here, while
            // PowerPoint's SaveAs fails when the folder does not exist.
            Directory.CreateDirectory(dir);
            var settings = new XmlWriterSettings { Indent = true, CheckCharacters = false };
            using (XmlWriter w = XmlWriter.Create(fs, settings))
            {
                w.WriteStartElement("presentation");
                w.WriteAttributeString("version", p.Version);
                w.WriteAttributeString("width", N(p.SlideWidth));
                w.WriteAttributeString("height", N(p.SlideHeight));
                foreach (Master m in new[] { p.SlideMaster, p.TitleMaster })
                {
                    w.WriteStartElement("master");
                    w.WriteAttributeString("name", m.Name);
                    w.WriteAttributeString("background", Hex(m.BackColor));
                    w.WriteAttributeString("accent2", Hex(m.Accent2));
                    WriteShapes(w, m.Shapes.List, dir);
                    w.WriteEndElement();
                }
                foreach (Slide s in p.SlideList)
                {
                    w.WriteStartElement("slide");
                    w.WriteAttributeString("master", s.Master.Name);
                    if (s.OwnBackColor is int back)
                        w.WriteAttributeString("background", Hex(back));
                    if (!s.Follow)
                        w.WriteAttributeString("followMasterBackground", "false");
                    if (!s.Display)
                        w.WriteAttributeString("displayMasterShapes", "false");
                    if (s.OwnAccent2 is int accent2)
                        w.WriteAttributeString("accent2", Hex(accent2));
                    WriteShapes(w, s.Shapes.List, dir);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        private static void WriteShapes(XmlWriter w, List<Shape> shapes, string dir)
        {
            foreach (Shape s in shapes)
            {
                w.WriteStartElement("shape");
                w.WriteAttributeString("type", Name(s.Kind, "mso"));
                w.WriteAttributeString("name", s.name);
                Attr(w, "ph", s.Ph);
                if (s.Auto != MsoAutoShapeType.msoShapeMixed)
                    w.WriteAttributeString("autoshape", Name(s.Auto, "msoShape"));
                if (s.Children == null)
                {
                    w.WriteAttributeString("left", N(s.left));
                    w.WriteAttributeString("top", N(s.top));
                    w.WriteAttributeString("width", N(s.width));
                    w.WriteAttributeString("height", N(s.height));
                }
                if (s.rotation != 0)
                    w.WriteAttributeString("rotation", N(s.rotation));
                if (s.HFlip)
                    w.WriteAttributeString("flipH", "true");
                if (s.VFlip)
                    w.WriteAttributeString("flipV", "true");
                if (s.Src != null)
                    w.WriteAttributeString("src", Path.GetDirectoryName(s.Src) == dir ? Path.GetFileName(s.Src) : s.Src);
                if (s.Kind == MsoShapeType.msoMedia)
                    w.WriteAttributeString("media", Name(s.Media, "ppMediaType"));
                if (s.TransparentBg)
                    w.WriteAttributeString("transparentBackground", "true");
                if (s.Conn is MsoConnectorType conn)
                    w.WriteAttributeString("connector", Name(conn, "msoConnector"));
                if (s.CalloutKind is MsoCalloutType callout)
                    w.WriteAttributeString("callout", Name(callout, "msoCallout"));
                if (s.Adj.Count > 0)
                    w.WriteAttributeString("adjustments", string.Join(" ", s.Adj.Select(N)));
                Attr(w, "href", s.Link);
                w.WriteStartElement("fill");
                w.WriteAttributeString("visible", B(s.FillVisible));
                w.WriteAttributeString("color", Hex(s.FillColor));
                if (s.FillTransparency != 0)
                    w.WriteAttributeString("transparency", N(s.FillTransparency));
                w.WriteEndElement();
                w.WriteStartElement("line");
                w.WriteAttributeString("visible", B(s.LineVisible));
                w.WriteAttributeString("color", Hex(s.LineColor));
                w.WriteAttributeString("weight", N(s.LineWeight));
                if (s.LinePattern != 0)
                    w.WriteAttributeString("pattern", s.LinePattern.ToString(Inv));
                w.WriteEndElement();
                if (s.Animate || s.Effect != 0 || s.Order != 0 || (int)s.Advance != 1 || s.AdvanceSeconds != 0)
                {
                    w.WriteStartElement("anim");
                    w.WriteAttributeString("animate", B(s.Animate));
                    w.WriteAttributeString("effect", Name(s.Effect, "ppEffect"));
                    w.WriteAttributeString("order", s.Order.ToString(Inv));
                    w.WriteAttributeString("advance", Name(s.Advance, "ppAdvance"));
                    w.WriteAttributeString("time", N(s.AdvanceSeconds));
                    w.WriteEndElement();
                }
                if (s.Frame != null)
                    WriteText(w, s.Frame);
                if (s.Children != null)
                    WriteShapes(w, s.Children, dir);
                w.WriteEndElement();
            }
        }

        /// <summary>Writes a text frame; what equals a new frame of the shape's kind is left out.</summary>
        private static void WriteText(XmlWriter w, TextFrame f)
        {
            TextFrame n = Shape.Create(f.Shape.Kind, f.Shape.Auto, 0, 0, 0, 0).Frame;
            w.WriteStartElement("text");
            if (f.MarginL != n.MarginL) w.WriteAttributeString("marginLeft", N(f.MarginL));
            if (f.MarginT != n.MarginT) w.WriteAttributeString("marginTop", N(f.MarginT));
            if (f.MarginR != n.MarginR) w.WriteAttributeString("marginRight", N(f.MarginR));
            if (f.MarginB != n.MarginB) w.WriteAttributeString("marginBottom", N(f.MarginB));
            if (f.Wrap != n.Wrap) w.WriteAttributeString("wordWrap", B(f.Wrap));
            if (f.Auto != n.Auto) w.WriteAttributeString("autoSize", Name(f.Auto, "ppAutoSize"));
            if (f.AnchorH != n.AnchorH) w.WriteAttributeString("anchorH", Name(f.AnchorH, "msoAnchor"));
            if (f.AnchorV != n.AnchorV) w.WriteAttributeString("anchorV", Name(f.AnchorV, "msoAnchor"));
            if (f.Orient != n.Orient) w.WriteAttributeString("orientation", Name(f.Orient, "msoTextOrientation"));
            WriteFont(w, f.DefF, null);
            for (int i = 0; i < 5; i++)
                if (f.First[i] != n.First[i] || f.Left[i] != n.Left[i])
                {
                    w.WriteStartElement("level");
                    w.WriteAttributeString("n", (i + 1).ToString(Inv));
                    w.WriteAttributeString("first", N(f.First[i]));
                    w.WriteAttributeString("left", N(f.Left[i]));
                    w.WriteEndElement();
                }
            ParaFmt d = n.DefP;
            foreach (var (ps, pe) in f.Chars.Count == 0 ? new List<(int s, int e)>() : f.Units(Unit.Paragraph))
            {
                ParaFmt p = ps < pe ? f.Chars[ps].P : f.Chars[ps - 1].P;
                w.WriteStartElement("p");
                if (p.Indent != d.Indent) w.WriteAttributeString("indent", p.Indent.ToString(Inv));
                if (p.Align != d.Align) w.WriteAttributeString("align", Name(p.Align, "ppAlign"));
                if (p.SpaceBefore != d.SpaceBefore) w.WriteAttributeString("spaceBefore", N(p.SpaceBefore));
                if (p.SpaceAfter != d.SpaceAfter) w.WriteAttributeString("spaceAfter", N(p.SpaceAfter));
                if (p.SpaceWithin != d.SpaceWithin) w.WriteAttributeString("spaceWithin", N(p.SpaceWithin));
                if (p.RuleBefore != d.RuleBefore) w.WriteAttributeString("lineRuleBefore", B(p.RuleBefore));
                if (p.RuleAfter != d.RuleAfter) w.WriteAttributeString("lineRuleAfter", B(p.RuleAfter));
                if (p.RuleWithin != d.RuleWithin) w.WriteAttributeString("lineRuleWithin", B(p.RuleWithin));
                if (p.Bullet != 0) w.WriteAttributeString("bullet", p.Bullet == 2 ? "numbered" : "char");
                if (p.BulletChar != d.BulletChar) w.WriteAttributeString("bulletChar", p.BulletChar.ToString(Inv));
                if (p.BulletStart != d.BulletStart) w.WriteAttributeString("bulletStart", p.BulletStart.ToString(Inv));
                if (p.BulletStyle != d.BulletStyle) w.WriteAttributeString("bulletStyle", Name(p.BulletStyle, "ppBullet"));
                if (p.BulletFont != d.BulletFont) w.WriteAttributeString("bulletFont", p.BulletFont);
                if (p.BulletSize != d.BulletSize) w.WriteAttributeString("bulletSize", N(p.BulletSize));
                if (p.BulletColor is int bc) w.WriteAttributeString("bulletColor", Hex(bc));
                int end = pe > ps && f.Chars[pe - 1].C == '\r' ? pe - 1 : pe;
                for (int i = ps; i < end;)
                {
                    int j = i + 1;
                    while (j < end && f.Chars[j].F.Same(f.Chars[i].F))
                        j++;
                    w.WriteStartElement("r");
                    WriteFont(w, f.Chars[i].F, f.DefF);
                    w.WriteString(f.Slice(i, j));
                    w.WriteEndElement();
                    i = j;
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        /// <summary>Writes a font's attributes, only those that differ from <paramref name="d"/> when one is given.</summary>
        private static void WriteFont(XmlWriter w, CharFmt f, CharFmt d)
        {
            if (d == null || f.Name != d.Name) w.WriteAttributeString("font", f.Name);
            if (d == null || f.Size != d.Size) w.WriteAttributeString("size", N(f.Size));
            if (d == null || f.Color != d.Color) w.WriteAttributeString("color", Hex(f.Color));
            if (f.Bold != (d?.Bold ?? false)) w.WriteAttributeString("bold", B(f.Bold));
            if (f.Italic != (d?.Italic ?? false)) w.WriteAttributeString("italic", B(f.Italic));
            if (f.Underline != (d?.Underline ?? false)) w.WriteAttributeString("underline", B(f.Underline));
            if (f.Baseline != (d?.Baseline ?? 0)) w.WriteAttributeString("baseline", N(f.Baseline));
            if (f.Link != d?.Link) Attr(w, "href", f.Link);
        }

        private static IEnumerable<XmlElement> Elements(XmlElement parent, string name) =>
            parent.ChildNodes.OfType<XmlElement>().Where(e => e.Name == name);

        private static string Str(XmlElement e, string name, string d) => e.HasAttribute(name) ? e.GetAttribute(name) : d;
        private static float Num(XmlElement e, string name, float d) => e.HasAttribute(name) ? float.Parse(e.GetAttribute(name), Inv) : d;
        private static bool Bool(XmlElement e, string name, bool d) => e.HasAttribute(name) ? e.GetAttribute(name) == "true" : d;

        private static int Color(XmlElement e, string name, int d)
        {
            if (!e.HasAttribute(name))
                return d;
            int rgb = int.Parse(e.GetAttribute(name).TrimStart('#'), NumberStyles.HexNumber);
            return ((rgb >> 16) & 0xFF) | (rgb & 0xFF00) | ((rgb & 0xFF) << 16);
        }

        private static T Enum<T>(XmlElement e, string name, string prefix, T d) where T : struct
        {
            if (!e.HasAttribute(name))
                return d;
            string v = e.GetAttribute(name);
            return (T)System.Enum.Parse(typeof(T), char.IsDigit(v[0]) || v[0] == '-' || v.StartsWith(prefix) ? v : prefix + v);
        }

        private static string Name<T>(T value, string prefix)
        {
            string v = value.ToString();
            return v.StartsWith(prefix) ? v.Substring(prefix.Length) : v;
        }

        private static void Attr(XmlWriter w, string name, string value)
        {
            if (value != null)
                w.WriteAttributeString(name, value);
        }

        private static string N(float f) => f.ToString("R", Inv);
        private static string B(bool b) => b ? "true" : "false";
        private static string Hex(int rgb) => "#" + (rgb & 0xFF).ToString("X2") + ((rgb >> 8) & 0xFF).ToString("X2") + ((rgb >> 16) & 0xFF).ToString("X2");
    }
}
