// Stand-in for the DevExpress.XtraEditors.Controls namespace.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors.Controls
{
    public enum PictureSizeMode
    {
        Clip,
        Stretch,
        Zoom,
        StretchHorizontal,
        StretchVertical,
        Squeeze
    }

    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat
    }

    public class EnterColorEventArgs : EventArgs
    {
        public EnterColorEventArgs(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    public delegate void EnterColorEventHandler(object sender, EnterColorEventArgs e);

    /// <summary>A list of colours, each drawn as a swatch with its name; a click or Enter raises EnterColor.</summary>
    public class ColorListBox : ListBox
    {
        public ColorListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 18;
        }

        /// <summary>
        /// HighlightedItemStyle and LookAndFeel are stored but never used in drawing here, unlike
        /// DevExpress, which paints the list with them.
        /// </summary>
        public HighlightStyle HighlightedItemStyle { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>
        /// Simple and Flat both become a single-line border and read back as Default, so only
        /// NoBorder survives a round trip; DevExpress returns the style that was set.
        /// </summary>
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public event EnterColorEventHandler EnterColor;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0) return;
            Color color = (Color)Items[e.Index];
            using (Brush brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, e.Bounds.X + 2, e.Bounds.Y + 2, 24, e.Bounds.Height - 4);
            e.Graphics.DrawRectangle(Pens.Gray, e.Bounds.X + 2, e.Bounds.Y + 2, 24, e.Bounds.Height - 4);
            TextRenderer.DrawText(e.Graphics, color.IsNamedColor ? color.Name : "#" + color.ToArgb().ToString("X8").Substring(2), e.Font, new Point(e.Bounds.X + 30, e.Bounds.Y + 2), e.ForeColor);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (SelectedItem is Color) EnterColor?.Invoke(this, new EnterColorEventArgs((Color)SelectedItem));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter && SelectedItem is Color) EnterColor?.Invoke(this, new EnterColorEventArgs((Color)SelectedItem));
        }
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
        HideTextEditor
    }

    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value, bool isChecked)
        {
            Value = value;
            Description = value != null ? value.ToString() : "";
            CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
    }

    public class CheckedListBoxItemCollection : System.Collections.ObjectModel.Collection<CheckedListBoxItem>
    {
        public CheckedListBoxItem Add(object value, bool isChecked)
        {
            CheckedListBoxItem item = new CheckedListBoxItem(value, isChecked);
            Add(item);
            return item;
        }
    }

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}
