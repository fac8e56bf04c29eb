using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    partial class AddRecipientsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.contextMenuEmail = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemTo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCC = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBcc = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.txtBcc = new System.Windows.Forms.TextBox();
            this.txtCC = new System.Windows.Forms.TextBox();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.bntBCC = new System.Windows.Forms.Button();
            this.bntTo = new System.Windows.Forms.Button();
            this.bntCC = new System.Windows.Forms.Button();
            this.lvRecipients = new System.Windows.Forms.ListView();
            this.Contact_Name = new System.Windows.Forms.ColumnHeader();
            this.E_Mail = new System.Windows.Forms.ColumnHeader();
            this.category = new System.Windows.Forms.ColumnHeader();
            this.partattention = new System.Windows.Forms.ColumnHeader();
            this.Type = new System.Windows.Forms.ColumnHeader();
            this.Subject = new System.Windows.Forms.ColumnHeader();
            this.PanelSearchTop = new System.Windows.Forms.Panel();
            this.bntSearch = new System.Windows.Forms.Button();
            this.cmbFilter = new System.Windows.Forms.ComboBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lbFilter = new System.Windows.Forms.Label();
            this.rbAllolumns = new System.Windows.Forms.RadioButton();
            this.rbNameOnly = new System.Windows.Forms.RadioButton();
            this.lbSearchBy = new System.Windows.Forms.Label();
            this.contextMenuEmail.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.PanelSearchTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuEmail
            // 
            this.contextMenuEmail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTo,
            this.toolStripMenuItemCC,
            this.toolStripMenuItemBcc});
            this.contextMenuEmail.Name = "contextMenuEmail";
            this.contextMenuEmail.Size = new System.Drawing.Size(113, 70);
            this.contextMenuEmail.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuEmail_Opening);
            // 
            // toolStripMenuItemTo
            // 
            this.toolStripMenuItemTo.Name = "toolStripMenuItemTo";
            this.toolStripMenuItemTo.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItemTo.Text = "To =>";
            this.toolStripMenuItemTo.Click += new System.EventHandler(this.toolStripMenuItemTo_Click);
            // 
            // toolStripMenuItemCC
            // 
            this.toolStripMenuItemCC.Name = "toolStripMenuItemCC";
            this.toolStripMenuItemCC.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItemCC.Text = "Cc =>";
            this.toolStripMenuItemCC.Click += new System.EventHandler(this.toolStripMenuItemCC_Click);
            // 
            // toolStripMenuItemBcc
            // 
            this.toolStripMenuItemBcc.Name = "toolStripMenuItemBcc";
            this.toolStripMenuItemBcc.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItemBcc.Text = "Bcc =>";
            this.toolStripMenuItemBcc.Click += new System.EventHandler(this.toolStripMenuItemBcc_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.txtBcc);
            this.pnlBottom.Controls.Add(this.txtCC);
            this.pnlBottom.Controls.Add(this.txtTo);
            this.pnlBottom.Controls.Add(this.bntBCC);
            this.pnlBottom.Controls.Add(this.bntTo);
            this.pnlBottom.Controls.Add(this.bntCC);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 248);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(614, 90);
            this.pnlBottom.TabIndex = 2;
            // 
            // txtBcc
            // 
            this.txtBcc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBcc.Location = new System.Drawing.Point(84, 63);
            this.txtBcc.Name = "txtBcc";
            this.txtBcc.Size = new System.Drawing.Size(513, 20);
            this.txtBcc.TabIndex = 8;
            this.txtBcc.TextChanged += new System.EventHandler(this.txtBcc_TextChanged);
            // 
            // txtCC
            // 
            this.txtCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCC.Location = new System.Drawing.Point(84, 34);
            this.txtCC.Name = "txtCC";
            this.txtCC.Size = new System.Drawing.Size(513, 20);
            this.txtCC.TabIndex = 7;
            this.txtCC.TextChanged += new System.EventHandler(this.txtCC_TextChanged);
            // 
            // txtTo
            // 
            this.txtTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTo.Location = new System.Drawing.Point(84, 5);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(513, 20);
            this.txtTo.TabIndex = 6;
            this.txtTo.TextChanged += new System.EventHandler(this.txtTo_TextChanged);
            // 
            // bntBCC
            // 
            this.bntBCC.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bntBCC.Location = new System.Drawing.Point(3, 61);
            this.bntBCC.Name = "bntBCC";
            this.bntBCC.Size = new System.Drawing.Size(75, 23);
            this.bntBCC.TabIndex = 5;
            this.bntBCC.Text = "&Bcc =>";
            this.bntBCC.UseVisualStyleBackColor = true;
            this.bntBCC.Click += new System.EventHandler(this.bntBcc_Click);
            // 
            // bntTo
            // 
            this.bntTo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bntTo.Location = new System.Drawing.Point(3, 3);
            this.bntTo.Name = "bntTo";
            this.bntTo.Size = new System.Drawing.Size(75, 23);
            this.bntTo.TabIndex = 3;
            this.bntTo.Text = "&Til =>";
            this.bntTo.UseVisualStyleBackColor = true;
            this.bntTo.Click += new System.EventHandler(this.bntTo_Click);
            // 
            // bntCC
            // 
            this.bntCC.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bntCC.Location = new System.Drawing.Point(3, 32);
            this.bntCC.Name = "bntCC";
            this.bntCC.Size = new System.Drawing.Size(75, 23);
            this.bntCC.TabIndex = 4;
            this.bntCC.Text = "&Cc =>";
            this.bntCC.UseVisualStyleBackColor = true;
            this.bntCC.Click += new System.EventHandler(this.bntCC_Click);
            // 
            // lvRecipients
            // 
            this.lvRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Contact_Name,
            this.E_Mail,
            this.category,
            this.partattention,
            this.Type,
            this.Subject});
            this.lvRecipients.ContextMenuStrip = this.contextMenuEmail;
            this.lvRecipients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRecipients.FullRowSelect = true;
            this.lvRecipients.HideSelection = false;
            this.lvRecipients.Location = new System.Drawing.Point(0, 50);
            this.lvRecipients.Name = "lvRecipients";
            this.lvRecipients.Size = new System.Drawing.Size(614, 198);
            this.lvRecipients.TabIndex = 2;
            this.lvRecipients.UseCompatibleStateImageBehavior = false;
            this.lvRecipients.View = System.Windows.Forms.View.Details;
            // 
            // Contact_Name
            // 
            this.Contact_Name.Text = "Navn";
            this.Contact_Name.Width = 120;
            // 
            // E_Mail
            // 
            this.E_Mail.Text = "Mailadresse";
            this.E_Mail.Width = 100;
            // 
            // category
            // 
            this.category.Text = "Kategori";
            // 
            // partattention
            // 
            this.partattention.Text = "Attention";
            this.partattention.Width = 80;
            // 
            // Type
            // 
            this.Type.Text = "Type";
            this.Type.Width = 70;
            // 
            // Subject
            // 
            this.Subject.Text = "Sag vedrørende";
            this.Subject.Width = 200;
            // 
            // PanelSearchTop
            // 
            this.PanelSearchTop.Controls.Add(this.bntSearch);
            this.PanelSearchTop.Controls.Add(this.cmbFilter);
            this.PanelSearchTop.Controls.Add(this.txtSearch);
            this.PanelSearchTop.Controls.Add(this.lbFilter);
            this.PanelSearchTop.Controls.Add(this.rbAllolumns);
            this.PanelSearchTop.Controls.Add(this.rbNameOnly);
            this.PanelSearchTop.Controls.Add(this.lbSearchBy);
            this.PanelSearchTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelSearchTop.Location = new System.Drawing.Point(0, 0);
            this.PanelSearchTop.Name = "PanelSearchTop";
            this.PanelSearchTop.Size = new System.Drawing.Size(614, 50);
            this.PanelSearchTop.TabIndex = 3;
            // 
            // bntSearch
            // 
            this.bntSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bntSearch.Image = global::Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources.toolbar_find1;
            this.bntSearch.Location = new System.Drawing.Point(209, 21);
            this.bntSearch.Name = "bntSearch";
            this.bntSearch.Size = new System.Drawing.Size(20, 20);
            this.bntSearch.TabIndex = 1;
            this.bntSearch.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bntSearch.UseVisualStyleBackColor = true;
            this.bntSearch.Click += new System.EventHandler(this.bntSearch_Click);
            // 
            // cmbFilter
            // 
            this.cmbFilter.FormattingEnabled = true;
            this.cmbFilter.Location = new System.Drawing.Point(271, 21);
            this.cmbFilter.Name = "cmbFilter";
            this.cmbFilter.Size = new System.Drawing.Size(176, 21);
            this.cmbFilter.TabIndex = 1;
            this.cmbFilter.SelectedIndexChanged += new System.EventHandler(this.cmbFilter_SelectedIndexChanged);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(9, 21);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(200, 20);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // lbFilter
            // 
            this.lbFilter.AutoSize = true;
            this.lbFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFilter.Location = new System.Drawing.Point(268, 5);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(65, 13);
            this.lbFilter.TabIndex = 3;
            this.lbFilter.Text = "&Filter efter";
            this.lbFilter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // rbAllolumns
            // 
            this.rbAllolumns.AutoSize = true;
            this.rbAllolumns.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbAllolumns.Location = new System.Drawing.Point(159, 5);
            this.rbAllolumns.Name = "rbAllolumns";
            this.rbAllolumns.Size = new System.Drawing.Size(86, 17);
            this.rbAllolumns.TabIndex = 3;
            this.rbAllolumns.Text = "&Alle kolonner";
            this.rbAllolumns.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbAllolumns.UseVisualStyleBackColor = true;
            this.rbAllolumns.CheckedChanged += new System.EventHandler(this.rbAllolumns_CheckedChanged);
            // 
            // rbNameOnly
            // 
            this.rbNameOnly.AutoSize = true;
            this.rbNameOnly.Checked = true;
            this.rbNameOnly.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbNameOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNameOnly.Location = new System.Drawing.Point(78, 5);
            this.rbNameOnly.Name = "rbNameOnly";
            this.rbNameOnly.Size = new System.Drawing.Size(70, 17);
            this.rbNameOnly.TabIndex = 2;
            this.rbNameOnly.TabStop = true;
            this.rbNameOnly.Text = "Kun &navn";
            this.rbNameOnly.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbNameOnly.UseVisualStyleBackColor = true;
            this.rbNameOnly.CheckedChanged += new System.EventHandler(this.rbNameOnly_CheckedChanged);
            // 
            // lbSearchBy
            // 
            this.lbSearchBy.AutoSize = true;
            this.lbSearchBy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSearchBy.Location = new System.Drawing.Point(6, 5);
            this.lbSearchBy.Name = "lbSearchBy";
            this.lbSearchBy.Size = new System.Drawing.Size(59, 13);
            this.lbSearchBy.TabIndex = 2;
            this.lbSearchBy.Text = "Søg efter";
            this.lbSearchBy.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // AddRecipientsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvRecipients);
            this.Controls.Add(this.PanelSearchTop);
            this.Controls.Add(this.pnlBottom);
            this.Name = "AddRecipientsView";
            this.Size = new System.Drawing.Size(614, 338);
            this.contextMenuEmail.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.PanelSearchTop.ResumeLayout(false);
            this.PanelSearchTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Panel pnlBottom;

        private Button bntBCC;
        private Button bntTo;
        private Button bntCC;
        private TextBox txtBcc;
        private TextBox txtCC;
        private TextBox txtTo;
        private ContextMenuStrip contextMenuEmail;
        private ToolStripMenuItem toolStripMenuItemTo;
        private ToolStripMenuItem toolStripMenuItemCC;
        private ToolStripMenuItem toolStripMenuItemBcc;
        private ListView lvRecipients;
        private ColumnHeader Contact_Name;
        private ColumnHeader E_Mail;
        private Panel PanelSearchTop;
        private ComboBox cmbFilter;
        private TextBox txtSearch;
        private Label lbFilter;
        private RadioButton rbAllolumns;
        private RadioButton rbNameOnly;
        private Label lbSearchBy;
        private Button bntSearch;
        private ColumnHeader category;
        private ColumnHeader partattention;
        private ColumnHeader Subject;
        private ColumnHeader Type;
    }
}
