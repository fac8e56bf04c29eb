/*
 * Exposes a drag-and-drop grid to the host as a control add-in and forwards its drop and click
 * events as ControlAddIn events. Each event carries the grid row index and either a file name or
 * empty text. The grid's handlers are attached only once the host first assigns a non-empty Value,
 * and that text becomes the grid's panel text. The add-in never reports a value back: the getter
 * returns empty text and HasValueChanged is false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using System.Net.Mail;

namespace Ralberel.Zalsalor.ClientAddin
{
    // The control type name must not contain one of the following characters: ',', '[', ']', '&' or '\\'.
    // Therefore the control type name can't contain a namespace, so for the namespace '\\' is replaced with '.'.
    // The control constructor also must not contain any paramaters.
    [ControlAddInExport("Ralberel.ZalsalorPremium.DragDrop")]
    public class DropControlAddIn : WinFormsControlAddInBase, IStringControlAddInDefinition, IValueControlAddInDefinition<String>, IEventControlAddInDefinition
    {
        GridDropControl m_Grid;
        private Boolean hooksIntialized = false;
        private string PanelText;
        public event ControlAddInEventHandler ControlAddIn;

        protected override Control CreateControl()
        {
            m_Grid = new GridDropControl();

            // A size of 0,0 means no limit in WinForms, so these clear any minimum and maximum.
            m_Grid.MinimumSize = new System.Drawing.Size(0, 0);
            m_Grid.MaximumSize = new System.Drawing.Size(0, 0);

            m_Grid.Size = new System.Drawing.Size(1, 1);

            return m_Grid;
        }

        private void HookAllControls()
        {
            m_Grid.KeyFieldIndex = 0;
            m_Grid.PanelText = PanelText;
            m_Grid.DropFile += new EventHandler<DropDataEventArgs>(mygrid_DropFile);
            m_Grid.DropMail += new EventHandler<DropDataEventArgs>(mygrid_DropMail);
            m_Grid.ClickCell += new EventHandler<DropDataEventArgs>(m_Grid_ClickCell);
        }

        void m_Grid_ClickCell(object sender, DropDataEventArgs e)
        {
            ControlAddIn(e.Cell.RowIndex, "");
        }

        /// <summary>
        /// The grid saves only the first dropped mail item to a temporary file, and that file's
        /// path goes to the host.
        /// </summary>
        void mygrid_DropMail(object sender, DropDataEventArgs e)
        {
            string tempFileName = m_Grid.SaveAsTempFile(e.Cell, e.FileData.First());
            ControlAddIn(e.Cell.RowIndex, tempFileName);
        }

        /// <summary>
        /// Only the first dropped file's name is sent; further files are not passed on.
        /// </summary>
        void mygrid_DropFile(object sender, DropDataEventArgs e)
        {
            ControlAddIn(e.Cell.RowIndex, e.FileData.First().FileName);
        }

        public override bool AllowCaptionControl
        {
            get { return false; }
        }

        /// <summary>
        /// The flag keeps the handlers from being attached twice, which would raise each host event
        /// more than once. Later values change the PanelText field but not the grid.
        /// </summary>
        public void InitializeHooks()
        {
            if (!hooksIntialized)
            {
                m_Grid.PanelText = Value.ToString();
                HookAllControls();
                hooksIntialized = true;
            }
        }

        public bool HasValueChanged
        {
            get { return false; }
        }

        public string Value
        {
            get
            {
                return string.Empty;
            }
            set
            {
                try
                {
                    // Null or empty values are ignored, so the grid stays unhooked until real text
                    // arrives. An InvalidOperationException inside InitializeHooks leaves the flag
                    // false.
                    if (string.IsNullOrEmpty(value))
                        return;

                    if (value != "")
                    {
                        PanelText = value;
                        InitializeHooks();
                    }
                }
                catch (System.InvalidOperationException)
                { }
            }
        }
    }
}
