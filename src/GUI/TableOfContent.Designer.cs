namespace LANNOLOR.Chart.TOC.GUI
{
    public partial class TableOfContent
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowEditPanel;
        private DevExpress.XtraEditors.RadioGroup radioGroupRepresentation;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private System.Windows.Forms.ToolStripMenuItem tsmiRemoveItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoveUp;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoveDown;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditStyle1;
        private DevExpress.XtraTreeList.TreeList treeListStyles;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddFolderNode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoveToTop;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoveToBottom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiTarget;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoveToTarget;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoveTargetUpDown;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoveTargetUp;
        private System.Windows.Forms.ToolStripMenuItem tsmiMoveTargetDown;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableOfContent));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddFolderNode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiMoveToTop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoveToBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoveToTarget = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoveTargetUpDown = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoveTargetUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMoveTargetDown = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRemoveItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiShowEditPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.repositoryItemButtonEditStyle1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeListStyles = new DevExpress.XtraTreeList.TreeList();
            this.radioGroupRepresentation = new DevExpress.XtraEditors.RadioGroup();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditStyle1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListStyles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupRepresentation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddItem,
            this.tsmiAddFolderNode,
            this.toolStripSeparator1,
            this.tsmiMoveToTop,
            this.tsmiMoveToBottom,
            this.tsmiMoveUp,
            this.tsmiMoveDown,
            this.tsmiTarget,
            this.tsmiMoveTargetUpDown,
            this.tsmiRemoveItem,
            this.toolStripSeparator2,
            this.tsmiShowEditPanel});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(211, 258);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            // 
            // tsmiAddItem
            // 
            this.tsmiAddItem.Name = "tsmiAddItem";
            this.tsmiAddItem.Size = new System.Drawing.Size(210, 22);
            this.tsmiAddItem.Text = "Add item";
            this.tsmiAddItem.Click += new System.EventHandler(this.TsmiAddItem_Click);
            // 
            // tsmiAddFolderNode
            // 
            this.tsmiAddFolderNode.Name = "tsmiAddFolderNode";
            this.tsmiAddFolderNode.Size = new System.Drawing.Size(210, 22);
            this.tsmiAddFolderNode.Text = "Add folder node";
            this.tsmiAddFolderNode.Click += new System.EventHandler(this.TsmiAddFolderNode_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(207, 6);
            // 
            // tsmiMoveToTop
            // 
            this.tsmiMoveToTop.Name = "tsmiMoveToTop";
            this.tsmiMoveToTop.Size = new System.Drawing.Size(210, 22);
            this.tsmiMoveToTop.Text = "Favorite, move to top";
            this.tsmiMoveToTop.Click += new System.EventHandler(this.TsmiMoveToTop_Click);
            // 
            // tsmiMoveToBottom
            // 
            this.tsmiMoveToBottom.Name = "tsmiMoveToBottom";
            this.tsmiMoveToBottom.Size = new System.Drawing.Size(210, 22);
            this.tsmiMoveToBottom.Text = "No more longer a favorite";
            this.tsmiMoveToBottom.Click += new System.EventHandler(this.TsmiMoveToBottom_Click);
            // 
            // tsmiMoveUp
            // 
            this.tsmiMoveUp.Name = "tsmiMoveUp";
            this.tsmiMoveUp.Size = new System.Drawing.Size(210, 22);
            this.tsmiMoveUp.Text = "Move up";
            this.tsmiMoveUp.Click += new System.EventHandler(this.TsmiMoveUp_Click);
            // 
            // tsmiMoveDown
            // 
            this.tsmiMoveDown.Name = "tsmiMoveDown";
            this.tsmiMoveDown.Size = new System.Drawing.Size(210, 22);
            this.tsmiMoveDown.Text = "Move down";
            this.tsmiMoveDown.Click += new System.EventHandler(this.TsmiMoveDown_Click);
            // 
            // tsmiTarget
            // 
            this.tsmiTarget.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMoveToTarget});
            this.tsmiTarget.Name = "tsmiTarget";
            this.tsmiTarget.Size = new System.Drawing.Size(210, 22);
            this.tsmiTarget.Text = "Target";
            this.tsmiTarget.Click += new System.EventHandler(this.TsmiTarget_Click);
            // 
            // tsmiMoveToTarget
            // 
            this.tsmiMoveToTarget.Name = "tsmiMoveToTarget";
            this.tsmiMoveToTarget.Size = new System.Drawing.Size(118, 22);
            this.tsmiMoveToTarget.Text = "Move to";
            // 
            // tsmiMoveTargetUpDown
            // 
            this.tsmiMoveTargetUpDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMoveTargetUp,
            this.tsmiMoveTargetDown});
            this.tsmiMoveTargetUpDown.Name = "tsmiMoveTargetUpDown";
            this.tsmiMoveTargetUpDown.Size = new System.Drawing.Size(210, 22);
            this.tsmiMoveTargetUpDown.Text = "Move target";
            // 
            // tsmiMoveTargetUp
            // 
            this.tsmiMoveTargetUp.Name = "tsmiMoveTargetUp";
            this.tsmiMoveTargetUp.Size = new System.Drawing.Size(152, 22);
            this.tsmiMoveTargetUp.Text = "Up";
            this.tsmiMoveTargetUp.Click += new System.EventHandler(this.TsmiMoveTargetUp_Click);
            // 
            // tsmiMoveTargetDown
            // 
            this.tsmiMoveTargetDown.Name = "tsmiMoveTargetDown";
            this.tsmiMoveTargetDown.Size = new System.Drawing.Size(152, 22);
            this.tsmiMoveTargetDown.Text = "Down";
            this.tsmiMoveTargetDown.Click += new System.EventHandler(this.TsmiMoveTargetDown_Click);
            // 
            // tsmiRemoveItem
            // 
            this.tsmiRemoveItem.Name = "tsmiRemoveItem";
            this.tsmiRemoveItem.Size = new System.Drawing.Size(210, 22);
            this.tsmiRemoveItem.Text = "Remove";
            this.tsmiRemoveItem.Click += new System.EventHandler(this.TsmiRemoveItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(207, 6);
            // 
            // tsmiShowEditPanel
            // 
            this.tsmiShowEditPanel.CheckOnClick = true;
            this.tsmiShowEditPanel.Name = "tsmiShowEditPanel";
            this.tsmiShowEditPanel.Size = new System.Drawing.Size(210, 22);
            this.tsmiShowEditPanel.Text = "Show property panel";
            this.tsmiShowEditPanel.CheckedChanged += new System.EventHandler(this.TsmiShowPropertyPanel_CheckedChanged);
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController1_GetActiveObjectInfo);
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Appearance.Category.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.propertyGridControl1.Appearance.Category.Options.UseFont = true;
            this.propertyGridControl1.Appearance.ReadOnlyRow.ForeColor = System.Drawing.SystemColors.WindowText;
            this.propertyGridControl1.Appearance.ReadOnlyRow.Options.UseForeColor = true;
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEditStyle1});
            this.propertyGridControl1.ShowButtonMode = DevExpress.XtraVerticalGrid.ShowButtonModeEnum.ShowAlways;
            this.propertyGridControl1.Size = new System.Drawing.Size(417, 143);
            this.propertyGridControl1.TabIndex = 2;
            // 
            // repositoryItemButtonEditStyle1
            // 
            this.repositoryItemButtonEditStyle1.AutoHeight = false;
            this.repositoryItemButtonEditStyle1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.repositoryItemButtonEditStyle1.Name = "repositoryItemButtonEditStyle1";
            this.repositoryItemButtonEditStyle1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemButtonEditStyle1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RepositoryItemButtonEditStyle1_ButtonClick);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.splitContainerControl1.Panel1.Controls.Add(this.treeListStyles);
            this.splitContainerControl1.Panel1.Controls.Add(this.radioGroupRepresentation);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.propertyGridControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(417, 534);
            this.splitContainerControl1.SplitterPosition = 143;
            this.splitContainerControl1.TabIndex = 3;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // treeListStyles
            // 
            this.treeListStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListStyles.ContextMenuStrip = this.contextMenuStrip1;
            this.treeListStyles.Location = new System.Drawing.Point(0, 53);
            this.treeListStyles.Name = "treeListStyles";
            this.treeListStyles.Size = new System.Drawing.Size(413, 329);
            this.treeListStyles.TabIndex = 2;
            this.treeListStyles.ToolTipController = this.toolTipController1;
            this.treeListStyles.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeListStyles_DragDrop);
            this.treeListStyles.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeListStyles_DragOver);
            this.treeListStyles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeListStyles_MouseDown);
            // 
            // radioGroupRepresentation
            // 
            this.radioGroupRepresentation.Dock = System.Windows.Forms.DockStyle.Top;
            this.radioGroupRepresentation.EditValue = true;
            this.radioGroupRepresentation.Location = new System.Drawing.Point(0, 0);
            this.radioGroupRepresentation.Name = "radioGroupRepresentation";
            this.radioGroupRepresentation.Properties.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.radioGroupRepresentation.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupRepresentation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Show sources"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Drawing order")});
            this.radioGroupRepresentation.Size = new System.Drawing.Size(413, 53);
            this.radioGroupRepresentation.TabIndex = 0;
            this.radioGroupRepresentation.SelectedIndexChanged += new System.EventHandler(this.RadioGroupRepresentation_SelectedIndexChanged);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.InsertGalleryImage("additem_16x16.png", "office2013/actions/additem_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("office2013/actions/additem_16x16.png"), 0);
            this.imageCollection1.Images.SetKeyName(0, "additem_16x16.png");
            this.imageCollection1.InsertGalleryImage("movedown_16x16.png", "office2013/arrows/movedown_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("office2013/arrows/movedown_16x16.png"), 1);
            this.imageCollection1.Images.SetKeyName(1, "movedown_16x16.png");
            this.imageCollection1.InsertGalleryImage("moveup_16x16.png", "office2013/arrows/moveup_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("office2013/arrows/moveup_16x16.png"), 2);
            this.imageCollection1.Images.SetKeyName(2, "moveup_16x16.png");
            this.imageCollection1.InsertGalleryImage("delete_16x16.png", "office2013/edit/delete_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("office2013/edit/delete_16x16.png"), 3);
            this.imageCollection1.Images.SetKeyName(3, "delete_16x16.png");
            this.imageCollection1.InsertGalleryImage("article_16x16.png", "office2013/support/article_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("office2013/support/article_16x16.png"), 4);
            this.imageCollection1.Images.SetKeyName(4, "article_16x16.png");
            // 
            // TableOfContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "TableOfContent";
            this.Size = new System.Drawing.Size(417, 534);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditStyle1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListStyles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupRepresentation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
