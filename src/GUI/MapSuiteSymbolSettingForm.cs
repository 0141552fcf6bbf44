/*
 * Dialog wrapper around the symbol setting control. Apply sets DialogResult to OK and closes the
 * form, so ShowDialog reports OK only through Apply. The symbology property passes straight
 * through to the control.
 */
using System;
using DevExpress.XtraEditors;
using LANNOLOR.Chart.TOC.Interface;

namespace LANNOLOR.Chart.TOC.GUI
{
    public partial class MapSuiteSymbolSettingForm : XtraForm
    {
        public MapSuiteSymbolSettingForm()
        {
            InitializeComponent();
            ShowIcon = false;
            mapSuiteSymbolSettingControl1.OnApply += new EventHandler(MapSuiteSymbolSettingControl1_OnApply);
        }

        void MapSuiteSymbolSettingControl1_OnApply(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        public IMapSuiteSymbology MapSuiteSymbology
        {
            get { return mapSuiteSymbolSettingControl1.MapSuiteSymbology; }
            set { mapSuiteSymbolSettingControl1.MapSuiteSymbology = value; }
        }
    }
}
