// Stand-in for the DevExpress.Pdf.Native namespace.
using System;
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Snippets.Font;

namespace DevExpress.Pdf.Native
{
    /// <summary>
    /// PDFsharp fonts for the stand-in: the platform's fonts where PDFsharp finds them, else its
    /// failsafe fonts. Measures text in tenths of a millimetre, the unit pages are laid out in.
    /// </summary>
    internal static class PdfFonts
    {
        internal const float Dpi = 254f;
        private static readonly object sync = new object();
        private static readonly Dictionary<string, XFont> fonts = new Dictionary<string, XFont>();
        private static readonly XGraphics measure;

        static PdfFonts()
        {
            if (GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
            measure = XGraphics.CreateMeasureContext(new XSize(10000, 10000), XGraphicsUnit.Point, XPageDirection.Downwards);
        }

        internal static XFont ToXFont(Font font)
        {
            string key = font.Name + "|" + font.SizeInPoints + "|" + (int)font.Style;
            lock (sync)
            {
                XFont xfont;
                if (!fonts.TryGetValue(key, out xfont))
                    fonts[key] = xfont = new XFont(font.Name, font.SizeInPoints, (XFontStyleEx)((int)font.Style & 15), XPdfFontOptions.WinAnsiDefault);
                return xfont;
            }
        }

        internal static float LineHeight(Font font)
        {
            return (float)ToXFont(font).GetHeight() * Dpi / 72f;
        }

        /// <summary>Width of the widest line and the height of all lines.</summary>
        internal static SizeF MeasureText(string text, Font font)
        {
            string[] lines = (text ?? "").Replace("\r\n", "\n").Split('\n');
            XFont xfont = ToXFont(font);
            double width = 0;
            lock (sync)
                foreach (string line in lines)
                    width = Math.Max(width, measure.MeasureString(line, xfont).Width);
            return new SizeF((float)width * Dpi / 72f, lines.Length * LineHeight(font));
        }

        /// <summary>Breaks the text at its line breaks and, between words, where a line gets wider than width.</summary>
        internal static List<string> Wrap(string text, Font font, float width)
        {
            var result = new List<string>();
            foreach (string paragraph in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                string line = null;
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line == null ? word : line + " " + word;
                    if (line != null && MeasureText(candidate, font).Width > width + 0.5f)
                    {
                        result.Add(line);
                        line = word;
                    }
                    else
                        line = candidate;
                }
                result.Add(line ?? "");
            }
            return result;
        }
    }
}
