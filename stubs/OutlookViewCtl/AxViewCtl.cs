// Stand-in for the Outlook View Control (AxInterop.OutlookViewCtl), which Mono cannot host as
// ActiveX; built into the NAV add-ins (ClientAddin). A plain control that shows which view of which folder
// it is set to; NewMessage opens an empty mail window, as Outlook does.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxMicrosoft.Office.Interop.OutlookViewCtl
{
    public class AxViewCtl : Control, ISupportInitialize
    {
        private readonly Label m_label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private string m_view = "";
        private string m_folder = "";

        public AxViewCtl()
        {
            Controls.Add(m_label);
            ShowFolder();
        }

        public AxHost.State OcxState { get; set; }

        public string View
        {
            get { return m_view; }
            set { m_view = value; ShowFolder(); }
        }

        /// <summary>The folder's path; empty for the Inbox.</summary>
        public string Folder
        {
            get { return m_folder; }
            set { m_folder = value; ShowFolder(); }
        }

        public void NewMessage()
        {
            new Form { Text = "Untitled - Message (HTML)" }.Show();
        }

        public void BeginInit() { }

        public void EndInit() { }

        private void ShowFolder()
        {
            Text = m_label.Text = (m_folder == "" ? "Inbox" : m_folder) + (m_view == "" ? "" : " (" + m_view + ")");
        }
    }
}
