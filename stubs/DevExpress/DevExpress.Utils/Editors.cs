// Stand-in for DevExpress.XtraEditors (see README): RadioGroup and SplitContainerControl, only the members
// this project's code calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Border kinds of editors and panels; any but NoBorder draws a single line.</summary>
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        HotFlat
    }

    /// <summary>One choice of a RadioGroup: its value and caption.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            this.Value = value;
            this.Description = description;
        }

        public object Value { get; set; }

        public string Description { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a RadioGroup: its items and appearance.</summary>
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            this.Items = new List<RadioGroupItem>();
            this.Appearance = new AppearanceObject();
        }

        public List<RadioGroupItem> Items { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Which panel of a SplitContainerControl keeps its size (SplitterPosition).</summary>
    public enum SplitFixedPanel
    {
        None,
        Panel1,
        Panel2
    }

    /// <summary>Which panel of a SplitContainerControl hides when it is Collapsed.</summary>
    public enum SplitCollapsePanel
    {
        None,
        Panel1,
        Panel2
    }

    /// <summary>A list of radio buttons, one per item, painted in rows; one is selected.</summary>
    public class RadioGroup : Control
    {
        public RadioGroup()
        {
            this.Properties = new RepositoryItemRadioGroup();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public event EventHandler SelectedIndexChanged;

        public RepositoryItemRadioGroup Properties { get; private set; }

        /// <summary>The selected item's value; setting it selects the first item with that value.</summary>
        public object EditValue { get; set; }

        /// <summary>The first item whose value equals EditValue, or -1; setting it sets EditValue to that item's value.</summary>
        public int SelectedIndex
        {
            get { return this.Properties.Items.FindIndex(i => Equals(i.Value, this.EditValue)); }
            set
            {
                if (value == this.SelectedIndex)
                {
                    return;
                }

                this.EditValue = value >= 0 ? this.Properties.Items[value].Value : null;
                this.Invalidate();
                if (this.SelectedIndexChanged != null)
                {
                    this.SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        private int ItemHeight
        {
            get { return Math.Max(1, Math.Min(24, this.ClientSize.Height / Math.Max(1, this.Properties.Items.Count))); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            AppearanceObject appearance = this.Properties.Appearance;
            e.Graphics.Clear(appearance.Options.UseBackColor ? appearance.BackColor : this.BackColor);
            for (int i = 0; i < this.Properties.Items.Count; i++)
            {
                var row = new Rectangle(4, 4 + i * this.ItemHeight, this.ClientSize.Width - 8, this.ItemHeight);
                ControlPaint.DrawRadioButton(e.Graphics, row.X, row.Y + (row.Height - 13) / 2, 13, 13, i == this.SelectedIndex ? ButtonState.Checked : ButtonState.Normal);
                row = new Rectangle(row.X + 18, row.Y, row.Width - 18, row.Height);
                TextRenderer.DrawText(e.Graphics, this.Properties.Items[i].Description, this.Font, row, this.ForeColor, TextFormatFlags.VerticalCenter);
                if (i == this.SelectedIndex && this.Focused)
                {
                    ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(row.X - 2, row.Y + 2, TextRenderer.MeasureText(this.Properties.Items[i].Description, this.Font).Width + 4, row.Height - 4));
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            int index = (e.Y - 4) / this.ItemHeight;
            if (e.Button == MouseButtons.Left && e.Y >= 4 && index < this.Properties.Items.Count)
            {
                this.SelectedIndex = index;
            }

            base.OnMouseDown(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            int index = this.SelectedIndex + (e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.Up ? -1 : 0);
            if (index >= 0 && index < this.Properties.Items.Count)
            {
                this.SelectedIndex = index;
            }

            base.OnKeyDown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            this.Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.Invalidate();
            base.OnLostFocus(e);
        }
    }

    /// <summary>A panel of a SplitContainerControl.</summary>
    public class SplitGroupPanel : Panel
    {
        /// <summary>Any border but NoBorder and Default draws a single line.</summary>
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple; }
            set { base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
    }

    /// <summary>Two panels side by side (Horizontal) or stacked, with a splitter the user can drag.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private const int SplitterWidth = 5;

        private int _splitterPosition = 100;

        private bool _collapsed;

        private bool _horizontal;

        private int _dragStart = -1;

        public SplitContainerControl()
        {
            this.Panel1 = new SplitGroupPanel();
            this.Panel2 = new SplitGroupPanel();
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.Panel2);
            this.FixedPanel = SplitFixedPanel.Panel1;
            this.Horizontal = true;
        }

        public SplitGroupPanel Panel1 { get; private set; }

        public SplitGroupPanel Panel2 { get; private set; }

        public SplitFixedPanel FixedPanel { get; set; }

        public SplitCollapsePanel CollapsePanel { get; set; }

        /// <summary>True: Panel1 left of Panel2; false: Panel1 above Panel2.</summary>
        public bool Horizontal
        {
            get { return _horizontal; }
            set
            {
                _horizontal = value;
                this.Cursor = value ? Cursors.VSplit : Cursors.HSplit;
                this.LayoutPanels();
            }
        }

        /// <summary>Size of the fixed panel (of Panel1 when none is fixed).</summary>
        public int SplitterPosition
        {
            get { return _splitterPosition; }
            set
            {
                _splitterPosition = value;
                this.LayoutPanels();
            }
        }

        /// <summary>Whether the CollapsePanel is hidden, the other panel taking the whole space.</summary>
        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                _collapsed = value;
                this.LayoutPanels();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Sizes the panels at once (not only on layout), so anchored children added while layout is suspended keep their margins.</summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            this.LayoutPanels();
            base.OnSizeChanged(e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            this.LayoutPanels();
            base.OnLayout(levent);
        }

        private void LayoutPanels()
        {
            Rectangle r = this.ClientRectangle;
            int length = _horizontal ? r.Width : r.Height;
            bool hide1 = _collapsed && this.CollapsePanel == SplitCollapsePanel.Panel1;
            bool hide2 = _collapsed && this.CollapsePanel == SplitCollapsePanel.Panel2;
            int size1 = hide1 ? 0 : hide2 ? length : this.FixedPanel == SplitFixedPanel.Panel2 ? length - _splitterPosition - SplitterWidth : _splitterPosition;
            size1 = Math.Max(0, Math.Min(length, size1));
            int start2 = hide1 ? 0 : size1 + SplitterWidth;
            this.Panel1.Visible = !hide1;
            this.Panel2.Visible = !hide2;
            this.Panel1.Bounds = _horizontal ? new Rectangle(0, 0, size1, r.Height) : new Rectangle(0, 0, r.Width, size1);
            this.Panel2.Bounds = _horizontal ? new Rectangle(start2, 0, Math.Max(0, r.Width - start2), r.Height) : new Rectangle(0, start2, r.Width, Math.Max(0, r.Height - start2));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _dragStart = _horizontal ? e.X : e.Y;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            int at = _horizontal ? e.X : e.Y;
            if (_dragStart >= 0 && at != _dragStart)
            {
                this.SplitterPosition += this.FixedPanel == SplitFixedPanel.Panel2 ? _dragStart - at : at - _dragStart;
                _dragStart = at;
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _dragStart = -1;
            base.OnMouseUp(e);
        }
    }
}
