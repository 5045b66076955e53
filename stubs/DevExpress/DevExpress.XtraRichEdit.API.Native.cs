// Stand-in for the DevExpress.XtraRichEdit.API.Native namespace.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum SearchOptions
    {
        None
    }

    public class DocumentPosition
    {
        internal DocumentPosition(int position)
        {
            Position = position;
        }

        internal int Position { get; }

        public int ToInt()
        {
            return Position;
        }
    }

    public class DocumentRange
    {
        internal DocumentRange(int start, int end)
        {
            Start = new DocumentPosition(start);
            End = new DocumentPosition(end);
        }

        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
    }

    public class Paragraph
    {
        internal Paragraph(DocumentRange range)
        {
            Range = range;
        }

        public DocumentRange Range { get; }
    }

    public class ParagraphCollection
    {
        private readonly List<Paragraph> paragraphs;

        internal ParagraphCollection(List<Paragraph> paragraphs)
        {
            this.paragraphs = paragraphs;
        }

        public int Count { get { return paragraphs.Count; } }
        public Paragraph this[int index] { get { return paragraphs[index]; } }
    }

    /// <summary>
    /// The plain text of an RTF document: paragraphs end with '\n', a page break is '\f'. Formatting
    /// is not kept; GetRtfText gives the text of a range as plain RTF.
    /// </summary>
    public class SubDocument
    {
        internal string Model = "";

        public ParagraphCollection Paragraphs
        {
            get
            {
                var paragraphs = new List<Paragraph>();
                int start = 0;
                for (int i = 0; i <= Model.Length; i++)
                    if (i == Model.Length || Model[i] == '\n')
                    {
                        int end = Math.Min(i + 1, Model.Length);
                        paragraphs.Add(new Paragraph(new DocumentRange(start, end)));
                        start = end;
                    }
                return new ParagraphCollection(paragraphs);
            }
        }

        public string GetText(DocumentRange range)
        {
            return Model.Substring(range.Start.ToInt(), range.End.ToInt() - range.Start.ToInt());
        }

        /// <summary>
        /// This stub writes only the range's text under a fixed Arial font table, unlike
        /// DevExpress, which keeps the range's character and paragraph formatting.
        /// </summary>
        public string GetRtfText(DocumentRange range)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}");
            foreach (char c in GetText(range))
            {
                if (c == '\n') rtf.Append(@"\par ");
                else if (c == '\f') rtf.Append(@"\page ");
                else if (c == '\t') rtf.Append(@"\tab ");
                else if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                else if (c > 127) rtf.Append(@"\u").Append((int)(short)c).Append('?');
                else rtf.Append(c);
            }
            return rtf.Append('}').ToString();
        }
    }

    public class Document : SubDocument
    {
        public string Text { get { return Model; } }

        /// <summary>
        /// FindAll ignores the options and matches case-sensitively in this stub, unlike
        /// DevExpress, where SearchOptions.None matches regardless of case.
        /// </summary>
        public IEnumerable<DocumentRange> FindAll(string text, SearchOptions options)
        {
            var ranges = new List<DocumentRange>();
            for (int i = Model.IndexOf(text, StringComparison.Ordinal); i >= 0 && text.Length > 0; i = Model.IndexOf(text, i + text.Length, StringComparison.Ordinal))
                ranges.Add(new DocumentRange(i, i + text.Length));
            return ranges;
        }

        public DocumentRange CreateRange(DocumentPosition start, int length)
        {
            return new DocumentRange(start.ToInt(), start.ToInt() + length);
        }

        internal void SetRtf(string rtf)
        {
            Model = RtfText.ToPlainText(rtf);
        }
    }

    /// <summary>Reads the text out of RTF: groups, control words, \'hh and \u escapes.</summary>
    internal static class RtfText
    {
        private static readonly HashSet<string> skippedDestinations = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "headerl", "headerr", "footerl", "footerr",
            "listtable", "listoverridetable", "rsidtbl", "generator", "themedata", "colorschememapping", "latentstyles",
            "datastore", "xmlnstbl", "mmathPr", "fldinst", "object", "filetbl", "revtbl", "pgdsctbl"
        };

        internal static string ToPlainText(string rtf)
        {
            if (rtf == null)
                return "";
            if (!rtf.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
                return rtf.Replace("\r\n", "\n");
            var text = new StringBuilder();
            var skipStack = new Stack<bool>();
            var ucStack = new Stack<int>();
            bool skip = false;
            int uc = 1, pendingSkip = 0;
            Encoding ansi = Encoding.GetEncoding(1252);
            int i = 0;
            while (i < rtf.Length)
            {
                char c = rtf[i];
                if (c == '{')
                {
                    skipStack.Push(skip);
                    ucStack.Push(uc);
                    i++;
                }
                else if (c == '}')
                {
                    skip = skipStack.Count > 0 && skipStack.Pop();
                    uc = ucStack.Count > 0 ? ucStack.Pop() : 1;
                    i++;
                }
                else if (c == '\r' || c == '\n')
                    i++;
                else if (c != '\\')
                {
                    if (pendingSkip > 0) pendingSkip--;
                    else if (!skip) text.Append(c);
                    i++;
                }
                else if (i + 1 < rtf.Length && !char.IsLetter(rtf[i + 1]))
                {
                    char symbol = rtf[i + 1];
                    i += 2;
                    if (symbol == '\'' && i + 2 <= rtf.Length)
                    {
                        byte value = byte.Parse(rtf.Substring(i, 2), NumberStyles.HexNumber);
                        i += 2;
                        if (pendingSkip > 0) pendingSkip--;
                        else if (!skip) text.Append(ansi.GetString(new[] { value }));
                    }
                    else if (symbol == '*')
                        skip = true;
                    else if (!skip)
                    {
                        if (symbol == '\\' || symbol == '{' || symbol == '}') text.Append(symbol);
                        else if (symbol == '~') text.Append('\u00a0');
                        else if (symbol == '\r' || symbol == '\n') text.Append('\n');
                    }
                }
                else
                {
                    int start = ++i;
                    while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                    string word = rtf.Substring(start, i - start);
                    int numberStart = i;
                    if (i < rtf.Length && rtf[i] == '-') i++;
                    while (i < rtf.Length && char.IsDigit(rtf[i])) i++;
                    int? parameter = i > numberStart ? int.Parse(rtf.Substring(numberStart, i - numberStart)) : (int?)null;
                    if (i < rtf.Length && rtf[i] == ' ') i++;
                    if (skippedDestinations.Contains(word))
                        skip = true;
                    else if (word == "uc")
                        uc = parameter ?? 1;
                    else if (!skip)
                        switch (word)
                        {
                            case "par": case "line": case "sect": case "row": text.Append('\n'); break;
                            case "page": text.Append('\f'); break;
                            case "tab": case "cell": text.Append('\t'); break;
                            case "u":
                                text.Append((char)(parameter < 0 ? parameter + 65536 : parameter));
                                pendingSkip = uc;
                                break;
                        }
                }
            }
            return text.ToString();
        }
    }
}
