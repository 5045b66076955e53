namespace SelviVio
{
    public enum LønnsartKategori
    {
    }
}
