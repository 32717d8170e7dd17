/*
 * Keeps a docked tree view in step with a drawing's object list and turns tree actions into events
 * for other code. RefreshExplorer patches the children of a single root node so that child index j
 * mirrors GraphicsList index j. Each child's Tag holds its object's integer ID, and the root's Tag
 * is an empty string. Selecting a child, or starting to drag one, raises TreeNodeClickEvent.
 * Drag-and-drop and the Up and Down buttons raise TreeNodeMoveEvent with a source and destination
 * index, leaving the reordering to subscribers; the next RefreshExplorer then shows the new order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using MultiLingual;
using System.Threading;
using System.Globalization;

namespace DockForms
{
    public partial class LabelExplorer : ToolWindow
    {

        /// <summary>
        /// Raised with the chosen child node; just before it fires, this window's Tag is set to
        /// that node's object ID.
        /// </summary>
        public delegate void TreeNodeClickEventHandler(object sender, TreeViewEventArgs e);
        public event TreeNodeClickEventHandler TreeNodeClickEvent;

        /// <summary>
        /// Carries index pairs only; this window never reorders its own nodes in response.
        /// </summary>
        public delegate void TreeNodeMoveEventHandler(object sender, NodeMoveEventArgs e);
        public event TreeNodeMoveEventHandler TreeNodeMoveEvent;

        public LabelExplorer()
        {
            // The UI culture is set before InitializeComponent so that the resource manager used
            // there loads texts for the default language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            InitializeComponent();

            // 刷新语言
            ChangeLang();
        }

        protected override void OnRightToLeftLayoutChanged(EventArgs e)
        {
            // Copies the window's mirroring setting onto the tree so both lay out the same way.
            tvLabelExplorer.RightToLeftLayout = this.RightToLeftLayout;
        }

        public void RefreshExplorer(string docName, DrawToolLib.DrawArea cArea)
        {
            // A different document name, or no name recorded yet, clears every child before the
            // list is walked.
            if (lastDocName.Length == 0 || !lastDocName.Equals(docName))
            {
                ResetExplorer(docName);
            }

            // The root is the node the designer loads from resources, so the tree is expected to
            // have at least this one node.
            TreeNode rootNode = tvLabelExplorer.Nodes[0];
            DrawToolLib.GraphicsList glist = cArea.GraphicsList;
            // i and j always advance together, so node index j is always compared with list index
            // i.
            for (int i = 0, j = 0; i < glist.Count; i++, j++)
            {
                DrawToolLib.DrawObject drawObj = glist[i];
                TreeNode curNode=null;
                if(rootNode.Nodes.Count>j)
                    curNode = rootNode.Nodes[j];

                // Example: the tree holds IDs [1,2,3] and the list holds [1,3]. Index 0 matches
                // and is only renamed. At index 1 the node holds 2, so a new node for 3 is
                // inserted there, giving [1,3,2,3]. The trim below then removes indexes 3 and 2,
                // leaving [1,3]. The cast requires every child Tag to be an int.
                if (curNode != null && drawObj.ID == (int)curNode.Tag)
                {
                    curNode.Text = drawObj.Name;
                }
                else
                {
                    TreeNode tn = new TreeNode(drawObj.Name);
                    tn.ImageKey = drawObj.KeyName;
                    tn.Tag = drawObj.ID;
                    tn.SelectedImageKey = tn.ImageKey;
                    rootNode.Nodes.Insert(j, tn);

                    // Only a newly inserted node picks up the object's selection; a matched node
                    // leaves the tree's selection as it was.
                    if (drawObj.Selected)
                        tvLabelExplorer.SelectedNode = tn;
                }
            }

            if (rootNode.Nodes.Count > glist.Count)
            {
                // Walks backward from the end so that each removal leaves the lower indexes still
                // to be removed unchanged.
                for (int i = rootNode.Nodes.Count - 1; i >= glist.Count; i--)
                    rootNode.Nodes.RemoveAt(i);
            }
            rootNode.Expand();
        }

        /// <summary>
        /// Empties the root and renames it; its empty-string Tag is what makes the select handler
        /// and both buttons ignore the root.
        /// </summary>
        public void ResetExplorer(string docName)
        {
            TreeNode rootNode = tvLabelExplorer.Nodes[0];
            rootNode.Text = docName;
            rootNode.ImageKey = "Doc";
            rootNode.SelectedImageKey = rootNode.ImageKey;
            rootNode.Tag = "";
            for (int i = rootNode.Nodes.Count - 1; i >= 0; i--)
            {
                rootNode.Nodes.RemoveAt(i);
            }
            lastDocName = docName;
        }

        /// <summary>
        /// Starts empty so the first RefreshExplorer always resets the tree.
        /// </summary>
        String lastDocName = "";

        private void NodeSelect()
        {
           
        }

        private void tvLabelExplorer_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode tn = tvLabelExplorer.SelectedNode;
            // The root's empty Tag fails the length test, so selecting the root raises no event.
            if (tn != null && tn.Tag != null && tn.Tag.ToString().Length > 0)
            {
                TreeNodeClickHandler(tn);
            }
        }

        private void TreeNodeClickHandler(TreeNode tn)
        {
            TreeViewEventArgs tvea = new TreeViewEventArgs(tn);
            TreeNodeClickEventHandler nodeEventHandler = TreeNodeClickEvent;
            this.Tag = tn.Tag;
            if (nodeEventHandler != null)
            {
                nodeEventHandler(this, tvea);
            }
        }

        private void tvLabelExplorer_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode tn = e.Item as TreeNode;
            // The root has no parent and so cannot be dragged. The click event is raised first, so
            // subscribers treat the dragged object as the chosen one before the drag loop starts.
            if (e.Button == MouseButtons.Left && tn != null && tn.Parent != null)
            {
                TreeNodeClickHandler(tn);
                tvLabelExplorer.DoDragDrop(tn, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link);
            }
        }

        private void tvLabelExplorer_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag that enters the tree is offered as a move, whatever data it carries.
            e.Effect = DragDropEffects.Move;
        }

        private void tvLabelExplorer_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                // Drop coordinates arrive in screen space and are mapped to the tree's client area
                // before hit-testing.
                Point pos = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode target = ((TreeView)sender).GetNodeAt(pos);
                if (target == null) return;

                TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                // Dropping a node on itself or on the root does nothing. Otherwise the source and target
                // positions go to the move event.
                if (target.Parent != null && (int)node.Tag != (int)target.Tag)
                {
                    MoveNodeHandler(node.Index, target.Index);
                }
            }
        }

        private void toolStripDown_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvLabelExplorer.SelectedNode;
            // The root fails the tag test first, so tn.Parent is not null by the time it is read.
            // The last child cannot move down. Example: a child at index 1 raises (1, 3), a
            // destination two places on, while Up below uses one place back.
            if (tn != null && tn.Tag != null && tn.Tag.ToString().Length > 0 && tn.Index != (tn.Parent.Nodes.Count - 1) && tn.Level != 0)
            {
                MoveNodeHandler(tn.Index, tn.Index + 2);
            }
           
        }

        private void toolStripUp_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvLabelExplorer.SelectedNode;
            // The first child cannot move up. Example: a child at index 1 raises (1, 0).
            if (tn != null && tn.Tag != null && tn.Tag.ToString().Length > 0 && tn.Index != 0&&tn.Level!=0)
            {
                MoveNodeHandler(tn.Index, tn.Index - 1);
            }
        }

        private void MoveNodeHandler(int sindex, int dindex)
        {
            // Copying the event to a local before the null test means the handler list cannot
            // change between the test and the call.
            TreeNodeMoveEventHandler nodeMoveEvent = TreeNodeMoveEvent;
            NodeMoveEventArgs nodeMoveEventArgs = new NodeMoveEventArgs(sindex, dindex);
            if (nodeMoveEvent != null)
            {
                nodeMoveEvent(this, nodeMoveEventArgs);
            }
        }

        // 刷新语言
        private void ChangeLang()
        {
            Localization.RefreshFormLanguage(this);
            Localization.RefreshToolbarLanguage(toolStrip1);
        }
    }

    /// <summary>
    /// Holds source and destination child indexes, which RefreshExplorer keeps equal to positions
    /// in the graphics list.
    /// </summary>
    public class NodeMoveEventArgs : EventArgs
    {
        /// <summary>
        /// 源索引
        /// </summary>
        public int SourceIndex { get; set; }

        /// <summary>
        /// 目标索引
        /// </summary>
        public int DestIndex { get; set; }

        public NodeMoveEventArgs(int sindex, int dindex)
        {
            SourceIndex = sindex;
            DestIndex = dindex;
        }
    }

}
