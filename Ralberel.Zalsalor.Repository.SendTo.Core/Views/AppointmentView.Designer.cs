namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    using System.ComponentModel;
    using System.Windows.Forms;
    
    public partial class AppointmentView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Visual Component Model generated code

        /// <summary> 
        /// Required method for Windows Visual Component Model support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(global::Ralberel.Zalsalor.Repository.SendTo.Core.Views.AppointmentView));
            this.txtDate = new System.Windows.Forms.TextBox();
            this.lblDateTime = new System.Windows.Forms.Label();
            this.cbbEmployee = new System.Windows.Forms.ComboBox();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.lblNoteDescription = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblEmployee = new System.Windows.Forms.Label();
            this.hdrCaption = new HeaderControl();
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtDate
            // 
            resources.ApplyResources(this.txtDate, "txtDate");
            this.txtDate.Name = "txtDate";
            this.txtDate.Validating += new System.ComponentModel.CancelEventHandler(this.data_Validating);
            // 
            // lblDateTime
            // 
            resources.ApplyResources(this.lblDateTime, "lblDateTime");
            this.lblDateTime.Name = "lblDateTime";
            // 
            // cbbEmployee
            // 
            resources.ApplyResources(this.cbbEmployee, "cbbEmployee");
            this.cbbEmployee.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbbEmployee.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbbEmployee.FormattingEnabled = true;
            this.cbbEmployee.Name = "cbbEmployee";
            this.cbbEmployee.Sorted = true;
            this.cbbEmployee.Validating += new System.ComponentModel.CancelEventHandler(this.data_Validating);
            // 
            // txtNote
            // 
            resources.ApplyResources(this.txtNote, "txtNote");
            this.txtNote.Name = "txtNote";
            this.txtNote.Validating += new System.ComponentModel.CancelEventHandler(this.data_Validating);
            // 
            // lblNoteDescription
            // 
            resources.ApplyResources(this.lblNoteDescription, "lblNoteDescription");
            this.lblNoteDescription.Name = "lblNoteDescription";
            this.errorProvider1.ContainerControl = this;
            // 
            // lblEmployee
            // 
            resources.ApplyResources(this.lblEmployee, "lblEmployee");
            this.lblEmployee.Name = "lblEmployee";
            // 
            // hdrCaption
            // 
            resources.ApplyResources(this.hdrCaption, "hdrCaption");
            this.hdrCaption.Name = "hdrCaption";
            this.hdrCaption.TabStop = false;
            // 
            // AppointmentView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNoteDescription);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.lblEmployee);
            this.Controls.Add(this.cbbEmployee);
            this.Controls.Add(this.lblDateTime);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.hdrCaption);
            this.Name = "AppointmentView";
            this.Load += new System.EventHandler(this.AppointmentView_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.data_Validating);
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.Label lblDateTime;
        private System.Windows.Forms.ComboBox cbbEmployee;
        private System.Windows.Forms.TextBox txtNote;
        private System.Windows.Forms.Label lblNoteDescription;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label lblEmployee;
        private HeaderControl hdrCaption;
    }
}
