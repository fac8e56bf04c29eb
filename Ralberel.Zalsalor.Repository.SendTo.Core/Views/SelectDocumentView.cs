/*
 * Shows a matter's documents two ways over the same data: a tree grid with folders as parent rows,
 * and a table bound to a BindingList. A tool strip switches between the two, asks for all
 * documents, and gathers the rows ticked for PDF into a single OnFileConvert event. The handler
 * reports back by row index through SetPdfIcons or SetConvertException, and both read that index
 * in whichever view is current. So the view must not switch between Convert and the reply. Icon
 * clicks and moves of the current row raise events carrying the row's file link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AdvancedDataGridView;
using CommonClasses;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.DocumentExport;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The documents of a matter, by folder in a tree or in a table, to tick for attaching or for
	/// converting to PDF.
	/// </summary>
	internal class SelectDocumentView : UserControl, ISelectDocumentView
	{
		/// <summary>
		/// The current state picks the grid that Convert, SetPdfIcons and SetConvertException work
		/// on.
		/// </summary>
		public enum AttachemntViewState { TreeView, TableView }

		private readonly TreeGridView m_tree = new TreeGridView { Dock = DockStyle.Fill, Name = "Tree", RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
		private readonly DataGridView m_table = new DataGridView { Dock = DockStyle.Fill, Name = "Table", RowHeadersVisible = false, AllowUserToAddRows = false, Visible = false };
		/// <summary>
		/// The table's data source, filled together with the tree. The table edits its rows'
		/// Selected and Convert flags directly.
		/// </summary>
		private readonly BindingList<DynamicsDocumentTableView> m_rows = new BindingList<DynamicsDocumentTableView>();
		/// <summary>
		/// The caption names the view the button switches to.
		/// </summary>
		private readonly ToolStripButton m_viewButton = new ToolStripButton("Tabel") { Name = "View" };
		private AttachemntViewState m_viewState = AttachemntViewState.TreeView;

		public event EventHandler<EventArgs<string>> ClickFileIcon;
		public event EventHandler<ListFileConverterEventArgs> OnFileConvert;
		public event EventHandler OnShowAllDocuments;
		public event EventHandler<OnSelectedFileChangedEventArgs> OnSelectedFileChanged;

		public SelectDocumentView(string matterNo, OfficeVersions officeVersion)
		{
			m_tree.Columns.Add(new DataGridViewTextBoxColumn { Name = "colTitle", HeaderText = "Titel", Width = 300 });
			m_tree.Columns.Add(new DataGridViewCheckBoxColumn { Name = "TreeGridViewColumnSelected", HeaderText = "Vedhæft", Width = 60 });
			m_tree.Columns.Add(new DataGridViewCheckBoxColumn { Name = "colConvert", HeaderText = "PDF", Width = 40 });
			m_tree.Columns.Add(new DataGridViewImageColumn { Name = "colIcon", HeaderText = "", Width = 24, DefaultCellStyle = { NullValue = null } });
			m_tree.Columns.Add(new DataGridViewTextBoxColumn { Name = "colDate", HeaderText = "Dato", Width = 110 });
			m_tree.Columns.Add(new DataGridViewTextBoxColumn { Name = "colEmployee", HeaderText = "Medarbejder", Width = 90 });
			m_tree.Columns.Add(new DataGridViewTextBoxColumn { Name = "colLink", HeaderText = "Fil", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
			// Only the check box columns are editable.
			foreach (DataGridViewColumn column in m_tree.Columns)
				column.ReadOnly = !(column is DataGridViewCheckBoxColumn);
			m_table.DataSource = m_rows;
			// The table's columns are generated from the bound type only when binding completes,
			// so their ReadOnly settings must be applied here, not in the constructor.
			m_table.DataBindingComplete += (sender, e) =>
			{
				foreach (DataGridViewColumn column in m_table.Columns)
				{
					column.ReadOnly = column.DataPropertyName != "Selected" && column.DataPropertyName != "Convert";
					// A row without an icon then shows an empty cell instead of the grid's default
					// image.
					column.DefaultCellStyle.NullValue = null;
				}
			};

			var showAll = new ToolStripButton("Vis alle dokumenter") { Name = "ShowAll" };
			var convert = new ToolStripButton("Konverter til PDF") { Name = "Convert" };
			showAll.Click += (sender, e) => OnShowAllDocuments?.Invoke(this, EventArgs.Empty);
			convert.Click += (sender, e) => Convert();
			m_viewButton.Click += (sender, e) => AttachmentViewState = m_viewState == AttachemntViewState.TreeView ? AttachemntViewState.TableView : AttachemntViewState.TreeView;

			// The two grids name their icon and link columns differently, so the handlers are
			// given the column names.
			m_tree.CellClick += (sender, e) => CellClick(m_tree, e, "colIcon", "colLink");
			m_table.CellClick += (sender, e) => CellClick(m_table, e, "FileType", "FullFileName");
			m_tree.CurrentCellChanged += (sender, e) => SelectedFileChanged(m_tree, "colLink");
			m_table.CurrentCellChanged += (sender, e) => SelectedFileChanged(m_table, "FullFileName");

			Controls.Add(m_tree);
			Controls.Add(m_table);
			Controls.Add(new ToolStrip(m_viewButton, showAll, convert) { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top });
		}

		public Control TreeView
		{
			get { return m_tree; }
		}

		public AttachemntViewState AttachmentViewState
		{
			get { return m_viewState; }
			set
			{
				m_viewState = value;
				m_tree.Visible = value == AttachemntViewState.TreeView;
				m_table.Visible = !m_tree.Visible;
				m_viewButton.Text = m_tree.Visible ? "Tabel" : "Træ";
			}
		}

		/// <summary>
		/// The documents shown: in the tree under their folders, in the table one a row.
		/// </summary>
		public List<DocumentDocument> DocumentDataSource
		{
			set
			{
				m_tree.Rows.Clear();
				m_tree.Nodes.Clear();
				m_rows.Clear();
				// A null folder becomes the empty key, so all documents without a folder share one
				// node with an empty title.
				foreach (var folder in value.GroupBy(d => d.Folder ?? string.Empty))
				{
					// The values follow the column order: title, attach, PDF, icon, date,
					// employee, link. A folder row has no icon, date, employee or link.
					var node = m_tree.Nodes.Add(folder.Key, false, false, null, null, null, null);
					// Folder rows cannot be ticked for attaching or converting.
					node.Cells["TreeGridViewColumnSelected"].ReadOnly = node.Cells["colConvert"].ReadOnly = true;
					foreach (var document in folder)
					{
						// Joins the calendar day of Date with the time of day of Time. A Date at
						// midnight and a Time reading 14:30 give that day at 14:30.
						var date = document.Date.Date + document.Time.TimeOfDay;
						var icon = FileTypeIcon(document.Link);
						node.Nodes.Add(document.Title, false, false, icon, date, document.Employee, document.Link);
						m_rows.Add(new DynamicsDocumentTableView
						{
							Title = document.Title, FileType = icon, DateTime = date, Employee = document.Employee, Folder = document.Folder,
							FullFileName = document.Link, FileName = Path.GetFileName(document.Link ?? string.Empty)
						});
					}
				}
			}
		}

		/// <summary>
		/// The table's rows ticked for attaching.
		/// </summary>
		public IEnumerable<DynamicsDocumentTableView> TableViewDataSource
		{
			// Returns a snapshot list, so later ticks do not change a result already taken.
			get { return m_rows.Where(r => r.Selected).ToList(); }
		}

		/// <summary>
		/// The row now stands for the PDF file the document was converted to.
		/// </summary>
		public void SetPdfIcons(string pdfFile, int rowIndex)
		{
			var icon = FileTypeIcon(pdfFile);
			// rowIndex is read in the view now shown, the same view Convert took it from.
			if (m_viewState == AttachemntViewState.TreeView)
			{
				var row = m_tree.Rows[rowIndex];
				row.Cells["colLink"].Value = pdfFile;
				row.Cells["colIcon"].Value = icon;
				// Unticking keeps a second Convert from sending the same file again.
				row.Cells["colConvert"].Value = false;
			}
			else
			{
				var item = m_rows[rowIndex];
				item.FullFileName = pdfFile;
				item.FileName = Path.GetFileName(pdfFile);
				item.FileType = icon;
				item.Convert = false;
				// ResetItem raises a list change so the bound table repaints that row.
				m_rows.ResetItem(rowIndex);
			}
		}

		public void SetConvertException(string error, int rowIndex)
		{
			(m_viewState == AttachemntViewState.TreeView ? m_tree : m_table).Rows[rowIndex].ErrorText = error;
		}

		private void Convert()
		{
			// Commits a check box still being edited, so a tick made just before the click is
			// counted.
			m_tree.EndEdit();
			m_table.EndEdit();
			// In the tree, folder rows have no link and are skipped. In the table, the index into
			// m_rows is taken as the row index of the grid bound to it.
			var files = m_viewState == AttachemntViewState.TreeView
				? m_tree.Rows.Cast<DataGridViewRow>().Where(r => r.Cells["colConvert"].Value as bool? == true && !string.IsNullOrEmpty(r.Cells["colLink"].Value as string))
					.Select(r => new OnFileConvertEventArgs { FileName = (string)r.Cells["colLink"].Value, RowIndex = r.Index })
				: m_rows.Select((r, i) => new OnFileConvertEventArgs { FileName = r.Convert ? r.FullFileName : null, RowIndex = i }).Where(f => !string.IsNullOrEmpty(f.FileName));
			var list = files.ToList();
			// Nothing ticked raises no event.
			if (list.Count > 0)
				OnFileConvert?.Invoke(this, new ListFileConverterEventArgs(list));
		}

		private void CellClick(DataGridView grid, DataGridViewCellEventArgs e, string iconColumn, string linkColumn)
		{
			// Header clicks (row -1) and clicks outside the icon column do nothing.
			if (e.RowIndex < 0 || grid.Columns[e.ColumnIndex].Name != iconColumn)
				return;
			var link = grid.Rows[e.RowIndex].Cells[linkColumn].Value as string;
			if (!string.IsNullOrEmpty(link))
				ClickFileIcon.Raise(this, link);
		}

		private void SelectedFileChanged(DataGridView grid, string linkColumn)
		{
			// An empty grid has no current row.
			var link = grid.CurrentRow == null ? null : grid.CurrentRow.Cells[linkColumn].Value as string;
			if (!string.IsNullOrEmpty(link))
				OnSelectedFileChanged?.Invoke(this, new OnSelectedFileChangedEventArgs { FileName = link });
		}

		/// <summary>
		/// The shell's small icon of the file's type, none when the shell gives none.
		/// </summary>
		private static Bitmap FileTypeIcon(string file)
		{
			try
			{
				// Only the extension is used, so the icon is looked up for a made-up name.
				// "brief.docx" becomes "file.docx", and a null link becomes plain "file". Any
				// exception from the lookup gives no icon.
				return new FileInfo("file" + Path.GetExtension(file ?? string.Empty)).GetIcon(true, false).ToBitmap();
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
