using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The target's metadata fields, one row each, named in the row header; a field with choices
	/// drops them down.
	/// </summary>
	public class MetadataView : UserControl, IMetadataView
	{
		private readonly MyDataGridView m_grid = new MyDataGridView
			{
				Dock = DockStyle.Fill, Name = "Metadata", AllowUserToAddRows = false, AllowUserToDeleteRows = false, ColumnHeadersVisible = false,
				RowHeadersWidth = 140, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, EditMode = DataGridViewEditMode.EditOnEnter
			};
		private MetaDataViewRow[] m_items = new MetaDataViewRow[0];

		public MetadataView()
		{
			m_grid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = Resources.Metadata, FlatStyle = FlatStyle.Flat });
			Controls.Add(m_grid);
		}

		public IEnumerable<MetaDataViewRow> Items
		{
			get { return m_items; }
			set
			{
				m_items = value.ToArray();
				m_grid.Rows.Clear();
				foreach (var row in m_items)
					row.AddTo(m_grid);
			}
		}

		/// <summary>
		/// Marks each required field left empty; true when none is. The description field is filled
		/// from each file's description when saving.
		/// </summary>
		public bool ValidateRequired()
		{
			var valid = true;
			foreach (var row in m_items)
			{
				var missing = row.Required && string.IsNullOrEmpty(row.Value) && row.Name != Settings.Default.DokumentBeskrivelse;
				m_grid.Rows[System.Array.IndexOf(m_items, row)].ErrorText = missing ? Resources.DescriptionMissing : string.Empty;
				valid &= !missing;
			}
			return valid;
		}
	}
}
