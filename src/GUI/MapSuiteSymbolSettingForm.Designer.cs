namespace LANNOLOR.Chart.TOC.GUI
{
    partial class MapSuiteSymbolSettingForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mapSuiteSymbolSettingControl1 = new LANNOLOR.Chart.TOC.GUI.MapSuiteSymbolSettingControl();
            this.SuspendLayout();
            // 
            // mapSuiteSymbolSettingControl1
            // 
            this.mapSuiteSymbolSettingControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapSuiteSymbolSettingControl1.Location = new System.Drawing.Point(0, 0);
            this.mapSuiteSymbolSettingControl1.Name = "mapSuiteSymbolSettingControl1";
            this.mapSuiteSymbolSettingControl1.Size = new System.Drawing.Size(727, 463);
            this.mapSuiteSymbolSettingControl1.TabIndex = 0;
            // 
            // MapSuiteSymbolSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(727, 463);
            this.Controls.Add(this.mapSuiteSymbolSettingControl1);
            this.Name = "MapSuiteSymbolSettingForm";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion

        private MapSuiteSymbolSettingControl mapSuiteSymbolSettingControl1;
    }
}
