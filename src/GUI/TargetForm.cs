using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace LANNOLOR.Chart.TOC.GUI
{
    /// <summary>
    /// Dialog that shows an item and lets the user pick one of the targets or type a new one.
    /// </summary>
    public partial class TargetForm : XtraForm
    {
        /// <summary>
        /// Creates a new TargetForm.
        /// </summary>
        public TargetForm()
        {
            InitializeComponent();
            ShowIcon = false;
        }

        /// <summary>
        /// Gets or sets the caption of the target field.
        /// </summary>
        public string TargetItemTitle
        {
            get { return labelTarget.Text; }
            set { labelTarget.Text = value; }
        }

        /// <summary>
        /// Gets or sets the shown name of the item.
        /// </summary>
        public string ItemName
        {
            get { return textBoxName.Text; }
            set { textBoxName.Text = value; }
        }

        /// <summary>
        /// Gets or sets the shown title of the item.
        /// </summary>
        public string ItemTitle
        {
            get { return textBoxTitle.Text; }
            set { textBoxTitle.Text = value; }
        }

        /// <summary>
        /// Sets the targets to choose from.
        /// </summary>
        public List<string> Targets
        {
            set
            {
                comboBoxTarget.Items.Clear();
                comboBoxTarget.Items.AddRange(value.ToArray());
            }
        }

        /// <summary>
        /// Gets or sets the chosen or typed target.
        /// </summary>
        public string CurrentTarget
        {
            get { return comboBoxTarget.Text; }
            set { comboBoxTarget.Text = value; }
        }
    }
}
