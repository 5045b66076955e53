/*
 * Models user-defined fields. An abstract base keeps the prompt text taken from a setup object,
 * and each subclass reports its field kind and stores one kind of value. Each subclass's ToString
 * renders that value for display: text as is, numbers and dates in the current culture's format, a
 * week as two-digit year and week, and menus by looking up the text for the chosen code or codes.
 * The two menu fields copy the setup's menu items into their own list when they are constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelviVio
{
    [Serializable]
    public abstract class EgendefinertFelt
    {
        public abstract EgendefinertFeltType FeltType { get; }

        public readonly string LedeTekst;

        /// <summary>
        /// Takes only the prompt text from the setup. A null setup throws NullReferenceException.
        /// </summary>
        public EgendefinertFelt(EgdefFeltSetup FeltSetup)
        {
            this.LedeTekst = FeltSetup.LedeTekst;
        }
    }

    [Serializable]
    public class AlfaNumeriskFelt : EgendefinertFelt
    {
        public override EgendefinertFeltType FeltType
        {
            get { return EgendefinertFeltType.AlfaNumerisk; }
        }

        public AlfaNumeriskFelt(EgdefFeltSetup FeltSetup) : base(FeltSetup) { }

        public string FeltVerdi { get; set; }

        public override string ToString()
        {
            // Returns null when no value has been set.
            return FeltVerdi;
        }
    }

    [Serializable]
    public class NumeriskFelt : EgendefinertFelt
    {
        public override EgendefinertFeltType FeltType
        {
            get { return EgendefinertFeltType.Numerisk; }
        }

        public NumeriskFelt(EgdefFeltSetup FeltSetup) : base(FeltSetup) {}

        public decimal FeltVerdi { get; set; }

        public override string ToString()
        {
            return FeltVerdi.ToString();
        }
    }

    [Serializable]
    public class DatoFelt : EgendefinertFelt
    {
        public override EgendefinertFeltType FeltType
        {
            get { return EgendefinertFeltType.Dato; }
        }

        public DatoFelt(EgdefFeltSetup FeltSetup) : base(FeltSetup) { }

        public DateTime FeltVerdi { get; set; }

        public override string ToString()
        {
            // Uses the current culture's short date pattern, so the output varies with locale.
            return FeltVerdi.ToShortDateString();
        }
    }

    [Serializable]
    public class UkeNummerFelt : EgendefinertFelt
    {
        public override EgendefinertFeltType FeltType
        {
            get { return EgendefinertFeltType.UkeNummer; }
        }

        public UkeNummerFelt(EgdefFeltSetup FeltSetup) : base(FeltSetup) { }

        public short År { get; set; }

        public short Uke { get; set; }

        public override string ToString()
        {
            // Keeps only the last two digits of the year: År 2024 and Uke 5 give "24.05".
            return string.Format("{0:D2}.{1:D2}", År % 100, Uke);
        }
    }

    [Serializable]
    public class EgendefinertMenyElem
    {
        public readonly short Kode;
        public readonly string Tekst;

        public EgendefinertMenyElem(short Kode, string Tekst)
        {
            this.Kode = Kode;
            this.Tekst = Tekst;
        }
    }

    [Serializable]
    public class MenyFelt : EgendefinertFelt
    {
        public override EgendefinertFeltType FeltType
        {
            get { return EgendefinertFeltType.Meny; }
        }

        /// <summary>
        /// Filled from the setup at construction. The list is separate from the setup's list but
        /// holds the same item objects.
        /// </summary>
        public List<EgendefinertMenyElem> Meny = new List<EgendefinertMenyElem>();

        public MenyFelt(EgdefFeltSetup FeltSetup) : base(FeltSetup)
        {
            // A null menu in the setup leaves the list empty.
            if (FeltSetup.Meny != null)
            {
                foreach (EgendefinertMenyElem elem in FeltSetup.Meny)
                {
                    Meny.Add(elem);
                }
            }
        }

        /// <summary>
        /// Holds an item code, not a list index; ValgtTekst matches it against the item codes.
        /// </summary>
        public short ValgtKode { get; set; }

        public string ValgtTekst
        {
            get
            {
                // Linear search that returns the text of the first item with a matching code. With
                // duplicate codes only the first counts, and an unmatched code gives an empty
                // string.
                foreach (EgendefinertMenyElem elem in Meny)
                {
                    if (elem.Kode == ValgtKode)
                        return elem.Tekst;
                }
                return string.Empty;
            }
        }

        public override string ToString()
        {
            return ValgtTekst;
        }
    }

    [Serializable]
    public class FlervalgMenyFelt : EgendefinertFelt
    {
        public override EgendefinertFeltType FeltType
        {
            get { return EgendefinertFeltType.FlervalgMeny; }
        }

        public List<EgendefinertMenyElem> Meny = new List<EgendefinertMenyElem>();

        public FlervalgMenyFelt(EgdefFeltSetup FeltSetup) : base(FeltSetup)
        {
            if (FeltSetup.Meny != null)
            {
                foreach (EgendefinertMenyElem elem in FeltSetup.Meny)
                {
                    Meny.Add(elem);
                }
            }
        }

        /// <summary>
        /// Chosen codes in the order they were added. LeggTil keeps out duplicates.
        /// </summary>
        List<short> _valgteKoder = new List<short>();

        public IEnumerable<short> ValgteKoder { get { return _valgteKoder; } }

        public bool ErValgt(short menyKode)
        {
            return _valgteKoder.Contains(menyKode);
        }

        public void LeggTil(short menyKode)
        {
            if (!_valgteKoder.Contains(menyKode))
                _valgteKoder.Add(menyKode);
        }

        public void Fjern(short menyKode)
        {
            // Since LeggTil never stores a code twice, removing its one occurrence clears the
            // choice entirely.
            if (_valgteKoder.Contains(menyKode))
                _valgteKoder.Remove(menyKode);
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // Output follows menu order, not selection order, and chosen codes with no matching
            // item are left out. For example, choosing codes 3 and 1 on a menu of 1 "A", 2 "B", 3
            // "C" gives "A;C".
            foreach (EgendefinertMenyElem elem in Meny)
            {
                if (ErValgt(elem.Kode))
                {
                    if (builder.Length > 0)
                        builder.Append(";");
                    builder.Append(elem.Tekst);
                }
            }
            return builder.ToString();
        }
    }
}
