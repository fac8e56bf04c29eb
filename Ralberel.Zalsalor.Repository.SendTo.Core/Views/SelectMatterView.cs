/*
 * Lets the user pick a matter from a grid and, for that matter, edit the To, Cc and Bcc
 * recipients, the subject and the attachments of one mail held in a proxy object. Setting MailItem
 * fills the boxes and attachment tiles from the proxy. Subject edits reach it at once, and the
 * attachment dialog and tile events change the proxy and the panel together. Recipients are
 * written back only when the parent form closes without being cancelled. Both dialogs refuse to
 * open until a row is selected, and the grid's Select event closes the parent form with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.Core.Controllers;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Utils;
using Ralberel.UserSettings;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    internal class SelectMatterView : UserControl, ISelectMatterView
    {
        /// <summary>
        /// The mail being edited. It starts as an empty proxy so handlers work before MailItem is
        /// set, and the MailItem setter replaces it whole.
        /// </summary>
        private RalberelEmailItemProxy _currentmailitem = new RalberelEmailItemProxy();
        private CommonClasses.OfficeVersions _officeversion = CommonClasses.OfficeVersions.Office15;
        /// <summary>
        /// Set from OutlookOptions in SelectMatterView_Load and passed both to the document dialog
        /// and to tiles built in ReloadControlsFromMailItem. Tiles built before Load get the
        /// default value.
        /// </summary>
        private bool allowattachmentrename = true;

        /// <summary>
        /// Raised by CompanyChange only after the view has cleared its recipients, subject and
        /// attachments.
        /// </summary>
        public EventHandler OnCompanyChanged;

        public SelectMatterView()
        {
            InitializeComponent();

            TabStop = true;

            toolStripView1.OnCompanyChanged += CompanyChange;
            // Set filterstate of matterlist
            toolStripView1.ViewState = Scope.Recent;
        }

        /// <summary>
        /// Reaches only tiles still in the attachment panel; tiles removed by attach_OnItemRemoved
        /// are no longer there.
        /// </summary>
        public void CloseAllOpenRenameThreads()
        {
            foreach (var attach in flowLayoutPanelAttachments.Controls.OfType<RalberelAttachmentUIObject>())
            {
                attach.CloseMonitorThread();
            }
        }

        /// <summary>
        /// ValidateChildren is evaluated first, so child validation runs even when no row is
        /// selected. The result is true only if validation passes and a row is selected.
        /// </summary>
        public bool IsValid
        {
            get
            {
                ITarget x = targetGridView1.SelectedItem;
                var ok = (x != null);
                var exp = this.ValidateChildren() && ok;
                return exp;
            }
        }

        /// <summary>
        /// The grid's preferred width plus the fixed space around it: the container's left offset,
        /// the part of the container beside the recipients panel, and the gap to the control's
        /// right edge. With the designer sizes (all 770 wide, container at x 0) the extras are 0,
        /// so the result equals the grid's width.
        /// </summary>
        public int PreferredWidth
        {
            get
            {
                int w = this.containerPanel.Left + this.targetGridView1.PreferredWidth +
                        (this.containerPanel.Width - this.PanelRecipientsAndSubject.Width) +
                        (this.Width - this.containerPanel.Right);
                return w;
            }
        }

        public IToolStripView ToolStrip
        {
            get { return toolStripView1; }
        }

        public ITargetGridView TargetGrid
        {
            get { return targetGridView1; }
        }

        public Control MainControl
        {
            get { return this; }
        }

        public string Subject
        {
            get { return txtSubject.Text; }
            set { txtSubject.Text = value; }
        }

        public CommonClasses.OfficeVersions OfficeVersion
        {
            get { return _officeversion; }
            set { _officeversion = value; }
        }


        /// <summary>
        /// Needs the control to sit on a form when its handle is created, since ParentForm is used
        /// without a null check.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ParentForm.FormClosing += ParentForm_FormClosing;
        }

        /// <summary>
        /// Runs on every close path, including targetGridView1_Select. Entries are split on ';' but
        /// not trimmed, so "a; b" stores "a" and " b".
        /// </summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.Cancel)
                return;

            // The boxes hold the mail's recipients as loaded: they replace them, blanks left out.
            _currentmailitem.RecipientsTo.Clear();
            _currentmailitem.RecipientsCC.Clear();
            _currentmailitem.RecipientsBcc.Clear();
            _currentmailitem.RecipientsTo.AddRange(txtTo.Text.Split(';').Where(t => t.Trim() != string.Empty).ToArray());
            _currentmailitem.RecipientsCC.AddRange(txtCC.Text.Split(';').Where(t => t.Trim() != string.Empty).ToArray());
            _currentmailitem.RecipientsBcc.AddRange(txtBcc.Text.Split(';').Where(t => t.Trim() != string.Empty).ToArray());
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                this.SafeInvoke(() => toolStripView1.OnHelp());
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Null when nothing is selected or the selected item is not a Target.
        /// </summary>
        private Target CurrentRow
        {
            get { return (targetGridView1.SelectedItem) as Target; }
        }

        /// <summary>
        /// An empty string here is the "no matter chosen" test used by both dialogs.
        /// </summary>
        private string _matterno
        {
            get
            {
                if (CurrentRow == null)
                    return string.Empty;
                else
                    return CurrentRow.Item.MatterNo;
            }
        }

        private string _matterDescription
        {
            get
            {
                if (CurrentRow != null)
                    return CurrentRow.Item.MatterSubject;
                else
                    return string.Empty;
            }
        }

        public string MatterNo
        {
            get
            {
                return _matterno;
            }
        }
        #region "NEW EMAIL UI OBJECT"



        #region "PROPS"
        #region "MailObject"
        public Dictionary<string, string> OutlookOptions { get; set; }
        #endregion

        /// <summary>
        /// DoEvents handles pending messages before closing. Closing raises FormClosing, which
        /// copies the recipient boxes into the proxy.
        /// </summary>
        private void targetGridView1_Select(object sender, EventArgs e)
        {
            Application.DoEvents();
            ParentForm.DialogResult = DialogResult.OK;
            ParentForm.Close();
        }

        private void bntTo_Click(object sender, EventArgs e)
        {
            ShowRecipientView();
        }

        private void bntcc_Click(object sender, EventArgs e)
        {
            ShowRecipientView();
        }

        private void bntBcc_Click(object sender, EventArgs e)
        {
            ShowRecipientView();
        }

        private void bntAttachments_Click(object sender, EventArgs e)
        {
            ShowAttachmentView();
        }

        /// <summary>
        /// On OK, each returned attachment gets remove and rename handlers and is added to both the
        /// panel and the proxy. Earlier tiles are kept, so repeated calls add to the list.
        /// </summary>
        private void ShowAttachmentView()
        {
            ISelectDocumentView view = new SelectDocumentView(_matterno, _officeversion);
            SelectDocumentController controller = new SelectDocumentController(view);

            if (_matterno == string.Empty)
            {
                MessageBox.Show("You must select a matter first");
                return;
            }
            controller.AllowAttachmentRename = this.allowattachmentrename;
            DialogResult res = controller.ShowDialog(_matterno, this, _officeversion);
            if (res == DialogResult.OK)
            {
                foreach (RalberelAttachment attach in controller.Attachments)
                {
                    attach.OnItemRemoved += (a, b) => attach_OnItemRemoved(a, b);
                    attach.OnItemRenamed += (a, b) => attach_OnItemRenamed(a, b);
                    flowLayoutPanelAttachments.Controls.Add(attach.UIObject);
                    _currentmailitem.Attachments.Add(attach);
                }
            }
        }

        /// <summary>
        /// All three recipient buttons open this same dialog. Non-empty boxes are passed with a
        /// trailing ';', and empty ones are not passed. On OK, each box is merged with the dialog's
        /// list for that field.
        /// </summary>
        private void ShowRecipientView()
        {
            RecipientsController x = new RecipientsController();

            if (!string.IsNullOrEmpty(txtTo.Text))
                x.TO = txtTo.Text + ";";

            if (!string.IsNullOrEmpty(txtCC.Text))
                x.CC = txtCC.Text + ";";

            if (!string.IsNullOrEmpty(txtBcc.Text))
                x.BCC = txtBcc.Text + ";";

            x.OutlookOptions = OutlookOptions;

            if (_matterno == string.Empty)
            {
                MessageBox.Show("you must select matter first");
                return;
            }

            DialogResult res = x.ShowDialog(_matterno, this);

            if (res == DialogResult.OK)
            {
                // Merge example: box "a; b" and dialog "b;c;" give p = [a, b]. The dialog items
                // are "b" (already present), "c" (added) and "" (skipped), so the box becomes "a;
                // b; c". A box without ';' is added untrimmed as one entry.
                if (!string.IsNullOrEmpty(txtTo.Text))
                {
                    List<string> p = new List<string>();
                    if (txtTo.Text.Contains(';'))
                        p.AddRange(txtTo.Text.Trim().Split(';').ToList().Select(t => t.Trim()).Distinct());
                    else
                        p.Add(txtTo.Text);

                    foreach (var item in x.TO.Split(';'))
                    {
                        // The Contains check compares the untrimmed item, so " c" passes even if
                        // "c" exists. The Distinct at the join then removes the duplicate "c".
                        if (!p.Contains(item) && item.Trim() != string.Empty)
                        {
                            p.Add(item.Trim());
                        }
                    }

                    txtTo.Text = string.Join("; ", p.Distinct().ToArray());
                    p = null;
                }
                else
                {
                    // With an empty box, the dialog's list is trimmed, and blanks and duplicates
                    // are dropped. A list without ';' is used as it stands.
                    if (x.TO.Contains(';'))
                        txtTo.Text = string.Join("; ", x.TO.Split(';').ToList().Select(t => t.Trim()).Where(t => t != string.Empty).Distinct().ToArray());
                    else
                        txtTo.Text = x.TO;
                }


                // Same merge as for To, applied to Cc.
                if (!string.IsNullOrEmpty(txtCC.Text))
                {
                    List<string> p = new List<string>();
                    if (txtCC.Text.Contains(';'))
                        p.AddRange(txtCC.Text.Trim().Split(';').ToList().Select(t => t.Trim()).Distinct());
                    else
                        p.Add(txtCC.Text);

                    foreach (var item in x.CC.Split(';'))
                    {
                        if (!p.Contains(item) && item.Trim() != string.Empty)
                        {
                            p.Add(item.Trim());
                        }
                    }
                    txtCC.Text = string.Join("; ", p.Distinct().ToArray());
                    p = null;
                }
                else
                {
                    if (x.CC.Contains(';'))
                        txtCC.Text = string.Join("; ", x.CC.Split(';').ToList().Select(t => t.Trim()).Where(t => t != string.Empty).Distinct().ToArray());
                    else
                        txtCC.Text = x.CC;
                }

                // Same merge as for To, applied to Bcc.
                if (!string.IsNullOrEmpty(txtBcc.Text))
                {
                    List<string> p = new List<string>();

                    if (txtBcc.Text.Contains(';'))
                        p.AddRange(txtBcc.Text.Trim().Split(';').ToList().Select(t => t.Trim()).Distinct());
                    else
                        p.Add(txtBcc.Text);

                    foreach (var item in x.BCC.Split(';'))
                    {
                        if (!p.Contains(item) && item.Trim() != string.Empty)
                        {
                            p.Add(item.Trim());
                        }
                    }
                    txtBcc.Text = string.Join("; ", p.Distinct().ToArray());
                    p = null;
                }
                else
                {
                    if (x.BCC.Contains(';'))
                        txtBcc.Text = string.Join("; ", x.BCC.Split(';').ToList().Select(t => t.Trim()).Where(t => t != string.Empty).Distinct().ToArray());
                    else
                        txtBcc.Text = x.BCC;
                }

                // The dialog's subject is used once. After that the latch stops both this block
                // and row changes from overwriting the subject.
                if (!string.IsNullOrEmpty(x.Subject) && !_subjectfromrecipient)
                {
                    txtSubject.Text = MatterNo + " - " + x.Subject;
                    _subjectfromrecipient = true;
                }
            }
        }
        /// <summary>
        /// Nothing in this class sets this back to false, including CompanyChange.
        /// </summary>
        private bool _subjectfromrecipient = false;
        /// <summary>
        /// The subject box never equals the bare description because it holds "number -
        /// description", so every row change rewrites it unless the latch is set. Example: matter
        /// 123, description "Lease" gives "123 - Lease", which txtSubject_TextChanged copies into
        /// the proxy.
        /// </summary>
        private void targetGridView1_SelectedItemChanged(object sender, EventArgs e)
        {
            if (txtSubject.Text != _matterDescription && !_subjectfromrecipient)
            {
                txtSubject.Text = MatterNo + " - " + _matterDescription;
            }
        }

        /// <summary>
        /// Assigning a proxy reloads the controls from it. The reload does not clear the attachment
        /// panel first.
        /// </summary>
        public RalberelEmailItemProxy MailItem
        {
            get { return _currentmailitem; }
            set
            {
                _currentmailitem = value;
                ReloadControlsFromMailItem();
            }
        }

        /// <summary>
        /// Empty recipient lists leave their boxes as they were. With no row selected the subject
        /// becomes " - " plus EmailSubject, for example " - Hi". That text is then written back
        /// into EmailSubject by txtSubject_TextChanged.
        /// </summary>
        private void ReloadControlsFromMailItem()
        {
            if (_currentmailitem.RecipientsTo != null && _currentmailitem.RecipientsTo.Count > 0)
                txtTo.Text = string.Join(";", _currentmailitem.RecipientsTo.ToArray());

            if (_currentmailitem.RecipientsCC != null && _currentmailitem.RecipientsCC.Count > 0)
                txtCC.Text = string.Join(";", _currentmailitem.RecipientsCC.ToArray());

            if (_currentmailitem.RecipientsBcc != null && _currentmailitem.RecipientsBcc.Count > 0)
                txtBcc.Text = string.Join(";", _currentmailitem.RecipientsBcc.ToArray());

            txtSubject.Text = MatterNo + " - " + _currentmailitem.EmailSubject;

            if (_currentmailitem.Attachments.Count > 0)
            {
                foreach (var attach in _currentmailitem.Attachments)
                {
                    // A tile is built only when the attachment has none, so existing tiles are
                    // reused.
                    if (attach.UIObject == null)
                        attach.GenerateUIAttachmentObject(allowattachmentrename);
                    flowLayoutPanelAttachments.Controls.Add(attach.UIObject);
                    attach.OnItemRemoved += (a, b) => attach_OnItemRemoved(a, b);
                    attach.OnItemRenamed += (a, b) => attach_OnItemRenamed(a, b);
                }
            }
        }

        /// <summary>
        /// Acts only when a tile's caption differs from its file's base name. The file moves within
        /// its own directory and keeps its extension: C:\t\doc.pdf with caption "notes" becomes
        /// C:\t\notes.pdf. Then the proxy entry (found by path) and the tile's tagged attachment
        /// both get the new path and caption.
        /// </summary>
        private void attach_OnItemRenamed(object sender, EventArgs e)
        {
            if (sender is RalberelAttachmentUIObject)
            {
                var item = (sender as RalberelAttachmentUIObject);

                RalberelAttachment currentAttachment = item.Tag as RalberelAttachment;
                if (Path.GetFileNameWithoutExtension(currentAttachment.FileName) != item.Caption)
                {
                    try
                    {
                        var mailatt = _currentmailitem.Attachments.Find(pp => pp.FileNameUri == currentAttachment.FileNameUri);
                        string targetFile = Path.Combine(Path.GetDirectoryName(currentAttachment.FileNameUri), item.Caption) + Path.GetExtension(currentAttachment.FileNameUri);
                        // Where only the case changes, Windows names the file itself: it is kept.
                        if (File.Exists(targetFile) && !string.Equals(targetFile, currentAttachment.FileNameUri, StringComparison.OrdinalIgnoreCase))
                            File.Delete(targetFile);
                        // File.Move fails if the destination exists, so a different file already
                        // at the target path is deleted first.
                        File.Move(currentAttachment.FileNameUri, targetFile);

                        mailatt.FileNameUri = targetFile;
                        mailatt.Caption = item.Caption;

                        currentAttachment.FileNameUri = targetFile;
                        currentAttachment.Caption = item.Caption;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Exception when renaming attachment");
                        Log.Error(ex);
                        // Not renamed: the name shown is the attachment's own again.
                        item.Caption = string.IsNullOrEmpty(currentAttachment.Caption) ? currentAttachment.FileName : currentAttachment.Caption;
                    }
                }
            }
        }

        /// <summary>
        /// Matches the proxy's attachment by tile reference, then drops it from both the proxy and
        /// the panel.
        /// </summary>
        private void attach_OnItemRemoved(object sender, EventArgs e)
        {
            var item = _currentmailitem.Attachments.Find(p => p.UIObject == sender);
            if (item != null)
            {
                Log.Debug($"Remove {item.FileName}");
                _currentmailitem.Attachments.Remove(item);
                flowLayoutPanelAttachments.Controls.Remove(item.UIObject);
            }
            else
                Log.Debug("Cant find attachment");
        }


        #endregion

        #region "RalberelEmailItemProxy and UI Event Handlers"

        private void txtTo_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtCC_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtBcc_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtAttachments_TextChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Runs on typing and on every programmatic set, so EmailSubject always mirrors the box.
        /// </summary>
        private void txtSubject_TextChanged(object sender, EventArgs e)
        {

            _currentmailitem.EmailSubject = txtSubject.Text;
        }

        private void txtEmailBody_TextChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region "Old Static Events"

        /// <summary>
        /// Clears attachments in both panel and proxy, empties all recipient boxes, and resets the
        /// subject to the matter prefix. It then raises OnCompanyChanged with this view as sender
        /// and the original args.
        /// </summary>
        private void CompanyChange(object sender, EventArgs e)
        {
            flowLayoutPanelAttachments.Controls.Clear();
            _currentmailitem.Attachments.Clear();
            txtBcc.Text = string.Empty;
            txtCC.Text = string.Empty;
            txtTo.Text = string.Empty;
            txtSubject.Text = MatterNo + " - " + string.Empty;

            if (OnCompanyChanged != null)
                OnCompanyChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Collapsing the subject header hides the subject panel, and expanding it shows the panel
        /// again.
        /// </summary>
        private void headerControlColapse1_OnCollapsedChanged(object sender, OnControlCollapseEvnetArgs e)
        {
            if (e.State == HeaderControlColapse.CollapsedState.Collapsed)
            {
                PanelEmailSubjectAndOther.Visible = false;
            }
            else
            {
                PanelEmailSubjectAndOther.Visible = true;
            }
        }
        #endregion

        /// <summary>
        /// Adds the attachment panel's height above its designer height of 20 to the options panel.
        /// Example: options 134 high and attachments grown to 46 give 134 + 46 - 20 = 160. Each
        /// further resize adds that excess again.
        /// </summary>
        private void flowLayoutPanelAttachments_Resize(object sender, EventArgs e)
        {
            panelMiddleEmailOptions.Height = panelMiddleEmailOptions.Height + flowLayoutPanelAttachments.Height - 20;
        }

        private void bntEmailSubject_Click(object sender, EventArgs e)
        {
            txtSubject.Focus();
        }

        /// <summary>
        /// Only the "AllowAttachmentRename" key is read. Convert.ToBoolean accepts "True" or
        /// "false" in any case. A value it cannot parse throws, and the empty catch keeps the
        /// previous setting.
        /// </summary>
        private void SelectMatterView_Load(object sender, EventArgs e)
        {
            if (OutlookOptions != null && OutlookOptions.Count > 0)
            {
                try
                {
                    foreach (var key in OutlookOptions)
                    {
                        if (key.Key == "AllowAttachmentRename")
                        {
                            allowattachmentrename = Convert.ToBoolean(key.Value);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        #region Component Designer generated code

        private IContainer components = null;
        private ToolStripView toolStripView1;
        private Panel PanelRecipientsAndSubject;
        private TargetGridView targetGridView1;
        private Panel containerPanel;
        private Panel PanelMiddleEmailMaster;
        private Panel panelMiddleEmailOptions;
        private TextBox txtBcc;
        private TextBox txtCC;
        private TextBox txtTo;
        private Button bntAttachments;
        private Button bntBcc;
        private Button bntCc;
        private Button bntTo;
        private TextBox txtSubject;
        private Panel PanelEmailSubjectAndOther;
        private HeaderControlColapse headerControlColapseSubjectTemplates;
        private HeaderControlColapse headerControlColapseRecipients;
        private Splitter splitter1;
        private FlowLayoutPanel flowLayoutPanelAttachments;
        private Button bntEmailSubject;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the tool strip at the top and the container in the rest. Inside the container, the
        /// recipients and subject panel is docked at the bottom, a splitter sits above it, and the
        /// grid fills what remains. Layout is suspended while controls are added and resumed at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.PanelRecipientsAndSubject = new Panel();
            this.PanelMiddleEmailMaster = new Panel();
            this.panelMiddleEmailOptions = new Panel();
            this.flowLayoutPanelAttachments = new FlowLayoutPanel();
            this.txtBcc = new TextBox();
            this.txtCC = new TextBox();
            this.txtTo = new TextBox();
            this.bntAttachments = new Button();
            this.bntBcc = new Button();
            this.bntCc = new Button();
            this.bntTo = new Button();
            this.headerControlColapseRecipients = new HeaderControlColapse();
            this.PanelEmailSubjectAndOther = new Panel();
            this.bntEmailSubject = new Button();
            this.txtSubject = new TextBox();
            this.headerControlColapseSubjectTemplates = new HeaderControlColapse();
            this.containerPanel = new Panel();
            this.targetGridView1 = new TargetGridView();
            this.splitter1 = new Splitter();
            this.toolStripView1 = new ToolStripView();
            this.PanelRecipientsAndSubject.SuspendLayout();
            this.PanelMiddleEmailMaster.SuspendLayout();
            this.panelMiddleEmailOptions.SuspendLayout();
            this.PanelEmailSubjectAndOther.SuspendLayout();
            this.containerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelRecipientsAndSubject
            // 
            this.PanelRecipientsAndSubject.Controls.Add(this.PanelMiddleEmailMaster);
            this.PanelRecipientsAndSubject.Controls.Add(this.PanelEmailSubjectAndOther);
            this.PanelRecipientsAndSubject.Dock = DockStyle.Bottom;
            this.PanelRecipientsAndSubject.Location = new Point(0, 268);
            this.PanelRecipientsAndSubject.Margin = new Padding(5);
            this.PanelRecipientsAndSubject.Name = "PanelRecipientsAndSubject";
            this.PanelRecipientsAndSubject.Size = new Size(770, 238);
            this.PanelRecipientsAndSubject.TabIndex = 0;
            // 
            // PanelMiddleEmailMaster
            // 
            this.PanelMiddleEmailMaster.BackColor = SystemColors.Window;
            this.PanelMiddleEmailMaster.Controls.Add(this.panelMiddleEmailOptions);
            this.PanelMiddleEmailMaster.Controls.Add(this.headerControlColapseRecipients);
            this.PanelMiddleEmailMaster.Dock = DockStyle.Fill;
            this.PanelMiddleEmailMaster.Location = new Point(0, 0);
            this.PanelMiddleEmailMaster.Name = "PanelMiddleEmailMaster";
            this.PanelMiddleEmailMaster.Size = new Size(770, 166);
            this.PanelMiddleEmailMaster.TabIndex = 2;
            // 
            // panelMiddleEmailOptions
            // 
            this.panelMiddleEmailOptions.BackColor = SystemColors.Window;
            this.panelMiddleEmailOptions.Controls.Add(this.flowLayoutPanelAttachments);
            this.panelMiddleEmailOptions.Controls.Add(this.txtBcc);
            this.panelMiddleEmailOptions.Controls.Add(this.txtCC);
            this.panelMiddleEmailOptions.Controls.Add(this.txtTo);
            this.panelMiddleEmailOptions.Controls.Add(this.bntAttachments);
            this.panelMiddleEmailOptions.Controls.Add(this.bntBcc);
            this.panelMiddleEmailOptions.Controls.Add(this.bntCc);
            this.panelMiddleEmailOptions.Controls.Add(this.bntTo);
            this.panelMiddleEmailOptions.Dock = DockStyle.Fill;
            this.panelMiddleEmailOptions.Location = new Point(0, 32);
            this.panelMiddleEmailOptions.Name = "panelMiddleEmailOptions";
            this.panelMiddleEmailOptions.Size = new Size(770, 134);
            this.panelMiddleEmailOptions.TabIndex = 1;
            // 
            // flowLayoutPanelAttachments
            // 
            this.flowLayoutPanelAttachments.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanelAttachments.AutoScroll = true;
            this.flowLayoutPanelAttachments.AutoSize = true;
            this.flowLayoutPanelAttachments.BorderStyle = BorderStyle.FixedSingle;
            this.flowLayoutPanelAttachments.Location = new Point(104, 98);
            this.flowLayoutPanelAttachments.Name = "flowLayoutPanelAttachments";
            this.flowLayoutPanelAttachments.Size = new Size(658, 20);
            this.flowLayoutPanelAttachments.TabIndex = 7;
            this.flowLayoutPanelAttachments.TabStop = true;
            this.flowLayoutPanelAttachments.Resize += new EventHandler(this.flowLayoutPanelAttachments_Resize);
            // 
            // txtBcc
            // 
            this.txtBcc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBcc.Location = new Point(104, 70);
            this.txtBcc.Name = "txtBcc";
            this.txtBcc.Size = new Size(659, 20);
            this.txtBcc.TabIndex = 5;
            this.txtBcc.TextChanged += new EventHandler(this.txtBcc_TextChanged);
            // 
            // txtCC
            // 
            this.txtCC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCC.Location = new Point(104, 42);
            this.txtCC.Name = "txtCC";
            this.txtCC.Size = new Size(659, 20);
            this.txtCC.TabIndex = 3;
            this.txtCC.TextChanged += new EventHandler(this.txtCC_TextChanged);
            // 
            // txtTo
            // 
            this.txtTo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTo.Location = new Point(103, 14);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new Size(659, 20);
            this.txtTo.TabIndex = 1;
            this.txtTo.TextChanged += new EventHandler(this.txtTo_TextChanged);
            // 
            // bntAttachments
            // 
            this.bntAttachments.FlatStyle = FlatStyle.Popup;
            this.bntAttachments.ForeColor = SystemColors.HotTrack;
            this.bntAttachments.Location = new Point(12, 98);
            this.bntAttachments.Name = "bntAttachments";
            this.bntAttachments.Size = new Size(85, 20);
            this.bntAttachments.TabIndex = 6;
            this.bntAttachments.Text = "&Vedhæft...";
            this.bntAttachments.TextAlign = ContentAlignment.MiddleLeft;
            this.bntAttachments.UseVisualStyleBackColor = true;
            this.bntAttachments.Click += new EventHandler(this.bntAttachments_Click);
            // 
            // bntBcc
            // 
            this.bntBcc.FlatStyle = FlatStyle.Popup;
            this.bntBcc.ForeColor = SystemColors.HotTrack;
            this.bntBcc.Location = new Point(12, 70);
            this.bntBcc.Name = "bntBcc";
            this.bntBcc.Size = new Size(85, 20);
            this.bntBcc.TabIndex = 4;
            this.bntBcc.Text = "&Bcc...";
            this.bntBcc.TextAlign = ContentAlignment.MiddleLeft;
            this.bntBcc.UseVisualStyleBackColor = true;
            this.bntBcc.Click += new EventHandler(this.bntBcc_Click);
            // 
            // bntCc
            // 
            this.bntCc.FlatStyle = FlatStyle.Popup;
            this.bntCc.ForeColor = SystemColors.HotTrack;
            this.bntCc.Location = new Point(12, 42);
            this.bntCc.Name = "bntCc";
            this.bntCc.Size = new Size(85, 20);
            this.bntCc.TabIndex = 2;
            this.bntCc.Text = "&Cc...";
            this.bntCc.TextAlign = ContentAlignment.MiddleLeft;
            this.bntCc.UseVisualStyleBackColor = true;
            this.bntCc.Click += new EventHandler(this.bntcc_Click);
            // 
            // bntTo
            // 
            this.bntTo.FlatStyle = FlatStyle.Popup;
            this.bntTo.ForeColor = SystemColors.HotTrack;
            this.bntTo.Location = new Point(12, 14);
            this.bntTo.Name = "bntTo";
            this.bntTo.Size = new Size(85, 20);
            this.bntTo.TabIndex = 0;
            this.bntTo.Text = "&Til...";
            this.bntTo.TextAlign = ContentAlignment.MiddleLeft;
            this.bntTo.UseVisualStyleBackColor = true;
            this.bntTo.Click += new EventHandler(this.bntTo_Click);
            // 
            // headerControlColapseRecipients
            // 
            this.headerControlColapseRecipients.ControlCaption = "Modtagere";
            this.headerControlColapseRecipients.Dock = DockStyle.Top;
            this.headerControlColapseRecipients.Location = new Point(0, 0);
            this.headerControlColapseRecipients.Name = "headerControlColapseRecipients";
            this.headerControlColapseRecipients.ShowCollapseControls = false;
            this.headerControlColapseRecipients.Size = new Size(770, 32);
            this.headerControlColapseRecipients.State = HeaderControlColapse.CollapsedState.Collapsed;
            this.headerControlColapseRecipients.TabIndex = 0;
            this.headerControlColapseRecipients.TabStop = false;
            // 
            // PanelEmailSubjectAndOther
            // 
            this.PanelEmailSubjectAndOther.BackColor = SystemColors.Window;
            this.PanelEmailSubjectAndOther.Controls.Add(this.bntEmailSubject);
            this.PanelEmailSubjectAndOther.Controls.Add(this.txtSubject);
            this.PanelEmailSubjectAndOther.Controls.Add(this.headerControlColapseSubjectTemplates);
            this.PanelEmailSubjectAndOther.Dock = DockStyle.Bottom;
            this.PanelEmailSubjectAndOther.Location = new Point(0, 166);
            this.PanelEmailSubjectAndOther.Name = "PanelEmailSubjectAndOther";
            this.PanelEmailSubjectAndOther.Size = new Size(770, 72);
            this.PanelEmailSubjectAndOther.TabIndex = 5;
            // 
            // bntEmailSubject
            // 
            this.bntEmailSubject.FlatStyle = FlatStyle.Popup;
            this.bntEmailSubject.ForeColor = SystemColors.HotTrack;
            this.bntEmailSubject.Location = new Point(12, 42);
            this.bntEmailSubject.Name = "bntEmailSubject";
            this.bntEmailSubject.Size = new Size(85, 20);
            this.bntEmailSubject.TabIndex = 1;
            this.bntEmailSubject.TabStop = false;
            this.bntEmailSubject.Text = "&Sag vedr. ";
            this.bntEmailSubject.TextAlign = ContentAlignment.MiddleLeft;
            this.bntEmailSubject.UseVisualStyleBackColor = true;
            this.bntEmailSubject.Click += new EventHandler(this.bntEmailSubject_Click);
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSubject.Location = new Point(105, 43);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new Size(657, 20);
            this.txtSubject.TabIndex = 0;
            this.txtSubject.TextChanged += new EventHandler(this.txtSubject_TextChanged);
            // 
            // headerControlColapseSubjectTemplates
            // 
            this.headerControlColapseSubjectTemplates.ControlCaption = "Sag vedr.";
            this.headerControlColapseSubjectTemplates.Dock = DockStyle.Top;
            this.headerControlColapseSubjectTemplates.Location = new Point(0, 0);
            this.headerControlColapseSubjectTemplates.Name = "headerControlColapseSubjectTemplates";
            this.headerControlColapseSubjectTemplates.ShowCollapseControls = false;
            this.headerControlColapseSubjectTemplates.Size = new Size(770, 32);
            this.headerControlColapseSubjectTemplates.TabIndex = 0;
            this.headerControlColapseSubjectTemplates.TabStop = false;
            this.headerControlColapseSubjectTemplates.OnCollapsedChanged += new EventHandler<OnControlCollapseEvnetArgs>(this.headerControlColapse1_OnCollapsedChanged);
            // 
            // containerPanel
            // 
            this.containerPanel.Controls.Add(this.targetGridView1);
            this.containerPanel.Controls.Add(this.splitter1);
            this.containerPanel.Controls.Add(this.PanelRecipientsAndSubject);
            this.containerPanel.Dock = DockStyle.Fill;
            this.containerPanel.Location = new Point(0, 45);
            this.containerPanel.Margin = new Padding(12);
            this.containerPanel.Name = "containerPanel";
            this.containerPanel.Size = new Size(770, 506);
            this.containerPanel.TabIndex = 1;
            // 
            // targetGridView1
            // 
            this.targetGridView1.BackColor = SystemColors.Window;
            this.targetGridView1.Dock = DockStyle.Fill;
            this.targetGridView1.Location = new Point(0, 0);
            this.targetGridView1.Name = "targetGridView1";
            this.targetGridView1.SelectedRowIndex = -1;
            this.targetGridView1.Size = new Size(770, 258);
            this.targetGridView1.TabIndex = 0;
            this.targetGridView1.Select += new EventHandler(this.targetGridView1_Select);
            this.targetGridView1.SelectedItemChanged += new EventHandler(this.targetGridView1_SelectedItemChanged);
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Bottom;
            this.splitter1.Location = new Point(0, 258);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(770, 10);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // toolStripView1
            // 
            this.toolStripView1.AutoSize = true;
            this.toolStripView1.Dock = DockStyle.Top;
            this.toolStripView1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.toolStripView1.Location = new Point(0, 0);
            this.toolStripView1.Margin = new Padding(48, 22, 48, 22);
            this.toolStripView1.Name = "toolStripView1";
            this.toolStripView1.ShowClientButton = true;
            this.toolStripView1.Size = new Size(770, 45);
            this.toolStripView1.TabIndex = 0;
            // 
            // SelectMatterView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.containerPanel);
            this.Controls.Add(this.toolStripView1);
            this.Name = "SelectMatterView";
            this.Size = new Size(770, 551);
            this.Load += new EventHandler(this.SelectMatterView_Load);
            this.PanelRecipientsAndSubject.ResumeLayout(false);
            this.PanelMiddleEmailMaster.ResumeLayout(false);
            this.panelMiddleEmailOptions.ResumeLayout(false);
            this.panelMiddleEmailOptions.PerformLayout();
            this.PanelEmailSubjectAndOther.ResumeLayout(false);
            this.PanelEmailSubjectAndOther.PerformLayout();
            this.containerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
