namespace SelviVio
{
    /// <summary>
    /// No named members; default(OrdreMaterialRegType) is just 0.
    /// </summary>
    public enum OrdreMaterialRegType
    {
    }
}
