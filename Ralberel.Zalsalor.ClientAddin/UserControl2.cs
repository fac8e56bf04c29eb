/*
 * Embeds an Outlook folder view with three buttons and talks to Outlook through an Application and
 * its MAPI namespace, which the constructor creates before building the designer controls. On load
 * the default Inbox is fetched. The buttons start a new message, let the user pick a folder for
 * both the view and the active explorer, and display the explorer's current folder. Each Outlook
 * call sits in a try block that shows failures in a message box.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Extensibility;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using System.Drawing;
using Microsoft.Office.Interop.Outlook;

#endregion

namespace Ralberel.Zalsalor.ClientAddin
{
    //see http://msdn.microsoft.com/en-us/library/system.windows.forms.usercontrol.aspx

    internal class UserControl2 : UserControl, ILayoutElement
    {
        #region Hooks

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// If Outlook can't be started, the message is shown and InitializeComponent doesn't run.
        /// The view name is set afterwards because axViewCtl2 exists only once InitializeComponent
        /// has run.
        /// </summary>
        public UserControl2()
        {

            try
            {

                _currentOutApplication = new Microsoft.Office.Interop.Outlook.Application();
                _currentNameSpace = _currentOutApplication.GetNamespace("MAPI");

                InitializeComponent();


                axViewCtl2.View = "Zalsalor";
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }



        }

        /// <summary>
        /// When disposing with a components container, this logs off the MAPI namespace and drops
        /// the Outlook references before the base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                _currentNameSpace.Logoff();
                _currentNameSpace = null;
                _currentOutApplication = null;
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Auto generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl2));
            this.panel2 = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.axViewCtl2 = new AxMicrosoft.Office.Interop.OutlookViewCtl.AxViewCtl();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axViewCtl2)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.axViewCtl2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // axViewCtl2
            // 
            resources.ApplyResources(this.axViewCtl2, "axViewCtl2");
            this.axViewCtl2.Name = "axViewCtl2";
            this.axViewCtl2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axViewCtl2.OcxState")));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.MinimumSize = new System.Drawing.Size(328, 0);
            this.Name = "UserControl2";
            this.Load += new System.EventHandler(this.UserControl2_Load);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axViewCtl2)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel2;
        private Button button3;
        private Button button2;
        private Button button1;
        private System.Windows.Forms.Panel panel1;
        private AxMicrosoft.Office.Interop.OutlookViewCtl.AxViewCtl axViewCtl2;


        #endregion
        Microsoft.Office.Interop.Outlook.Application _currentOutApplication;
        Microsoft.Office.Interop.Outlook.NameSpace _currentNameSpace;
        Microsoft.Office.Interop.Outlook.MAPIFolder _folder;

        private void UserControl2_Load(object sender, EventArgs e)
        {

            try
            {
                // If the constructor failed, _currentNameSpace is null and the resulting exception
                // is shown here as well.
                _folder = _currentNameSpace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                axViewCtl2.NewMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // PickFolder returns null when the user cancels, which leaves the view and the
                // explorer unchanged; Focus returns input to this control after the dialog.
                _folder = _currentNameSpace.PickFolder();
                Focus();
                if (_folder != null)
                {
                    this.axViewCtl2.Folder = _folder.FolderPath;
                    // The explorer follows the view, and button3_Click displays the explorer's
                    // current folder.
                    this._currentOutApplication.ActiveExplorer().CurrentFolder = _folder;
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);

            }

        }

        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Microsoft.Office.Interop.Outlook.Explorer explorer = this._currentOutApplication.ActiveExplorer();
                MAPIFolder folder = explorer.CurrentFolder;

                folder.Display();
                Cursor.Current = Cursors.Default;
            }

            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region ILayoutElement Members

        protected override Padding DefaultMargin
        {
            get { return Padding.Empty; }
        }

        protected override Padding DefaultPadding
        {
            get { return Padding.Empty; }
        }

        /// <summary>
        /// Only the getter is overridden, so the base setter stores the 328-pixel minimum from
        /// InitializeComponent while this getter reports the DPI-scaled 150 by 100.
        /// </summary>
        public override System.Drawing.Size MinimumSize
        {
            get { return new System.Drawing.Size(DrawingHelper.ScaleDpiX(150), DrawingHelper.ScaleDpiY(100)); }
        }

        public override System.Drawing.Size MaximumSize
        {
            get { return new System.Drawing.Size(32767, 32767); }
        }

        public FillMode FillMode
        {
            get { return FillMode.Both; }
        }

        public System.Drawing.Size InitialSize
        {
            get { return new System.Drawing.Size(DrawingHelper.ScaleDpiX(300), DrawingHelper.ScaleDpiY(200)); }
        }

        public System.Drawing.Size PreferredMinimumSize
        {
            get { return MinimumSize; }
        }

        public System.Drawing.Size PreferredMaximumSize
        {
            get { return MaximumSize; }
        }

        #endregion

    }
}
