// Stand-in for the DevExpress.XtraEditors namespace.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class XtraUserControl : UserControl
    {
    }

    public class SimpleButton : Button
    {
        /// <summary>Room for the text and the padding (Mono's button leaves the padding out).</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size text = TextRenderer.MeasureText(Text, Font);
            Size size = base.GetPreferredSize(proposedSize);
            return new Size(Math.Max(size.Width, text.Width + Padding.Horizontal + 12), Math.Max(size.Height, text.Height + Padding.Vertical + 8));
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (AutoSize) Size = GetPreferredSize(Size.Empty);
        }
    }

    /// <summary>
    /// A bare TextBox here, without the Properties and EditValue that DevExpress's TextEdit
    /// carries.
    /// </summary>
    public class TextEdit : TextBox
    {
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }

    public class MemoEdit : TextBox
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public RepositoryItemMemoEdit Properties { get; } = new RepositoryItemMemoEdit();
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    /// <summary>With AllowHtmlString the text's tags are left out; a text in &lt;b&gt; is shown bold.</summary>
    public class LabelControl : Label
    {
        private string text;
        private bool allowHtmlString;
        private LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public bool AllowHtmlString
        {
            get { return allowHtmlString; }
            set { allowHtmlString = value; Text = text; }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                // Vertical turns AutoSize off here, so the height does not follow the text; in
                // DevExpress, Vertical wraps the text at the current width and grows the height.
                AutoSize = value != LabelAutoSizeMode.None && value != LabelAutoSizeMode.Vertical;
            }
        }

        public new string Text
        {
            get { return text; }
            set
            {
                text = value;
                // With AllowHtmlString every tag is stripped, and a <b> anywhere makes the whole
                // label bold; DevExpress formats only the tagged text and also acts on tags such
                // as <i>, <u>, <color> and <br>, which are lost here.
                base.Text = allowHtmlString && value != null ? Regex.Replace(value, "<[^>]*>", "") : value;
                if (allowHtmlString && value != null && value.Contains("<b>")) Font = new Font(Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Only the font and horizontal alignment are taken from Appearance, and the text is always
        /// top-aligned; DevExpress also applies the appearance's colours and vertical alignment.
        /// </summary>
        private void ApplyAppearance()
        {
            if (Appearance.Font != null) Font = Appearance.Font;
            HorzAlignment h = Appearance.TextOptions.HAlignment;
            TextAlign = h == HorzAlignment.Center ? ContentAlignment.TopCenter : h == HorzAlignment.Far ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
        }
    }

    /// <summary>Shows the text of "&lt;href=URL&gt;text&lt;/href&gt;" as a link; a click raises HyperlinkClick with the URL.</summary>
    public class HyperlinkLabelControl : LinkLabel
    {
        private string text;
        private string link;

        public HyperlinkLabelControl()
        {
            AutoSize = true;
        }

        public event HyperlinkClickEventHandler HyperlinkClick;

        public new string Text
        {
            get { return text; }
            set
            {
                text = value;
                // Only the first <href=...>...</href> becomes a link, and any other tags stay in
                // the text; DevExpress handles several links and other HTML tags.
                Match m = Regex.Match(value ?? "", "<href=([^>]*)>(.*?)</href>");
                link = m.Success ? m.Groups[1].Value : null;
                base.Text = m.Success ? value.Substring(0, m.Index) + m.Groups[2].Value + value.Substring(m.Index + m.Length) : value;
                Links.Clear();
                if (m.Success) Links.Add(m.Index, m.Groups[2].Length, link);
            }
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link, Text = base.Text });
        }
    }

    public enum NavigatorButtonsTextLocation
    {
        None,
        Begin,
        Center,
        End
    }

    public class NavigatorButton
    {
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class NavigatorButtons
    {
        public NavigatorButton First { get; } = new NavigatorButton();
        public NavigatorButton PrevPage { get; } = new NavigatorButton();
        public NavigatorButton Prev { get; } = new NavigatorButton();
        public NavigatorButton Next { get; } = new NavigatorButton();
        public NavigatorButton NextPage { get; } = new NavigatorButton();
        public NavigatorButton Last { get; } = new NavigatorButton();
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
    }

    /// <summary>Steps through a list: first, previous, next and last, and the text "{0} of {1}".
    /// Position is -1 while the list is empty or unbound, and is held inside the list.</summary>
    public class DataNavigator : UserControl
    {
        private readonly Label label = new Label { AutoSize = true };
        private object dataSource;
        private int position = -1;

        /// <summary>
        /// Only first, previous, next and last buttons are built, and Buttons and TextLocation are
        /// never read; DevExpress also shows page, append, remove and edit buttons and honours
        /// those settings.
        /// </summary>
        public DataNavigator()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            foreach (var b in new[] { Tuple.Create("|<", -2), Tuple.Create("<", -1), Tuple.Create(">", 1), Tuple.Create(">|", 2) })
            {
                Button button = new Button { Text = b.Item1, Width = 28, Height = 22, Margin = new Padding(1) };
                int step = b.Item2;
                button.Click += (s, e) => Position = step == -2 ? 0 : step == 2 ? Count - 1 : Position + step;
                panel.Controls.Add(button);
            }
            panel.Controls.Add(label);
            Controls.Add(panel);
        }

        public NavigatorButtons Buttons { get; } = new NavigatorButtons();
        public NavigatorButtonsTextLocation TextLocation { get; set; }
        public string TextStringFormat { get; set; } = "Record {0} of {1}";

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Position = Count > 0 ? 0 : -1; }
        }

        private int Count
        {
            // Only an IList is counted, so any other source counts as empty; DevExpress's
            // navigator works through the form's binding context and moves its current record.
            get { return (dataSource as IList)?.Count ?? 0; }
        }

        public int Position
        {
            get { return position; }
            set
            {
                int clamped = Count == 0 ? -1 : Math.Max(0, Math.Min(value, Count - 1));
                bool changed = clamped != position;
                position = clamped;
                Refresh();
                if (changed) PositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler PositionChanged;

        public override void Refresh()
        {
            if (position >= Count) position = Count - 1;
            label.Text = Count > 0 ? string.Format(TextStringFormat, position + 1, Count) : "";
            base.Refresh();
        }
    }

    public class ZoomTrackBarControl : TrackBar, ISupportInitialize
    {
        public ZoomTrackBarControl()
        {
            TickStyle = TickStyle.None;
            ValueChanged += (s, e) => EditValueChanged?.Invoke(this, e);
            Properties.Changed += (s, e) =>
            {
                Minimum = Properties.Minimum;
                Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
                SmallChange = Properties.SmallChange;
                Value = Math.Max(Minimum, Math.Min(Maximum, Value));
            };
        }

        public RepositoryItemZoomTrackBar Properties { get; } = new RepositoryItemZoomTrackBar();

        public object EditValue
        {
            get { return Value; }
            set { if (value != null) Value = Convert.ToInt32(value); }
        }

        public event EventHandler EditValueChanged;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public enum HotTrackSelectMode
    {
        SelectItemOnHotTrack,
        SelectItemOnHotTrackEx,
        SelectItemOnClick
    }

    public enum HighlightStyle
    {
        Default,
        Standard,
        Skinned
    }

    /// <summary>A list whose items show an icon from ImageList (ImageIndexMember) and their text (DisplayMember).
    /// HotItemIndex follows the mouse; the visible context buttons are drawn at the right of the hot item and raise Click.</summary>
    public class ImageListBoxControl : ListBox, ISupportInitialize
    {
        private int hotItemIndex = -1;

        public ImageListBoxControl()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public string ImageIndexMember { get; set; }
        public ImageList ImageList { get; set; }
        public bool HotTrackItems { get; set; }
        public HotTrackSelectMode HotTrackSelectMode { get; set; }
        public ContextItemCollection ContextButtons { get; } = new ContextItemCollection();

        public int HotItemIndex
        {
            get { return hotItemIndex; }
        }

        private Rectangle ButtonBounds(Rectangle item, int n)
        {
            return new Rectangle(item.Right - 20 * (n + 1), item.Y + (item.Height - 16) / 2, 16, 16);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count) return;
            object item = Items[e.Index];
            int x = e.Bounds.X + 2;
            if (ImageList != null && !string.IsNullOrEmpty(ImageIndexMember))
            {
                int imageIndex = Convert.ToInt32(TypeDescriptor.GetProperties(item)[ImageIndexMember]?.GetValue(item) ?? -1);
                if (imageIndex >= 0 && imageIndex < ImageList.Images.Count)
                    e.Graphics.DrawImage(ImageList.Images[imageIndex], x, e.Bounds.Y + (e.Bounds.Height - ImageList.ImageSize.Height) / 2);
                x += ImageList.ImageSize.Width + 4;
            }
            TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            if (e.Index == hotItemIndex)
            {
                // Every button that is not Hidden is drawn only on the hot item, stacked leftward
                // from the right edge 20 pixels apart; in DevExpress, Visible buttons show on
                // every item and Auto ones on hover, each at its own alignment.
                var buttons = ContextButtons.Where(b => b.Visibility != ContextItemVisibility.Hidden).ToList();
                for (int n = 0; n < buttons.Count; n++)
                    if (buttons[n].Glyph != null) e.Graphics.DrawImage(buttons[n].Glyph, ButtonBounds(e.Bounds, n));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = IndexFromPoint(e.Location);
            if (index == hotItemIndex) return;
            hotItemIndex = index;
            if (HotTrackItems && index >= 0 && HotTrackSelectMode != HotTrackSelectMode.SelectItemOnClick) SelectedIndex = index;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hotItemIndex = -1;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (hotItemIndex < 0) return;
            var buttons = ContextButtons.Where(b => b.Visibility != ContextItemVisibility.Hidden).ToList();
            for (int n = 0; n < buttons.Count; n++)
                if (ButtonBounds(GetItemRectangle(hotItemIndex), n).Contains(e.Location))
                    buttons[n].RaiseClick(this, Items[hotItemIndex]);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A picture box; with SizeMode Clip the picture is drawn at Properties.ZoomPercent, and the mouse wheel zooms in steps of 10.</summary>
    public class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            Properties.Changed += (s, e) =>
            {
                // StretchHorizontal, StretchVertical and Squeeze fall back to Normal here;
                // DevExpress stretches along one axis, or shrinks only a picture larger than the
                // control.
                SizeMode = Properties.SizeMode == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : Properties.SizeMode == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Normal;
                Invalidate();
            };
            Properties.ZoomPercentChanged += (s, e) => ZoomPercentChanged?.Invoke(this, e);
        }

        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();

        public event EventHandler ZoomPercentChanged;

        /// <summary>Reads the picture (a file or a URL) on a worker thread and shows it when read.</summary>
        public new void LoadAsync(string url)
        {
            if (!IsHandleCreated)
            {
                Image = Read(url);
                return;
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                Image image = Read(url);
                if (!IsDisposed)
                    BeginInvoke((Action)(() => Image = image));
            });
        }

        private Image Read(string url)
        {
            try
            {
                byte[] data = File.Exists(url) ? File.ReadAllBytes(url) : new System.Net.WebClient().DownloadData(url);
                return new Bitmap(new MemoryStream(data));
            }
            catch (Exception)
            {
                return ErrorImage;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Focus();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (Properties.AllowZoomOnMouseWheel == DefaultBoolean.True && Image != null)
            {
                Properties.SizeMode = PictureSizeMode.Clip;
                Properties.ZoomPercent = Math.Max(10, Properties.ZoomPercent + (e.Delta > 0 ? 10 : -10));
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (Properties.SizeMode != PictureSizeMode.Clip || Image == null)
            {
                base.OnPaint(pe);
                return;
            }
            pe.Graphics.Clear(BackColor);
            float zoom = (float)Properties.ZoomPercent / 100f;
            pe.Graphics.DrawImage(Image, 0, 0, Image.Width * zoom, Image.Height * zoom);
        }
    }

    public class RangeControlRange
    {
        public RangeControlRange(object minimum, object maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public object Minimum { get; set; }
        public object Maximum { get; set; }
    }

    public class RangeControlRangeEventArgs : EventArgs
    {
        public RangeControlRange Range { get; set; }
    }

    public delegate void RangeChangedEventHandler(object sender, RangeControlRangeEventArgs e);

    public class RangeControlPaintEventArgs : EventArgs
    {
        private readonly Func<double, int> calcX;

        internal RangeControlPaintEventArgs(Graphics graphics, Rectangle contentBounds, Func<double, int> calcX)
        {
            Graphics = graphics;
            ContentBounds = contentBounds;
            this.calcX = calcX;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle ContentBounds { get; private set; }

        public int CalcX(double normalizedValue)
        {
            return calcX(normalizedValue);
        }
    }

    public abstract class RangeControlClientBase
    {
        public RangeControl RangeControl { get; set; }

        /// <summary>
        /// Draws nothing here; DevExpress's numeric client draws a ruler with ticks and labels.
        /// </summary>
        protected virtual bool DrawRulerCore(RangeControlPaintEventArgs e)
        {
            return true;
        }

        internal bool DrawRuler(RangeControlPaintEventArgs e)
        {
            return DrawRulerCore(e);
        }

        internal abstract double Normalize(object value);

        internal abstract object ValueAt(double normalized);
    }

    public class NumericRangeControlClient : RangeControlClientBase
    {
        public object Minimum { get; set; } = 0;
        public object Maximum { get; set; } = 100;

        protected double GetNormalizedValueCore(object value)
        {
            double min = Convert.ToDouble(Minimum), max = Convert.ToDouble(Maximum);
            return max == min ? 0 : (Convert.ToDouble(value) - min) / (max - min);
        }

        internal override double Normalize(object value)
        {
            return GetNormalizedValueCore(value);
        }

        internal override object ValueAt(double normalized)
        {
            double min = Convert.ToDouble(Minimum), max = Convert.ToDouble(Maximum);
            // Values are rounded to whole numbers here, whereas DevExpress's numeric client also
            // keeps fractional values.
            return (int)Math.Round(min + Math.Max(0, Math.Min(1, normalized)) * (max - min));
        }
    }

    /// <summary>The client draws the ruler over a width of VisibleRangeScaleFactor viewports (the wheel scrolls it);
    /// dragging the mouse selects a range, which is drawn shaded and raises RangeChanged.</summary>
    public class RangeControl : Control, ISupportInitialize
    {
        private RangeControlClientBase client;
        private RangeControlRange selectedRange;
        private double scaleFactor = 1;
        private int offset;
        private int? dragStart;

        public RangeControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public bool AnimateOnDataChange { get; set; }

        public RangeControlClientBase Client
        {
            get { return client; }
            set { client = value; Invalidate(); }
        }

        public double VisibleRangeScaleFactor
        {
            get { return scaleFactor; }
            set { scaleFactor = Math.Max(1, value); offset = 0; Invalidate(); }
        }

        public RangeControlRange SelectedRange
        {
            get { return selectedRange; }
            set
            {
                selectedRange = value;
                Invalidate();
                RangeChanged?.Invoke(this, new RangeControlRangeEventArgs { Range = value });
            }
        }

        public event RangeChangedEventHandler RangeChanged;

        private const int Edge = 8;

        private int ContentWidth
        {
            get { return (int)((ClientSize.Width - 3 * Edge) * scaleFactor); }
        }

        private int CalcX(double normalized)
        {
            return Edge + (int)(normalized * ContentWidth) - offset;
        }

        /// <summary>
        /// The animate argument and AnimateOnDataChange are ignored, so the view jumps; DevExpress
        /// can animate the scroll.
        /// </summary>
        public void CenterRangeInViewPort(bool animate)
        {
            if (client == null || selectedRange == null) return;
            int middle = (CalcX(client.Normalize(selectedRange.Minimum)) + CalcX(client.Normalize(selectedRange.Maximum))) / 2 + offset;
            offset = Math.Max(0, Math.Min(ContentWidth + 3 * Edge - ClientSize.Width, middle - ClientSize.Width / 2));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (client == null) return;
            client.DrawRuler(new RangeControlPaintEventArgs(e.Graphics, ClientRectangle, CalcX));
            if (selectedRange != null)
            {
                int x1 = CalcX(client.Normalize(selectedRange.Minimum)), x2 = CalcX(client.Normalize(selectedRange.Maximum));
                using (Brush brush = new SolidBrush(Color.FromArgb(60, Color.RoyalBlue)))
                    e.Graphics.FillRectangle(brush, x1, 0, x2 - x1, Height);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            offset = Math.Max(0, Math.Min(ContentWidth + 3 * Edge - ClientSize.Width, offset - e.Delta / 2));
            Invalidate();
        }

        /// <summary>
        /// A plain drag across the control selects the range here; DevExpress changes the range
        /// with thumbs at its ends and by dragging the selection.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            dragStart = e.X;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (client == null || dragStart == null) return;
            int from = Math.Min(dragStart.Value, e.X), to = Math.Max(dragStart.Value, e.X);
            dragStart = null;
            object min = client.ValueAt((double)(from - Edge + offset) / ContentWidth);
            object max = client.ValueAt((double)(to - Edge + offset) / ContentWidth);
            if (Convert.ToDouble(max) <= Convert.ToDouble(min)) max = Convert.ToInt32(min) + 1;
            SelectedRange = new RangeControlRange(min, max);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>Shows its colour; a click opens the popup form, whose lists set Color.</summary>
    public class ColorEdit : Control
    {
        private Color color = Color.Empty;

        public ColorEdit()
        {
            Properties = CreateRepositoryItem();
            Size = new Size(150, 20);
        }

        public RepositoryItemColorEdit Properties { get; private set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public Color Color
        {
            get { return color; }
            set
            {
                if (color == value) return;
                color = value;
                Invalidate();
                ColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object EditValue
        {
            get { return Color; }
            set { Color = value is Color ? (Color)value : Color.Empty; }
        }

        public event EventHandler ColorChanged;

        protected virtual RepositoryItemColorEdit CreateRepositoryItem()
        {
            return new RepositoryItemColorEdit();
        }

        protected virtual PopupColorEditForm CreatePopupForm()
        {
            return new PopupColorEditForm(this);
        }

        /// <summary>
        /// Opens the colour form as a modal dialog below the control on any click; DevExpress's
        /// ColorEdit is a text editor whose drop-down opens from its button or from keys such as
        /// Alt+Down.
        /// </summary>
        public void ShowPopup()
        {
            using (PopupColorEditForm form = CreatePopupForm())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = PointToScreen(new Point(0, Height));
                form.ShowDialog(FindForm());
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowPopup();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(SystemColors.Window);
            using (Brush brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, 2, 2, 30, Height - 5);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, color.IsEmpty ? "" : color.IsNamedColor ? color.Name : "#" + color.ToArgb().ToString("X8").Substring(2), Font, new Point(36, 3), ForeColor);
        }
    }
}
