/*
 * Collects a follow-up appointment as date text, a chosen employee row and a note, exposed through
 * properties that read or write the child controls via SafeInvoke. The Date getter and the
 * Validating handler share ParseDate, which first checks the text against DatePattern and then
 * accepts culture dates or shorthand digit forms. Setting Employees fills the combo box and
 * preselects the row whose Value equals the current Windows account name. One Validating handler
 * serves the date box, the combo box, the note box and the view itself. It reports the first
 * problem through the error provider and cancels the focus change until that problem is fixed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using System.Linq;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    public partial class AppointmentView : UserControl, IAppointmentView
    {
        /// <summary>
        /// Accepts 1–2 digits (a day offset), 4, 6 or 8 digits (compact day-month with an optional
        /// year), or day-month with dashes and an optional year; ParseDate rejects anything else
        /// before any parsing.
        /// </summary>
        private readonly string DatePattern = @"(^\d{1,2}$)|(^\d{4}$)|(^\d{6}$)|(^\d{8}$)|(^\d{1,2}-\d{1,2}(-(\d{2}|\d{4}))*$)";
        /// <summary>
        /// Written back to the date box after a successful validation, so shorthand like 2503
        /// becomes 25-03 of the current year.
        /// </summary>
        private readonly string DateFormat = @"dd-MM-yyyy";

        public AppointmentView()
        {
            InitializeComponent();
            // Lets the view take focus as a whole, so its own Validating subscription can fire.
            TabStop = true;
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTime Date
        {
            get
            {
                string txt = txtDate.Text;
                DateTime time;
                // Empty or unparseable text yields DateTime.MinValue instead of failing, so
                // callers must test for MinValue.
                return (!string.IsNullOrEmpty(txt) && ParseDate(txt, out time))
                    ? time
                    : DateTime.MinValue;
            }
            // Written as validation writes it, dd-MM-yyyy, which DatePattern accepts.
            set { this.SafeInvoke(() => txtDate.Text = value.ToString(DateFormat)); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string SelectedEmployee
        {
            get
            {
                // The selected row, else the row the box names (Mono keeps the text when the list is
                // filled again); null when the box names no row.
                var t = cbbEmployee.SelectedItem as ComboBoxRow ?? cbbEmployee.Items.OfType<ComboBoxRow>().FirstOrDefault(r => r.Name == cbbEmployee.Text);
                return t == null ? null : t.ToEmployee().Initialer;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IEnumerable<ComboBoxRow> Employees
        {
            get
            {
                return m_rows;
            }
            set
            {
                this.SafeInvoke(() =>
                {
                    cbbEmployee.Items.Clear();

                    if (value != null)
                    {
                        var employeeInitials = GetCurrentEmployeeInitials();
                        // The input is enumerated once into an array, so m_rows and the combo
                        // items come from the same pass.
                        foreach (var employee in m_rows = value.ToArray())
                        {
                            cbbEmployee.Items.Add(employee);
                            // With no matching row nothing is selected, and SelectedEmployee
                            // returns null.
                            if (employeeInitials == (string) employee.Value)
                                cbbEmployee.SelectedItem = employee;

                        }
                    }
                });
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Description 
        {
            get 
            {
                return txtNote.Text;
            }
            set 
            {
                this.SafeInvoke(() => txtNote.Text = value);
            } 
        }

        [NonSerialized]
        private IEnumerable<ComboBoxRow> m_rows;

        bool IAppointmentView.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        private bool ParseDate(string txt, out DateTime time)
        {
            // Returned as DateTime.Now when the text fails DatePattern.
            time = DateTime.Now;
            var valid = Regex.IsMatch(txt, DatePattern);
            if (valid)
            {
                // Dashed forms, and any digit string the current culture can read, are handled
                // here; the branches below run only when this fails.
                valid = DateTime.TryParse(txt, out time);
                if (!valid)
                {
                    int dateInt;
                    valid = int.TryParse(txt, out dateInt);
                    try
                    {
                        // One or two digits are an offset in days from now and keep the current time
                        // of day, so 7 gives the date a week from today.
                        if (txt.Length <= 2)
                            time = DateTime.Now.AddDays(dateInt);
                        else if (txt.Length == 4)
                        {
                            // 2503 splits into day 25 and month 3, in the current year.
                            var day = dateInt / 100;
                            var month = dateInt % 100;
                            time = new DateTime(DateTime.Now.Year, month, day);

                        }
                        else if (txt.Length == 6)
                        {
                            // 250324 gives day 25, month 3 and year 24 + 2000 = 2024.
                            var day = dateInt / 10000;
                            var month = dateInt / 100 % 100;
                            var year = dateInt % 100 + 2000;
                            time = new DateTime(year, month, day);

                        }
                        else if (txt.Length == 8)
                        {
                            // 25032024 gives day 25, month 3 and year 2024.
                            var day = dateInt / 1000000;
                            var month = dateInt / 10000 % 100;
                            var year = dateInt % 10000;
                            time = new DateTime(year, month, day);
                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // No such day or month, e.g. 3213: not a date.
                        valid = false;
                    }
                }
            }
            return valid;
        }

        private static string GetCurrentEmployeeInitials()
        {
            var name = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

            // For DOMAIN\abc this returns ABC; without a backslash IndexOf gives -1, so the whole
            // name is kept.
            var slashIndex = name.IndexOf('\\');
            var identName = name.Substring(slashIndex + 1);

            return identName.ToUpperInvariant();
        }

        private void AppointmentView_Load(object sender, EventArgs e)
        {

        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The height always ends at the bottom of the note box plus the bottom margin,
            // overriding any height requested by layout or the designer.
            height = txtNote.Bounds.Bottom + this.Margin.Bottom;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        private void data_Validating(object sender, CancelEventArgs e)
        {
            this.SafeInvoke(() =>
            {
                // A disabled view skips validation entirely, leaving Cancel false and the error
                // icons as they were.
                if (!Enabled)
                    return;
                var errorMsg = string.Empty;
                var date = txtDate.Text;
                var note = txtNote.Text;
                var ok = true;
                Control errorControl = txtDate;
                var dateMissing = string.IsNullOrEmpty(date);
                var noteMissing = string.IsNullOrEmpty(note);
                // The employee counts as invalid unless the box names a row, the one the follow-up
                // is saved for.
                var employeeInvalid = SelectedEmployee == null;
                // A blank entry is accepted: Cancel stays false and existing error icons are not
                // cleared.
                if(dateMissing && noteMissing) // Check if user has left date and note empty
                    return;
                if (!dateMissing)
                {
                    errorMsg = Resources.NotADate;
                    DateTime newTime;
                    ok &= ParseDate(date, out newTime);
                    // Only a date that parses is normalised, so 7 becomes the date a week ahead in
                    // dd-MM-yyyy form.
                    if (ok)
                        txtDate.Text = newTime.ToString(DateFormat);

                }

                // The remaining checks run in the order date, employee, note; after the first
                // failure the later checks are skipped, so only one problem is shown.
                if (ok)
                {
                    if (dateMissing)
                    {
                        errorMsg = Resources.NotADate;
                        errorControl = txtDate;
                        ok = false;
                    }
                }

                if (ok)
                {
                    if (employeeInvalid)
                    {
                        errorMsg = Resources.NotAnEmployee;
                        errorControl = cbbEmployee;
                        ok = false;
                    }
                }

                if (ok)
                {
                    if (noteMissing)
                    {
                        errorMsg = Resources.NoteMissing;
                        errorControl = txtNote;
                        ok = false;
                    }
                }

                // Cancelling keeps focus in the control being left until the entry is corrected.
                e.Cancel = !ok;

                // SetError marks only the failing control, while Clear removes every icon on
                // success.
                if (!ok)
                    errorProvider1.SetError(errorControl, errorMsg);
                else
                    errorProvider1.Clear();
            });
        }

    }
}
