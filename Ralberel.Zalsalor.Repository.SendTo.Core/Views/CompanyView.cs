/*
 * A list control that shows company names and selects the active one when a collection is
 * assigned. When the user picks another row, it flips the IsActive flags on the shared
 * DynamicsCompany objects. Rows are matched to companies by name text, because the list sorts its
 * items and row order need not follow collection order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

using Ralberel.Zalsalor.Repository.SendTo.Core.Services;
using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    public partial class CompanyView : UserControl
    {
        private Collection<DynamicsCompany> _companies = null;

        public CompanyView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting the width also resizes the single column to two pixels less, so a width of 234
        /// gives a 232-pixel column.
        /// </summary>
        public int ColumnWidth
        {
            get
            {
                return ListViewCompanies.Width;
            }
            set
            {
                ListViewCompanies.Width = value;
                AdjustGridColumnWidth();
            }
        }

        /// <summary>
        /// Returns the text of the first selected row or an empty string; setting selects the first
        /// row with exactly that text and does nothing when no row matches.
        /// </summary>
        public string Company
        {
            get
            {
                if (ListViewCompanies.SelectedItems.Count > 0)
                {
                    return ListViewCompanies.SelectedItems[0].Text;
                }
                return string.Empty;
            }
            set
            {
                foreach (ListViewItem item in ListViewCompanies.Items)
                {
                    if (item.Text == value)
                    {
                        // MultiSelect is off, so selecting this row clears any other selection.
                        ListViewCompanies.Items[ListViewCompanies.Items.IndexOf(item)].Selected = true;
                        break;
                    }
                }
            }
        }

        public string GetSelectedCompany()
        {
            return Company;
        }

        public Collection<DynamicsCompany> Companies
        {
            get
            {
                // Creates an empty collection on first read, so the getter never returns null.
                if (_companies == null) _companies = new Collection<DynamicsCompany>();
                return _companies;
            }
            set
            {
                try
                {
                    // Keeps the caller's collection itself, so IsActive changes made by this
                    // control are visible to the caller.
                    _companies = value;
                    // Rows are rebuilt from company names; a null value throws in Select after the
                    // rows are cleared, and the catch logs it.
                    ListViewCompanies.Items.Clear();
                    ListViewCompanies.Items.AddRange(value.Select(x => new ListViewItem(x.CompanyName)).ToArray());
                    DynamicsCompany item = _companies.FirstOrDefault(p => p.IsActive);
                    if (item != null)
                    {
                        foreach (ListViewItem lvitem in ListViewCompanies.Items)
                        {
                            if (lvitem.Text == item.CompanyName)
                            {
                                lvitem.Selected = true;
                            }
                        }
                    }
                }
                catch (Exception ex1)
                {
                    Log.Error(ex1);
                }
            }
        }

        private void AdjustGridColumnWidth()
        {

            ListViewCompanies.Columns[0].Width = ColumnWidth - 2;
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An empty selection, as while the list is cleared, leaves every flag untouched.
                if(ListViewCompanies.SelectedItems.Count>0)
                {
                    ListViewItem item = ListViewCompanies.SelectedItems[0];
                    // Every company whose name equals the selected text becomes active and all
                    // others inactive, so with unique names exactly one company is active.
                    foreach (DynamicsCompany dyitem in _companies)
                    {
                        if (item.Text == dyitem.CompanyName)
                        {
                            dyitem.IsActive = true;
                        }
                        else
                        {
                            dyitem.IsActive = false;
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                Log.Error("Error Getting selected item");
                Log.Error(ex2);
            }
        }
    }
}
