// Stand-in for the DevExpress.Data.Filtering namespace (imported by the reports; nothing in it is called).
namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
    }
}
