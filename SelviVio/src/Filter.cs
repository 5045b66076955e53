/*
 * Builds search filters as a tree. OperatorFilter leaves compare one field with a value,
 * ObjectIdFilter matches one object, SpecialFilter always answers unknown, and AndGroup and
 * OrGroup combine children. Test walks the tree with three-valued results (passed, rejected,
 * unknown) and hands each field comparison to an IFilterTester. FindFilter and TryGetFilterValue
 * search depth-first for the first node on a field. GetIntRange and GetDateRange narrow
 * caller-supplied min/max bounds from leaves reached through AND groups. FilterGroup.Add links
 * each child to its parent, which is what lets IsPartOfOrGroup look upward, and Accept hands the
 * concrete node type to a visitor.
 */
namespace SelviVio
{
    using System;
    using System.Collections.Generic;

    // ---------------------------------------------------------------
    // Abstrakt klasse som representerer et enkelt søkefilter
    // ---------------------------------------------------------------

    [Serializable]
    public abstract class BaseFilter
    {
        /// <summary>
        /// Identifies the node kind: groups report And or Or, leaves report their comparison, and
        /// the other node types report their own fixed value.
        /// </summary>
        public abstract FilterOperator Operator { get; }
        /// <summary>
        /// Returns the first node in this subtree that tests feltId, or null when none does.
        /// </summary>
        public abstract BaseFilter FindFilter(FeltId feltId);
        /// <summary>
        /// Unknown means this node cannot decide, and the caller chooses what that counts as.
        /// ReadCommand.TestFilter maps it to its unknownResult argument.
        /// </summary>
        public abstract FilterResult Test(IValueSource target, IFilterTester tester);

        /// <summary>
        /// Only FilterGroup.Add sets this, so a root filter keeps null. Adding the same node to a
        /// second group overwrites the link with the later group.
        /// </summary>
        public BaseFilter ParentFilter {get; internal set;}

        /// <summary>
        /// Walks up the parent chain and stops at the first Or group or at the root. For example, a
        /// leaf inside an And group that sits inside an Or group returns true. A leaf directly
        /// under a root And group returns false.
        /// </summary>
        public bool IsPartOfOrGroup()
        {
            if (ParentFilter != null)
            {
                if (ParentFilter.Operator == FilterOperator.Or)
                    return true;
                else
                    return ParentFilter.IsPartOfOrGroup();
            }
            return false;
        }

        /// <summary>
        /// Writes nothing and returns false. Overrides write only the bound their operator fixes,
        /// so whatever the caller passed in survives on the other side.
        /// </summary>
        public virtual bool GetIntRange(FeltId feltid, ref int min, ref int max)
        {
            return false;
        }
        /// <summary>
        /// Same contract as GetIntRange; includeTime decides whether strict bounds step by a second
        /// or by a day.
        /// </summary>
        public virtual bool GetDateRange(FeltId feltid, ref DateTime min, ref DateTime max, bool includeTime)
        {
            return false;
        }

        /// <summary>
        /// Only the first match from FindFilter counts, even if later leaves test the same field.
        /// The stored value is copied out only when it already is a T, with no conversion. An int
        /// stored under the field, asked for as long, returns false and leaves OutValue as it was.
        /// </summary>
        public bool TryGetFilterValue<T>(FeltId feltId, ref T OutValue)
        {
            BaseFilter f = FindFilter(feltId);
            if (f == null)
                return false;
            
            if(f is OperatorFilter)
                return (f as OperatorFilter).Verdi.TryGetValue(ref OutValue);
            
            return false;
        }


        /// <summary>
        /// Double dispatch: each override calls the Visit overload for its own type.
        /// </summary>
        public abstract void Accept(IFilterVisitor visitor);
    }

    // ---------------------------------------------------------------
    // Filter for objekt-ID
    // ---------------------------------------------------------------
    [Serializable]
    public class ObjectIdFilter : BaseFilter
    {
        public override FilterOperator Operator
        {
            get { return SelviVio.FilterOperator.ObjectId; }
        }

        public ObjectIdFilter(MelrefenObjectId Id)
        {
            this.Id = Id;
        }

        /// <summary>
        /// This filter has no field, so field lookups and the range helpers never see it.
        /// </summary>
        public override BaseFilter FindFilter(FeltId feltId)
        {
            return null; // Finnes ikke forutsigbare feltid å søke etter i denne filteret
        }

        public MelrefenObjectId Id { get; private set; }


        /// <summary>
        /// The tester is not used. A target that is not a MelrefenObject is rejected outright
        /// rather than reported as unknown.
        /// </summary>
        public override FilterResult Test(IValueSource target, IFilterTester tester)
        {
            if (target is MelrefenObject &&
                (target as MelrefenObject).GetId() == this.Id)
                return SelviVio.FilterResult.passed;

            return SelviVio.FilterResult.rejected;
        }

        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    // ---------------------------------------------------------------
    // Filter for en operasjon
    // ---------------------------------------------------------------

    [Serializable]
    public class OperatorFilter : BaseFilter
    {
        private readonly FilterOperator _operator;

        /// <summary>
        /// The switch is the only place _operator is set, so an OperatorFilter always holds one of
        /// these seven comparison operators. And, Or, ObjectId and Special throw here.
        /// </summary>
        public OperatorFilter(FeltId Felt, FilterOperator Operator, FilterValue Verdi)
        {
            // Filteret kan bare være test av likhet, eller sammenlikning
            // med større/mindre enn
            switch (Operator)
            {
                case FilterOperator.eq:
                case FilterOperator.ne:
                case FilterOperator.ge:
                case FilterOperator.gt:
                case FilterOperator.le:
                case FilterOperator.lt:
                case FilterOperator.like:
                    _operator = Operator;
                    break;
                default:
                    throw new InvalidOperationException("Ugyldig filter-operator i OperatorFilter");
            }

            this.Felt = Felt;
            this.Verdi = Verdi;
        }

        public FeltId Felt { get; private set; }

        public override FilterOperator Operator
        {
            get { return _operator; }
        }

        public FilterValue Verdi { get; private set; }

        /// <summary>
        /// Matches only its own field; it has no children to search.
        /// </summary>
        public override BaseFilter FindFilter(FeltId feltId)
        {
            return Felt == feltId ? this : null;
        }

        /// <summary>
        /// Writes the bound implied by the operator. For a value of 10: le gives max 10, lt gives
        /// max 9, ge gives min 10, gt gives min 11, and eq gives both 10. ne and like, or a value
        /// that ToInt cannot convert (for example "abc"), return false and leave both bounds
        /// untouched.
        /// </summary>
        public override bool GetIntRange(FeltId feltid, ref int min, ref int max)
        {
            if (Felt != feltid)
                return false;

            int? i = Verdi.ToInt();
            if (i == null)
                return false;

            int value = i.Value;
            switch (Operator)
            {
                case FilterOperator.le:
                    max = value;
                    break;
                case FilterOperator.lt:
                    max = value - 1;
                    break;
                case FilterOperator.ge:
                    min = value;
                    break;
                case FilterOperator.gt:
                    min = value + 1;
                    break;
                case FilterOperator.eq:
                    min = max = value;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Same mapping as GetIntRange, but strict bounds step by one second when includeTime is
        /// set and by one whole day otherwise. So lt on a midnight value gives max one day earlier
        /// when time is ignored.
        /// </summary>
        public override bool GetDateRange(FeltId feltid, ref DateTime min, ref DateTime max, bool includeTime)
        {
            if (Felt != feltid)
                return false;

            DateTime? i = Verdi.ToDateTime();
            if (i == null)
                return false;

            DateTime value = (DateTime)i;
            switch (Operator)
            {
                case FilterOperator.le:
                    max = value;
                    break;
                case FilterOperator.lt:
                    if (includeTime)
                        max = value.AddSeconds(-1);
                    else
                        max = value.AddDays(-1);
                    break;
                case FilterOperator.ge:
                    min = value;
                    break;
                case FilterOperator.gt:
                    if (includeTime)
                        min = value.AddSeconds(+1);
                    else
                        min = value.AddDays(+1);
                    break;
                case FilterOperator.eq:
                    min = max = value;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The leaf does no comparison itself; the tester reads the field and applies Operator.
        /// </summary>
        public override FilterResult Test(IValueSource target, IFilterTester tester)
        {
            return tester.Test(target, this);
        }

        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    // ---------------------------------------------------------------
    // Abstrakt klasse som representerer en AND- eller OR-gruppe med
    // filtre
    // ---------------------------------------------------------------

    [Serializable]
    public abstract class FilterGroup : BaseFilter, IEnumerable<BaseFilter>
    {
        /// <summary>
        /// Children are searched in the order they were added, and the first non-null answer wins.
        /// An empty group returns null.
        /// </summary>
        public override BaseFilter FindFilter(FeltId feltId)
        {
            foreach (BaseFilter filter in _subFilters)
            {
                BaseFilter f = filter.FindFilter(feltId);
                if (f != null)
                    return f;
            }
            return null;
        }

        /// <summary>
        /// Subclasses iterate this list directly for Test and the range helpers.
        /// </summary>
        protected List<BaseFilter> _subFilters = new List<BaseFilter>();

        public void Add(BaseFilter filter)
        {
            _subFilters.Add(filter);
            // Setting the parent is what lets IsPartOfOrGroup see this group from the child.
            filter.ParentFilter = this;
        }

        // Implementasjon av IEnumerable
        IEnumerator<BaseFilter> IEnumerable<BaseFilter>.GetEnumerator()
        {
            return GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Both interface enumerators delegate here, so foreach and the collection-initializer
        /// syntax walk children in Add order.
        /// </summary>
        protected IEnumerator<BaseFilter> GetEnumerator()
        {
            return _subFilters.GetEnumerator();
        }
    }

    // ---------------------------------------------------------------
    // AndGruppe
    // ---------------------------------------------------------------
    
    [Serializable]
    public class AndGroup : FilterGroup
    {
        public override FilterOperator Operator
        {
            get { return SelviVio.FilterOperator.And; }
        }

        public AndGroup()
        {
        }

        /// <summary>
        /// Children keep argument order, which matters for Test short-circuiting and for which
        /// bound wins in the range helpers.
        /// </summary>
        public AndGroup(params BaseFilter[] subFilters)
        {
            foreach (BaseFilter filter in subFilters)
                Add(filter);
        }

        /// <summary>
        /// Every child writes into the same min and max in turn, so a later child overwrites an
        /// earlier one. For example, ge 5 followed by ge 8 leaves min 8, while ge 8 followed by ge
        /// 5 leaves min 5. Returns true if any child supplied a bound.
        /// </summary>
        public override bool GetIntRange(FeltId feltId, ref int min, ref int max)
        {
            bool haveOne = false;
            foreach (BaseFilter filter in _subFilters)
            {
                if (filter.GetIntRange(feltId, ref min, ref max))
                    haveOne = true;
            }
            return haveOne;
        }

        public override bool GetDateRange(FeltId feltId, ref DateTime min, ref DateTime max, bool includeTime)
        {
            bool haveOne = false;
            foreach (BaseFilter filter in _subFilters)
            {
                if (filter.GetDateRange(feltId, ref min, ref max, includeTime))
                    haveOne = true;
            }
            return haveOne;
        }

        /// <summary>
        /// An empty group passes. Children passed and unknown give unknown. Children passed,
        /// unknown and rejected give rejected, and the children after the rejecting one are not
        /// tested.
        /// </summary>
        public override FilterResult Test(IValueSource target, IFilterTester tester)
        {
            int unknownCount = 0;

            // Hvis ett underfilter avviser, avvis hele testen umiddelbart.
            // Ellers: Hvis ett underfilter har ukjent resultat, returner ukjent

            foreach (BaseFilter subfilter in _subFilters)
            {
                FilterResult fr = subfilter.Test(target, tester);
                switch (fr)
                {
                    case SelviVio.FilterResult.rejected:
                        return SelviVio.FilterResult.rejected;
                    case SelviVio.FilterResult.unknown:
                        unknownCount += 1;
                        break;
                }
            }
            return unknownCount > 0 ? SelviVio.FilterResult.unknown : SelviVio.FilterResult.passed;
        }

        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }

    }

    // ---------------------------------------------------------------
    // OrGruppe
    // ---------------------------------------------------------------
    
    [Serializable]
    public class OrGroup : FilterGroup
    {
        /// <summary>
        /// OrGroup does not override the range helpers, so bounds under an OR are never reported
        /// and the base returns false.
        /// </summary>
        public override FilterOperator Operator
        {
            get { return SelviVio.FilterOperator.Or; }
        }

        /// <summary>
        /// An empty group is rejected. Children rejected and unknown give unknown. Any passed child
        /// returns immediately without testing the rest.
        /// </summary>
        public override FilterResult Test(IValueSource target, IFilterTester tester)
        {
            int unknownCount = 0;

            // Hvis ett underfilter godtar, godta hele testen umiddelbart.
            // Ellers: Hvis ett underfilter har ukjent resultat, returner ukjent

            foreach (BaseFilter subfilter in _subFilters)
            {
                FilterResult fr = subfilter.Test(target, tester);
                switch (fr)
                {
                    case FilterResult.passed:
                        return FilterResult.passed;
                    case FilterResult.unknown:
                        unknownCount += 1;
                        break;
                }
            }
            return unknownCount > 0 ? FilterResult.unknown : FilterResult.rejected;
        }

        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }


    // ---------------------------------------------------------------
    // Diverse
    // ---------------------------------------------------------------

    // Abstrakt superklasse for spesialfiltre
    [Serializable]
    public abstract class SpecialFilter : BaseFilter
    {
        /// <summary>
        /// These filters have no field, so FindFilter returns null and the range helpers fall back
        /// to false.
        /// </summary>
        public override FilterOperator Operator
        {
            get { return SelviVio.FilterOperator.Special; }
        }

        /// <summary>
        /// Under an And group this makes the result unknown unless another child rejects. Under an
        /// Or group it keeps the result unknown unless another child passes.
        /// </summary>
        public override FilterResult Test(IValueSource target, IFilterTester tester)
        {
            // Denne typen filter skal ikke pr. def fjerne objekter fra resultatet.
            // Verdien blir derfor: vet ikke
            return FilterResult.unknown;
        }

        public override BaseFilter FindFilter(FeltId feltId)
        {
            return null;
        }

        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

}
