namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    partial class HeaderControlColapse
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderControlColapse));
            this.paneltext = new System.Windows.Forms.Panel();
            this.lbText = new System.Windows.Forms.Label();
            this.panelArrows = new System.Windows.Forms.Panel();
            this.lbArrows = new System.Windows.Forms.Label();
            this.spline = new System.Windows.Forms.Splitter();
            this.paneltext.SuspendLayout();
            this.panelArrows.SuspendLayout();
            this.SuspendLayout();
            // 
            // paneltext
            // 
            this.paneltext.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.paneltext.Controls.Add(this.lbText);
            this.paneltext.Controls.Add(this.panelArrows);
            resources.ApplyResources(this.paneltext, "paneltext");
            this.paneltext.Name = "paneltext";
            // 
            // lbText
            // 
            resources.ApplyResources(this.lbText, "lbText");
            this.lbText.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.lbText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbText.Name = "lbText";
            // 
            // panelArrows
            // 
            this.panelArrows.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.panelArrows.Controls.Add(this.lbArrows);
            resources.ApplyResources(this.panelArrows, "panelArrows");
            this.panelArrows.Name = "panelArrows";
            // 
            // lbArrows
            // 
            resources.ApplyResources(this.lbArrows, "lbArrows");
            this.lbArrows.Name = "lbArrows";
            this.lbArrows.Click += new System.EventHandler(this.label1_Click);
            // 
            // spline
            // 
            this.spline.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.spline.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.spline, "spline");
            this.spline.Name = "spline";
            this.spline.TabStop = false;
            // 
            // HeaderControlColapse
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spline);
            this.Controls.Add(this.paneltext);
            this.Name = "HeaderControlColapse";
            this.paneltext.ResumeLayout(false);
            this.paneltext.PerformLayout();
            this.panelArrows.ResumeLayout(false);
            this.panelArrows.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel paneltext;
        private System.Windows.Forms.Panel panelArrows;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.Label lbArrows;
        private System.Windows.Forms.Splitter spline;
    }
}
