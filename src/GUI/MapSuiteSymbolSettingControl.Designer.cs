namespace LANNOLOR.Chart.TOC.GUI
{
    partial class MapSuiteSymbolSettingControl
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
            this.symbolSettingView1 = new LANNOLOR.MapSuite.UserControls.Symbology.SymbolSettingView();
            this.SuspendLayout();
            // 
            // symbolSettingView1
            // 
            this.symbolSettingView1.AutoScroll = true;
            this.symbolSettingView1.AutoScrollMinSize = new System.Drawing.Size(920, 410);
            this.symbolSettingView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.symbolSettingView1.LabelEnable = true;
            this.symbolSettingView1.Location = new System.Drawing.Point(0, 0);
            this.symbolSettingView1.Name = "symbolSettingView1";
            this.symbolSettingView1.Size = new System.Drawing.Size(923, 521);
            this.symbolSettingView1.SymbologyEnable = true;
            this.symbolSettingView1.TabIndex = 0;
            this.symbolSettingView1.ApplyButtonClick += new System.EventHandler(this.symbolSettingView1_ApplyButtonClick);
            // 
            // MapSuiteSymbolSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.symbolSettingView1);
            this.Name = "MapSuiteSymbolSettingControl";
            this.Size = new System.Drawing.Size(923, 521);
            this.ResumeLayout(false);

        }

        #endregion

        private LANNOLOR.MapSuite.UserControls.Symbology.SymbolSettingView symbolSettingView1;
    }
}
