/*
 * Carries a text field's position, size, fonts, colors, text, identifiers and boolean flags as
 * plain public fields with no logic of its own.
 */
namespace PrintSystem
{
    public class TopTextFieldParameters
    {
        public float TopF;
        public float LeftF;
        public TopTextFieldRelativPosition relativPos;
        public float HeightF;
        public float WidthF;
        public System.Drawing.Font font;
        public System.Drawing.Font feltfont;
        public short ObjType;
        public int FeltId;
        public string Tekst;
        public System.Drawing.Color foreColor;
        public System.Drawing.Color backColor;
        public bool skrivtom;
        public bool fontchg;
        public bool feltfontchg;
        public bool feltunder;
        public bool border;
    }
}
