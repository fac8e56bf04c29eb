/*
 * Builds the options dialog in code rather than with a designer and binds it to an OptionsModel.
 * The account list and the sent-mail checkbox start from the model's current values. Only the OK
 * button's Click handler writes them back, and only into the model in memory. DisplaySettings then
 * saves the model and reapplies the sent-mail events, so Cancel, Esc or closing the window leaves
 * the model untouched.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.MSOutlook.Properties;

namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    /// <summary>
    /// The options: which accounts' mails are filed, and whether sent mails are. OK writes them
    /// to the model.
    /// </summary>
    sealed class OptionsForm : Form
    {
        private readonly OptionsModel m_model;
        /// <summary>
        /// With CheckOnClick, a single click toggles an account's box instead of first selecting
        /// the row.
        /// </summary>
        private readonly CheckedListBox m_accounts = new CheckedListBox { Name = "Accounts", Location = new Point(12, 32), Size = new Size(296, 100), CheckOnClick = true };
        private readonly CheckBox m_disableSentEvents = new CheckBox { Name = "DisableSentEvents", Text = Resources.OptionsDisableSentEvents, Location = new Point(12, 142), Size = new Size(296, 24) };

        public OptionsForm(OptionsModel model)
        {
            m_model = model;
            Text = Resources.OptionsCaption;
            AutoScaleMode = AutoScaleMode.Font;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 210);
            // Each pair's Value is the account text shown, and its Key is whether the box starts
            // checked.
            foreach (var account in model.Accounts)
                m_accounts.Items.Add(account.Value, account.Key);
            m_disableSentEvents.Checked = model.DisableSentEvents;
            var ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 176) };
            var cancel = new Button { Name = "Cancel", Text = "Annuller", DialogResult = DialogResult.Cancel, Location = new Point(233, 176) };
            ok.Click += (sender, e) =>
            {
                // Rebuilds the whole list in display order, pairing each item's text with its
                // checked state at index i. The items can be cast to string because they were
                // added as the pairs' string Values.
                m_model.Accounts = m_accounts.Items.Cast<string>().Select((a, i) => new KeyValuePair<bool, string>(m_accounts.GetItemChecked(i), a)).ToArray();
                m_model.DisableSentEvents = m_disableSentEvents.Checked;
            };
            // Enter presses OK and Esc presses Cancel; each button's DialogResult closes the
            // dialog.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { new Label { Text = Resources.OptionsAccounts, Location = new Point(12, 10), AutoSize = true }, m_accounts, m_disableSentEvents, ok, cancel });
        }
    }
}
