namespace DockForms
{
    partial class LabelExplorer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView tvLabelExplorer;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripDown;
        private System.Windows.Forms.ToolStripButton toolStripUp;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelExplorer));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvLabelExplorer = new System.Windows.Forms.TreeView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripUp = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Page");
            this.imageList1.Images.SetKeyName(1, "Line");
            this.imageList1.Images.SetKeyName(2, "LineVertical");
            this.imageList1.Images.SetKeyName(3, "LineHorizontal");
            this.imageList1.Images.SetKeyName(4, "Rectangle");
            this.imageList1.Images.SetKeyName(5, "RoundRectangle");
            this.imageList1.Images.SetKeyName(6, "Diamond");
            this.imageList1.Images.SetKeyName(7, "Ellipse");
            this.imageList1.Images.SetKeyName(8, "Triangle");
            this.imageList1.Images.SetKeyName(9, "SolidRectangle");
            this.imageList1.Images.SetKeyName(10, "WinText");
            this.imageList1.Images.SetKeyName(11, "TimeText");
            this.imageList1.Images.SetKeyName(12, "BarCode");
            this.imageList1.Images.SetKeyName(13, "QRCode");
            this.imageList1.Images.SetKeyName(14, "Image");
            // 
            // tvLabelExplorer
            // 
            this.tvLabelExplorer.AllowDrop = true;
            resources.ApplyResources(this.tvLabelExplorer, "tvLabelExplorer");
            this.tvLabelExplorer.ImageList = this.imageList1;
            this.tvLabelExplorer.Name = "tvLabelExplorer";
            this.tvLabelExplorer.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvLabelExplorer.Nodes")))});
            this.tvLabelExplorer.StateImageList = this.imageList1;
            this.tvLabelExplorer.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvLabelExplorer_ItemDrag);
            this.tvLabelExplorer.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvLabelExplorer_AfterSelect);
            this.tvLabelExplorer.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvLabelExplorer_DragDrop);
            this.tvLabelExplorer.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvLabelExplorer_DragEnter);
            // 
            // toolStrip1
            // 
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDown,
            this.toolStripUp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Tag = "Move";
            // 
            // toolStripDown
            // 
            this.toolStripDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripDown, "toolStripDown");
            this.toolStripDown.Image = global::DockForms.Properties.Resources.Down;
            this.toolStripDown.Name = "toolStripDown";
            this.toolStripDown.Click += new System.EventHandler(this.toolStripDown_Click);
            // 
            // toolStripUp
            // 
            this.toolStripUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripUp, "toolStripUp");
            this.toolStripUp.Image = global::DockForms.Properties.Resources.Up;
            this.toolStripUp.Name = "toolStripUp";
            this.toolStripUp.Click += new System.EventHandler(this.toolStripUp_Click);
            // 
            // LabelExplorer
            // 
            resources.ApplyResources(this, "$this");
            this.CloseButtonVisible = false;
            this.Controls.Add(this.tvLabelExplorer);
            this.Controls.Add(this.toolStrip1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.HideOnClose = true;
            this.Name = "LabelExplorer";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
