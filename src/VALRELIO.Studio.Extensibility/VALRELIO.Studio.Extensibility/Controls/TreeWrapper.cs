/*
 * Wraps a checkbox TreeView in a user control with a context menu and keeps check states
 * consistent: checking a node checks its ancestors, and unchecking it clears its descendants.
 * Right-click selects the node under the cursor so the menu items act on it. Static helpers walk
 * the tree to change check state, expand ancestors and find nodes by text or dotted path.
 * Protected helpers collect checked nodes or their tags for subclasses such as SelectFileTree.
 * After each check change, the OnCheckedChanged callback gets the node plus the total and checked
 * node counts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALRELIO.Studio.Extensibility.Controls
{
    public class TreeWrapper : UserControl
    {
        public delegate void CheckedChanged(TreeNode currNode, int totalCount, int checkedCount);
        /// <summary>
        /// A public delegate field rather than an event, so assigning it replaces any earlier
        /// handler.
        /// </summary>
        public CheckedChanged OnCheckedChanged;

        private IContainer components;
        private TreeView tvCtrl;
        private ContextMenuStrip cmsForTree;
        private ToolStripMenuItem tsmiSelectAll;
        private ToolStripMenuItem tsmiExpandAll;
        private ToolStripMenuItem tsmiCollapseAll;
        
        public TreeWrapper()
        {
            InitializeComponent();
        }

        public virtual TreeView TreeView { get { return tvCtrl; } }

        public virtual int AllNodesCount
        {
            get
            {
                // Counts nodes at every depth, not just the top level.
                return tvCtrl.GetNodeCount(true);
            }
        }

        public virtual int CheckedNodesCount
        {
            get
            {
                // Walks the whole tree on each read and counts every checked node, whatever its
                // Tag.
                return GetCheckedNodes().Length;
            }
        }

        public string Title { get; set; }
        public string Description { get; set; }

        private void tvCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Selecting the node on right-click makes the context menu commands apply to the
                // node under the cursor rather than to the previous selection.
                TreeNode inode = tvCtrl.GetNodeAt(e.Location);
                if (inode != null)
                {
                    tvCtrl.SelectedNode = inode;
                }
            }
        }

        private void tvCtrl_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting Checked in code raises AfterCheck again, so nodes changed here run this
            // handler too and also reach OnCheckedChanged. Checking a node does not tick its
            // children, and unchecking one leaves its ancestors ticked.
            if (e.Node.Checked)
            {
                CheckParentNodes(e.Node);
            }
            else
            {
                UnCheckChildNodes(e.Node);
            }
            if (this.OnCheckedChanged != null)
            {
                this.OnCheckedChanged(e.Node, AllNodesCount, CheckedNodesCount);
            }
        }

        private void tsmiSelectAll_Click(object sender, EventArgs e)
        {
            if (tvCtrl.SelectedNode != null)
            {
                // Ticking the node first also ticks its ancestors through AfterCheck; its
                // descendants are then ticked one by one.
                tvCtrl.SelectedNode.Checked = true;
                CheckChildNodes(tvCtrl.SelectedNode);
            }
        }

        private void tsmiExpandAll_Click(object sender, EventArgs e)
        {
            if (tvCtrl.SelectedNode != null)
            {
                tvCtrl.SelectedNode.ExpandAll();
            }
        }

        private void tsmiCollapseAll_Click(object sender, EventArgs e)
        {
            if (tvCtrl.SelectedNode != null)
            {
                tvCtrl.SelectedNode.Collapse();
            }
        }

        public void ChangeAllNodesCheckState(bool isChecked)
        {
            RecursiveCheckAll(tvCtrl.Nodes, isChecked);
        }

        public static void CheckParentNodes(TreeNode currNode)
        {
            // Walks up to the root, ticking each ancestor; the node itself is left as it is.
            for (TreeNode parentNode = currNode.Parent; parentNode != null; parentNode = parentNode.Parent)
            {
                parentNode.Checked = true;
            }
        }

        public static void ExpandParentNodes(TreeNode currNode)
        {
            // Expands every ancestor so the node becomes visible.
            for (TreeNode parentNode = currNode.Parent; parentNode != null; parentNode = parentNode.Parent)
            {
                parentNode.Expand();
            }
        }

        public static void CheckChildNodes(TreeNode currNode)
        {
            ChangeChildNodesCheckState(currNode, true);
        }

        public static void UnCheckChildNodes(TreeNode currNode)
        {
            ChangeChildNodesCheckState(currNode, false);
        }

        private static void ChangeChildNodesCheckState(TreeNode currNode, bool isChecked)
        {
            if (currNode.Nodes.Count > 0)
            {
                RecursiveCheckAll(currNode.Nodes, isChecked);
            }
        }

        /// <summary>
        /// Pre-order: each node is set before its children.
        /// </summary>
        private static void RecursiveCheckAll(TreeNodeCollection nodes, bool isChecked)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].Checked = isChecked;
                if (nodes[i].Nodes.Count > 0)
                {
                    RecursiveCheckAll(nodes[i].Nodes, isChecked);
                }
            }
        }

        protected TreeNode[] GetCheckedNodes()
        {
            return GetCheckedNodes(tvCtrl.Nodes);
        }

        /// <summary>
        /// Results are in depth-first order, with each parent ahead of its descendants.
        /// </summary>
        protected TreeNode[] GetCheckedNodes(TreeNodeCollection nodes)
        {
            List<TreeNode> checkedNodeList = new List<TreeNode>();
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    checkedNodeList.Add(node);
                }
                if (node.Nodes.Count > 0)
                {
                    TreeNode[] childNodes = GetCheckedNodes(node.Nodes);
                    checkedNodeList.AddRange(childNodes);
                }
            }
            return checkedNodeList.ToArray();
        }

        /// <summary>
        /// 找到树中所有节点
        /// </summary>
        protected virtual T[] GetAllNodes<T>(TreeNodeCollection nodes)
        {
            List<T> checkedNodeList = new List<T>();
            foreach (TreeNode node in nodes)
            {
                // Nodes whose Tag is null or of another type are skipped, but their children are
                // still searched.
                if (node.Tag is T)
                {
                    checkedNodeList.Add((T)node.Tag);
                }
                if (node.Nodes.Count > 0)
                {
                    T[] childNodes = GetAllNodes<T>(node.Nodes);
                    checkedNodeList.AddRange(childNodes);
                }
            }
            return checkedNodeList.ToArray();
        }

        /// <summary>
        /// 找到被选中的节点
        /// </summary>
        protected virtual T[] GetCheckedNodes<T>(TreeNodeCollection nodes)
        {
            List<T> checkedNodeList = new List<T>();
            foreach (TreeNode node in nodes)
            {
                // A node needs both a tick and a Tag of type T; an unchecked parent still has its
                // children searched.
                if (node.Checked && node.Tag is T)
                {
                    checkedNodeList.Add((T)node.Tag);
                }
                if (node.Nodes.Count > 0)
                {
                    T[] childNodes = GetCheckedNodes<T>(node.Nodes);
                    checkedNodeList.AddRange(childNodes);
                }
            }
            return checkedNodeList.ToArray();
        }

        protected static TreeNode FindNode(TreeNodeCollection nodes, string name, bool ignoreCase = false)
        {
            // Only the given level is searched, and the first node whose text matches wins.
            for (int i = 0; i < nodes.Count; i++)
            {
                if (string.Compare(nodes[i].Text, name, ignoreCase) == 0)
                {
                    return nodes[i];
                }
            }
            return null;
        }

        public static TreeNode[] FindHierarchyNode(TreeNodeCollection nodes, string fullName, bool ignoreCase = false)
        {
            // Empty segments are dropped, so "A..B" walks the same path as "A.B".
            string[] names = fullName.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            TreeNodeCollection scope = nodes;
            List<TreeNode> findNodes = new List<TreeNode>();
            for (int i = 0; i < names.Length; i++)
            {
                TreeNode node = FindNode(scope, names[i], ignoreCase);
                if (node == null)
                {
                    // On the first missing segment the nodes matched so far are returned, so
                    // "A.X.C" with no X yields just A, and an unmatched first segment yields an
                    // empty array.
                    return findNodes.ToArray();
                }
                findNodes.Add(node);
                scope = node.Nodes;
            }
            return findNodes.ToArray();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: wires AfterCheck and MouseDown to the handlers above and attaches the
        /// three menu items to the tree's context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TreeWrapper));
            this.tvCtrl = new TreeView();
            this.cmsForTree = new ContextMenuStrip(this.components);
            this.tsmiSelectAll = new ToolStripMenuItem();
            this.tsmiExpandAll = new ToolStripMenuItem();
            this.tsmiCollapseAll = new ToolStripMenuItem();
            this.cmsForTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvCtrl
            // 
            this.tvCtrl.CheckBoxes = true;
            this.tvCtrl.ContextMenuStrip = this.cmsForTree;
            this.tvCtrl.Dock = DockStyle.Fill;
            this.tvCtrl.Location = new Point(0, 0);
            this.tvCtrl.Name = "tvCtrl";
            this.tvCtrl.Size = new Size(150, 150);
            this.tvCtrl.TabIndex = 0;
            this.tvCtrl.AfterCheck += new TreeViewEventHandler(this.tvCtrl_AfterCheck);
            this.tvCtrl.MouseDown += new MouseEventHandler(this.tvCtrl_MouseDown);
            // 
            // cmsForTree
            // 
            this.cmsForTree.Items.AddRange(new ToolStripItem[] {
                this.tsmiSelectAll,
                this.tsmiExpandAll,
                this.tsmiCollapseAll});
            this.cmsForTree.Name = "cms1";
            this.cmsForTree.Size = new Size(125, 70);
            // 
            // tsmiSelectAll
            // 
            this.tsmiSelectAll.Image = (Image)resources.GetObject("tsmiSelectAll.Image");
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            this.tsmiSelectAll.Size = new Size(124, 22);
            this.tsmiSelectAll.Text = "全部选中";
            this.tsmiSelectAll.Click += new EventHandler(this.tsmiSelectAll_Click);
            // 
            // tsmiExpandAll
            // 
            this.tsmiExpandAll.Image = (Image)resources.GetObject("tsmiExpandAll.Image");
            this.tsmiExpandAll.Name = "tsmiExpandAll";
            this.tsmiExpandAll.Size = new Size(124, 22);
            this.tsmiExpandAll.Text = "全部展开";
            this.tsmiExpandAll.Click += new EventHandler(this.tsmiExpandAll_Click);
            // 
            // tsmiCollapseAll
            // 
            this.tsmiCollapseAll.Image = (Image)resources.GetObject("tsmiCollapseAll.Image");
            this.tsmiCollapseAll.Name = "tsmiCollapseAll";
            this.tsmiCollapseAll.Size = new Size(124, 22);
            this.tsmiCollapseAll.Text = "全部折叠";
            this.tsmiCollapseAll.Click += new EventHandler(this.tsmiCollapseAll_Click);
            // 
            // TreeWrapper
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tvCtrl);
            this.Name = "TreeWrapper";
            this.cmsForTree.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
