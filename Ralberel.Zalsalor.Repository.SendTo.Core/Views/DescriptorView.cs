using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The files to save, each with the description the user gives it.
	/// </summary>
	public class DescriptorView : UserControl, IDescriptorView
	{
		private readonly MyDataGridView m_grid = new MyDataGridView
			{
				Dock = DockStyle.Fill, Name = "Descriptions", AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
			};
		private ItemDescription[] m_items = new ItemDescription[0];
		private bool m_filling;

		public DescriptorView()
		{
			m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Resources.FileName, ReadOnly = true, FillWeight = 40 });
			m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Resources.Description, FillWeight = 60, MaxInputLength = Settings.Default.MaxDescriptionLength });
			m_grid.CellValueChanged += (sender, e) =>
			{
				if (!m_filling && e.RowIndex >= 0 && e.ColumnIndex == 1)
				{
					m_items[e.RowIndex].Description = (string)m_grid.Rows[e.RowIndex].Cells[1].Value ?? string.Empty;
					ValidateDescriptions();
				}
			};
			Controls.Add(m_grid);
		}

		public IEnumerable<ItemDescription> Items
		{
			get { return m_items; }
			set
			{
				m_items = value.ToArray();
				// The rows are filled first, so that a value change validates only rows that are there.
				m_filling = true;
				m_grid.Rows.Clear();
				foreach (var item in m_items)
					m_grid.Rows.Add(item.Name + Path.GetExtension(item.FileName), item.Description);
				m_filling = false;
			}
		}

		/// <summary>
		/// Marks, in its cell, each description that is required and empty, or too long; true when none is.
		/// </summary>
		public bool ValidateDescriptions()
		{
			var valid = true;
			m_filling = true;
			for (int i = 0; i < m_items.Length; i++)
			{
				var item = m_items[i];
				m_grid.Rows[i].Cells[1].Value = item.Description;
				var error =
					item.DescriptionRequired && string.IsNullOrEmpty(item.Description) ? Resources.DescriptionMissing :
					(item.Description ?? string.Empty).Length > Settings.Default.MaxDescriptionLength ? Resources.DescriptionTooLong :
					string.Empty;
				m_grid.Rows[i].Cells[1].ErrorText = error;
				valid &= error.Length == 0;
			}
			m_filling = false;
			return valid;
		}
	}
}
