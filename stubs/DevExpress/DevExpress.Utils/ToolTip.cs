// Stand-in for DevExpress.Utils.ToolTipController (see README): only the members this project's code calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Handler of ToolTipController.GetActiveObjectInfo.</summary>
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks which object is under the pointer of a control; setting Info shows its hint.</summary>
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point controlMousePosition)
        {
            this.SelectedControl = control;
            this.ControlMousePosition = controlMousePosition;
        }

        public Control SelectedControl { get; private set; }

        public Point ControlMousePosition { get; private set; }

        public ToolTipControlInfo Info { get; set; }
    }

    /// <summary>The object a hint belongs to and the hint's text.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            this.Object = obj;
            this.Text = text;
        }

        public object Object { get; private set; }

        public string Text { get; private set; }
    }

    /// <summary>Shows hints for controls that ask it on mouse moves, after a short delay.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();

        private readonly Timer _timer = new Timer { Interval = 500 };

        private Control _control;

        private Point _point;

        private string _text;

        public ToolTipController()
        {
            _timer.Tick += (s, e) =>
            {
                _timer.Stop();
                _toolTip.Show(_text, _control, _point.X + 12, _point.Y + 20, 5000);
            };
        }

        public ToolTipController(IContainer container) : this()
        {
            container.Add(this);
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>
        /// Called by a control when the pointer moves over it: raises GetActiveObjectInfo and shows the
        /// hint it gives (hiding the old one when there is none or another). Returns the info given.
        /// </summary>
        public ToolTipControlInfo ShowHintFor(Control control, Point point)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, point);
            if (this.GetActiveObjectInfo != null)
            {
                this.GetActiveObjectInfo(this, e);
            }

            string text = e.Info == null ? null : e.Info.Text;
            if (text != _text || control != _control)
            {
                this.HideHint();
                _control = control;
                _point = point;
                _text = text;
                if (!string.IsNullOrEmpty(text))
                {
                    _timer.Start();
                }
            }

            return e.Info;
        }

        public void HideHint()
        {
            _timer.Stop();
            if (_control != null && _text != null)
            {
                _toolTip.Hide(_control);
            }

            _text = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
                _toolTip.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
