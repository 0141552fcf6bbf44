// Stand-in for the outside library LANNOLOR.MapSuite.UserControls (not the real product; see README).
namespace LANNOLOR.MapSuite.UserControls.Symbology
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Edits a symbology in a property grid; Apply raises ApplyButtonClick.</summary>
    public class SymbolSettingView : UserControl
    {
        private readonly Label label = new Label { Dock = DockStyle.Top, Height = 20 };

        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        private readonly Button applyButton = new Button { Dock = DockStyle.Bottom, Text = "Apply", Height = 28 };

        /// <summary>Creates a new SymbolSettingView.</summary>
        public SymbolSettingView()
        {
            this.applyButton.Click += (s, e) => this.ApplyButtonClick?.Invoke(this, EventArgs.Empty);
            this.Controls.AddRange(new Control[] { this.propertyGrid, this.label, this.applyButton });
        }

        /// <summary>Gets or sets the scroll size; the view always fits its own size instead.</summary>
        public new Size AutoScrollMinSize { get; set; }

        /// <summary>Occurs when the user clicks Apply.</summary>
        public event EventHandler ApplyButtonClick;

        /// <summary>Gets or sets whether the caption naming the symbology is shown.</summary>
        [DefaultValue(true)]
        public bool LabelEnable
        {
            get { return this.label.Visible; }
            set { this.label.Visible = value; }
        }

        /// <summary>Gets or sets whether the symbology can be edited.</summary>
        [DefaultValue(true)]
        public bool SymbologyEnable
        {
            get { return this.propertyGrid.Enabled; }
            set { this.propertyGrid.Enabled = value; }
        }

        /// <summary>Gets or sets the symbology, edited in place.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SymbologyProperty
        {
            get
            {
                return this.propertyGrid.SelectedObject;
            }

            set
            {
                this.propertyGrid.SelectedObject = value;
                this.label.Text = value?.ToString();
            }
        }
    }
}
