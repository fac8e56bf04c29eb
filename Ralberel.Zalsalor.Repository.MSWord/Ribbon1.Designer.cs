namespace Ralberel.Zalsalor.Repository.MSWord
{
    partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.OfficeRibbon
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public Ribbon1()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveToMatter1 = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.tab1 = new Microsoft.Office.Tools.Ribbon.RibbonTab();
            this.group1 = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.saveToMatter2 = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.tab2 = new Microsoft.Office.Tools.Ribbon.RibbonTab();
            this.group2 = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.saveToMatter3 = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.tab2.SuspendLayout();
            this.group2.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveToMatter1
            // 
            this.saveToMatter1.Description = "Save the document to a matter in the Zalsalor repository.";
            this.saveToMatter1.Image = global::Ralberel.Zalsalor.Repository.MSWord.Properties.Resources.zalsalor32;
            this.saveToMatter1.KeyTip = "V";
            this.saveToMatter1.Label = "Sa&ve to Zalsalor+...";
            this.saveToMatter1.Name = "saveToMatter1";
            this.saveToMatter1.Position = Microsoft.Office.Tools.Ribbon.RibbonPosition.AfterOfficeId("FileSaveAsMenu");
            this.saveToMatter1.ScreenTip = "Save to Zalsalor+";
            this.saveToMatter1.ShowImage = true;
            this.saveToMatter1.SuperTip = "Save the document to a matter in the Zalsalor repository.";
            this.saveToMatter1.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.saveToMatter1_Click);
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.ControlId.OfficeId = "TabHome";
            this.tab1.Groups.Add(this.group1);
            this.tab1.Label = "TabHome";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.saveToMatter2);
            this.group1.Label = "Ralberel";
            this.group1.Name = "group1";
            this.group1.Position = Microsoft.Office.Tools.Ribbon.RibbonPosition.AfterOfficeId("GroupFont");
            // 
            // saveToMatter2
            // 
            this.saveToMatter2.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.saveToMatter2.Image = global::Ralberel.Zalsalor.Repository.MSWord.Properties.Resources.zalsalor32;
            this.saveToMatter2.Label = "Save to Zalsalor...";
            this.saveToMatter2.Name = "saveToMatter2";
            this.saveToMatter2.ScreenTip = "Save to Zalsalor";
            this.saveToMatter2.ShowImage = true;
            this.saveToMatter2.SuperTip = "Save the document to a matter";
            this.saveToMatter2.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.saveToMatter1_Click);
            // 
            // tab2
            // 
            this.tab2.Groups.Add(this.group2);
            this.tab2.Label = "Ralberel";
            this.tab2.Name = "tab2";
            this.tab2.Position = Microsoft.Office.Tools.Ribbon.RibbonPosition.BeforeOfficeId("TabInsert");
            // 
            // group2
            // 
            this.group2.Items.Add(this.saveToMatter3);
            this.group2.Label = "Ralberel";
            this.group2.Name = "group2";
            this.group2.Position = Microsoft.Office.Tools.Ribbon.RibbonPosition.AfterOfficeId("GroupFont");
            // 
            // saveToMatter3
            // 
            this.saveToMatter3.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.saveToMatter3.Image = global::Ralberel.Zalsalor.Repository.MSWord.Properties.Resources.zalsalor32;
            this.saveToMatter3.Label = "Save to Zalsalor...";
            this.saveToMatter3.Name = "saveToMatter3";
            this.saveToMatter3.ScreenTip = "Save to Zalsalor";
            this.saveToMatter3.ShowImage = true;
            this.saveToMatter3.SuperTip = "Save the document to a matter";
            this.saveToMatter3.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.saveToMatter3_Click);
            // 
            // Ribbon1
            // 
            this.Name = "Ribbon1";
            this.OfficeMenu.Items.Add(this.saveToMatter1);
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.tab1);
            this.Tabs.Add(this.tab2);
            this.Load += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs>(this.Ribbon1_Load);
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

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonButton saveToMatter1;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton saveToMatter2;
        private Microsoft.Office.Tools.Ribbon.RibbonTab tab2;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton saveToMatter3;
    }
}
