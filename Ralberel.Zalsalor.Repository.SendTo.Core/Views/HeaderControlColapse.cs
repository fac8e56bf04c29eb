/*
 * Header user control with a caption label and an arrow label that toggles between collapsed and
 * expanded when clicked. Each click changes the arrow glyph and raises OnCollapsedChanged with the
 * new state. ShowCollapseControls maps directly to the arrow panel's visibility.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    public partial class HeaderControlColapse : UserControl
    {
        [DefaultValue(CollapsedState.Expanded)]
        [Description("Sets the current state of the control, This is used to determine the next state of the control (based on the onclick event)")]
        public CollapsedState State
        {
            get { return _state; }
            // Setting State only stores the value; it does not change the arrow glyph or raise
            // OnCollapsedChanged, so the glyph can disagree until the next click.
            set { _state = value; }
        }

        private CollapsedState _state = CollapsedState.Expanded;
        public event EventHandler<OnControlCollapseEvnetArgs> OnCollapsedChanged;

        public HeaderControlColapse()
        {
            InitializeComponent();
            if (ShowCollapseControls == true)
                panelArrows.Visible = true;
        }

        /// <summary>
        /// Wired to the arrow label's Click in InitializeComponent; only the two enum states exist,
        /// so each click flips the state.
        /// </summary>
        private void label1_Click(object sender, System.EventArgs e)
        {
            if (_state == CollapsedState.Collapsed)
            {
                _state = CollapsedState.Expanded;
                lbArrows.Text = "˄";
            }
            else if (_state == CollapsedState.Expanded)
            {
                _state = CollapsedState.Collapsed;
                lbArrows.Text = "˅";
            }

            // The sender passed on is the arrow label, not this control, and the event is raised
            // only if a handler is attached.
            if (OnCollapsedChanged != null)
                OnCollapsedChanged(sender, new OnControlCollapseEvnetArgs() { State = _state });
        }

        /// <summary>The text displayed as the control caption</summary>
        [DefaultValue("My Hader Control")]
        public string ControlCaption
        {
            get
            {
                return lbText.Text;
            }
            set
            {
                lbText.Text = value;
            }

        }

        /// <summary>Whether or not the collapse setails are visible</summary>
        [DefaultValue(true)]
        public bool ShowCollapseControls
        {
            get
            {
                return panelArrows.Visible;
            }
            set
            {
                panelArrows.Visible = value;
            }
        }

        public enum CollapsedState
        {
            Collapsed,
            Expanded,
        }
    }

    /// <summary>
    /// Carries the state after the click's toggle.
    /// </summary>
    public class OnControlCollapseEvnetArgs : System.EventArgs
    {
        public HeaderControlColapse.CollapsedState State { get; set; }
    }
}
