namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    partial class RalberelAttachmentUIObject
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lbText = new System.Windows.Forms.Label();
            this.picIcons = new System.Windows.Forms.PictureBox();
            this.txtrename = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picIcons)).BeginInit();
            this.SuspendLayout();
            // 
            // lbText
            // 
            this.lbText.AutoSize = true;
            this.lbText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbText.Location = new System.Drawing.Point(0, 0);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(35, 13);
            this.lbText.TabIndex = 0;
            this.lbText.Text = "label1";
            this.lbText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbText_MouseDoubleClick);
            this.lbText.MouseLeave += new System.EventHandler(this.lbText_MouseLeave);
            this.lbText.MouseHover += new System.EventHandler(this.lbText_MouseHover);
            // 
            // picIcons
            // 
            this.picIcons.Dock = System.Windows.Forms.DockStyle.Right;
            this.picIcons.Image = Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources.Attachemtn_remove;
            this.picIcons.Location = new System.Drawing.Point(145, 0);
            this.picIcons.Name = "picIcons";
            this.picIcons.Size = new System.Drawing.Size(16, 20);
            this.picIcons.TabIndex = 1;
            this.picIcons.TabStop = false;
            this.picIcons.Tag = removeicon;
            this.picIcons.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // txtrename
            // 
            this.txtrename.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtrename.Location = new System.Drawing.Point(0, 0);
            this.txtrename.Name = "txtrename";
            this.txtrename.Size = new System.Drawing.Size(161, 20);
            this.txtrename.TabIndex = 2;
            this.txtrename.Visible = false;
            this.txtrename.TextChanged += new System.EventHandler(this.txtrename_TextChanged);
            this.txtrename.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtrename_KeyDown);
            // 
            // RalberelAttachmentUIObject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picIcons);
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.txtrename);
            this.Name = "RalberelAttachmentUIObject";
            this.Size = new System.Drawing.Size(161, 20);
            this.DoubleClick += new System.EventHandler(this.RalberelAttachmentObject_DoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.picIcons)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.PictureBox picIcons;
        private System.Windows.Forms.TextBox txtrename;
    }
}
