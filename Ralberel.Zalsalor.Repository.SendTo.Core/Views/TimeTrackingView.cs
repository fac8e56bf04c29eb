/*
 * Lays out a work type list, a minutes spinner and a description box at fixed positions under a
 * header, with a label beside each. It exposes them as typed values: the spinner as a TimeSpan in
 * whole-minute units, and the chosen row as its Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// Time to register on the matter: work type, minutes and a description.
	/// </summary>
	public class TimeTrackingView : UserControl, ITimeTrackingView
	{
		private readonly ComboBox m_workTypes = new ComboBox { Name = "WorkType", DropDownStyle = ComboBoxStyle.DropDownList, Left = 90, Top = 24, Width = 160 };
		/// <summary>
		/// 24 × 60 caps registration at 1440 minutes, one day.
		/// </summary>
		private readonly NumericUpDown m_minutes = new NumericUpDown { Name = "Minutes", Left = 90, Top = 50, Width = 70, Maximum = 24 * 60 };
		private readonly TextBox m_description = new TextBox { Name = "TimeDescription", Left = 90, Top = 76, Width = 245, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
		private ComboBoxRow[] m_rows = new ComboBoxRow[0];

		public TimeTrackingView()
		{
			Controls.AddRange(new Control[]
				{
					m_workTypes, m_minutes, m_description,
					new Label { Text = Resources.WorkType, Left = 3, Top = 27, AutoSize = true },
					new Label { Text = Resources.Minutes, Left = 3, Top = 53, AutoSize = true },
					new Label { Text = Resources.Description, Left = 3, Top = 79, AutoSize = true },
					new HeaderControl { Text = Resources.TimeRegistration, Dock = DockStyle.Top }
				});
			Height = 100;
		}

		public IEnumerable<ComboBoxRow> WorkTypes
		{
			get { return m_rows; }
			set
			{
				// Null clears the list. The stored array backs the getter.
				m_rows = (value ?? new ComboBoxRow[0]).ToArray();
				m_workTypes.Items.Clear();
				m_workTypes.Items.AddRange(m_rows);
			}
		}

		public TimeSpan BillableTime
		{
			get { return TimeSpan.FromMinutes((double)m_minutes.Value); }
			// Longer times are clamped to the maximum. 30 hours is 1800 minutes and becomes 1440.
			set { m_minutes.Value = Math.Min(m_minutes.Maximum, (decimal)value.TotalMinutes); }
		}

		public string SelectedWorkType
		{
			get
			{
				var row = m_workTypes.SelectedItem as ComboBoxRow;
				// Null while no row is chosen.
				return row == null ? null : row.Value;
			}
		}

		public string Description
		{
			get { return m_description.Text; }
		}

		/// <summary>
		/// Maps onto Control.Enabled, so disabling the view disables every field in it.
		/// </summary>
		bool ITimeTrackingView.Enabled
		{
			get { return Enabled; }
			set { Enabled = value; }
		}
	}
}
