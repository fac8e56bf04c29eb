using System;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.Extensibility;

namespace Ralberel.Zalsalor.ClientAddin
{
    // The control type name must not contain one of the following characters: ',', '[', ']', '&' or '\\'.
    // Therefore the control type name can't contain a namespace, so for the namespace '\\' is replaced with '.'.
    // The control constructor also must not contain any paramaters.
    [ControlAddInExport("Ralberel.ZalsalorPremium.Timer")]
    public class TimerControlAddIn : StringControlAddInBase
    {
        public TimerControlAddIn()
        {
            timer = new Timer();
            timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// The panel is zero-sized because the timer has nothing to show. Only its window handle is
        /// needed, to tie the modal hooks to its lifetime.
        /// </summary>
        protected override Control CreateControl()
        {
            panel = new Panel();
            panel.BorderStyle = BorderStyle.None;
            panel.MinimumSize = new System.Drawing.Size(0, 0);
            panel.MaximumSize = new System.Drawing.Size(0, 0);
            panel.Size = new System.Drawing.Size(0, 0);

            panel.HandleCreated += new EventHandler(panel_HandleCreated);
            panel.HandleDestroyed += new EventHandler(panel_HandleDestroyed);

            return panel;
        }


        private void panel_HandleDestroyed(object sender, EventArgs e)
        {
            Application.EnterThreadModal -= new EventHandler(Application_EnterThreadModal);
            Application.LeaveThreadModal -= new EventHandler(Application_LeaveThreadModal);
        }

        private void panel_HandleCreated(object sender, EventArgs e)
        {

            // Subscribing is deferred through BeginInvoke so it happens on the UI thread after
            // handle creation has finished.
            panel.BeginInvoke(new Action(() =>
            {
                Application.EnterThreadModal += new EventHandler(Application_EnterThreadModal);
                Application.LeaveThreadModal += new EventHandler(Application_LeaveThreadModal);
            }));
        }

        /// <summary>
        /// The timer is paused while a modal dialog is open, so no events reach the host during
        /// that time.
        /// </summary>
        private void Application_EnterThreadModal(object sender, EventArgs e)
        {
            timer.Stop();
        }

        private void Application_LeaveThreadModal(object sender, EventArgs e)
        {
            // An interval of zero means the timer is not set or was stopped, so it is not
            // restarted after the dialog closes.
            if (interval != 0)
            {
                timer.Start();
            }
        }


        private void timer_Tick(object sender, EventArgs e)
        {


            // The timer is stopped around the event so a slow handler in the host cannot queue
            // overlapping ticks. The counter passed to the host grows by one with every tick.
            timer.Stop();

            base.RaiseControlAddInEvent(count++, "");

            // A value of zero that the host set in its trigger keeps the timer stopped.
            if (interval != 0)
            {
                timer.Start();
            }

        }



        public override bool HasValueChanged
        {
            get { return false; }
        }

        public override bool AllowCaptionControl
        {
            get { return false; }
        }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;

                // The value is in tenths of a second: "50" gives 5000 ms. Text that does not parse
                // counts as zero.
                int old = interval;
                if (!int.TryParse(value, out interval))
                    interval = 0;

                interval = interval * 100;


                // A value of zero or invalid text stops the timer; Interval itself can't be zero.
                if (timer != null && old != interval)
                {
                    count = 0;

                    if (interval == 0)
                    {
                        timer.Stop();
                    }
                    else
                    {
                        timer.Interval = interval;
                        timer.Start();
                    }
                }

            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing && timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        private Panel panel;
        private Timer timer;
        private int interval = 0;
        private int count = 0;
    }
}
