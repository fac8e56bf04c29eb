using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.MSOutlook.Extensions;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using DebuggerNonUserCodeAttribute = System.Diagnostics.DebuggerNonUserCodeAttribute;

namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    using System.Security.Permissions;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Diagnostics;
    using Ralberel.Zalsalor.Repository.Diagnostics;

    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.CLSCompliant(false)]
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : OutlookAddIn, Microsoft.VisualStudio.Tools.Office.IOfficeEntryPoint, Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint
    {
        /// <summary>
        /// The control id of the Page Setup button, before which we want to insert our buttons.
        /// </summary>
        private const int PageSetupId = 30172;

        private OptionsModel m_model = OptionsModel.Load();
        private const string className = "rctrl_renwnd32";
                          
        private CommandBarButton m_settingsButton;
        private CommandBarButton m_sendToButton;
        /// <summary>
        /// The button of the context menu shown last, held so that its Click handler stays alive.
        /// </summary>
        private CommandBarButton m_contextMenuButton;
        internal bool InspectorActive { get; private set; }
        private MailStore m_mailStore;
        private RefreshTimer m_refreshTimer;
        private volatile bool m_wasExhangeOnline = false;
        private Items m_sentItems;
        private Form m_mainWindow;
        private Explorer explorer;
        private bool m_sentEventHandlerAdded = false;

        internal bool IsActive(MailItem mailItem)
        {
            try
            {
                return m_model.IsActive(mailItem);
            }
            catch (COMException)
            {
                return false;
            }
        }

        internal bool IsActiveOnSend(MailItem mailItem)
        {
            try
            {
                return m_model.IsActiveOnSend(mailItem);
            }
            catch (COMException)
            {
                return false;
            }
        }

        #region Actions

        internal void Save(IEnumerable<MailItem> mailItems)
        {
            if (IsConnected)
            {
                m_refreshTimer.InhibitTimer(delegate
                {
                    MailItem first = mailItems.FirstOrDefault();
                    if (first == null)
                        return;

                    var grouping = m_mailStore.GetFileGroups(mailItems);

                    string clientId = first.BillingInformation;
                    string matterId = first.Mileage != "NAV" ? first.Mileage : string.Empty;

                    Process.Save<MailItem>(GetActiveWindow(), grouping, SaveFile, ref clientId, ref matterId);
                    if (clientId != null)
                    {
                        m_mailStore.MarkArchived(clientId, matterId, mailItems);
                        if (!RefCounter.StillReferenced("UploadControllerRef"))
                        {
                            m_form.Close();
                            m_form.Dispose();
                            m_form = null;
                        }
                    }
                });
            }
        }

        internal void Update(IEnumerable<Attachment> attachments)
        {
            if (IsConnected)
            {
                m_refreshTimer.InhibitTimer(delegate
                {
                    var grouping = m_mailStore.GetFileGroups(attachments);
                    Process.Update<MailItem>(GetActiveWindow(), grouping, SaveFile);
                });
            }
        }

        internal static void EnsureDotNetUILanguage()
        {
            int lcid = Globals.ThisAddIn.Application.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI);
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.LCID != lcid)
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lcid);
        }

        /// <summary>
        /// Returns the handle of the Outlook window that currently has focus.
        /// </summary>
        internal static IWin32Window GetActiveWindow()
        {
            object activeWindow = Globals.ThisAddIn.Application.ActiveWindow();
            string caption = (string)activeWindow.GetType().InvokeMember("Caption", System.Reflection.BindingFlags.GetProperty, null, activeWindow, null);
            return Win32Window.From(className, caption);
        }

        #endregion

        #region Connection status

        internal bool IsConnected
        {
            get
            {
                var mode = Application.Session.ExchangeConnectionMode;
                var isConnected = mode == OlExchangeConnectionMode.olOnline || mode == OlExchangeConnectionMode.olCachedConnectedFull;
                if (m_refreshTimer != null)
                    isConnected &= m_refreshTimer.IsConnected;
                if (m_wasExhangeOnline != isConnected)
                {
                    m_wasExhangeOnline = isConnected;
                    var handler = IsConnectedChanged;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                    RefreshSendToEnabled();
                }
                return isConnected;
            }
        }

        internal event EventHandler IsConnectedChanged;

        #endregion

        #region Menus & Plumbing

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, GetActiveWindow, Load);
        }

        private void settingsButton_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, GetActiveWindow, DisplaySettings);
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, GetActiveWindow, Unload);
        }

        private void App_ItemContextMenuDisplay(CommandBar commandBar, Selection selection)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, GetActiveWindow, delegate
            {
                var activeMailItems = selection.Cast<object>().OfType<MailItem>().Where(Globals.ThisAddIn.IsActive);
                if (activeMailItems.Any())
                {
                    CommandBarButton button = m_contextMenuButton = CreateButton(commandBar, PageSetupId, Properties.Resources.Save, Properties.Resources.SaveTip, Properties.Resources.zalsalor16);
                    button.Click += delegate(CommandBarButton b, ref bool cancel)
                    {
                        Save(activeMailItems);
                    };
                }
            });
        }

        private void Application_AttachmentContextMenuDisplay(CommandBar commandBar, AttachmentSelection selection)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, GetActiveWindow, delegate
            {
                var attachments = selection.ToEnumerable().ToArray();
                if (attachments.Any())
                {
                    CommandBarButton button = m_contextMenuButton = CreateButton(commandBar, PageSetupId, Properties.Resources.UpdateEMail, Properties.Resources.UpdateEMailTip, Properties.Resources.zalsalor16);
                    button.Click += delegate(CommandBarButton b, ref bool cancel)
                    {
                        Update(attachments);
                    };
                }
            });
        }

        private void m_sendToButton_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            var activeMailItems = Application.ActiveExplorer().Selection.OfType<MailItem>().Where(Globals.ThisAddIn.IsActive);
            Save(activeMailItems);
        }

        private void App_ItemSend(object item, ref bool Cancel)
        {
            MailItem mailItem = item as MailItem;
            if (mailItem != null && IsActiveOnSend(mailItem))
                Safe.Execute(Properties.Resources.UnexpectedError, GetActiveWindow, delegate
                {
                    mailItem.ClearCustomProperties();
                });
        }

        private CommandBarButton CreateSettingsButton(Explorer explorer)
        {
            CommandBarButton settingsButton = CreateButton(explorer.CommandBars["File"], PageSetupId, Properties.Resources.Settings, Properties.Resources.SettingsTip, Properties.Resources.zalsalor16);
            settingsButton.Enabled = true;
            return settingsButton;
        }

        private void explorer_SelectionChange()
        {
            RefreshSendToEnabled();
        }

        private void Items_ItemAdd(object Item)
        {
            Log.Debug("Sending mail");
            MailItem mailItem = Item as MailItem;
            if (mailItem != null && IsActiveOnSend(mailItem))
                Safe.Execute(Properties.Resources.UnexpectedError, GetActiveWindow, delegate
                {
                    Save(new MailItem[] { mailItem });
                });
        }

        #endregion

        #region more stuff

        private void RefreshSendToEnabled()
        {
            RefreshSendToEnabled(Application.ActiveInspector());
        }

        private bool IsExplorerSelectionValid(Explorer explorer)
        {
            if (explorer == null)
                return false;

            MailItem[] mailItems = explorer.Selection.OfType<MailItem>().ToArray();
            return mailItems.Where(Globals.ThisAddIn.IsActive).Any();
        }

        private bool IsInspectorValid(Inspector inspector)
        {
            if (inspector == null)
                return false;

            var mailItem = inspector.CurrentItem as MailItem;
            return mailItem != null;
        }

        private void RefreshSendToEnabled(Inspector newInspector)
        {
            bool online = IsConnected;
            bool isExplorerValid = false, isInspectorValid = false;
            if (online)
            {
                isExplorerValid = IsExplorerSelectionValid(Application.ActiveExplorer());
                isInspectorValid = IsInspectorValid(newInspector);
            }
            bool enabled = online && (isExplorerValid || isInspectorValid);
            if (m_sendToButton != null)
                m_sendToButton.Enabled = enabled;
            var ribbon = Globals.Ribbons.Ribbon1;
            if (ribbon != null)
                ribbon.SaveToMatter2.Enabled = enabled;
        }

        private CommandBarButton CreateButton(CommandBar commandBar, int? insertBeforeId, string caption, string description, System.Drawing.Image icon)
        {
            EnsureDotNetUILanguage();

            object insertBefore = Type.Missing;
            if (insertBeforeId.HasValue)
            {
                CommandBarControl item = commandBar.Controls.Cast<CommandBarControl>().FirstOrDefault(x => insertBeforeId.Value == x.Id);
                if (item != null)
                    insertBefore = item.Index;
            }

            var result = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, insertBefore, true);
            result.Style = MsoButtonStyle.msoButtonIconAndCaption;
            result.Caption = caption;
            result.TooltipText = result.DescriptionText = description;
            result.Enabled = IsConnected;
            int amperCharPos = caption.IndexOf('&');
            if (amperCharPos >= 0 && amperCharPos < caption.Length - 1)
                result.ShortcutText = caption.Substring(amperCharPos + 1, 1);

            result.Picture = (stdole.IPictureDisp)IPictureDispHost.GetIPictureDispFromPicture(icon);

            return result;
        }

        private static Form m_form;

        private static void SaveFile(string refName, object state, string fileName, string description,
            Uri destinationUrl, Action<int> progress)
        {
            if (m_form == null)
            {
                m_form = Form.ActiveForm ?? new Form { Visible = true };
            }
            else if (!m_form.Visible)
            {
                if (m_form.IsDisposed)
                {
                    m_form = new Form { Visible = true };
                }
                else
                {
                    m_form.Visible = true;
                }
            }

            var tempFile = Path.GetTempFileName();
            try
            {
                progress(10);
                if (m_form != null)
                    m_form.Invoke(new System.Action(delegate
                    {
                        var mailItem = (MailItem)state;
                        var isAttachment = fileName != MailStore.GetMailFileName(mailItem);
                        if (isAttachment)
                        {
                            var attachmentFileName = Path.GetFileName(fileName);
                            var attachment = mailItem.Attachments.Cast<Attachment>()
                                .First(x => MailStore.GetAttachmentFileName(mailItem.Attachments, x) == attachmentFileName);
                            progress(20);
                            attachment.SaveAsFile(tempFile);
                        }
                        else
                        {
                            mailItem.SaveAs(tempFile, System.Reflection.Missing.Value);
                        }
                    }));
                progress(50);
                Process.Upload(tempFile, destinationUrl,
                    percent => progress((percent / 2 + 50)));
            }
            finally
            {
                if (!RefCounter.StillReferenced(refName))
                {
                    m_form.Close();
                    m_form.Dispose();
                    m_form = null;
                }
                File.Delete(tempFile);
            }
        }

        #endregion

		private void InternalStartup()
		{
			Startup += new System.EventHandler(ThisAddIn_Startup);
			Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
		}

        #region VSTO generated code

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private object missing = System.Type.Missing;

        /// <summary>
        ///This method is called by the VSTO runtime to initialize your add-in. Do not modify the contents of this method with the code editor.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        public ThisAddIn() :
            base("AddIn", "ThisAddIn")
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        internal Microsoft.Office.Interop.Outlook.Application Application;
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
            Globals.ThisAddIn = this;

            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [DebuggerNonUserCode()]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [DebuggerNonUserCode()]
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
                return;

            if (this.DataHost.IsCacheInitialized)
                this.DataHost.FillCachedData(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private void InitializeData()
        {
        }

        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private void BindToData()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private void StartCaching(string MemberName)
        {
            this.DataHost.StartCaching(this, MemberName);
        }

        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private bool IsCached(string MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
        }

        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            this.CustomTaskPanes = new Microsoft.Office.Tools.CustomTaskPaneCollection(this.ItemProvider, this.HostContext, "CustomTaskPanes", this, "CustomTaskPanes");
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private void InitializeComponents()
        {
        }

        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        private bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
        [DebuggerNonUserCode()]
        protected override void OnShutdown()
        {
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }
        #endregion
    }
}
