// Stand-in for DevExpress.XtraEditors.Repository and .Controls (see README): only the members this project's code calls.
// Shared editing contract for the grid, tree-list and vertical-grid stand-ins:
//   string text = item.GetDisplayText(value)             the text shown for a value (NullText for null); hosts may
//                                                        replace it (custom draw events) before painting;
//   item.DrawValue(g, bounds, value, text, font, color)  paints a cell (text, check box, colour swatch, image, buttons);
//   Control c = item.CreateEditor(value, commit)   makes a WinForms control showing value; the host places it over
//                                                  the cell and focuses it. The item calls commit(newValue) when the
//                                                  user finishes an edit (combo pick, check toggle, colour picked,
//                                                  text on Enter or on leaving the control); the host writes it back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Kind of an editor button.</summary>
    public enum ButtonPredefines
    {
        Glyph
    }

    /// <summary>Whether the text part of an editor can be typed in.</summary>
    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    /// <summary>How a picture editor fits its image; Squeeze shrinks large images only.</summary>
    public enum PictureSizeMode
    {
        Squeeze
    }

    /// <summary>A button of a button editor.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
        }

        public string Caption { get; set; }
    }

    /// <summary>Arguments of a button editor's ButtonClick.</summary>
    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            this.Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    /// <summary>Handler of a button editor's ButtonClick.</summary>
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Editor settings shared by cells; a text box editor by default.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public string NullText { get; set; }

        public bool AutoHeight { get; set; }

        public ContextMenuStrip ContextMenuStrip { get; set; }

        public event EventHandler Click;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Text shown for a value.</summary>
        public virtual string GetDisplayText(object value)
        {
            return value == null ? this.NullText ?? string.Empty : Convert.ToString(value);
        }

        /// <summary>Paints a value into a cell.</summary>
        public virtual void DrawValue(Graphics g, Rectangle bounds, object value, string text, Font font, Color foreColor)
        {
            TextRenderer.DrawText(g, text, font, bounds, foreColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak);
        }

        /// <summary>Makes the control that edits a value; commit receives the user's new value.</summary>
        public virtual Control CreateEditor(object value, Action<object> commit)
        {
            var box = new TextBox { Text = Convert.ToString(value) };
            this.CommitText(box, commit);
            return box;
        }

        protected void CommitText(Control box, Action<object> commit)
        {
            string start = box.Text;
            Action done = () =>
            {
                if (box.Text != start)
                {
                    start = box.Text;
                    commit(box.Text);
                }
            };
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter && !(box is TextBox && ((TextBox)box).Multiline && e.Shift))
                {
                    e.SuppressKeyPress = true;
                    done();
                }
            };
            box.Leave += (s, e) => done();
        }

        protected void OnClick(object sender)
        {
            if (this.Click != null)
            {
                this.Click(sender, EventArgs.Empty);
            }
        }
    }

    /// <summary>Multi-line text editor.</summary>
    public class RepositoryItemMemoEdit : RepositoryItem
    {
        public override Control CreateEditor(object value, Action<object> commit)
        {
            var box = new TextBox { Multiline = true, AcceptsReturn = true, Text = Convert.ToString(value) };
            this.CommitText(box, commit);
            return box;
        }
    }

    /// <summary>Drop-down list editor; enum values can be listed too.</summary>
    public class RepositoryItemComboBox : RepositoryItem
    {
        public RepositoryItemComboBox()
        {
            this.Items = new List<object>();
        }

        public List<object> Items { get; private set; }

        public override Control CreateEditor(object value, Action<object> commit)
        {
            var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
            box.Items.AddRange(this.Items.ToArray());
            if (value != null && value.GetType().IsEnum)
            {
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                if (this.Items.Count == 0)
                {
                    foreach (object v in Enum.GetValues(value.GetType()))
                    {
                        box.Items.Add(v);
                    }
                }

                box.SelectedItem = value;
                box.SelectionChangeCommitted += (s, e) => commit(box.SelectedItem);
                return box;
            }

            box.Text = Convert.ToString(value);
            box.SelectionChangeCommitted += (s, e) => commit(box.SelectedItem);
            this.CommitText(box, commit);
            return box;
        }
    }

    /// <summary>Check box editor for bool values.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public override void DrawValue(Graphics g, Rectangle bounds, object value, string text, Font font, Color foreColor)
        {
            var state = true.Equals(value) ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal
                : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            CheckBoxRenderer.DrawCheckBox(g, new Point(bounds.X + 2, bounds.Y + (bounds.Height - 13) / 2), state);
        }

        public override Control CreateEditor(object value, Action<object> commit)
        {
            var box = new CheckBox { Checked = true.Equals(value), Padding = new Padding(2, 0, 0, 0) };
            box.CheckedChanged += (s, e) => commit(box.Checked);
            return box;
        }
    }

    /// <summary>Colour editor: a swatch and a colour dialog.</summary>
    public class RepositoryItemColorPickEdit : RepositoryItem
    {
        public override string GetDisplayText(object value)
        {
            return value is Color ? ((Color)value).Name : base.GetDisplayText(value);
        }

        public override void DrawValue(Graphics g, Rectangle bounds, object value, string text, Font font, Color foreColor)
        {
            var swatch = new Rectangle(bounds.X + 2, bounds.Y + 2, 16, Math.Max(1, Math.Min(16, bounds.Height - 4)));
            if (value is Color)
            {
                using (var brush = new SolidBrush((Color)value))
                {
                    g.FillRectangle(brush, swatch);
                }
            }

            g.DrawRectangle(Pens.Gray, swatch);
            bounds.X += 22;
            bounds.Width -= 22;
            base.DrawValue(g, bounds, value, text, font, foreColor);
        }

        public override Control CreateEditor(object value, Action<object> commit)
        {
            var button = new Button { Text = this.GetDisplayText(value), TextAlign = ContentAlignment.MiddleLeft };
            button.Click += (s, e) =>
            {
                using (var dialog = new ColorDialog { Color = value is Color ? (Color)value : Color.Black, FullOpen = true })
                {
                    if (dialog.ShowDialog(button.FindForm()) == DialogResult.OK)
                    {
                        value = dialog.Color;
                        button.Text = this.GetDisplayText(value);
                        commit(dialog.Color);
                    }
                }
            };
            return button;
        }
    }

    /// <summary>Image viewer; not editable.</summary>
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureSizeMode SizeMode { get; set; }

        public ContentAlignment PictureAlignment { get; set; }

        public override void DrawValue(Graphics g, Rectangle bounds, object value, string text, Font font, Color foreColor)
        {
            var image = value as Image;
            if (image == null)
            {
                base.DrawValue(g, bounds, null, text, font, foreColor);
                return;
            }

            Size size = image.Size;
            if (size.Width > bounds.Width || size.Height > bounds.Height)
            {
                float scale = Math.Min((float)bounds.Width / size.Width, (float)bounds.Height / size.Height);
                size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
            }

            int x = this.PictureAlignment == ContentAlignment.MiddleLeft ? bounds.X : bounds.X + (bounds.Width - size.Width) / 2;
            g.DrawImage(image, new Rectangle(x, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height));
        }

        public override Control CreateEditor(object value, Action<object> commit)
        {
            return null;
        }
    }

    /// <summary>Text editor with buttons raising ButtonClick (and Click).</summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public RepositoryItemButtonEdit()
        {
            this.Buttons = new List<EditorButton>();
        }

        public List<EditorButton> Buttons { get; private set; }

        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        public override void DrawValue(Graphics g, Rectangle bounds, object value, string text, Font font, Color foreColor)
        {
            for (int i = this.Buttons.Count - 1; i >= 0; i--)
            {
                int width = this.ButtonWidth(this.Buttons[i], font);
                bounds.Width -= width;
                ButtonRenderer.DrawButton(g, new Rectangle(bounds.Right, bounds.Y, width, bounds.Height), this.Buttons[i].Caption ?? "...", font, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
            }

            base.DrawValue(g, bounds, value, text, font, foreColor);
        }

        public override Control CreateEditor(object value, Action<object> commit)
        {
            var panel = new Panel();
            var box = new TextBox { Text = this.GetDisplayText(value), ReadOnly = this.TextEditStyle != TextEditStyles.Standard, Dock = DockStyle.Fill };
            if (this.TextEditStyle == TextEditStyles.Standard)
            {
                this.CommitText(box, commit);
            }

            box.Click += (s, e) => this.OnClick(panel);
            panel.Controls.Add(box);
            foreach (EditorButton editorButton in this.Buttons)
            {
                EditorButton current = editorButton;
                var button = new Button { Text = current.Caption ?? "...", Dock = DockStyle.Right, Width = this.ButtonWidth(current, panel.Font) };
                button.Click += (s, e) =>
                {
                    if (this.ButtonClick != null)
                    {
                        this.ButtonClick(panel, new ButtonPressedEventArgs(current));
                    }

                    this.OnClick(panel);
                };
                panel.Controls.Add(button);
            }

            return panel;
        }

        private int ButtonWidth(EditorButton button, Font font)
        {
            return TextRenderer.MeasureText(button.Caption ?? "...", font).Width + 12;
        }
    }

    /// <summary>Editors kept by a control; Add(kind) makes one, e.g. "PictureEdit".</summary>
    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public RepositoryItem Add(string kind)
        {
            var item = (RepositoryItem)Activator.CreateInstance(Type.GetType(typeof(RepositoryItem).FullName + kind));
            this.Add(item);
            return item;
        }
    }
}
