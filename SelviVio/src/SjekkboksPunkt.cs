/*
 * A checklist item whose answer must be one of a fixed set of choices. The set depends on the
 * checkbox type given at construction. Each constructor stores the allowed choices for that type
 * and a starting value from that set. The Verdi setter then rejects any choice outside the set, so
 * the value always stays among the choices the type allows.
 */
namespace SelviVio
{
    [System.Serializable]
    public class SjekkboksPunkt : Sjekkpunkt
    {
        #region Konstanter og enums
        /// <summary>
        /// Filled once by the constructor from the checkbox type, and later read by ValgErGyldig on
        /// every assignment to Verdi. The array is readonly but its elements are not.
        /// </summary>
        public readonly Valg[] TilgjengeligeValg;

        /// <summary>
        /// IkkeBesvart is the starting value for the SC_ types, and IkkeUtført is the starting
        /// value for the HM_ types and AVKRYSSING.
        /// </summary>
        public enum Valg { IkkeBesvart, Ja, Nei, Ok, Utført, IkkeUtført, IkkeAktuelt, Avvik }
        #endregion
        #region Konstruktører (SjekkboksPunkt)
        /// <summary>
        /// Used when the item is loaded with a database tag, and it builds the same choice table as
        /// the other constructor.
        /// </summary>
        public SjekkboksPunkt(Type SjekkboksType, string DatabaseTag)
            : base(SjekkboksType, DatabaseTag)
        {
            // Every case assigns the array and a starting value taken from that array, so Verdi is
            // valid from the start. For example, SC_OKNA allows Ok, IkkeAktuelt and IkkeBesvart,
            // and it starts at IkkeBesvart.
            switch (SjekkboksType)
            {
                case Type.HM_DONE:
                    TilgjengeligeValg = new Valg[] { Valg.Utført, Valg.IkkeUtført, Valg.IkkeAktuelt };
                    _verdi = Valg.IkkeUtført;
                    break;
                case Type.HM_YESNO:
                    TilgjengeligeValg = new Valg[] { Valg.IkkeUtført, Valg.Ja, Valg.Nei, Valg.IkkeAktuelt };
                    _verdi = Valg.IkkeUtført;
                    break;
                case Type.HM_DISCREPANCY:
                    TilgjengeligeValg = new Valg[] { Valg.IkkeUtført, Valg.Ok, Valg.Avvik, Valg.IkkeAktuelt };
                    _verdi = Valg.IkkeUtført;
                    break;
                case Type.SC_YESNONA:
                    TilgjengeligeValg = new Valg[] { Valg.Ja, Valg.Nei, Valg.IkkeAktuelt, Valg.IkkeBesvart };
                    _verdi = Valg.IkkeBesvart;
                    break;
                case Type.SC_YESNO:
                    TilgjengeligeValg = new Valg[] { Valg.Ja, Valg.Nei, Valg.IkkeBesvart };
                    _verdi = Valg.IkkeBesvart;
                    break;
                case Type.SC_OKNA:
                    TilgjengeligeValg = new Valg[] { Valg.Ok, Valg.IkkeAktuelt, Valg.IkkeBesvart };
                    _verdi = Valg.IkkeBesvart;
                    break;
                case Type.AVKRYSSING:
                    TilgjengeligeValg = new Valg[] { Valg.Utført, Valg.IkkeUtført };
                    _verdi = Valg.IkkeUtført;
                    break;
                default:
                    // Any type not listed here is refused at once, so no object is ever left
                    // without a TilgjengeligeValg array.
                    throw new System.InvalidOperationException("Ugyldig sjekkboks-type i SjekkboksPunkt");
            }
        }

        /// <summary>
        /// Gives the same choices and starting values as the constructor that takes a database tag;
        /// only the base call differs.
        /// </summary>
        public SjekkboksPunkt(Type SjekkboksType)
            : base(SjekkboksType)
        {
            switch (SjekkboksType)
            {
                case Type.HM_DONE:
                    TilgjengeligeValg = new Valg[] { Valg.Utført, Valg.IkkeUtført, Valg.IkkeAktuelt };
                    _verdi = Valg.IkkeUtført;
                    break;
                case Type.HM_YESNO:
                    TilgjengeligeValg = new Valg[] { Valg.IkkeUtført, Valg.Ja, Valg.Nei, Valg.IkkeAktuelt };
                    _verdi = Valg.IkkeUtført;
                    break;
                case Type.HM_DISCREPANCY:
                    TilgjengeligeValg = new Valg[] { Valg.IkkeUtført, Valg.Ok, Valg.Avvik, Valg.IkkeAktuelt };
                    _verdi = Valg.IkkeUtført;
                    break;
                case Type.SC_YESNONA:
                    TilgjengeligeValg = new Valg[] { Valg.Ja, Valg.Nei, Valg.IkkeAktuelt, Valg.IkkeBesvart };
                    _verdi = Valg.IkkeBesvart;
                    break;
                case Type.SC_YESNO:
                    TilgjengeligeValg = new Valg[] { Valg.Ja, Valg.Nei, Valg.IkkeBesvart };
                    _verdi = Valg.IkkeBesvart;
                    break;
                case Type.SC_OKNA:
                    TilgjengeligeValg = new Valg[] { Valg.Ok, Valg.IkkeAktuelt, Valg.IkkeBesvart };
                    _verdi = Valg.IkkeBesvart;
                    break;
                case Type.AVKRYSSING:
                    TilgjengeligeValg = new Valg[] { Valg.Utført, Valg.IkkeUtført };
                    _verdi = Valg.IkkeUtført;
                    break;
                default:
                    throw new System.InvalidOperationException("Ugyldig sjekkboks-type i SjekkboksPunkt");
            }
        }
        #endregion
        /// <summary>
        /// A linear search of the small allowed array. For example, with AVKRYSSING, Ja returns
        /// false because only Utført and IkkeUtført are listed.
        /// </summary>
        public bool ValgErGyldig(Valg valg)
        {
            foreach (Valg v in TilgjengeligeValg)
                if (valg == v)
                    return true;
            return false;
        }
        /// <summary>
        /// Assigned directly only by the constructors, which skips the check in the setter.
        /// Everywhere else it changes through Verdi.
        /// </summary>
        private Valg _verdi;
        public Valg Verdi
        {
            get { return _verdi; }
            set
            {
                // The field keeps its old value when an invalid choice is refused. For example,
                // setting Avvik on an HM_DONE item throws and leaves it at IkkeUtført.
                if (!ValgErGyldig(value))
                    throw new System.InvalidOperationException("Ugyldig valg i SjekkboksPunkt: " + value.ToString());
                _verdi = value;
            }
        }
      }
}
