namespace SelviVio
{
    /// <summary>
    /// Et objekt som kan gi verdien av et felt, slik at filtre kan testes mot det.
    /// </summary>
    public interface IValueSource
    {
        object GetValue(FeltId feltid);
    }
}
