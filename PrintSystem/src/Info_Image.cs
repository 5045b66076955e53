/*
 * Pairs a position rectangle with a file name; the copy constructor copies both.
 */
namespace PrintSystem
{
    public class Info_Image : Info_Position
    {
        public Info_Image()
        {
            Filnavn = "";
        }

        public Info_Image(Info_Image pi) : base(pi.Position)
        {
            Filnavn = pi.Filnavn;
        }
        public string Filnavn { get; set; }
    }
}
