// Stand-in for the Dynamics NAV Windows client's control add-in API
// (Microsoft.Dynamics.Framework.UI.Extensibility and the client's WinForms namespaces): what the add-ins
// of Ralberel.Zalsalor.ClientAddin derive from and implement. The client creates an add-in class found by its
// [ControlAddInExport] name, puts its Control on the page, sets Value and listens to ControlAddIn.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Dynamics.Framework.UI.Extensibility
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ControlAddInExportAttribute : Attribute
    {
        public ControlAddInExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>An event of an add-in that the page's OnControlAddIn trigger receives.</summary>
    public delegate void ControlAddInEventHandler(int index, string data);

    public interface IEventControlAddInDefinition
    {
        event ControlAddInEventHandler ControlAddIn;
    }

    public interface IValueControlAddInDefinition<T>
    {
        T Value { get; set; }
        bool HasValueChanged { get; }
    }

    public interface IStringControlAddInDefinition : IValueControlAddInDefinition<string>, IEventControlAddInDefinition
    {
    }
}

namespace Microsoft.Dynamics.Framework.UI.Extensibility.WinForms
{
    /// <summary>A control add-in whose control is a Windows Forms control.</summary>
    public abstract class WinFormsControlAddInBase : IDisposable
    {
        private Control m_control;

        /// <summary>The control the page shows; created on first use.</summary>
        public Control Control
        {
            get
            {
                if (m_control == null)
                    m_control = CreateControl();
                return m_control;
            }
        }

        public virtual bool AllowCaptionControl
        {
            get { return true; }
        }

        protected abstract Control CreateControl();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_control != null)
                m_control.Dispose();
        }
    }

    /// <summary>An add-in bound to a text field, which raises events to the page.</summary>
    public abstract class StringControlAddInBase : WinFormsControlAddInBase, IStringControlAddInDefinition
    {
        public event ControlAddInEventHandler ControlAddIn;

        public virtual string Value { get; set; }

        public virtual bool HasValueChanged
        {
            get { return false; }
        }

        protected void RaiseControlAddInEvent(int index, string data)
        {
            ControlAddInEventHandler handler = ControlAddIn;
            if (handler != null)
                handler(index, data);
        }
    }
}

namespace Microsoft.Dynamics.Framework.UI.WinForms
{
    public static class DrawingHelper
    {
        private static SizeF s_dpi;

        private static SizeF Dpi
        {
            get
            {
                if (s_dpi.IsEmpty)
                    using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
                        s_dpi = new SizeF(g.DpiX, g.DpiY);
                return s_dpi;
            }
        }

        /// <summary>Scales a width given at 96 dpi to the screen's.</summary>
        public static int ScaleDpiX(int x)
        {
            return (int)Math.Round(x * Dpi.Width / 96f);
        }

        public static int ScaleDpiY(int y)
        {
            return (int)Math.Round(y * Dpi.Height / 96f);
        }
    }
}

namespace Microsoft.Dynamics.Framework.UI.WinForms.Extensibility
{
    /// <summary>How a control fills the room that the page's layout gives it.</summary>
    public enum FillMode { None, Horizontal, Vertical, Both }
}

namespace Microsoft.Dynamics.Framework.UI.WinForms.Controls
{
    using Microsoft.Dynamics.Framework.UI.WinForms.Extensibility;

    /// <summary>A control that tells the page's layout how it may be sized.</summary>
    public interface ILayoutElement
    {
        FillMode FillMode { get; }
        Size InitialSize { get; }
        Size PreferredMinimumSize { get; }
        Size PreferredMaximumSize { get; }
    }
}
