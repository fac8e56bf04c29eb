/*
 * Hosts a UserControl2 as a Dynamics client add-in with no caption and no value reporting. The
 * control built in CreateControl is kept so that Dispose can release it.
 */
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;

namespace Ralberel.Zalsalor.ClientAddin
{
    [ControlAddInExport("Ralberel.ZalsalorPremium.Outlook")]
    public class OutlookControlAddIn : WinFormsControlAddInBase
    {
        private UserControl2 control;

        protected override Control CreateControl()
        {
            control = new UserControl2();
            return control;
        }
       
        public bool HasValueChanged { get { return false; } }

        public override bool AllowCaptionControl
        {
            get { return false; }
        }

        protected override void Dispose(bool disposing)
        {

            if (disposing && control != null)
            {
                control.Dispose();
                // Clearing the field means a second Dispose call skips the control and goes
                // straight to the base class.
                control = null;
            }

            base.Dispose(disposing);
        }
    }
}
