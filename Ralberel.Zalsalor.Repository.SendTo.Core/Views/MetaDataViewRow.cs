/*
 * Wraps one metadata entry as a name, value, item list and flags, and mirrors it into a
 * DataGridView row attached by AddTo. Until then the setters only store fields; AddTo adds a row,
 * links it back through the row's Tag and re-runs the setters so the stored state reaches the
 * header and first cell. Once attached, Value is read from and written to that cell.
 */
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DataGridViewComboBoxDisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	[Serializable]
	public class MetaDataViewRow : ISerializable, IMetaDataViewRow
	{
		private DataGridViewRow m_row = null;
		private string m_name = null;
		private string m_value = String.Empty;
		private IEnumerable<string> m_items = new string[0];

		public MetaDataViewRow(MetaData metadata)
		{
			Tag = metadata;
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				// The header shows underscores as spaces plus a bullet when Required, so
				// "Client_Ref" gives "Client Ref •"; Required is read at this moment, which is why
				// AddTo re-applies Name.
				if (m_row != null)
				{
					m_row.HeaderCell.Value = value.Replace('_', ' ') + (Required ? " " + '•' : String.Empty);
				}
				m_name = value;
				
			}
		}

		[System.ComponentModel.DefaultValue("")]
		public string Value
		{
			get
			{
				if (m_row != null)
				{
					// Reloads the stored value from the cell so that edits made in the grid are
					// returned and cached.
					m_value = (string)m_row.Cells[0].Value;
				}
				return m_value;
			}
			set
			{
				if (m_row != null)
				{
					m_row.Cells[0].Value = value;
				}
				m_value = value;
			}
		}

		public bool Required
		{
			get;
			set;
		}

		public object Tag
		{
			get;
			set;
		}

		public IEnumerable<string> Items
		{
			get
			{
				return m_items;
			}
			set
			{
				m_items = value;

				if (m_row != null)
				{
					// Refills the combo list from the stored items; the drop-down button appears
					// only when Choice is true and only on the current cell.
					var cell = (m_row.Cells[0] as DataGridViewComboBoxCell);
					cell.Items.Clear();
					cell.Items.AddRange(m_items.Cast<Object>().ToArray());
					cell.DisplayStyleForCurrentCellOnly = true;
					cell.DisplayStyle = Choice ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.Nothing;
				}
			}
		}

		public bool Choice
		{
			get;
			set;
		}

		#region DataGridView Support
		/// <summary>
		/// Adds a new <see cref="MetaDataViewRow" /> into the DataGridView
		/// </summary>
		/// <param name="grid">the <see cref="DataGridView" /> to add the item to</param>
		/// <returns>the <see cref="DataGridViewRow" /> for the new item</returns>
		internal DataGridViewRow AddTo(DataGridView grid)
		{
			// With no columns no row is added and m_row is returned unchanged, which is null on a
			// first call.
			if (grid.Columns.Count > 0)
			{
				m_row = grid.Rows[grid.Rows.Add()];
				m_row.Tag = this;
				// These self-assignments push values set before attachment into the new row.
				Name = m_name;
				Value = m_value;
				Items = m_items;
			}
			return m_row;
		}
		#endregion

		#region ISerializable Members

		/// <summary>
		/// Deserialize constructor
		/// </summary>
		protected MetaDataViewRow(SerializationInfo info, StreamingContext context)
			: this((MetaData)info.GetValue("tag", typeof(MetaData))) 
		{
			Name = info.GetString("name");
			Value = info.GetString("value");
			Required = info.GetBoolean("required");
			Items = (string[])info.GetValue("items", typeof(string[]));
		}

		/// <summary>
		/// Serialize the item into the SerializationInfo
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("tag", Tag);
			info.AddValue("name", Name);
			info.AddValue("value", Value);
			info.AddValue("required", Required);
			// A null Items is saved as an empty array, so the restored entry is an array rather
			// than null.
			info.AddValue("items", (Items ?? new string[0]).ToArray(), typeof(string[]));
		}
		#endregion
	}
}
