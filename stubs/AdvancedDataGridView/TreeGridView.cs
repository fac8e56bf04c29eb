// Stand-in for AdvancedDataGridView.TreeGridView (a third-party DataGridView with rows in a tree):
// each node is a grid row, its child nodes follow it indented, and a click on the first cell of a
// node with children folds or unfolds them.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    public class TreeGridView : DataGridView
    {
        public TreeGridView()
        {
            AllowUserToAddRows = false;
            Nodes = new TreeGridNodeCollection(this, null);
        }

        public TreeGridNodeCollection Nodes { get; private set; }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            var node = e.RowIndex >= 0 && e.ColumnIndex == 0 ? Rows[e.RowIndex] as TreeGridNode : null;
            if (node != null && node.Nodes.Count > 0)
            {
                if (node.IsExpanded)
                    node.Collapse();
                else
                    node.Expand();
            }
            base.OnCellMouseClick(e);
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            var node = Rows[e.RowIndex] as TreeGridNode;
            if (node != null && node.Nodes.Count > 0)
            {
                var cell = GetCellDisplayRectangle(0, e.RowIndex, false);
                e.Graphics.DrawString(node.IsExpanded ? "-" : "+", Font, Brushes.Black, cell.Left + 16 * node.Level + 2, cell.Top + 2);
            }
        }
    }

    public class TreeGridNode : DataGridViewRow
    {
        public TreeGridNode()
        {
            IsExpanded = true;
        }

        public TreeGridNodeCollection Nodes { get; internal set; }
        public TreeGridNode Parent { get; internal set; }
        public bool IsExpanded { get; private set; }

        public int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        /// <summary>
        /// Returns nothing and raises no event here, whereas the library's Expand returns a bool
        /// and has the view raise NodeExpanding, which a handler can cancel, and then NodeExpanded.
        /// </summary>
        public void Expand()
        {
            IsExpanded = true;
            Nodes.ForEach(n => n.Show(Visible));
        }

        /// <summary>
        /// Likewise returns nothing and raises neither NodeCollapsing nor NodeCollapsed, which the
        /// library's view raises around a collapse.
        /// </summary>
        public void Collapse()
        {
            IsExpanded = false;
            Nodes.ForEach(n => n.Show(false));
        }

        private void Show(bool visible)
        {
            Visible = visible;
            Nodes.ForEach(n => n.Show(visible && IsExpanded));
        }

        internal TreeGridNode Last
        {
            get { return Nodes.Count == 0 ? this : Nodes[Nodes.Count - 1].Last; }
        }
    }

    public class TreeGridNodeCollection : List<TreeGridNode>
    {
        private readonly TreeGridView m_grid;
        private readonly TreeGridNode m_owner;

        internal TreeGridNodeCollection(TreeGridView grid, TreeGridNode owner)
        {
            m_grid = grid;
            m_owner = owner;
        }

        /// <summary> Adds a node with the given cell values below the last node of this collection </summary>
        public TreeGridNode Add(params object[] values)
        {
            var node = new TreeGridNode { Parent = m_owner };
            node.Nodes = new TreeGridNodeCollection(m_grid, node);
            node.CreateCells(m_grid, values);
            node.Cells[0].Style.Padding = new Padding(16 * node.Level + 14, 0, 0, 0);
            int index = m_owner == null ? m_grid.Rows.Count : m_owner.Last.Index + 1;
            base.Add(node);
            m_grid.Rows.Insert(index, node);
            node.Visible = m_owner == null || (m_owner.Visible && m_owner.IsExpanded);
            return node;
        }
    }
}
