/*
 * Wraps one loosely typed filter operand and converts it on demand. Each ToX method runs the
 * matching System.Convert call. It returns null when the value is null or when Convert throws one
 * of the caught errors. The AsX properties turn that null into zero, false or DateTime.MinValue.
 * FilterTester.Compare and the OperatorFilter range helpers use the nullable forms, so they can
 * tell a failed conversion from a real zero.
 */
namespace SelviVio
{
    using System;

    [Serializable]
    public class FilterValue
    {
        /// <summary>
        /// Assigned only in the constructor, so the operand cannot change afterwards.
        /// </summary>
        private Object _value;

        public string AsString
        {
            get
            {
                if (_value == null)
                    return null;
                return _value.ToString();
            }
        }

        /// <summary>
        /// Succeeds only when the stored object already is a T, with no conversion. A null value
        /// gives false and leaves OutValue unchanged.
        /// </summary>
        public bool TryGetValue<T>(ref T OutValue)
        {
            if(_value is T)
            {
                OutValue = (T) _value;
                return true;
            }
            return false;
        }

        public long? ToLong()
        {
            if (_value == null)
                return null;

            try
            {
                // The string "42" becomes 42, while "abc" throws FormatException and yields null.
                // A double 2.5 becomes 2, because Convert rounds halves to even.
                return Convert.ToInt64(_value);
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }

            return null;
        }
        public long AsLong
        {
            get
            {
                long? i = this.ToLong();
                return (i == null) ? 0L : (long)i;
            }
        }

        public int? ToInt()
        {
            if (_value == null)
                return null;

            try
            {
                // A long of 3000000000 overflows Int32, and that overflow yields null rather than
                // an exception.
                return Convert.ToInt32(_value);
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }

            return null;
        }
        public int AsInt
        {
            get
            {
                int? i = this.ToInt();
                return (i == null) ? 0 : (int)i;
            }
        }

        public short? ToShort()
        {
            if (_value == null)
                return null;

            try
            {
                return Convert.ToInt16(_value);
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }

            return null;
        }
        public short AsShort
        {
            get
            {
                short? s = this.ToShort();
                return (s == null) ? (short)0 : (short)s;
            }
        }

        public decimal? ToDecimal()
        {
            if (_value == null)
                return null;

            try
            {
                return Convert.ToDecimal(_value);
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }

            return null;
        }
        public decimal AsDecimal
        {
            get
            {
                decimal? d = this.ToDecimal();
                return (d == null) ? 0 : (decimal)d;
            }
        }

        public bool? ToBool()
        {
            if (_value == null)
                return null;

            try
            {
                // The strings "true" and "False" convert in either case, "yes" throws
                // FormatException and yields null, and any non-zero number gives true. Overflow is
                // not caught here.
                return Convert.ToBoolean(_value);
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }

            return null;
        }

        public bool AsBool
        {
            get
            {
                bool? b = this.ToBool();
                return (b == null) ? false : (bool)b;
            }
        }

        public DateTime? ToDateTime()
        {
            if (_value == null)
                return null;

            try
            {
                // Strings are parsed with the current culture, so the same text can give different
                // dates on different machines.
                return Convert.ToDateTime(_value);
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }

            return null;
        }

        public DateTime AsDateTime
        {
            get
            {
                DateTime? d = this.ToDateTime();
                // A failed conversion reads as DateTime.MinValue, which is indistinguishable from
                // a stored minimum value.
                return (d == null) ? DateTime.MinValue : (DateTime)d;
            }
        }

        public FilterValue(object Value)
        {
            this._value = Value;
        }
        public Object Value
        {
            get { return _value; }
        }

    }

}
