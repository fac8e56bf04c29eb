/*
 * A WinForms control that shows an attachment caption as a label, with a 16-pixel icon docked
 * right whose Tag string decides what a click does: remove the item, start renaming, or confirm a
 * rename. When renaming is allowed, hovering over the label switches the icon to rename. Leaving
 * the label starts a background monitor thread, which marshals CloseRenameEditor back onto the UI
 * thread to restore the remove icon. Renaming swaps the label for a text box and mirrors each
 * keystroke into the label. Enter or a click on the check icon raises OnItemRename and closes the
 * editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    public partial class RalberelAttachmentUIObject : UserControl
    {
        public enum UI_STATE
        { 
            IN_EDIT = 0,
            NORMAL = 1
        }
        
        /// <summary>
        /// Volatile because the UI thread writes this state and the monitor thread polls it once a
        /// second.
        /// </summary>
        private volatile UI_STATE objectEditorState = UI_STATE.NORMAL;
        public bool AllowRenameOfAttachments { get { return useattachmentrename; } set { useattachmentrename = value; } }
        public UI_STATE UIState { get { return objectEditorState; } }

        /// <summary>
        /// These strings are stored in picIcons.Tag, and pictureBox1_Click compares against them to
        /// choose the click action.
        /// </summary>
        private const string renameicon = "EDIT";
        private const string removeicon = "REMOVE";
        private const string checkicon = "CHECK";
        private bool useattachmentrename = false;
        /// <summary>
        /// Runs MonitorEditor, which sets this field back to null as it exits; Dispose waits on
        /// that.
        /// </summary>
        private Thread EditorMonitor;
        private bool showIcon;

        #region Constructor
        public RalberelAttachmentUIObject()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        public event EventHandler RemoveItem;
        public event EventHandler OnTextDoubleClick;
        public event EventHandler OnItemRename;
        #endregion

        #region Protected methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (EditorMonitor != null)
            {
                // After aborting, messages are pumped until the monitor's finally block clears the
                // field, so a pending Invoke from the monitor can still run.
                EditorMonitor.Abort();
                while (EditorMonitor != null)
                {
                    Thread.Sleep(150);
                    Application.DoEvents();
                }
            }

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Sizes the control to the caption plus 20 pixels for the icon; a caption measuring
            // 100.7 px truncates to 100, giving a width of 120.
            SizeF oStrSize = e.Graphics.MeasureString(this.Caption, this.lbText.Font);
            this.Width = oStrSize.ToSize().Width + 20;
        }
        #endregion

        public override string ToString()
        {
            return Caption;
        }

        public bool ShowIcon
        {
            get
            {
                return this.showIcon;
            }
            set
            {
                this.showIcon = value;
            }
        }

        public string Caption
        {
            get
            {
                return this.lbText.Text;
            }
            set
            {
                // Both controls are set so the rename box opens with the current name.
                this.lbText.Text = value;
                this.txtrename.Text = value;
            }
        }

        public void Rename()
        {
            txtrename.Visible = true;
            txtrename.BringToFront();
            lbText.Visible = false;
            // The CHECK tag routes the next icon click to EndEditMode, and IN_EDIT pauses the
            // monitor's countdown.
            picIcons.Image = Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources.Attachment_checkmark;
            picIcons.Tag = RalberelAttachmentUIObject.checkicon;
            objectEditorState = UI_STATE.IN_EDIT;
        }

        public void CloseMonitorThread()
        {
            // An open edit is committed first, raising OnItemRename, before the thread is stopped.
            if (objectEditorState == UI_STATE.IN_EDIT)
            {
                EndEditMode(this, new EventArgs());
            }

            if (EditorMonitor != null)
            {
                try
                {
                    EditorMonitor.Abort();
                }
                catch (Exception ex)
                {
                    Log.Error("Exception when closing Attachment Editor Monitor Thread");
                    Log.Error(ex);
                }
            }
        }

        #region Eventhandling
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // The icon's Tag, set by Rename, CloseRenameEditor and the hover handler, selects the
            // action.
            if (picIcons.Tag.ToString() == checkicon )
            { //Edit-funktion
                EndEditMode(sender, e);
            }
            else if (picIcons.Tag.ToString() == removeicon)
            { //Remove-funktion
                if (this.RemoveItem != null)
                {
                    // The control itself is passed as sender so the owner knows which attachment
                    // to remove.
                    this.RemoveItem(this, e);
                }
            }
            else if (picIcons.Tag.ToString() == renameicon)
            { //Edit-funktion
                objectEditorState = UI_STATE.IN_EDIT;
                this.Rename();
            }
        }

        private void RalberelAttachmentObject_DoubleClick(object sender, EventArgs e)
        {
            if (OnTextDoubleClick != null)
            {
                OnTextDoubleClick(this, e);
            }
        }

        private void txtrename_TextChanged(object sender, EventArgs e)
        {
            // Because the label follows every keystroke, Caption already holds the new name when
            // OnItemRename fires.
            lbText.Text = txtrename.Text;
        }

        private void CloseRenameEditor(object sender, EventArgs e)
        {
            try
            {
                // Restores the normal view with the remove icon.
                this.txtrename.Visible = false;
                this.lbText.Visible = true;
                this.picIcons.Tag = RalberelAttachmentUIObject.removeicon;
                picIcons.Image = Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources.Attachemtn_remove;
                if (EditorMonitor != null && EditorMonitor.IsAlive)
                {
                    EditorMonitor.Abort();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in CloseRenameEditor");
                Log.Error(ex);
            }
            finally
            {
                // Runs in finally so the state returns to NORMAL even if restoring the controls
                // throws.
                objectEditorState = UI_STATE.NORMAL;
            }
        }

        private void EndEditMode(object sender, EventArgs e)
        {
            if (this.OnItemRename != null)
            {
                // Raised before the editor closes; handlers read the new name through Caption.
                this.OnItemRename(this, new EventArgs());
            }

            CloseRenameEditor(sender, e);
        }

        private void txtrename_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits an edit from the keyboard.
            if (e.KeyCode == Keys.Enter)
            {
                EndEditMode(sender, e);
            }
        }

        private void MonitorEditor()
        {
            try
            {
                // Counts down only while the state is NORMAL, so an open edit holds the monitor
                // indefinitely. If the mouse leaves without a click, about five seconds later the
                // rename icon reverts to remove.
                int counter = 5;
                while (EditorMonitor != null && EditorMonitor.IsAlive && counter > 0)
                {
                    if( objectEditorState == UI_STATE.NORMAL )
                    {
                        --counter;
                    }
                    Thread.Sleep(1000);
                    Application.DoEvents();
                }
                if (this != null)
                {
                    MethodInvoker oMethodInvoker = delegate { CloseRenameEditor(this, new EventArgs()); };
                    // Invoke runs CloseRenameEditor on the UI thread, because it changes controls
                    // that this thread does not own.
                    this.Invoke(oMethodInvoker);
                }
                // Clearing the field releases Dispose's wait loop and lets the next MouseLeave
                // start a new monitor.
                EditorMonitor = null;
            }
            catch (ThreadAbortException)
            {
                // Reached when CloseRenameEditor, CloseMonitorThread or Dispose aborts the thread;
                // the finally block still clears the field.
                Log.Debug("Editormonitor canceled by user");
            }
            catch (Exception ex)
            {
                Log.Error("Exception in EditorMonitor Thread");
                Log.Error(ex);
                EditorMonitor = null;
            }
            finally
            {
                if (EditorMonitor != null)
                {
                    EditorMonitor = null;
                }
            }
            
        }

        private void lbText_MouseHover(object sender, EventArgs e)
        {
            if (this.useattachmentrename)
            {
                // Without rename permission the icon keeps its remove role.
                this.picIcons.Tag = RalberelAttachmentUIObject.renameicon;
                picIcons.Image = Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources.Attachment_rename;
            }
        }

        private void lbText_MouseLeave(object sender, EventArgs e)
        {
            // One monitor at a time: a running one already ends the editor.
            if (this.useattachmentrename && (EditorMonitor == null || !EditorMonitor.IsAlive))
            {
                // The countdown starts when the mouse leaves, so the rename icon shown on hover
                // eventually reverts.
                EditorMonitor = new Thread(MonitorEditor);
                EditorMonitor.Start();
            }
        }

        private void lbText_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Forwarded so OnTextDoubleClick fires for a double-click on the label as well as on
            // the control.
            RalberelAttachmentObject_DoubleClick(this, new EventArgs());
        }
        #endregion
    }
}
