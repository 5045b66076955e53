using System;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace PrintSystem
{
    /// <summary>
    /// A top text field: a caption label and a value label, each as wide as its text. The value
    /// stands to the right of the caption, or under it when LabelAboveText is set.
    /// </summary>
    public class TopTextField2 : XRPanel
    {
        /// <summary>Space between the caption and the value, in tenths of a millimetre.</summary>
        private const float CaptionGap = 20;
        private readonly XRLabel captionLabel = new XRLabel();
        private readonly XRLabel valueLabel = new XRLabel();
        private bool labelAboveText;
        private float? captionWidth;

        /// <summary>
        /// The field adds itself to the panel.
        /// </summary>
        public TopTextField2(TopTextPanel parent)
        {
            Controls.AddRange(new XRControl[] { captionLabel, valueLabel });
            captionLabel.Borders = BorderSide.None;
            valueLabel.Borders = BorderSide.None;
            captionLabel.WordWrap = false;
            valueLabel.WordWrap = false;
            parent.Controls.Add(this);
        }

        public string Caption
        {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; Arrange(); }
        }

        public Font CaptionFont
        {
            get { return captionLabel.Font; }
            set { captionLabel.Font = value; Arrange(); }
        }

        public string FieldValue
        {
            get { return valueLabel.Text; }
            set { valueLabel.Text = value; Arrange(); }
        }

        public Font FieldValueFont
        {
            get { return valueLabel.Font; }
            set { valueLabel.Font = value; Arrange(); }
        }

        public bool LabelAboveText
        {
            get { return labelAboveText; }
            set { labelAboveText = value; Arrange(); }
        }

        /// <summary>
        /// The caption's measured width until one is set.
        /// </summary>
        public float CaptionWidth
        {
            get { return captionLabel.WidthF; }
            set { captionWidth = value; Arrange(); }
        }

        private void Arrange()
        {
            var report = RootReport;
            if (report == null)
                return;
            SizeF caption = String.IsNullOrEmpty(Caption) ? SizeF.Empty : report.MeasureString(Caption, CaptionFont);
            SizeF value = report.MeasureString(FieldValue ?? "", FieldValueFont);
            captionLabel.BoundsF = new RectangleF(0, 0, captionWidth ?? caption.Width, caption.Height);
            if (LabelAboveText)
                valueLabel.BoundsF = new RectangleF(0, caption.Height, value.Width, value.Height);
            else
                valueLabel.BoundsF = new RectangleF(captionLabel.WidthF + (captionLabel.WidthF > 0 ? CaptionGap : 0), 0, value.Width, value.Height);
        }
    }
}
