using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The select-target dialog's view: the search bar and results above, the files' descriptions
	/// and the metadata below, and on "More" the time registration and the appointment.
	/// </summary>
	public class SelectTargetView : UserControl, ISelectTargetView
	{
		private readonly ToolStripView m_toolStrip = new ToolStripView { Dock = DockStyle.Top };
		private readonly TargetGridView m_targetGrid = new TargetGridView { Dock = DockStyle.Fill };
		private readonly DescriptorView m_descriptor = new DescriptorView { Dock = DockStyle.Left, Width = 200 };
		private readonly MetadataView m_metadata = new MetadataView { Dock = DockStyle.Fill };
		private readonly TimeTrackingView m_timeTracking = new TimeTrackingView { Dock = DockStyle.Left, Width = 340 };
		private readonly AppointmentView m_appointment = new AppointmentView { Dock = DockStyle.Fill };
		private readonly ErrorProvider m_error = new ErrorProvider();

		public SelectTargetView()
		{
			var details = new Panel { Dock = DockStyle.Bottom, Height = Settings.Default.CollapsedHeight };
			details.Controls.Add(m_metadata);
			details.Controls.Add(new Splitter { Dock = DockStyle.Left });
			details.Controls.Add(m_descriptor);
			var more = new Panel { Dock = DockStyle.Bottom, Height = m_timeTracking.Height, Visible = false };
			more.Controls.Add(m_appointment);
			more.Controls.Add(m_timeTracking);
			var expando = new ExpandoButton { Text = Resources.More, Dock = DockStyle.Bottom, Height = 22, Name = "More" };
			EventHandler toggle = (sender, e) =>
			{
				// The dialog makes room for the panels, so the matter list keeps its height.
				more.Visible = !more.Visible;
				var form = FindForm();
				if (form != null)
					form.Height += more.Visible ? more.Height : -more.Height;
			};
			expando.Click += toggle;
			// The dialog saves its bounds on closing and opens with the panels closed: they close first.
			ParentChanged += (sender, e) =>
			{
				var form = FindForm();
				if (form != null)
					form.FormClosing += (s, a) => { if (more.Visible) toggle(s, a); };
			};
			// The grid fills the view's width: its error icon stands inside its right edge.
			m_error.SetIconAlignment(m_targetGrid, ErrorIconAlignment.TopRight);
			m_error.SetIconPadding(m_targetGrid, -20);
			// A pick clears the mark at once: OK may stop at another control before the view validates.
			m_targetGrid.SelectedItemChanged += (sender, e) => m_error.SetError(m_targetGrid, string.Empty);
			Controls.Add(m_targetGrid);
			Controls.Add(details);
			Controls.Add(expando);
			Controls.Add(more);
			Controls.Add(m_toolStrip);
			// Mono adds the grid's error icon behind the grid; it is the view's only child that is not docked.
			var icon = Controls.Cast<Control>().FirstOrDefault(c => c.Dock == DockStyle.None);
			if (icon != null)
				icon.BringToFront();
			Width = 600;
			Height = 400;
		}

		public IToolStripView ToolStrip
		{
			get { return m_toolStrip; }
		}

		public ITargetGridView TargetGrid
		{
			get { return m_targetGrid; }
		}

		public IDescriptorView Descriptor
		{
			get { return m_descriptor; }
		}

		public IMetadataView Metadata
		{
			get { return m_metadata; }
		}

		public ITimeTrackingView TimeTracking
		{
			get { return m_timeTracking; }
		}

		public IAppointmentView Appointment
		{
			get { return m_appointment; }
		}

		public Control MainControl
		{
			get { return this; }
		}

		public int PreferredWidth
		{
			get { return m_targetGrid.PreferredWidth; }
		}

		/// <summary>
		/// OK needs a chosen target, the required descriptions and the required metadata.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			var hasTarget = m_targetGrid.SelectedItem != null;
			m_error.SetError(m_targetGrid, hasTarget ? string.Empty : Resources.NoTarget);
			e.Cancel = !(hasTarget & m_descriptor.ValidateDescriptions() & m_metadata.ValidateRequired());
			base.OnValidating(e);
		}
	}
}
