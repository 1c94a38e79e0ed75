/*
 * UI tests for TreeWrapper and SelectFileTree. Open docks each control in a form and shows it
 * before any node work, and Dispose closes the form. The website tests build folders under a
 * per-instance temp path. They check that BuildTree leaves out Properties, bin, obj, Workspace and
 * .svn content, that CheckCommonNode and CheckMetaProjNodes pre-check the Common files and the
 * namespace folder, and that nodes are found by dotted paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VALRELIO.Studio.Extensibility.Controls;
using Xunit;

namespace VALRELIO.Studio.Extensibility.Tests
{
    public class TreeTests : IDisposable
    {
        private readonly Form _form = new Form();
        /// <summary>
        /// Site sits inside a GUID folder, and Dispose deletes that whole parent.
        /// </summary>
        private readonly string _site = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Site");

        private T Open<T>(T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            _form.Controls.Add(control);
            // Showing the form creates the window handles that node bounds and mouse hit testing
            // rely on.
            _form.Show();
            return control;
        }

        public void Dispose()
        {
            _form.Dispose();
            // Only tests that built the site have a folder to delete.
            if (Directory.Exists(_site))
            {
                Directory.Delete(Path.GetDirectoryName(_site), true);
            }
        }

        [Fact]
        public void TreeWrapper_CheckingFollowsTheHierarchy_AndReportsTotals()
        {
            var tree = Open(new TreeWrapper());
            TreeNode a = tree.TreeView.Nodes.Add("A");
            TreeNode b = a.Nodes.Add("B");
            TreeNode c = b.Nodes.Add("C");
            a.Nodes.Add("D");
            int total = 0, checkedCount = 0;
            // The callback receives the changed node, the total node count and the checked count.
            tree.OnCheckedChanged = (node, all, count) => { total = all; checkedCount = count; };

            // Checking leaf C also checks its ancestors B and A, so 3 of the 4 nodes are checked.
            c.Checked = true;
            Assert.True(a.Checked && b.Checked);
            Assert.Equal(4, total);
            Assert.Equal(3, checkedCount);

            // Unchecking B also unchecks its child C, while A stays checked, which leaves 1.
            b.Checked = false;
            Assert.False(c.Checked);
            Assert.True(a.Checked);
            Assert.Equal(1, checkedCount);

            tree.ChangeAllNodesCheckState(true);
            Assert.Equal(4, tree.CheckedNodesCount);
            tree.ChangeAllNodesCheckState(false);
            Assert.Equal(0, tree.CheckedNodesCount);

            // Matching follows the dotted path as far as it goes, so "A.X.C" stops at A. Names are
            // case-sensitive unless the last argument is true.
            Assert.Equal(new[] { a, b }, TreeWrapper.FindHierarchyNode(tree.TreeView.Nodes, "A.B"));
            Assert.Equal(new[] { a }, TreeWrapper.FindHierarchyNode(tree.TreeView.Nodes, "A.X.C"));
            Assert.Empty(TreeWrapper.FindHierarchyNode(tree.TreeView.Nodes, "a.b"));
            Assert.Equal(new[] { a, b }, TreeWrapper.FindHierarchyNode(tree.TreeView.Nodes, "a.b", true));
        }

        [Fact]
        public void TreeWrapper_ContextMenuActsOnTheRightClickedNode()
        {
            var tree = Open(new TreeWrapper());
            TreeNode a = tree.TreeView.Nodes.Add("A");
            TreeNode b = a.Nodes.Add("B");
            b.Nodes.Add("C");
            ToolStripItemCollection menu = tree.TreeView.ContextMenuStrip.Items;

            var click = new MouseEventArgs(MouseButtons.Right, 1, a.Bounds.X + 1, a.Bounds.Y + 1, 0);
            // OnMouseDown is called through reflection to simulate a right-click on A, which
            // selects it for the menu.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree.TreeView, new object[] { click });
            Assert.Same(a, tree.TreeView.SelectedNode);

            // Menu item 1 expands everything under the selected node, item 2 collapses it, and
            // item 0 checks A, B and C, which makes 3.
            menu[1].PerformClick();
            Assert.True(a.IsExpanded && b.IsExpanded);
            menu[2].PerformClick();
            Assert.False(a.IsExpanded);
            menu[0].PerformClick();
            Assert.Equal(3, tree.CheckedNodesCount);
        }

        private SelectFileTree BuildSite()
        {
            // The chosen paths cover project folders that must be left out, a .svn folder inside
            // the namespace folder, and a sibling folder A/C that must stay unchecked.
            foreach (string file in new[] { "Properties/AssemblyInfo.cs", "bin/Site.dll", "obj/x.cache", "Workspace/w.txt",
                "Common/common.js", "Common/Style/site.css", "A/B/Page.aspx", "A/B/.svn/entries", "A/C/README" })
            {
                string path = Path.Combine(_site, file);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, file);
            }
            var tree = Open(new SelectFileTree());
            tree.BuildTree(new DirectoryInfo(_site), "A.B");
            return tree;
        }

        [Fact]
        public void SelectFileTree_BuildsTheWebsite_AndChecksCommonAndTheProject()
        {
            SelectFileTree tree = BuildSite();
            tree.CheckCommonNode();
            tree.CheckMetaProjNodes("A.B");

            TreeNode root = tree.TreeView.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(new[] { "A", "Common" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
            // AllDirNodes includes the root Site folder as well as the nested Style folder.
            Assert.Equal(new[] { "A", "B", "C", "Common", "Site", "Style" }, tree.AllDirNodes.Select(d => d.Name).OrderBy(n => n));
            // An ordinal sort is used because the names differ in case, so "Page.aspx" sorts
            // before the lower-case names.
            Assert.Equal(new[] { "Page.aspx", "common.js", "site.css" }, tree.CheckedNodes.Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
            // The namespace folder's ancestor is expanded, while its sibling A.C stays unchecked.
            Assert.True(tree.FindNode("A").IsExpanded);
            Assert.False(tree.FindNode("A.C").Checked);

            TreeNode page = tree.FindNode("A.B").Nodes.Cast<TreeNode>().Single();
            // A file node's image key is its extension, and that key is registered in the tree's
            // ImageList.
            Assert.Equal(".aspx", page.ImageKey);
            Assert.True(tree.TreeView.ImageList.Images.ContainsKey(".aspx"));
            // Dotted paths also reach file nodes, and the true flag ignores case. Unknown or blank
            // paths give null.
            Assert.Equal("README", tree.FindNode("a.c.readme", true).Text);
            Assert.Null(tree.FindNode("A.X"));
            Assert.Null(tree.FindNode(" "));
        }

        [Fact]
        public void SelectFileTree_WithoutAWebsite_StaysEmpty()
        {
            var tree = Open(new SelectFileTree());
            // With no website folder, building and checking leave the tree empty and do not throw.
            tree.BuildTree(new DirectoryInfo(_site), "A.B");
            tree.CheckCommonNode();
            tree.CheckMetaProjNodes("A.B");

            Assert.Empty(tree.TreeView.Nodes);
            Assert.Null(tree.FindNode("A"));
        }
    }
}
