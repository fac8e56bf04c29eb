using System.Drawing;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.WordAutomation.Views
{
    /// <summary>
    /// A small window with a progress bar, shown while MuxDocuments joins the files; its caption
    /// names the file at hand.
    /// </summary>
    internal class ProgressForm : Form
    {
        private readonly ProgressBar m_progressBar;

        public ProgressForm()
        {
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(320, 48);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            m_progressBar = new ProgressBar { Name = "progressBar", Location = new Point(12, 12), Size = new Size(296, 23) };
            Controls.Add(m_progressBar);
        }

        /// <summary>The percentage done, 0 to 100.</summary>
        public int PercentValue
        {
            get { return m_progressBar.Value; }
            set
            {
                m_progressBar.Value = value;
                // The bar is drawn at once: the loop that sets it runs on the window's thread.
                m_progressBar.Update();
            }
        }
    }
}
