using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    partial class ThisAddIn
    {
        /// <summary>
        /// Hooks the add-in into Outlook: the explorer's selection, sending and Sent Items (unless
        /// the options switch them off), and, in Outlook 2007, the toolbar, File menu and context
        /// menu buttons; starts the refresh of archive marks, which also tells whether the service
        /// is reached.
        /// </summary>
        private void Load()
        {
            Log.Debug("Loading in Outlook " + Application.Version);
            m_mainWindow = new MessageOnlyForm();
            explorer = Application.ActiveExplorer();
            InspectorActive = Application.ActiveInspector() != null;
            m_mailStore = new MailStore(Application.Session);
            m_refreshTimer = new RefreshTimer(() => IsConnected, () => Application.ActiveExplorer() != null, m_mailStore);
            m_sentItems = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items;
            SetSentEvents(!m_model.DisableSentEvents);
            if (explorer != null)
                explorer.SelectionChange += explorer_SelectionChange;

            if (Application.Version.StartsWith("12."))
            {
                Application.ItemContextMenuDisplay += App_ItemContextMenuDisplay;
                Application.AttachmentContextMenuDisplay += Application_AttachmentContextMenuDisplay;
                if (explorer != null)
                {
                    m_settingsButton = CreateSettingsButton(explorer);
                    m_settingsButton.Click += settingsButton_Click;
                    m_sendToButton = CreateButton(explorer.CommandBars["Standard"], null, Properties.Resources.Save, Properties.Resources.SaveTip, Properties.Resources.zalsalor16);
                    m_sendToButton.Click += m_sendToButton_Click;
                }
            }
        }

        private void Unload()
        {
            SetSentEvents(false);
            if (explorer != null)
                explorer.SelectionChange -= explorer_SelectionChange;
            if (m_refreshTimer != null)
                m_refreshTimer.Dispose();
            m_mainWindow.Dispose();
        }

        /// <summary>
        /// Files a mail that is sent, and clears the marks of the mail it was made from.
        /// </summary>
        private void SetSentEvents(bool on)
        {
            if (on == m_sentEventHandlerAdded)
                return;
            if (on)
            {
                m_sentItems.ItemAdd += Items_ItemAdd;
                Application.ItemSend += App_ItemSend;
            }
            else
            {
                m_sentItems.ItemAdd -= Items_ItemAdd;
                Application.ItemSend -= App_ItemSend;
            }
            m_sentEventHandlerAdded = on;
        }

        internal void Save(MailItem mailItem)
        {
            Save(new[] { mailItem });
        }

        /// <summary>
        /// The options dialog; what the user confirms is saved and takes effect at once.
        /// </summary>
        internal void DisplaySettings()
        {
            using (var form = new OptionsForm(m_model))
            {
                if (form.ShowDialog(GetActiveWindow()) != DialogResult.OK)
                    return;
            }
            m_model.Save();
            SetSentEvents(!m_model.DisableSentEvents);
            RefreshSendToEnabled();
        }
    }
}
