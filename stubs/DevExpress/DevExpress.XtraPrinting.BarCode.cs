// Stand-in for the DevExpress.XtraPrinting.BarCode namespace.
namespace DevExpress.XtraPrinting.BarCode
{
    /// <summary>The symbology of a report barcode; the stand-in prints the barcode's text.</summary>
    public abstract class BarCodeGeneratorBase
    {
        public bool CalcCheckSum { get; set; } = true;
    }

    public class EAN13Generator : BarCodeGeneratorBase
    {
    }

    public class Code39Generator : BarCodeGeneratorBase
    {
        public float WideNarrowRatio { get; set; } = 3f;
    }
}
