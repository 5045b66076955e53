/*
 * Shows a list of text lines on a DevExpress range control so the user can pick a span of
 * character columns. The Content setter stores the lines and hands them to the client. Load
 * connects the client and the range control, then lays out any stored lines. Each range change is
 * re-centred in view and re-raised as inclusive column numbers, and SetRange converts the other
 * way.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melrefen.CustomForms.UserControls.TextRangeControl
{
    public class TextRangeSelectControl : XtraUserControl, IImportFileVisualizer
    {
        /// <summary>
        /// Content can reach the client before Load, when it has no RangeControl yet, so it then
        /// only sets Minimum and Maximum.
        /// </summary>
        TextRangeControlClient m_Client = new TextRangeControlClient();
        public TextRangeSelectControl()
        {
            InitializeComponent();
        }
        private void TextRangeSelectControl_Load(object sender, EventArgs e)
        {
            // The client gets its RangeControl here, on Load rather than in the constructor, so
            // Content set before the control loads is laid out again here.
            rangeControl1.Client = m_Client;
            // This factor of 2 lasts only when no lines were set before Load, because the client's
            // Content setter resets it to 1 and may recompute it.
            rangeControl1.VisibleRangeScaleFactor = 2;
            rangeControl1.AnimateOnDataChange = true;
            rangeControl1.RangeChanged += RangeControl1_RangeChanged;

            m_Client.RangeControl = rangeControl1;
            if (m_Content != null)
                m_Client.Content = m_Content;
        }

        private void RangeControl1_RangeChanged(object sender, DevExpress.XtraEditors.RangeControlRangeEventArgs e)
        {
            RangeControl rangeControl = sender as RangeControl;
            // The selected range is re-centred each time it changes, so the chosen columns stay in
            // view.
            rangeControl.CenterRangeInViewPort(true);

            // The control's maximum is exclusive, so a selection of 3 to 8 is reported as StartPos
            // 3 and EndPos 7, and the casts drop any fraction.
            RangeChangedEventArgs rangeChangedArgs = new RangeChangedEventArgs()
            {
                StartPos = (int)e.Range.Minimum,
                EndPos = (int)e.Range.Maximum - 1
            };
            RangeChanged?.Invoke(this, rangeChangedArgs);
        }

        public List<string> Content
        {
            set
            {
                m_Content = value;
                m_Client.Content = value;
            }
        }
        /// <summary>
        /// Stays null until Content is first set, which is what Load checks.
        /// </summary>
        List<string> m_Content;

        public void SetRange(int fraPos, int tilPos)
        {
            // The inverse of the event mapping: the inclusive end column becomes an exclusive
            // maximum, so a range of 3 to 7 is set as 3 to 8.
            rangeControl1.SelectedRange = new RangeControlRange(fraPos, tilPos + 1);
        }
        public event EventHandler<RangeChangedEventArgs> RangeChanged;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;

        private DevExpress.XtraEditors.RangeControl rangeControl1;

        private void InitializeComponent()
        {
            this.rangeControl1 = new DevExpress.XtraEditors.RangeControl();
            ((System.ComponentModel.ISupportInitialize)(this.rangeControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // rangeControl1
            // 
            this.rangeControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rangeControl1.Location = new System.Drawing.Point(0, 0);
            this.rangeControl1.Name = "rangeControl1";
            this.rangeControl1.Size = new System.Drawing.Size(694, 152);
            this.rangeControl1.TabIndex = 0;
            this.rangeControl1.Text = "rangeControl1";
            // 
            // TextRangeSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rangeControl1);
            this.Name = "TextRangeSelectControl";
            this.Size = new System.Drawing.Size(694, 152);
            this.Load += new System.EventHandler(this.TextRangeSelectControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rangeControl1)).EndInit();
            this.ResumeLayout(false);

        }
    }
    public class RangeChangedEventArgs
    {
        /// <summary>
        /// Column numbers start at 1, matching the client's Minimum, and both ends are inclusive.
        /// </summary>
        public int StartPos { get; set; }
        public int EndPos { get; set; }
    }
}
