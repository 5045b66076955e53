// Stand-in for the DevExpress.XtraPrinting.Drawing namespace.
namespace DevExpress.XtraPrinting.Drawing
{
    public enum DirectionMode
    {
        ForwardDiagonal,
        BackwardDiagonal
    }
}
