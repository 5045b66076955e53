using System;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace PrintSystem
{
    /// <summary>
    /// Text measuring, colours and fonts on the Graph of a report's printing system.
    /// </summary>
    public class PrintBasicSystem : IDisposable
    {
        private PrintingSystemBase m_printingSystem;
        private bool _disposed;

        public PrintBasicSystem(XtraReport rapport)
        {
            m_printingSystem = rapport.PrintingSystem;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets a flag; the printing system belongs to the report and is not released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }
       
        public double GetTextHeight(string str)
        {
            return GetTextDimension(str, null).Height;
        }

        public double GetTextHeight(string str, System.Drawing.Font font)
        {
            return GetTextDimension(str, font).Height;
        }

        public double GetTextWidth(string str)
        {
            return GetTextDimension(str, null).Width;
        }

        public double GetTextWidth(string str, System.Drawing.Font font)
        {
            return GetTextDimension(str, font).Width;
        }

        /// <summary>
        /// Measured in millimetres, then times 10 for tenths of a millimetre: 5 mm wide gives 50. A
        /// null font means the current Graph font. The Graph page unit stays at millimetres
        /// afterwards.
        /// </summary>
        private SizeF GetTextDimension(string str, Font font)
        {
            var graph = m_printingSystem.Graph;
            graph.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
            var sizeF = graph.MeasureString(str, font != null ? font : graph.Font);
            sizeF.Width *= 10.0F;
            sizeF.Height *= 10.0F;
            return sizeF;
        }

        /// <summary>
        ///     Get color of writing font
        /// </summary>
        public Color GetForegroundColor()
        {
            return m_printingSystem.Graph.ForeColor;
        }

        /// <summary>
        ///     Get color of area background
        /// </summary>
        public Color GetBackgroundColor()
        {
            return m_printingSystem.Graph.BackColor;
        }

        /// <summary>
        ///     Set color of writing font
        /// </summary>
        /// <param name="color"></param>
        public void SetForegroundColor(Color color)
        {
            m_printingSystem.Graph.ForeColor = color;
        }

        /// <summary>
        ///     Set color of area background
        /// </summary>
        /// <param name="color"></param>
        public void SetBackgroundColor(Color color)
        {
            m_printingSystem.Graph.BackColor = color;
        }

        /// <summary>
        ///     Set colors for next writing/backgroundfill
        /// </summary>
        public void SetColor(Color ForegroundColor, Color BackgroundColor)
        {
            var graph = m_printingSystem.Graph;
            graph.BackColor = BackgroundColor;
            graph.ForeColor = ForegroundColor;
        }

        /// <summary>
        ///     Get current font information
        /// </summary>
        /// <returns>Font object</returns>
        public Font GetFont()
        {
            return m_printingSystem.Graph.Font;
        }

        /// <summary>
        ///     Set font information
        /// </summary>
        public void SetFont(Font font)
        {
            m_printingSystem.Graph.Font = font;
        }

        /// <summary>
        ///     Set font information
        /// </summary>
        /// <param name="fontFamily">font family like Arial, Tahoma</param>
        /// <param name="fontSize">only font size</param>
        public void SetFont(String fontFamily, float fontSize, bool bold, bool italic, bool underline)
        {
            this.SetFont(this.MakeFont(fontFamily, fontSize, bold, italic, underline));
        }

        /// <summary>
        ///     Set font information
        /// </summary>
        /// <param name="fontFamily">font family like Arial, Tahoma</param>
        /// <param name="fontSize">only font size</param>
        public void SetFont(String fontFamily, float fontSize, FontStyle fontStyle)
        {
            var font = new Font(fontFamily, fontSize, fontStyle);
            m_printingSystem.Graph.Font = font;
        }

        /// <summary>
        ///     Set font information
        /// </summary>
        /// <param name="fontFamily">font family like Arial, Tahoma</param>
        /// <param name="fontSize">only font size</param>
        public void SetFont(String fontFamily, float fontSize)
        {
            var font = new Font(fontFamily, fontSize, FontStyle.Regular);
            m_printingSystem.Graph.Font = font;
        }

        /// <summary>
        ///     Set font to default
        /// </summary>
        public void SetFont()
        {
            var graph = m_printingSystem.Graph;
            graph.Font = graph.DefaultFont;
        }

        public Font MakeFont(string fontFamily, float fontSize, bool bold, bool italic, bool underline)
        {
            var fontStyle = FontStyle.Regular;

            if (bold)
                fontStyle |= FontStyle.Bold;
            if (italic)
                fontStyle |= FontStyle.Italic;
            if (underline)
                fontStyle |= FontStyle.Underline;
            // A size of 0 is changed to 12.
            if (fontSize == 0)
                fontSize = 12;

            return new Font(fontFamily, fontSize, fontStyle);
        }        
    }
}
