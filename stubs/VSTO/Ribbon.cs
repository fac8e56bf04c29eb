// Stand-in for the VSTO ribbon designer's runtime (Microsoft.Office.Tools.Ribbon). Office draws a
// ribbon from the add-in's description; here each tab, group and button is a Windows Forms control
// (Control) that the host places in its window: a tab is a row of groups, a group a box of buttons
// with its dialog launcher at the bottom right, and pressing a button raises its Click.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public sealed class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
        public string OfficeId { get; set; }
    }

    public sealed class RibbonPosition
    {
        private RibbonPosition(string officeId, bool before)
        {
            OfficeId = officeId;
            Before = before;
        }

        public string OfficeId { get; private set; }
        public bool Before { get; private set; }

        public static RibbonPosition BeforeOfficeId(string officeId)
        {
            return new RibbonPosition(officeId, true);
        }

        public static RibbonPosition AfterOfficeId(string officeId)
        {
            return new RibbonPosition(officeId, false);
        }
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; private set; }
    }

    public class RibbonUIEventArgs : EventArgs { }

    /// <summary>
    /// A part of a ribbon, drawn by its WinForms control.
    /// </summary>
    public abstract class RibbonComponent : Component
    {
        protected RibbonComponent(Control control)
        {
            Control = control;
        }

        /// <summary>The control that shows this part in the host's window.</summary>
        public Control Control { get; private set; }
        public OfficeRibbon Ribbon { get; internal set; }

        public string Name
        {
            get { return Control.Name; }
            set { Control.Name = value; }
        }

        public void SuspendLayout() { Control.SuspendLayout(); }
        public void ResumeLayout(bool performLayout) { Control.ResumeLayout(performLayout); }
        public void PerformLayout() { Control.PerformLayout(); }

        /// <summary>Sets a property of the control on the thread that made it.</summary>
        protected void Update(Action action)
        {
            if (Control.IsHandleCreated && Control.InvokeRequired)
                Control.BeginInvoke(action);
            else
                action();
        }

        internal virtual void Attach(OfficeRibbon ribbon)
        {
            Ribbon = ribbon;
        }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        protected RibbonControl(Control control) : base(control) { }

        /// <summary>The window the ribbon is shown in.</summary>
        public object Context { get { return Ribbon == null ? null : Ribbon.Context; } }
    }

    public sealed class RibbonButton : RibbonControl
    {
        private readonly Button m_button;
        private string m_label;
        private bool m_enabled = true;

        public RibbonButton() : this(new Button { AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText, Margin = new Padding(2) }) { }

        private RibbonButton(Button button) : base(button)
        {
            m_button = button;
            m_button.Click += (sender, e) => Click?.Invoke(this, new RibbonControlEventArgs(this));
        }

        public event EventHandler<RibbonControlEventArgs> Click;

        public RibbonControlSize ControlSize { get; set; }
        public RibbonPosition Position { get; set; }
        public bool ShowImage { get; set; }
        public string Description { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public string KeyTip { get; set; }

        public string Label
        {
            get { return m_label; }
            set { m_label = value; Update(() => m_button.Text = value); }
        }

        public Image Image
        {
            get { return m_button.Image; }
            set { Update(() => m_button.Image = value); }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; Update(() => m_button.Enabled = value); }
        }
    }

    public sealed class RibbonDialogLauncher : RibbonComponent
    {
        public RibbonDialogLauncher() : base(new Button { Text = "\u2198", Size = new Size(22, 22) }) { }

        public string ScreenTip { get; set; }
    }

    public sealed class RibbonGroup : RibbonControl
    {
        private readonly GroupBox m_box;
        private readonly FlowLayoutPanel m_items = new FlowLayoutPanel { Location = new Point(4, 16), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
        private RibbonDialogLauncher m_launcher;

        public RibbonGroup() : this(new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink }) { }

        private RibbonGroup(GroupBox box) : base(box)
        {
            m_box = box;
            m_box.Controls.Add(m_items);
            Items = new RibbonComponentList<RibbonControl>(c =>
            {
                m_items.Controls.Add(c.Control);
                if (m_launcher != null)
                    m_launcher.Control.SendToBack();
            });
        }

        public event EventHandler<RibbonControlEventArgs> DialogLauncherClick;

        public IList<RibbonControl> Items { get; private set; }
        public RibbonPosition Position { get; set; }

        public string Label
        {
            get { return m_box.Text; }
            set { m_box.Text = value; }
        }

        public RibbonDialogLauncher DialogLauncher
        {
            get { return m_launcher; }
            set
            {
                m_launcher = value;
                var button = value.Control;
                button.Name = Name + "Launcher";
                button.Click += (sender, e) => DialogLauncherClick?.Invoke(this, new RibbonControlEventArgs(this));
                m_items.Controls.Add(button);
            }
        }

        internal override void Attach(OfficeRibbon ribbon)
        {
            base.Attach(ribbon);
            if (m_launcher != null)
                m_launcher.Control.Name = Name + "Launcher";
            foreach (var item in Items)
                item.Attach(ribbon);
        }
    }

    public sealed class RibbonTab : RibbonComponent
    {
        public RibbonTab() : base(new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Dock = DockStyle.Top, WrapContents = false })
        {
            ControlId = new RibbonControlId();
            Groups = new RibbonComponentList<RibbonGroup>(g => Control.Controls.Add(g.Control));
        }

        public RibbonControlId ControlId { get; private set; }
        public IList<RibbonGroup> Groups { get; private set; }
        public string Label { get; set; }
        public RibbonPosition Position { get; set; }

        internal override void Attach(OfficeRibbon ribbon)
        {
            base.Attach(ribbon);
            foreach (var group in Groups)
                group.Attach(ribbon);
        }
    }

    /// <summary>
    /// The Office button's menu: a column of buttons.
    /// </summary>
    public sealed class RibbonOfficeMenu : RibbonComponent
    {
        public RibbonOfficeMenu() : base(new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown })
        {
            Items = new RibbonComponentList<RibbonControl>(c => Control.Controls.Add(c.Control));
        }

        public IList<RibbonControl> Items { get; private set; }

        internal override void Attach(OfficeRibbon ribbon)
        {
            base.Attach(ribbon);
            foreach (var item in Items)
                item.Attach(ribbon);
        }
    }

    /// <summary>
    /// A list of ribbon parts whose controls join their owner's control as they are added.
    /// </summary>
    internal sealed class RibbonComponentList<T> : List<T>, IList<T> where T : RibbonComponent
    {
        private readonly Action<T> m_added;

        public RibbonComponentList(Action<T> added)
        {
            m_added = added;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
            m_added(item);
        }
    }

    /// <summary>
    /// The base of a ribbon made with the designer: its tabs, the window it is shown in (Context),
    /// and Load, raised when the window opens.
    /// </summary>
    public class OfficeRibbon : Component
    {
        public OfficeRibbon()
        {
            Tabs = new RibbonComponentList<RibbonTab>(t => { });
            OfficeMenu = new RibbonOfficeMenu();
        }

        /// <summary>The menu of the Office button (Office 2007).</summary>
        public RibbonOfficeMenu OfficeMenu { get; private set; }

        public string Name { get; set; }
        public string RibbonType { get; set; }
        public IList<RibbonTab> Tabs { get; private set; }
        public object Context { get; internal set; }

        public event EventHandler<RibbonUIEventArgs> Load;

        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }

        internal void OnLoad()
        {
            foreach (var tab in Tabs)
                tab.Attach(this);
            OfficeMenu.Attach(this);
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    /// <summary>
    /// The ribbons of an add-in, all of them or those of one window; the add-in's generated
    /// collection names each of its ribbons.
    /// </summary>
    public class RibbonReadOnlyCollection
    {
        private readonly IList<OfficeRibbon> m_ribbons;
        private readonly object m_context;

        public RibbonReadOnlyCollection(IList<OfficeRibbon> ribbons, object context)
        {
            m_ribbons = ribbons;
            m_context = context;
        }

        /// <summary>The ribbon of type T of this window, or without one the first made (the main window's); null before any.</summary>
        protected T GetRibbon<T>() where T : OfficeRibbon
        {
            return m_ribbons.OfType<T>().FirstOrDefault(r => m_context == null || r.Context == m_context);
        }

        protected T GetRibbonContextCollection<T>(object context) where T : RibbonReadOnlyCollection
        {
            return (T)Activator.CreateInstance(typeof(T), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new[] { m_ribbons, context }, null);
        }
    }
}
