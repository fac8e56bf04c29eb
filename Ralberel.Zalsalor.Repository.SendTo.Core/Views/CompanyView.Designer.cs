namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    partial class CompanyView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.ListViewCompanies = new System.Windows.Forms.ListView();
            this.columnHeaderCompany = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ListViewCompanies
            // 
            this.ListViewCompanies.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListViewCompanies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCompany});
            this.ListViewCompanies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewCompanies.FullRowSelect = true;
            this.ListViewCompanies.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ListViewCompanies.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem("Cronus 1"),
            new System.Windows.Forms.ListViewItem("Cronus 2")});
            this.ListViewCompanies.LabelWrap = false;
            this.ListViewCompanies.Location = new System.Drawing.Point(0, 0);
            this.ListViewCompanies.MultiSelect = false;
            this.ListViewCompanies.Name = "ListViewCompanies";
            this.ListViewCompanies.ShowGroups = false;
            this.ListViewCompanies.Size = new System.Drawing.Size(234, 246);
            this.ListViewCompanies.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ListViewCompanies.TabIndex = 0;
            this.ListViewCompanies.UseCompatibleStateImageBehavior = false;
            this.ListViewCompanies.View = System.Windows.Forms.View.Details;
            this.ListViewCompanies.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeaderCompany
            // 
            this.columnHeaderCompany.Text = "Regnskab";
            this.columnHeaderCompany.Width = 226;
            // 
            // CompanyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ListViewCompanies);
            this.Name = "CompanyView";
            this.Size = new System.Drawing.Size(234, 246);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView ListViewCompanies;
        private System.Windows.Forms.ColumnHeader columnHeaderCompany;
    }
}
