/*
 * Loads an RTF string into a rich-edit document server and walks its paragraphs by index,
 * returning each as a paragraph object, as RTF or as plain text. All navigation goes through
 * GetParagraph, which moves one shared cursor only on a valid index. Next and previous calls
 * therefore continue from the last successful lookup, whichever getter made it. The RTF and
 * plain-text getters also cache their last result for the matching current-paragraph getter.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace PrintSystem
{
    public class RichTextParagrapSplitter
    {
        string rtfText;
        string rtfTextCurrentParagraph;
        string plainTextCurrentParagraph;
        /// <summary>
        /// Cursor index; -1 before any lookup, so the first GetNextParagraph call yields paragraph
        /// 0.
        /// </summary>
        int currentParagraph;
        Document doc;
        ParagraphCollection paragraphList;
        /// <summary>
        /// Loads rtfText into the given server and keeps that server's document and paragraph list
        /// for all later lookups.
        /// </summary>
        public RichTextParagrapSplitter(string rtfText, RichEditDocumentServer richEditHelper)
        {
            this.rtfText = rtfText;
            richEditHelper.RtfText = rtfText;
            doc = richEditHelper.Document;
            paragraphList = doc.Paragraphs;
            currentParagraph = -1;
        }
        /// <summary>
        /// Out-of-range indexes return null and leave the cursor where it was, so GetNextParagraph
        /// past the end keeps returning null, and an empty document yields null from every
        /// index-based lookup.
        /// </summary>
        public Paragraph GetParagraph(int pgIdx) {
            if(pgIdx >= 0 && pgIdx < paragraphList.Count) {
                currentParagraph = pgIdx;
                return paragraphList[pgIdx];
            }
            return null;
        }
        public Paragraph GetFirstParagraph() {
            return GetParagraph(0);
        }
        public Paragraph GetLastParagraph() {
            // With zero paragraphs this asks for index -1 and returns null.
            return GetParagraph(paragraphList.Count-1);
        }
        public Paragraph GetNextParagraph() {
            return GetParagraph(currentParagraph+1);
        }
        public Paragraph GetPrevParagraph() {
            return GetParagraph(currentParagraph-1);
        }
        public Paragraph GetCurrentParagraph() {
            if(currentParagraph >= 0 && currentParagraph < paragraphList.Count)
                return paragraphList[currentParagraph];
            return null;
        }
        public string GetRtfTextParagraph(int pgIdx) {
            Paragraph p = GetParagraph(pgIdx);
            if(p != null) {
                rtfTextCurrentParagraph = doc.GetRtfText(p.Range);
                return rtfTextCurrentParagraph;
            }
            return null; 
        }
        public string GetRtfTextFirstParagraph() {
            return GetRtfTextParagraph(0);
        }
        public string GetRtfTextLastParagraph() {
            return GetRtfTextParagraph(paragraphList.Count-1);
        }
        public string GetRtfTextNextParagraph() {
            return GetRtfTextParagraph(currentParagraph+1);
        }
        public string GetRtfTextPrevParagraph() {
            return GetRtfTextParagraph(currentParagraph-1);
        }
        /// <summary>
        /// Returns the text cached by the last successful GetRtfTextParagraph call; moving the
        /// cursor with the other getters does not refresh it.
        /// </summary>
        public string GetRtfTextCurrentParagraph() {
            return rtfTextCurrentParagraph;
        }
        public string GetPlainTextParagraph(int pgIdx) {
            Paragraph p = GetParagraph(pgIdx);
            if(p != null) {
                plainTextCurrentParagraph = doc.GetText(paragraphList[pgIdx].Range);
                return plainTextCurrentParagraph;
            }
            return null; 
        }
        public string GetPlainTextFirstParagraph() {
            return GetPlainTextParagraph(0);
        }
        public string GetPlainTextLastParagraph() {
            return GetPlainTextParagraph(paragraphList.Count-1);
        }
        public string GetPlainTextNextParagraph() {
            return GetPlainTextParagraph(currentParagraph+1);
        }
        public string GetPlainTextPrevParagraph() {
            return GetPlainTextParagraph(currentParagraph-1);
        }
        public string GetPlainTextCurrentParagraph() {
            return plainTextCurrentParagraph;
        }
        public string GetPlainTextDocument() {
            return doc.Text;
        }
    }
}
