/*
 * A visitor with one Visit overload for each filter kind: ObjectId, Operator, And, Or and Special.
 */
namespace SelviVio
{
    public interface IFilterVisitor
    {
        void Visit(ObjectIdFilter filter);
        void Visit(OperatorFilter filter);
        void Visit(AndGroup filter);
        void Visit(OrGroup filter);
        void Visit(SpecialFilter filter);
    }
}
