namespace SelviVio
{
    public enum MedgRegJobb
    {
    }
}
