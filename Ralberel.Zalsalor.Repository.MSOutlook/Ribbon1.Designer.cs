using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    [System.CLSCompliant(false)]
    public class Ribbon1 : Microsoft.Office.Tools.Ribbon.OfficeRibbon
    {
        private System.ComponentModel.IContainer components;
        internal RibbonTab tab1;
        internal RibbonGroup group1;
        internal RibbonButton saveToMatter1;
        internal RibbonTab tab2;
        internal RibbonGroup group2;
        private RibbonButton saveToMatter2;
        internal RibbonButton import1;

        public Ribbon1()
        {
            InitializeComponent();
            this.RibbonType += ",Microsoft.Outlook.Explorer";
        }

        internal RibbonButton SaveToMatter2
        {
            get
            {
                return saveToMatter2;
            }
        }

        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, ThisAddIn.GetActiveWindow, SetButtonState);
        }

        private void saveToMatter1_Click(object sender, RibbonControlEventArgs e)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, ThisAddIn.GetActiveWindow, new System.Action(() =>
                {
                    MailItem mailItem = GetMailItem(e);
                    if (mailItem != null)
                    {
                        Globals.ThisAddIn.Save(mailItem);
                        mailItem = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }

                    return;
                }));
        }

        private void saveToMatter2_Click(object sender, RibbonControlEventArgs e)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, ThisAddIn.GetActiveWindow, new System.Action(() =>
                {
                    var selection = Globals.ThisAddIn.Application.ActiveExplorer().Selection.OfType<MailItem>().Where(Globals.ThisAddIn.IsActive);
                    Globals.ThisAddIn.Save(selection);
                }));
        }

        private void group1_DialogLauncherClick(object sender, RibbonControlEventArgs e)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, ThisAddIn.GetActiveWindow, new System.Action(() =>
                {
                    Diagnostics.Dump.Mail();
                    Globals.ThisAddIn.DisplaySettings();
                }));
        }

        private void import1_Click(object sender, RibbonControlEventArgs e)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, ThisAddIn.GetActiveWindow, new System.Action(() =>
                {
                    var mailItem = (MailItem)Globals.ThisAddIn.Application.ActiveInspector().CurrentItem;

                    var attachments = mailItem.Attachments.OfType<Attachment>().Where(a => a.Type == OlAttachmentType.olByValue).ToArray();

                    Globals.ThisAddIn.Update(attachments);
                }));
        }

        private void SetButtonState()
        {
            ThisAddIn.EnsureDotNetUILanguage();

            if (Globals.ThisAddIn.Application.Version.StartsWith("15."))
            {
                this.saveToMatter1.Image = this.saveToMatter2.Image = Properties.Resources.ZalsalorModern32;
            }

            saveToMatter1.Label = saveToMatter2.Label = Properties.Resources.SaveToZalsalor;
            saveToMatter1.Description = saveToMatter2.Description = saveToMatter1.SuperTip = saveToMatter2.SuperTip = saveToMatter1.ScreenTip = saveToMatter2.ScreenTip = Properties.Resources.SaveToZalsalorTip;
            this.group1.DialogLauncher.ScreenTip = this.group2.DialogLauncher.ScreenTip = Properties.Resources.SettingsTip;
            UpdateKeyTip(saveToMatter1);
            UpdateKeyTip(saveToMatter2);

            saveToMatter1.Enabled = Globals.ThisAddIn.IsConnected;

            import1.Label = Properties.Resources.UpdateToZalsalor;
            import1.Description = import1.SuperTip = import1.ScreenTip = Properties.Resources.UpdateToZalsalorTip;
            UpdateKeyTip(import1);
            import1.Enabled = HasAttachments();
            Globals.ThisAddIn.IsConnectedChanged += (sender, e) => import1.Enabled = HasAttachments() & (saveToMatter1.Enabled = Globals.ThisAddIn.IsConnected);
        }

        private bool HasAttachments()
        {
            var inspector = this.Context as Microsoft.Office.Interop.Outlook.Inspector;
            var result = false;

            if (inspector != null)
            {
                var mailItem = inspector.CurrentItem as MailItem;
                if (mailItem != null)
                {
                    var rc = Globals.Ribbons[inspector];
                    if (rc != null)
                    {
                        result = mailItem.Attachments.OfType<Attachment>().Any(a => a.Type == OlAttachmentType.olByValue);
                    }
                }

                mailItem = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            inspector = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();

            return result;
        }

        private static void UpdateKeyTip(RibbonButton button)
        {
            int position = button.Label.IndexOf('&');
            if (position >= 0 && position < button.Label.Length - 1)
            {
                button.KeyTip = button.Label.Substring(position + 1, 1);
            }
        }

        private static MailItem GetMailItem(RibbonControlEventArgs e)
        {
            if (e.Control.Context is Inspector)
            {
                var inspector = (Inspector)e.Control.Context;
                return inspector.CurrentItem as MailItem;
            }

            if (e.Control.Context is Explorer)
            {
                var explorer = (Explorer)e.Control.Context;
                return explorer.Selection.OfType<MailItem>().FirstOrDefault();
            }

            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            RibbonDialogLauncher ribbonDialogLauncher1 = new RibbonDialogLauncher();
            RibbonDialogLauncher ribbonDialogLauncher2 = new RibbonDialogLauncher();
            this.tab1 = new RibbonTab();
            this.group1 = new RibbonGroup();
            this.saveToMatter1 = new RibbonButton();
            this.import1 = new RibbonButton();
            this.tab2 = new RibbonTab();
            this.group2 = new RibbonGroup();
            this.saveToMatter2 = new RibbonButton();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.tab2.SuspendLayout();
            this.group2.SuspendLayout();
            this.SuspendLayout();
            //
            // tab1
            //
            this.tab1.ControlId.ControlIdType = RibbonControlIdType.Office;
            this.tab1.ControlId.OfficeId = "TabReadMessage";
            this.tab1.Groups.Add(this.group1);
            this.tab1.Label = "TabReadMessage";
            this.tab1.Name = "tab1";
            //
            // group1
            //
            this.group1.DialogLauncher = ribbonDialogLauncher1;
            this.group1.Items.Add(this.saveToMatter1);
            this.group1.Items.Add(this.import1);
            this.group1.Label = "Ralberel";
            this.group1.Name = "group1";
            this.group1.DialogLauncherClick += new EventHandler<RibbonControlEventArgs>(this.group1_DialogLauncherClick);
            //
            // saveToMatter1
            //
            this.saveToMatter1.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.saveToMatter1.Image = Properties.Resources.zalsalor32;
            this.saveToMatter1.Label = "Journaliser...";
            this.saveToMatter1.Name = "saveToMatter1";
            this.saveToMatter1.ShowImage = true;
            this.saveToMatter1.Click += new EventHandler<RibbonControlEventArgs>(this.saveToMatter1_Click);
            //
            // import1
            //
            this.import1.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.import1.Image = Properties.Resources.CheckInFile32;
            this.import1.Label = "Importer eksternt udchecket vedhæftning...";
            this.import1.Name = "import1";
            this.import1.ShowImage = true;
            this.import1.Click += new EventHandler<RibbonControlEventArgs>(this.import1_Click);
            //
            // tab2
            //
            this.tab2.ControlId.ControlIdType = RibbonControlIdType.Office;
            this.tab2.ControlId.OfficeId = "TabMail";
            this.tab2.Groups.Add(this.group2);
            this.tab2.Label = "TabMail";
            this.tab2.Name = "tab2";
            //
            // group2
            //
            this.group2.DialogLauncher = ribbonDialogLauncher2;
            this.group2.Items.Add(this.saveToMatter2);
            this.group2.Label = "Ralberel";
            this.group2.Name = "group2";
            this.group2.Position = RibbonPosition.BeforeOfficeId("GroupQuickSteps");
            this.group2.DialogLauncherClick += new EventHandler<RibbonControlEventArgs>(this.group1_DialogLauncherClick);
            //
            // saveToMatter2
            //
            this.saveToMatter2.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.saveToMatter2.Image = Properties.Resources.zalsalor32;
            this.saveToMatter2.Label = "Journaliser...";
            this.saveToMatter2.Name = "saveToMatter2";
            this.saveToMatter2.ShowImage = true;
            this.saveToMatter2.Click += new EventHandler<RibbonControlEventArgs>(this.saveToMatter2_Click);
            //
            // Ribbon1
            //
            this.Name = "Ribbon1";
            this.RibbonType = "Microsoft.Outlook.Mail.Read";
            this.Tabs.Add(this.tab1);
            this.Tabs.Add(this.tab2);
            this.Load += new EventHandler<RibbonUIEventArgs>(this.Ribbon1_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.tab2.ResumeLayout(false);
            this.tab2.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
