namespace LANNOLOR.Chart.TOC.GUI
{
	partial class StyleSettingsControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.gridControlStyles = new DevExpress.XtraGrid.GridControl();
			this.gridViewStyles = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.repositoryItemButtonEditStyle1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlStyles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewStyles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditStyle1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControlStyles
			// 
			this.gridControlStyles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlStyles.Location = new System.Drawing.Point(0, 0);
			this.gridControlStyles.MainView = this.gridViewStyles;
			this.gridControlStyles.Name = "gridControlStyles";
			this.gridControlStyles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemButtonEditStyle1});
			this.gridControlStyles.Size = new System.Drawing.Size(417, 189);
			this.gridControlStyles.TabIndex = 1;
			this.gridControlStyles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridViewStyles});
			// 
			// gridViewStyles
			// 
			this.gridViewStyles.Appearance.SelectedRow.BackColor = System.Drawing.Color.Transparent;
			this.gridViewStyles.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewStyles.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
			this.gridViewStyles.GridControl = this.gridControlStyles;
			this.gridViewStyles.Name = "gridViewStyles";
			this.gridViewStyles.OptionsDetail.ShowDetailTabs = false;
			this.gridViewStyles.OptionsView.ShowGroupPanel = false;
			// 
			// repositoryItemButtonEditStyle1
			// 
			this.repositoryItemButtonEditStyle1.AutoHeight = false;
			this.repositoryItemButtonEditStyle1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
			this.repositoryItemButtonEditStyle1.Name = "repositoryItemButtonEditStyle1";
			this.repositoryItemButtonEditStyle1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.repositoryItemButtonEditStyle1.Click += new System.EventHandler(this.RepositoryItemButtonEditStyle1_Click);
			// 
			// StyleSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridControlStyles);
			this.Name = "StyleSettingsControl";
			this.Size = new System.Drawing.Size(417, 189);
			((System.ComponentModel.ISupportInitialize)(this.gridControlStyles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewStyles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditStyle1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraGrid.GridControl gridControlStyles;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewStyles;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditStyle1;
	}
}
