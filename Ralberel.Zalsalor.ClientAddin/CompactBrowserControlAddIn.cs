/*
 * Shows a browser control as a Dynamics client add-in whose string value is a URL. Setting the
 * value stores it and passes it to the control once CreateControl has built it.
 */
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;

namespace Ralberel.Zalsalor.ClientAddin
{
	[ControlAddInExport("Ralberel.ZalsalorPremium.Browser")]
    public class CompactBrowserControlAddIn : WinFormsControlAddInBase
        , IValueControlAddInDefinition<string>
    {
		private CompactBrowserControl m_ctrl;
		private string m_url;

        protected override global::System.Windows.Forms.Control CreateControl()
        {
            m_ctrl = new CompactBrowserControl();
            return m_ctrl;
        }

        public override bool AllowCaptionControl
        {
            get { return true; }
        }

		public bool HasValueChanged { get { return false; } }

		public string Value
		{
			get
			{
				return m_url;
			}
			set
			{
				// Null or empty values are ignored, so the last non-empty URL stays. For example,
				// setting "" after a URL leaves both m_url and the control unchanged.
				if (!string.IsNullOrEmpty(value))
				{
					m_url = value;
					if (m_ctrl != null) { m_ctrl.Url = m_url; }
				}
			}
		}

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && m_ctrl != null)
                {
					m_ctrl.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
