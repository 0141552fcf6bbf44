/*
 * Hosts a symbol setting view and exposes its symbology as IMapSuiteSymbology. It also turns the
 * view's Apply button click into this control's OnApply event, so a hosting form can react.
 */
using System;
using System.Windows.Forms;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Chart.TOC.GUI
{
    public partial class MapSuiteSymbolSettingControl : UserControl
    {
        private readonly MapSuitePresenter _mapSuiteDataPresenter;

        /// <summary>
        /// Creates a new MapSuiteSymbolSettingControl.
        /// </summary>
        public MapSuiteSymbolSettingControl()
        {
            InitializeComponent();
            _mapSuiteDataPresenter = new MapSuitePresenter();
        }

        /// <summary>
        /// Gets or sets the map suite symbology.
        /// </summary>
        public IMapSuiteSymbology MapSuiteSymbology
        {
            // Because of the as-cast, the getter returns null when the view holds something that
            // is not an IMapSuiteSymbology.
            get { return symbolSettingView1.SymbologyProperty as IMapSuiteSymbology; }
            set { symbolSettingView1.SymbologyProperty = value; }
        }

        private void symbolSettingView1_ApplyButtonClick(object sender, EventArgs e)
        {
            _OnApply();
        }

        public event EventHandler OnApply;
        private void _OnApply()
        {
            // With no subscribers nothing happens. The sender passed on is this control, not the
            // inner view.
            if (OnApply != null) OnApply(this, new EventArgs());
        }
    }
}
