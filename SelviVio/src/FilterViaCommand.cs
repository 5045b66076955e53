namespace SelviVio
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    [Serializable]
    public class ReadCountCommand : ReadCommand
    {
        public ReadCountCommand(TypeId type)
        {
            Type = type;
        }
        public ReadCountCommand(TypeId type, BaseFilter filter)
        {
            Type = type;
            Filter = filter;
        }
    }

    [Serializable]
    public class ReadCountCommandResult : ReadCommandResult
    {
        public ReadCountCommandResult(ReadCountCommand readCommand) : base(readCommand) { }
        public int Count { get; set; }
    }


    // En ekstra klasse direkte under commandet
    [Serializable]
    public abstract class ExtraReadParams { }

    //hjelpeklasse for siding
    [Serializable]
    public class Pagination
    {
        /// <summary>
        /// Used when no page size is given, so one page holds at most 1000 items.
        /// </summary>
        private const int defaultNumItems = 1000; //fallback verdi for antall items per side
        private const int defaultPageNumber = 0; //standard først siden

        public Pagination(int? pageNumber, int? numItems)
        {
            PageNumber  = pageNumber == null ? defaultPageNumber : (int)pageNumber;
            NumItems    = numItems == null ? defaultNumItems : (int)numItems;
        }

        public int NumItems { get; set; }
        public int PageNumber { get; set; } //side 0,1,2,3 osv

        /// <summary>
        /// Zero-based offset. For example, page 2 with 1000 items starts at position 2000. Large
        /// values can overflow int.
        /// </summary>
        public int StartPos { get { return NumItems * PageNumber; } }
    }

    [Serializable]
    public class SortOption
    {
        public FeltId FeltId { get; set; }
        public SortOrder Order { get; set; }
    }

    [Serializable]
    public class SortOptionCollection : IEnumerable<SortOption>
    {
        public void Add(SortOption option)
        {
            _options.Add(option);
        }

        public int Count { get { return _options.Count; } }

        #region Implementasjon av IEnumerable
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _options.GetEnumerator();
        }
        /// <summary>
        /// List&lt;T&gt;.Enumerator implements IEnumerator&lt;T&gt;, so this never returns null.
        /// The struct enumerator is boxed in the process.
        /// </summary>
        public IEnumerator<SortOption> GetEnumerator()
        {
            return _options.GetEnumerator();
        }
        #endregion

        private List<SortOption> _options = new List<SortOption>();
    }

    [Serializable]
    public class ReadCommand
    {
        public int Tag { get; set; } //Valgfri tag som vi kan benytte for å identifisere svaret (hvis vi gjør mange kall mot en og samme server)
        public ReadCommand ParentCommand { get; set; } //Hvis en slik har vi en kaskade-operasjon

        /*
         * Brukes bl a til å akseptere kontekst nedover til videre ReadCommand basert på svaret av 
         * dette readcommand, reduserer at man må sende med
         */
        public TypeId Type { get; protected set; } // Typen som skal søkes i
        public BaseFilter Filter { get; protected set; } // Filteret som definerer søket

        public ExtraReadParams Params { get; set; }
        public SortOptionCollection SortOptions { get; set; }       // Valgfer sortering
        public Pagination Pagination { get; set; }                     // Om vi har noen pagineringsparametere
        /// <summary>
        /// Zero means no limit, and that is also the default in every constructor.
        /// </summary>
        public int MaxAntall { get; set; } // Max antall objekter som returneres, en 0 - nulll betyr alle

        public bool ReadDbaOnly { get; set; }

        public BaseFilter FindFilter(FeltId feltId)
        {
            if (Filter != null)
                return Filter.FindFilter(feltId);

            return null;
        }

        // Hjelpefunksjon for å teste om objektet tilfredsstiller filteret
        public bool TestFilter(IValueSource target, IFilterTester tester, bool unknownResult = false)
        {
            if (Filter == null)
                return true;

            switch (Filter.Test(target, tester))
            {
                case FilterResult.passed:
                    return true;
                case FilterResult.rejected:
                    return false;
                case FilterResult.unknown:
                    return unknownResult;
            }
            return false;
        }

        /// <summary>
        /// Creates a new FilterTester on every call. missingPropertyResult controls what happens to
        /// objects that lack the filtered field.
        /// </summary>
        public bool TestFilter(IValueSource target, bool unknownResult = false, FilterResult missingPropertyResult = FilterResult.unknown)
        {
            IFilterTester tester = new FilterTester(missingPropertyResult);
            return TestFilter(target, tester, unknownResult);
        }

        public uint[] Fieldlist { get; protected set; }

        /// <summary>
        /// Leaves Fieldlist, Params, SortOptions and Pagination null and MaxAntall at 0.
        /// </summary>
        public ReadCommand(TypeId Type, BaseFilter Filter)
        {
            this.Type = Type;
            this.Filter = Filter;
        }
        // En bruksvenlig konstruktør - de fleste parametre er valgfrie
        public ReadCommand(
                TypeId Type,
                BaseFilter Filter = null,
                uint[] FieldList = null,
                ExtraReadParams params_ = null,
                int MaxAntall = 0,
                SortOptionCollection SortOptions = null)
        {
            this.Type = Type;
            this.Filter = Filter;
            this.Fieldlist = FieldList;
            this.Params = params_;
            this.MaxAntall = MaxAntall;
            this.SortOptions = SortOptions;
        }


        protected ReadCommand()
        {
        }


        /// <summary>
        /// Throws InvalidOperationException through OperatorFilter when the operator is not a
        /// comparison or like.
        /// </summary>
        public ReadCommand(TypeId Type, FeltId feltId, FilterOperator filterOperator, FilterValue filterValue)
        {
            this.Type = Type;
            this.Filter = new OperatorFilter(feltId, filterOperator, filterValue);
        }

        // Brukes i all hovedsak til testorientert arbeid..

        public static ReadCommand ReadOneObject(MelrefenObjectId Id)
        {
            return new ReadCommand(Id.Type, new ObjectIdFilter(Id));
        }

        public static ReadCommand ReadOneObject(MelrefenObjectId Id, ExtraReadParams ReadParams)
        {
            return new ReadCommand(Id.Type, new ObjectIdFilter(Id), null, ReadParams, 0,null);
        }

    }
}
