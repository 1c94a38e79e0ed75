/*
 * Shows a website folder as a checkbox tree of directories and files, using the check behaviour of
 * TreeWrapper. BuildTree walks the folder once and tags every node with its DirectoryInfo or
 * FileInfo. The Check methods then tick nodes by name, and CheckedNodes and AllDirNodes read the
 * tags back out. FindNode maps a dotted name onto a path under WebSiteDir and searches the built
 * tree for it. File icons are cached in the image list per extension as files are added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VALRELIO.Studio.Extensibility.Utils;

namespace VALRELIO.Studio.Extensibility.Controls
{
    /// <summary>
    /// 用来选择文件列表
    /// </summary>
    public class SelectFileTree : TreeWrapper
    {
        /// <summary>
        /// Skipped only among the root folder's direct subfolders, compared case-sensitively.
        /// </summary>
        private List<string> _filterRootFolders = new List<string> { "Properties", "bin", "obj", "Workspace" };
        /// <summary>
        /// Skipped at every depth below the root, through the predicate passed to RecursiveAddNode.
        /// </summary>
        private List<string> _filterFolders = new List<string> { ".svn" };

        private DirectoryInfo _webSiteDir;

        private IContainer components;
        private ImageList imageListTreeNode;

        /// <summary>
        /// 所有树列表
        /// </summary>
        public FileInfo[] CheckedNodes
        {
            // Only checked file nodes are returned; checked directories are left out.
            get
            {
                return GetCheckedNodes<FileInfo>(TreeView.Nodes);
            }
        }

        public DirectoryInfo[] AllDirNodes
        {
            // Every directory node, checked or not, including the root.
            get
            {
                return GetAllNodes<DirectoryInfo>(TreeView.Nodes);
            }
        }

        public DirectoryInfo WebSiteDir
        {
            get { return _webSiteDir; }
            set { _webSiteDir = value; }
        }

        public SelectFileTree()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns without change when the folder is missing; each call appends a new root, and the
        /// Check methods look only at the first one.
        /// </summary>
        public void BuildTree(DirectoryInfo webSiteDir, string metaProjRootNamespace)
        {
            if (webSiteDir == null || !Directory.Exists(webSiteDir.FullName))
            {
                return;
            }
            this._webSiteDir = webSiteDir;
            TreeView.ImageList = imageListTreeNode;
            TreeNode rootNode = BuildNodes(webSiteDir);
            TreeView.Nodes.Add(rootNode);
        }

        private TreeNode BuildNodes(DirectoryInfo rootDir)
        {
            // Files lying directly in the root folder get no nodes; files are added only inside
            // subdirectory nodes.
            TreeNode rootNode = CreateTreeNode(rootDir);
            var dirs = rootDir.GetDirectories();
            List<DirectoryInfo> filteredDirectoryInfoList = new List<DirectoryInfo>();
            for (int i = 0; i < dirs.Length; i++)
            {
                if (!_filterRootFolders.Contains(dirs[i].Name))
                {
                    filteredDirectoryInfoList.Add(dirs[i]);
                }
            }
            RecursiveAddNode(rootNode, filteredDirectoryInfoList, dirName => !_filterFolders.Contains(dirName));
            return rootNode;
        }

        private void RecursiveAddNode(TreeNode parentNode, IEnumerable<DirectoryInfo> sources, Func<string, bool> predicate)
        {
            foreach (var source in sources)
            {
                // A null predicate accepts every folder; a rejected folder drops its whole
                // subtree.
                if (predicate == null || predicate(source.Name))
                {
                    TreeNode subNode = CreateTreeNode(source);
                    parentNode.Nodes.Add(subNode);
                    var dirs = source.GetDirectories();
                    if (dirs.Length > 0)
                    {
                        // Subfolders are added before the folder's files, so folder children come
                        // first under each node.
                        RecursiveAddNode(subNode, dirs, predicate);
                    }
                    AddFileNode(subNode, source);
                }
            }
        }

        private void AddFileNode(TreeNode parentNode, DirectoryInfo parentDir)
        {
            var files = parentDir.GetFiles();
            foreach (var file in files)
            {
                AddFileIcon(file);
                TreeNode fileNode = CreateTreeNode(file);
                parentNode.Nodes.Add(fileNode);
            }
        }

        private void AddFileIcon(FileInfo file)
        {
            string extension = file.Extension;
            // The first file seen with an extension supplies the icon for every later file sharing
            // it, since nodes refer to images by extension key.
            if (!imageListTreeNode.Images.ContainsKey(extension))
            {
                Icon icon = FileInfoUtils.GetSmallIcon(file.FullName);
                imageListTreeNode.Images.Add(extension, icon);
            }
        }

        private TreeNode CreateTreeNode(DirectoryInfo dir)
        {
            TreeNode node = new TreeNode(dir.Name);
            node.Tag = dir;
            // Matches the key given to the first image of the stream in InitializeComponent.
            node.ImageKey = node.SelectedImageKey = "Dir";
            return node;
        }

        private TreeNode CreateTreeNode(FileInfo file)
        {
            TreeNode node = new TreeNode(file.Name);
            node.Tag = file;
            node.ImageKey = node.SelectedImageKey = file.Extension;
            return node;
        }

        /// <summary>
        /// 选择通用包节点
        /// </summary>
        public void CheckCommonNode()
        {
            if (TreeView.Nodes.Count == 0)
            {
                return;
            }
            TreeView.Nodes[0].Expand();
            // Searches only the root's direct children, case-sensitively; checking the node also
            // checks its ancestors through TreeWrapper's AfterCheck handler.
            TreeNode commonNode = FindNode(TreeView.Nodes[0].Nodes, "Common");
            if (commonNode != null)
            {
                commonNode.Checked = true;
                CheckChildNodes(commonNode);
            }
        }

        /// <summary>
        /// 多层包节点
        /// </summary>
        public void CheckMetaProjNodes(string metaProjRootNamespace)
        {
            if (TreeView.Nodes.Count == 0)
            {
                return;
            }
            TreeView.Nodes[0].Expand();
            // For example, "A.B.C" follows root, A, B, C; if C is missing, the two nodes found are
            // expanded and B is checked with its subtree.
            TreeNode[] findNodes = FindHierarchyNode(TreeView.Nodes[0].Nodes, metaProjRootNamespace);
            for (int i = 0; i < findNodes.Length; i++)
            {
                findNodes[i].Expand();
                if (i == findNodes.Length - 1) /*Checked 最后一项*/
                {
                    findNodes[i].Checked = true;
                    CheckChildNodes(findNodes[i]);
                }
            }
        }

        /// <summary>
        /// 查找完全限定名文件对应的节点
        /// </summary>
        public TreeNode FindNode(string metaFullName, bool ignoreCase = false)
        {
            if (WebSiteDir == null || string.IsNullOrWhiteSpace(metaFullName))
            {
                return null;
            }
            // Every dot becomes a separator, dots before extensions included: on Windows
            // "Common.Page" is looked for as Common\Page under WebSiteDir.
            var fsFullName = metaFullName.Replace('.', Path.DirectorySeparatorChar);

            return RecursiveFindNode(TreeView.Nodes, fsFullName, ignoreCase);
        }

        /// <summary>
        /// 根据节点遍历查找匹配的完全限定名
        /// </summary>
        private TreeNode RecursiveFindNode(TreeNodeCollection nodes, string fullName, bool ignoreCase = false)
        {
            TreeNode findedNode = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                var path = "";
                if (nodes[i].Tag is DirectoryInfo)
                {
                    path = (nodes[i].Tag as DirectoryInfo).FullName;
                }
                else if (nodes[i].Tag is FileInfo)
                {
                    path = (nodes[i].Tag as FileInfo).FullName;
                }

                // Each node's full path is compared with WebSiteDir joined to the relative name;
                // the first match in depth-first order wins.
                if (string.Compare(Path.Combine(WebSiteDir.FullName, fullName), path, ignoreCase) == 0)
                {
                    return nodes[i];
                }
                if (nodes[i].Nodes.Count > 0)
                {
                    findedNode = RecursiveFindNode(nodes[i].Nodes, fullName, ignoreCase);
                }
                if (findedNode != null)
                {
                    return findedNode;
                }
            }
            return findedNode;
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
        /// Designer setup: loads the image stream from resources and names its first image Dir, the
        /// key used for folder nodes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectFileTree));
            this.imageListTreeNode = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageListTreeNode
            // 
            this.imageListTreeNode.ImageStream = (ImageListStreamer)resources.GetObject("imageListTreeNode.ImageStream");
            this.imageListTreeNode.TransparentColor = Color.Transparent;
            this.imageListTreeNode.Images.SetKeyName(0, "Dir");
            // 
            // SelectFileTree
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "SelectFileTree";
            this.ResumeLayout(false);
        }
    }
}
