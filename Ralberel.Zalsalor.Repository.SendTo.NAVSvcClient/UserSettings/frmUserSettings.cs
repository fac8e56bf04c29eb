/*
 * Builds a settings dialog with one label and one text box for each name in UserSetting.Names, a
 * dark red message strip above them, and OK and Cancel at the bottom. Each box starts with the
 * value from UserSetting.Get. Clicking OK writes every box back through UserSetting.Set, while
 * Cancel writes nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ralberel.UserSettings.Viewer
{
    /// <summary>
    /// Edits the user settings; ExceptionText tells above them why the form is shown. OK saves.
    /// </summary>
    public class frmUserSettings : Form
    {
        private readonly Label m_exception = new Label { Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.DarkRed, Padding = new Padding(4) };
        /// <summary>
        /// Boxes follow the order of UserSetting.Names, so index i ties a box to the same name when
        /// filling and when saving.
        /// </summary>
        private readonly TextBox[] m_values = new TextBox[UserSetting.Names.Length];

        public frmUserSettings(string program)
        {
            Text = program + " - User settings";
            Width = 560;
            // The height is a 120 pixel base plus 28 pixels per setting, so five settings give
            // 260.
            Height = 120 + 28 * m_values.Length;
            StartPosition = FormStartPosition.CenterScreen;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            for (int i = 0; i < m_values.Length; i++)
            {
                table.Controls.Add(new Label { Text = UserSetting.Names[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                // A setting with no stored value shows as an empty box.
                table.Controls.Add(m_values[i] = new TextBox { Text = UserSetting.Get(UserSetting.Names[i]) ?? string.Empty, Dock = DockStyle.Fill }, 1, i);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // Docking is laid out from the last control added back to the first, so the button bar
            // and the message strip take their edges before the table fills what is left.
            Controls.AddRange(new Control[] { table, m_exception, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
            // Save runs in the OK click handler, and the button's DialogResult then ends a modal
            // dialog with OK.
            ok.Click += (s, e) => Save();
        }

        public string ExceptionText
        {
            get { return m_exception.Text; }
            set { m_exception.Text = value; }
        }

        private void Save()
        {
            for (int i = 0; i < m_values.Length; i++)
                UserSetting.Set(UserSetting.Names[i], m_values[i].Text.Trim());
        }
    }
}
