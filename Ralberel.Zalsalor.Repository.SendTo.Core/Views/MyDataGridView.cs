/*
 * Customizes a DataGridView so that Return moves on like Tab, and combo cells whose display style
 * is Nothing accept typed text. That text replaces the first list item and becomes the cell value.
 * Grid validation is cancelled while any row or cell shows error text, data errors are swallowed,
 * and an edit still in progress is closed with a Tab when the grid loses focus.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	class MyDataGridView : DataGridView
	{
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Holds the editor from the latest editing-control event, or null when that editor is not
		/// a combo box.
		/// </summary>
		private DataGridViewComboBoxEditingControl m_editingControl;

		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.ProcessTabKey(e.KeyData);
				return true;
			}

			return base.ProcessDataGridViewKey(e);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Return)
			{
				this.ProcessTabKey(keyData);
				return true;
			}

			return base.ProcessDialogKey(keyData);
		}

		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			DataGridViewComboBoxCell cell = this.CurrentCell as DataGridViewComboBoxCell;
			if (cell != null && cell.DisplayStyle == DataGridViewComboBoxDisplayStyle.Nothing)
			{
				// Item 0 is replaced by the typed text so the value is in the list, which a combo
				// cell needs before it accepts that value.
				if (cell.Items.Count > 0)
					cell.Items.RemoveAt(0);

				cell.Items.Insert(0, e.FormattedValue);
				if (cell.DataGridView.IsCurrentCellDirty)
					cell.DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);

				cell.Value = cell.Items[0];
			}

			base.OnCellValidating(e);
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			foreach (DataGridViewRow row in this.Rows)
			{
				if (!string.IsNullOrEmpty(row.ErrorText))
				{
					e.Cancel = true;
					return;
				}

				foreach (DataGridViewCell item in row.Cells)
				{
					if(!string.IsNullOrEmpty(item.ErrorText))
					{
						e.Cancel = true;
						return;
					}
				}
			}

			base.OnValidating(e);
		}

		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
			// The base method is not called, so no DataError handlers run and no default error
			// dialog appears.
			e.Cancel = true;
		}

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			this.m_editingControl = e.Control as DataGridViewComboBoxEditingControl;
			DataGridViewComboBoxCell cell = this.CurrentCell as DataGridViewComboBoxCell;
			// DropDown lets the user type free text, while other combo cells stay DropDownList.
			if (cell != null && this.m_editingControl != null)
				this.m_editingControl.DropDownStyle = cell.DisplayStyle == DataGridViewComboBoxDisplayStyle.Nothing ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;

			base.OnEditingControlShowing(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (this.CurrentCell != null && this.IsCurrentCellInEditMode)
				this.ProcessDialogKey(Keys.Tab);

			base.OnLeave(e);
		}

	}
}
