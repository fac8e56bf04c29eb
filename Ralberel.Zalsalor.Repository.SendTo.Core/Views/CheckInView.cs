/*
 * Shows the check-in page. A grid lists each local file with its target document and an editable
 * version comment, and below it a search box and a list of checked-out documents. The model's file
 * groups are flattened into one array in grid-row order, so a row index addresses its file.
 * Editing a comment writes into that file, and choosing a listed document makes it the target of
 * the current row. Help clicks are passed to the host through the Help event.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The check-in dialog's view: the local files above, each with the checked-out document it
	/// replaces and a version comment; below, the search among the documents checked out.
	/// </summary>
	class CheckInView : UserControl, ICheckInView
	{
		private readonly ICheckInModel m_model;
		/// <summary>
		/// Row i of the grid is m_files[i]. Rows are added only in the constructor and users cannot
		/// add or delete them, which keeps the indexes aligned.
		/// </summary>
		private readonly FileData2[] m_files;
		private readonly DataGridView m_grid = new DataGridView
			{
				Dock = DockStyle.Fill, Name = "Files", AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
			};
		private readonly TextBox m_query = new TextBox { Name = "Query", Dock = DockStyle.Fill };
		private readonly ListBox m_documents = new ListBox { Name = "Documents", Dock = DockStyle.Bottom, Height = 110, FormattingEnabled = true };

		public event EventHandler Help;

		public CheckInView(ICheckInModel model)
		{
			m_model = model;
			m_files = model.FilesToCheckIn.SelectMany(x => x).ToArray();
			m_grid.Columns.Add(new DataGridViewImageColumn { Width = 24, FillWeight = 8 });
			m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Resources.FileName, ReadOnly = true, FillWeight = 30 });
			m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Resources.CheckInTarget, ReadOnly = true, FillWeight = 30 });
			m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Resources.VersionComment, FillWeight = 32 });
			foreach (var file in m_files)
				m_grid.Rows.Add(file.Image, file.Title, file.Target.Title, file.VersionComment);
			m_grid.CellValueChanged += (sender, e) =>
			{
				// Column 3, the version comment, is the only editable column. A cleared cell is
				// stored as an empty string, not null.
				if (e.RowIndex >= 0 && e.ColumnIndex == 3)
					m_files[e.RowIndex].VersionComment = (string)m_grid.Rows[e.RowIndex].Cells[3].Value ?? string.Empty;
			};
			// The list holds CheckedOutFile objects and shows each one by its Title.
			m_documents.Format += (sender, e) => e.Value = ((CheckedOutFile)e.ListItem).Title;
			m_documents.SelectedIndexChanged += (sender, e) => SetTarget(m_documents.SelectedItem as CheckedOutFile);

			// Any trailing colon in the Search text is dropped for the button caption.
			var search = new Button { Text = Resources.Search.TrimEnd(':'), Name = "Search", Dock = DockStyle.Right };
			search.Click += (sender, e) => Search();
			var help = new LinkLabel { Text = Resources.Help, Dock = DockStyle.Right, Width = 50, TextAlign = System.Drawing.ContentAlignment.MiddleRight };
			help.Click += (sender, e) => Help.Raise(this);
			var bar = new Panel { Dock = DockStyle.Bottom, Height = 24 };
			bar.Controls.Add(m_query);
			bar.Controls.Add(search);
			bar.Controls.Add(help);
			// In this order of docking, the document list sits at the very bottom, the search bar
			// sits above it, and the grid fills the rest.
			Controls.Add(m_grid);
			Controls.Add(bar);
			Controls.Add(m_documents);
			Width = 560;
			Height = 320;
		}

		public Control MainControl
		{
			get { return this; }
		}

		/// <summary>
		/// Lists the documents checked out that match the query.
		/// </summary>
		private void Search()
		{
			m_documents.Items.Clear();
			// The list is cleared before the lookup, so earlier results are gone whatever the
			// lookup returns.
			this.Safe(() => m_documents.Items.AddRange(m_model.FindCheckedOutFiles(m_query.Text).ToArray()));
		}

		/// <summary>
		/// The chosen document becomes the target of the selected file.
		/// </summary>
		private void SetTarget(CheckedOutFile target)
		{
			// Nothing changes when the list's selection is cleared or when no grid row is current.
			if (target == null || m_grid.CurrentRow == null)
				return;
			var index = m_grid.CurrentRow.Index;
			m_files[index].Target = target;
			// The Target column is updated so the grid shows the newly chosen document.
			m_grid.Rows[index].Cells[2].Value = target.Title;
		}
	}
}
