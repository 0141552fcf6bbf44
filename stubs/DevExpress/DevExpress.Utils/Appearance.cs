// Stand-in for DevExpress.Utils appearance settings (see README): only the members this
// project's code calls.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Vertical alignment of a cell's text.
    /// </summary>
    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }

    /// <summary>
    /// Which of the appearance values are used.
    /// </summary>
    public class AppearanceOptions
    {
        public bool UseFont { get; set; }

        public bool UseForeColor { get; set; }

        public bool UseBackColor { get; set; }
    }

    /// <summary>
    /// Text layout settings of an appearance.
    /// </summary>
    public class TextOptions
    {
        public VertAlignment VAlignment { get; set; }
    }

    /// <summary>
    /// Font and colours used to paint an element; a null Font means the control's font.
    /// </summary>
    public class AppearanceObject
    {
        private Font _font;

        public AppearanceObject()
        {
            this.Options = new AppearanceOptions();
            this.TextOptions = new TextOptions();
        }

        public Font Font
        {
            get { return _font ?? Control.DefaultFont; }
            set { _font = value; }
        }

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Stand-in for the skinned form: a plain Form.
    /// </summary>
    public class XtraForm : Form
    {
    }
}
