using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.ClientAddin
{
    /// <summary>
    /// The drop add-in's control. It is only a pixel on the page: once PanelText is set it finds the
    /// page's list grid (the DataGridView inside the control whose text is PanelText) and raises the
    /// clicks on its rows and the files and mails dropped on them.
    /// </summary>
    public class GridDropControl : Control
    {
        // Outlook drags a mail as a virtual file: its name in the descriptor, its bytes in FileContents.
        private const string FileGroupDescriptor = "FileGroupDescriptorW";
        private const string FileContents = "FileContents";

        private DataGridView m_grid;
        private string m_panelText = "";

        public event EventHandler<DropDataEventArgs> DropFile;
        public event EventHandler<DropDataEventArgs> DropMail;
        public event EventHandler<DropDataEventArgs> ClickCell;

        /// <summary>The column that holds a row's key.</summary>
        public int KeyFieldIndex { get; set; }

        public string PanelText
        {
            get { return m_panelText; }
            set
            {
                m_panelText = value ?? "";
                HookGrid();
            }
        }

        /// <summary>
        /// Writes a dropped mail to the temp folder, in a folder named by the row's key, and returns
        /// the file's path.
        /// </summary>
        public string SaveAsTempFile(DataGridViewCell cell, DropData data)
        {
            string key = Convert.ToString(cell.OwningRow.Cells[KeyFieldIndex].Value);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), key)).FullName;
            string fileName = Path.Combine(folder, Path.GetFileName(data.FileName));

            using (FileStream file = File.Create(fileName))
            {
                data.Contents.Position = 0;
                data.Contents.CopyTo(file);
            }
            return fileName;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            HookGrid();
        }

        private void HookGrid()
        {
            if (m_grid != null || m_panelText == "")
                return;

            Control page = this;
            while (page.Parent != null)
                page = page.Parent;

            m_grid = FindGrid(page, false);
            if (m_grid != null)
            {
                m_grid.AllowDrop = true;
                m_grid.DragEnter += m_grid_DragOver;
                m_grid.DragOver += m_grid_DragOver;
                m_grid.DragDrop += m_grid_DragDrop;
                m_grid.CellClick += m_grid_CellClick;
            }
        }

        private DataGridView FindGrid(Control control, bool inPanel)
        {
            inPanel = inPanel || control.Text == m_panelText;
            if (inPanel && control is DataGridView)
                return (DataGridView)control;

            foreach (Control child in control.Controls)
            {
                DataGridView grid = FindGrid(child, inPanel);
                if (grid != null)
                    return grid;
            }
            return null;
        }

        private DataGridViewCell CellAt(int x, int y)
        {
            Point p = m_grid.PointToClient(new Point(x, y));
            DataGridView.HitTestInfo hit = m_grid.HitTest(p.X, p.Y);
            return hit.RowIndex < 0 ? null : m_grid[Math.Max(hit.ColumnIndex, 0), hit.RowIndex];
        }

        private void m_grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && ClickCell != null)
                ClickCell(this, new DropDataEventArgs(m_grid[Math.Max(e.ColumnIndex, 0), e.RowIndex], new DropData[0]));
        }

        private void m_grid_DragOver(object sender, DragEventArgs e)
        {
            bool known = e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(FileGroupDescriptor);
            e.Effect = known && CellAt(e.X, e.Y) != null ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void m_grid_DragDrop(object sender, DragEventArgs e)
        {
            DataGridViewCell cell = CellAt(e.X, e.Y);
            if (cell == null)
                return;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (DropFile != null)
                    DropFile(this, new DropDataEventArgs(cell, files.Select(f => new DropData(f, null)).ToArray()));
            }
            else if (e.Data.GetDataPresent(FileGroupDescriptor) && DropMail != null)
            {
                // The descriptor holds a count, then one FILEDESCRIPTORW each: 72 bytes of fields and a
                // name of 260 characters. Windows Forms hands on the first item's contents only.
                byte[] descriptor = ((MemoryStream)e.Data.GetData(FileGroupDescriptor)).ToArray();
                string name = Encoding.Unicode.GetString(descriptor, 4 + 72, 520).Split('\0')[0];
                DropMail(this, new DropDataEventArgs(cell, new[] { new DropData(name, (Stream)e.Data.GetData(FileContents)) }));
            }
        }
    }
}
