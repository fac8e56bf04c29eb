/*
 * Shows the search results in a read-only, single-select grid that cannot be sorted. m_items holds
 * the targets in row order, so a selected row index maps straight to its target. The Items setter
 * refills the grid under the m_filling flag, which keeps SelectionChanged silent, and then raises
 * SelectedItemChanged once. A double click raises Select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The search results: one row per target, under a caption that names what they are.
	/// </summary>
	public class TargetGridView : UserControl, ITargetGridView
	{
		/// <summary>
		/// The fixed headers of the columns that each target's Row is added into.
		/// </summary>
		private static readonly string[] m_columns = { "Sag", "Emne", "Klient", "Klientnavn", "Ansvarlig", "Sagsbehandler", "Sekretær", "Sagstype" };
		private readonly Label m_caption = new Label { Dock = DockStyle.Top, Height = 18 };
		private readonly DataGridView m_grid = new DataGridView
			{
				Dock = DockStyle.Fill, Name = "Targets", ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false
			};
		private ITarget[] m_items = new ITarget[0];
		/// <summary>
		/// True while Items refills the grid, so selection changes made by the refill do not count
		/// as the user's picks.
		/// </summary>
		private bool m_filling;

		public event EventHandler SelectedItemChanged;
		/// <summary>
		/// Hides UserControl.Select with an event raised on a double click.
		/// </summary>
		public new event EventHandler Select;

		public TargetGridView()
		{
			foreach (var name in m_columns)
				m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = name, Width = 90, SortMode = DataGridViewColumnSortMode.NotSortable });
			// Disposing, the grid clears its selection: that is no choice of the user's.
			m_grid.SelectionChanged += (sender, e) =>
			{
				if (!m_filling && !Disposing)
					SelectedItemChanged.Raise(this);
			};
			m_grid.CellDoubleClick += (sender, e) => Select.Raise(this);
			Controls.Add(m_grid);
			Controls.Add(m_caption);
			m_caption.Text = Resources.Matter;
		}

		public IEnumerable<ITarget> Items
		{
			get { return m_items; }
			set
			{
				m_filling = true;
				try
				{
					// A null list shows an empty grid.
					m_items = (value ?? new ITarget[0]).ToArray();
					m_grid.Rows.Clear();
					foreach (var item in m_items)
						m_grid.Rows.Add(item.Row);
					// The refill leaves no row selected, and the single raise below tells
					// listeners the selection is now empty.
					m_grid.ClearSelection();
				}
				finally
				{
					m_filling = false;
				}
				SelectedItemChanged.Raise(this);
			}
		}

		public ITarget SelectedItem
		{
			get
			{
				var index = SelectedRowIndex;
				// This stays in range because rows are added one per item, in the same order, and
				// can be neither sorted nor added by the user.
				return index < 0 ? null : m_items[index];
			}
		}

		public int SelectedRowIndex
		{
			get { return m_grid.SelectedRows.Count == 0 ? -1 : m_grid.SelectedRows[0].Index; }
			set
			{
				// Any index outside the rows, such as -1, clears the selection.
				if (value < 0 || value >= m_grid.Rows.Count)
					m_grid.ClearSelection();
				else
				{
					// The current cell moves to the row's first cell first, then the row is
					// selected outright.
					m_grid.CurrentCell = m_grid.Rows[value].Cells[0];
					m_grid.Rows[value].Selected = true;
				}
			}
		}

		public override string Text
		{
			get { return m_caption.Text; }
			set { m_caption.Text = value; }
		}

		/// <summary>
		/// The width that shows every column whole.
		/// </summary>
		public int PreferredWidth
		{
			// Eight columns of 90 pixels make 720, plus the scroll bar width and 4 more pixels.
			// With a 17-pixel scroll bar the result is 741.
			get { return m_grid.Columns.Cast<DataGridViewColumn>().Sum(x => x.Width) + SystemInformation.VerticalScrollBarWidth + 4; }
		}
	}
}
