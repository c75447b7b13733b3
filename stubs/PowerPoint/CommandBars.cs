// Plain stand-in for PowerPoint (the host program), not PowerPoint itself: the host's menu bars
// and toolbars, where an add-in puts its own menus and buttons. Execute() is what the host does
// when a user clicks a control.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }
    public enum MsoBarPosition { msoBarTop = 1 }
    public enum MsoButtonStyle { msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars
    {
        internal readonly List<CommandBar> Bars = new List<CommandBar>();

        internal CommandBars()
        {
            ActiveMenuBar = Add("Menu Bar", MsoBarPosition.msoBarTop, true);
            Add("Standard", MsoBarPosition.msoBarTop);
        }

        public CommandBar ActiveMenuBar { get; }
        public int Count => Bars.Count;

        public CommandBar this[object name]
        {
            get
            {
                if (name is string s)
                    return Bars.Find(b => b.Name == s) ?? throw new ArgumentException("No command bar named " + s);
                return Bars[Convert.ToInt32(name) - 1];
            }
        }

        /// <summary>
        /// Position, MenuBar and Temporary are ignored in this stub. A new bar always goes to the
        /// end of the list and never becomes the active menu bar, whereas in Office a true MenuBar
        /// replaces the active menu bar with the new one.
        /// </summary>
        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            string name = Name as string ?? "Custom " + (Bars.Count + 1);
            if (Bars.Exists(b => b.Name == name))
                throw new ArgumentException("A command bar named " + name + " already exists");
            var bar = new CommandBar(this, name);
            Bars.Add(bar);
            return bar;
        }

        /// <summary>
        /// Id and Visible are ignored in this stub, so only Type and Tag narrow the search. Office
        /// can also find built-in controls by Id and, with Visible true, finds only visible
        /// controls.
        /// </summary>
        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null)
        {
            foreach (CommandBar bar in Bars)
            {
                CommandBarControl found = Find(bar.Controls, Type, Tag as string);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static CommandBarControl Find(CommandBarControls controls, object type, string tag)
        {
            foreach (CommandBarControl c in controls.Items)
            {
                if ((tag == null || c.Tag == tag) && (!Given(type) || Convert.ToInt32(type) == (int)c.Type))
                    return c;
                if (c is CommandBarPopup popup && Find(popup.Controls, type, tag) is CommandBarControl inner)
                    return inner;
            }
            return null;
        }

        /// <summary>Whether an optional argument was passed (not null or Type.Missing).</summary>
        internal static bool Given(object o) => o != null && !(o is System.Reflection.Missing);
    }

    public class CommandBar
    {
        private readonly CommandBars owner;

        internal CommandBar(CommandBars owner, string name)
        {
            this.owner = owner;
            Name = name;
            Controls = new CommandBarControls();
        }

        public string Name { get; }
        public bool Visible { get; set; } = true;
        public CommandBarControls Controls { get; }
        public void Delete() => owner.Bars.Remove(this);
    }

    public class CommandBarControls : IEnumerable
    {
        internal readonly List<CommandBarControl> Items = new List<CommandBarControl>();

        internal CommandBarControls() { }

        public int Count => Items.Count;
        public CommandBarControl this[object index] => Items[Convert.ToInt32(index) - 1];

        /// <summary>
        /// Id, Parameter and Temporary are ignored in this stub, which always makes a blank button
        /// or popup, whereas in Office an Id adds the built-in control with that Id.
        /// </summary>
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            CommandBarControl c = CommandBars.Given(Type) && Convert.ToInt32(Type) == (int)MsoControlType.msoControlPopup
                ? new CommandBarPopup() : (CommandBarControl)new CommandBarButton();
            c.Parent = this;
            int at = !CommandBars.Given(Before) ? Items.Count : Math.Max(0, Math.Min(Items.Count, Convert.ToInt32(Before) - 1));
            Items.Insert(at, c);
            return c;
        }

        public IEnumerator GetEnumerator() => Items.ToArray().GetEnumerator();
    }

    public class CommandBarControl
    {
        internal CommandBarControls Parent;

        internal CommandBarControl() { }
        internal virtual MsoControlType Type => MsoControlType.msoControlButton;

        public string Caption { get; set; } = "";
        public string Tag { get; set; } = "";
        public bool Visible { get; set; } = true;
        public string TooltipText { get; set; } = "";
        public bool BeginGroup { get; set; }

        public void Delete(object Temporary = null) => Parent?.Items.Remove(this);
        public virtual void Execute() { }
    }

    public class CommandBarPopup : CommandBarControl
    {
        internal CommandBarPopup() { }
        internal override MsoControlType Type => MsoControlType.msoControlPopup;
        public CommandBarControls Controls { get; } = new CommandBarControls();
    }

    public class CommandBarButton : CommandBarControl
    {
        internal CommandBarButton() { }
        public MsoButtonStyle Style { get; set; } = MsoButtonStyle.msoButtonCaption;
        public int FaceId { get; set; }
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public override void Execute()
        {
            bool cancel = false;
            Click?.Invoke(this, ref cancel);
        }
    }
}
