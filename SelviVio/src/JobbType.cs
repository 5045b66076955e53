namespace SelviVio
{
    public enum JobbType
    {
    }
}
