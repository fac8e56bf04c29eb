/*
 * Lets the user pick mail recipients from a list of contacts and put their e-mail addresses into
 * the To, Cc and Bcc boxes. The contacts come from the constructor or the Contacts property and
 * are kept in one list. SetListView fills the list view from that list, rebuilds the category
 * filter, and narrows the rows by a search text or the chosen category. The TextChanged handlers
 * copy what the user types back into the backing fields, so TO, CC and BCC return the current box
 * text. Choosing a matter is left to the host through the ChangeMatter event.
 */
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    public partial class AddRecipientsView : UserControl
    {
        #region Private Variables

        private string NoFilterLang = "Alle";
        private string _matter = String.Empty;
        /// <summary>
        /// These are the backing fields for TO, CC and BCC. The setters write both the field and
        /// the box, and the TextChanged handlers keep the field in step when the user types.
        /// </summary>
        private string _to = String.Empty;
        private string _cc = String.Empty;
        private string _bcc = String.Empty;
        private string _subject = String.Empty;

        /// <summary>
        /// This is the full contact list. Every search and filter picks from it, and the list view
        /// shows either all of it or a subset.
        /// </summary>
        private List<MailContactData> _contacts;

        private DataGridView.HitTestInfo CurrentGridhit { get; set; }

        /// <summary>
        /// This flag is raised while SetListView rebuilds the list and the filter combo. It makes
        /// cmbFilter_SelectedIndexChanged ignore the selection changes that the rebuild itself
        /// causes.
        /// </summary>
        private volatile bool _initForm = false;
        #endregion Private Variables

        #region Properties
        /// <summary>
        /// Der kan hentes eller indsættes en MatterNo i dropdown listen
        /// </summary>
        public string Matter
        {
            get { return _matter; }
            set { _matter = value; }
        }
        /// <summary>
        /// Primære modtager
        /// </summary>
        public string TO
        {
            get { return _to; }
            // Setting the box also raises txtTo_TextChanged, which writes the same text back into
            // _to.
            set { _to = value; txtTo.Text = value; }
        }

        /// <summary>
        /// Modtager i kopi
        /// </summary>
        public string CC
        {
            get { return _cc; }
            set { _cc = value; txtCC.Text = value; }
        }

        /// <summary>
        /// Skjult kopimodtager
        /// </summary>
        public string BCC
        {
            get { return _bcc; }
            set { _bcc = value; txtBcc.Text = value; }
        }

        /// <summary>
        /// The To action sets this to the contact's Subject column when it adds the first To
        /// address. It clears it when a further address follows.
        /// </summary>
        public string EmailSubject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        #endregion Properties

        #region Events
        /// <summary>
        /// Event der bliver kaldt når der skiftes sag via dropdown, eller ved at trykke på sagsknappen.
        /// </summary>
        public event EventHandler ChangeMatter;
        /// <summary>
        /// Virker kun i dette view
        /// </summary>
        protected virtual void OnChangeMatter()
        {
            // The delegate is copied first, so a handler removed between the check and the call
            // cannot leave a null to invoke.
            EventHandler handler = ChangeMatter;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion Events

        /// <summary>
        /// Constructor there holds the init of UI.
        /// </summary>
        public AddRecipientsView()
        {
            InitializeComponent();

            if (_to != String.Empty)
                txtTo.Text = _to;
            if (_cc != String.Empty)
                txtTo.Text = _cc;
            if (_bcc != String.Empty)
                txtTo.Text = _bcc;

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="MailContacts"></param>
        public AddRecipientsView(IEnumerable<MailContactData> MailContacts) : this()
        {
            // The contacts are copied into a list of the view's own, and then the list view and
            // the category filter are filled.
            _contacts = new List<MailContactData>(MailContacts);
            SetListView();
        }

        public IEnumerable<MailContactData> Contacts
        {
            get { return _contacts; }
            set
            {
                // Replacing the contacts rebuilds the rows and resets the filter choices. A null
                // value throws in the List constructor.
                _contacts = new List<MailContactData>(value);
                SetListView();
            }
        }

        private void AddItems(List<MailContactData> Contacts)
        {
            Contacts.ForEach(f => AddItem(f));
        }

        private void AddItem(MailContactData contact)
        {
            // Keep the sub-item order Name, EMail, Category, Attention, Type, Subject. The To, Cc
            // and Bcc actions read the e-mail from sub-item 1, and the To action reads the subject
            // from sub-item 5.
            var item = new ListViewItem(contact.Name);
            var arrySubItems = new ListViewItem.ListViewSubItem[]
                    {
                        new ListViewItem.ListViewSubItem(item, contact.EMail),
                        new ListViewItem.ListViewSubItem(item, contact.Category),
                        new ListViewItem.ListViewSubItem(item, contact.Attention),
                        new ListViewItem.ListViewSubItem(item, contact.Type),
                        new ListViewItem.ListViewSubItem(item, contact.Subject),
                    };

            item.SubItems.AddRange(arrySubItems);

            lvRecipients.Items.Add(item);

        }

        /// <summary>
        /// With no search text and no filter flag, it shows all contacts and rebuilds the filter
        /// from the categories. With search text, it matches on the name alone or on many fields,
        /// depending on the radio buttons. With only the filter flag, it shows the chosen
        /// category's contacts.
        /// </summary>
        private void SetListView(string SearchItem = "", bool ApplyFromFilter = false)
        {
            _initForm = true;

            lvRecipients.Items.Clear();
            string filterFrom = string.Empty;

            if (ApplyFromFilter)
            {
                // When the filter flag is set, the combo keeps its current choice, because
                // rebuilding it would lose the selection.
                filterFrom = cmbFilter.SelectedItem.ToString();
            }
            else
            {
                // For example, contacts with categories A, B, A give the choices ALLE, A, B.
                cmbFilter.Items.Clear();
                cmbFilter.Items.Add("ALLE");
                cmbFilter.Items.AddRange(_contacts.Select(p => p.Category).Distinct().ToArray());

                // After Clear no item is selected, so the combo starts on ALLE.
                if (cmbFilter.SelectedItem == null)
                    cmbFilter.SelectedItem = cmbFilter.Items[0];
            }
            if (SearchItem == String.Empty && !ApplyFromFilter)
            {
                AddItems(_contacts);
            }
            else
            {
                if (SearchItem != String.Empty && rbNameOnly.Checked)
                {
                    // Both sides are upper-cased, so the match ignores case: the search text "abc"
                    // finds a name containing "ABC" or "Abc".
                    var searchCollection = _contacts.FindAll(p => p.Name.ToUpper().Contains(SearchItem.ToUpper()));
                    this.AddItems(searchCollection);
                }
                else if (SearchItem != String.Empty && rbAllolumns.Checked)
                {
                    // A contact matches when any of these eight fields contains the text, compared
                    // in upper case.
                    var searchCollection = _contacts.FindAll(p =>
                                                                  p.Name.ToUpper().Contains(SearchItem.ToUpper())
                                                            || p.ContactType.ToUpper().Contains(SearchItem.ToUpper())
                                                            || p.EMail.ToUpper().Contains(SearchItem.ToUpper())
                                                            || p.MatterNo.ToUpper().Contains(SearchItem.ToUpper())
                                                            || p.Party.ToUpper().Contains(SearchItem.ToUpper())
                                                            || p.Subject.ToUpper().Contains(SearchItem.ToUpper())
                                                            || p.Type.ToUpper().Contains(SearchItem.ToUpper())
                                                            || p.Attention.ToUpper().Contains(SearchItem.ToUpper())
                                                         );
                    AddItems(searchCollection);
                }
                else if (ApplyFromFilter)
                {
                    // ALLE is the first combo entry and stands for no category filter.
                    if (filterFrom != "ALLE")
                    {
                        AddItems(_contacts.FindAll(p => p.Category == filterFrom));
                    }
                    else
                        AddItems(_contacts);
                }
            }

            _initForm = false;
        }

        #region Har selv styret disse events

        /// <summary>
        /// These handlers keep the backing fields equal to the box text, so the properties return
        /// what the user typed.
        /// </summary>
        private void txtTo_TextChanged(object sender, EventArgs e)
        {
            _to = txtTo.Text;
        }

        private void txtCC_TextChanged(object sender, EventArgs e)
        {
            _cc = txtCC.Text;
        }

        private void txtBcc_TextChanged(object sender, EventArgs e)
        {
            _bcc = txtBcc.Text;
        }
        #endregion

        private void bntChangeCompany_Click(object sender, EventArgs e)
        {
        }

        private void btnSelectMatter_Click(object sender, EventArgs e)
        {
            // Picking the matter is done by whoever handles ChangeMatter.
            OnChangeMatter();
        }

        /// <summary>
        /// Tilføje en email i TO/Cc/Bcc
        /// </summary>
        private void toolStripMenuItemTo_Click(object sender, EventArgs e)
        {
            String email = String.Empty;

            // The e-mail of each selected row is added, and rows with an empty e-mail are skipped.
            // Addresses are joined by "; ", so "a@x" and then "b@y" gives "a@x; b@y".
            foreach (ListViewItem item in lvRecipients.SelectedItems)
            {
                email = item.SubItems[1].Text.ToString();

                if (email != String.Empty)
                {
                    if (txtTo.Text != String.Empty)
                    {
                        txtTo.Text += "; " + email;
                        EmailSubject = String.Empty;
                    }
                    else
                    {
                        txtTo.Text = email;
                        // With a single To address, the mail takes that contact's subject; once a
                        // second address is added, the subject is cleared.
                        EmailSubject = item.SubItems[5].Text.ToString();
                    }
                }
            }
        }

        private void DataGridContacts_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void toolStripMenuItemCC_Click(object sender, EventArgs e)
        {
            String email = String.Empty;

            foreach (ListViewItem item in lvRecipients.SelectedItems)
            {
                email = item.SubItems[1].Text.ToString();

                if (email != String.Empty)
                {
                    // Splitting on ';' and trimming each part finds an address already in a text
                    // like "a@x; b@y", so the same address is not added to Cc twice.
                    string[] receipt = txtCC.Text.Split(';');
                    if (receipt.Any(p => p.Trim() == email))
                    {
                        // Hvis de allerede findes, så behøves der ikke at tilføjes
                        continue;
                    }

                    if (txtCC.Text != String.Empty)
                    {
                        txtCC.Text += "; " + email;
                    }
                    else
                    {
                        txtCC.Text = email;
                    }
                }
            }
        }

        private void toolStripMenuItemBcc_Click(object sender, EventArgs e)
        {
            String email = String.Empty;

            // This works like the To action but leaves the subject alone.
            foreach (ListViewItem item in lvRecipients.SelectedItems)
            {
                email = item.SubItems[1].Text.ToString();

                if (email != String.Empty)
                {
                    if (txtBcc.Text != String.Empty)
                    {
                        txtBcc.Text += "; " + email;
                    }
                    else
                    {
                        txtBcc.Text = email;
                    }
                }
            }
        }

        #region Knapperne i bunden

        /// <summary>
        /// The buttons below the list run the same code as the context menu items.
        /// </summary>
        private void bntTo_Click(object sender, EventArgs e)
        {
            toolStripMenuItemTo_Click(sender, e);
        }

        private void bntCC_Click(object sender, EventArgs e)
        {
            toolStripMenuItemCC_Click(sender, e);
        }

        private void bntBcc_Click(object sender, EventArgs e)
        {
            toolStripMenuItemBcc_Click(sender, e);
        }
        #endregion //Knapperne i bunden

        private void contextMenuEmail_Opening(object sender, CancelEventArgs e)
        {
            DataGridContacts_MouseClick(sender, new MouseEventArgs(MouseButtons.Right, 1, Cursor.Position.X, Cursor.Position.Y, 0));
        }

        private void DataGridContacts_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Clearing the search box restores the full list at once. Non-empty text is applied
            // only by the Search button or the Enter key.
            if (txtSearch.Text == string.Empty)
                SetListView();
        }

        private void bntSearch_Click(object sender, EventArgs e)
        {
            SetListView(txtSearch.Text);
        }

        private void rbNameOnly_CheckedChanged(object sender, EventArgs e)
        {
            // This keeps the two search-mode radio buttons exclusive of each other.
            if (rbNameOnly.Checked)
                rbAllolumns.Checked = false;
        }

        private void rbAllolumns_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAllolumns.Checked)
                rbNameOnly.Checked = false;
        }

        private void cmbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler is skipped while SetListView rebuilds the combo; otherwise, choosing a
            // category lists that category's contacts.
            if (!_initForm)
            {
                SetListView(string.Empty, true);
                cmbFilter.Text = cmbFilter.SelectedItem.ToString();
            }
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with text searches and passes the filter flag, so the combo keeps its current
            // choice instead of being rebuilt. Enter on an empty box shows every contact again.
            if (e.KeyCode == Keys.Return)
            {
                if (txtSearch.Text != string.Empty)
                    SetListView(txtSearch.Text, true);
                else
                    SetListView();
            }
        }
    }
}
