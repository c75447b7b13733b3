// Plain stand-in for PowerPoint (the host program), not PowerPoint itself: the format objects of
// a shape (fill, line, colour, actions, animation, adjustments, callout, connector, link, picture).
using System;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>A colour as PowerPoint gives it: red + green * 256 + blue * 65536.</summary>
    public class ColorFormat
    {
        private readonly Func<int> get;
        private readonly Action<int> set;

        internal ColorFormat(Func<int> get, Action<int> set)
        {
            this.get = get;
            this.set = set;
        }

        /// <summary>Like PowerPoint, refuses a value outside 0 to 0xFFFFFF.</summary>
        public int RGB
        {
            get => get();
            set => set(value >= 0 && value <= 0xFFFFFF ? value : throw new ArgumentException("The value is out of range."));
        }
    }

    public class FillFormat
    {
        private readonly Shape s;

        internal FillFormat(Shape s) { this.s = s; }

        public ColorFormat ForeColor => new ColorFormat(() => s.FillColor, v => { s.FillColor = v; s.Changed(); });
        /// <summary>
        /// Read-only in this stub, though PowerPoint also lets a fill's transparency be set.
        /// </summary>
        public float Transparency => s.FillTransparency;
        public MsoTriState Visible
        {
            get => Host.Tri(s.FillVisible);
            set { s.FillVisible = value != MsoTriState.msoFalse; s.Changed(); }
        }
    }

    public class LineFormat
    {
        private readonly Shape s;

        internal LineFormat(Shape s) { this.s = s; }

        public ColorFormat ForeColor => new ColorFormat(() => s.LineColor, v => { s.LineColor = v; s.Changed(); });
        /// <summary>
        /// Read-only in this stub, though PowerPoint also lets a line's weight be set.
        /// </summary>
        public float Weight => s.LineWeight;
        public MsoTriState Visible
        {
            get => Host.Tri(s.LineVisible);
            set { s.LineVisible = value != MsoTriState.msoFalse; s.Changed(); }
        }
    }

    /// <summary>What a mouse click on a shape or on text does: follow its hyperlink, if it has one.</summary>
    public class ActionSettings
    {
        private readonly string address, text;
        private readonly MsoHyperlinkType type;

        internal ActionSettings(string address, string text, MsoHyperlinkType type)
        {
            this.address = address;
            this.text = text;
            this.type = type;
        }

        /// <summary>
        /// Any activation but a click gets a link with a null address, so it reports ppActionNone,
        /// whereas PowerPoint keeps separate mouse-over settings that can hold their own action.
        /// </summary>
        public ActionSetting this[PpMouseActivation Index] =>
            new ActionSetting(Index == PpMouseActivation.ppMouseClick ? new Hyperlink(address, text, type) : new Hyperlink(null, text, type));

        public object _Index(int Index) => this[(PpMouseActivation)Index];
    }

    public class ActionSetting
    {
        internal ActionSetting(Hyperlink link) { Hyperlink = link; }

        public PpActionType Action => Hyperlink.Address != null ? PpActionType.ppActionHyperlink : PpActionType.ppActionNone;
        public Hyperlink Hyperlink { get; }
    }

    public class AnimationSettings
    {
        private readonly Shape s;

        internal AnimationSettings(Shape s) { this.s = s; }

        public PpAdvanceMode AdvanceMode { get => s.Advance; set { s.Advance = value; s.Changed(); } }
        public float AdvanceTime { get => s.AdvanceSeconds; set { s.AdvanceSeconds = value; s.Changed(); } }
        public int AnimationOrder { get => s.Animate ? s.Order : 0; set { s.Order = value; s.Changed(); } }
        public PpEntryEffect EntryEffect { get => s.Effect; set { s.Effect = value; s.Changed(); } }

        /// <summary>Animating a shape puts it last in its slide's animation order.</summary>
        public MsoTriState Animate
        {
            get => Host.Tri(s.Animate);
            set
            {
                s.Animate = value != MsoTriState.msoFalse;
                if (s.Animate && s.Order == 0)
                    s.Order = Shape.Flatten(s.Owner.List).Where(o => o.Animate).Max(o => o.Order) + 1;
                if (!s.Animate)
                    s.Order = 0;
                s.Changed();
            }
        }
    }

    /// <summary>A shape's adjustment values, 1-based; an index past the last one throws.</summary>
    public class Adjustments
    {
        private readonly Shape s;

        internal Adjustments(Shape s) { this.s = s; }

        public float this[int Index]
        {
            get => s.Adj[Check(Index)];
            set { s.Adj[Check(Index)] = value; s.Changed(); }
        }

        private int Check(int index) =>
            index >= 1 && index <= s.Adj.Count ? index - 1 : throw new ArgumentOutOfRangeException("Index", "The shape has " + s.Adj.Count + " adjustments.");
    }

    public class CalloutFormat
    {
        internal CalloutFormat(MsoCalloutType type) { Type = type; }
        public MsoCalloutType Type { get; }
    }

    public class ConnectorFormat
    {
        internal ConnectorFormat(MsoConnectorType type) { Type = type; }
        public MsoConnectorType Type { get; }
    }

    public class LinkFormat
    {
        internal LinkFormat(string source) { SourceFullName = source; }
        public string SourceFullName { get; }
    }

    public class PictureFormat
    {
        private readonly Shape s;

        internal PictureFormat(Shape s) { this.s = s; }

        public MsoTriState TransparentBackground => Host.Tri(s.TransparentBg);
    }
}
