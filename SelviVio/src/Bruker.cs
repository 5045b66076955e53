/*
 * Represents a user account keyed by its user name, with contact details, two role flags and
 * per-module access rights. BrukerReadParams tells a reader whether to load the rights.
 * BrukerRettigheter keeps them in a dictionary and filters every write and read through
 * ErBrukerModul, so only modules on that fixed list ever hold or report an access level.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    [Serializable]
    public class BrukerReadParams : ExtraReadParams
    {
        public bool LesRettigheter { get; set; }
        public BrukerReadParams() : base() { LesRettigheter = false; }
        /// <summary>
        /// Both constructors give false by default. new BrukerReadParams() binds to the
        /// parameterless one, since C# prefers an overload that needs no default arguments.
        /// </summary>
        public BrukerReadParams(bool LesRettigheter = false) : base() { this.LesRettigheter = LesRettigheter; }
    }

    [Serializable]
    public struct BrukerId
    {
        public readonly String BrukerNavn;

        public BrukerId(String BrukerNavn)
        {
            this.BrukerNavn = BrukerNavn;
        }

        public static MelrefenObjectId<BrukerId> Create(String BrukerNavn)
        {
            return new MelrefenObjectId<BrukerId>(TypeId.Bruker, new BrukerId(BrukerNavn));
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref BrukerId BrukerIdValues)
        {
            return MelrefenObjectId<BrukerId>.TryGetValues(Id, ref BrukerIdValues);
        }
    }

    [Serializable]
    public class Bruker : MelrefenObject
    {
        public Bruker() : base() { }
        public Bruker(String DatabaseTag) : base(DatabaseTag) { }

        public override TypeId Type { get { return TypeId.Bruker; } }

        public override MelrefenObjectId GetId()
        {
            // The id is the user name alone, so two users with the same BrukerNavn share an id.
            return BrukerId.Create(BrukerNavn);
        }

        public String BrukerNavn { get; set; }
        public String Navn { get; set; }
        public String Telefon { get; set; }
        public String Epost { get; set; }
        public Boolean HenvendelseSaksbehandler { get; set; }
        public Boolean OrdreSaksbehandler { get; set; }
        /// <summary>
        /// Nothing in this class fills it, so it stays null unless a reader or caller assigns it;
        /// GetValue does not expose it.
        /// </summary>
        public BrukerRettigheter rettigheter { get; set; }

        /// <summary>
        /// Maps field ids to property values for generic access. FeltId.Bruker returns the display
        /// name Navn, not BrukerNavn, and unlisted fields give null.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.Bruker__BrukerNavn:
                    return BrukerNavn;
                case FeltId.Bruker:
                    return Navn;
                case FeltId.Bruker__Telefon:
                    return Telefon;
                case FeltId.Bruker__Epost:
                    return Epost;
                case FeltId.Bruker__HenvendelseSaksbehandler:
                    return HenvendelseSaksbehandler;
                case FeltId.Bruker__OrdreSaksbehandler:
                    return OrdreSaksbehandler;
                default:
                    return null;
            }
        }
    }

    [Serializable]
    public class BrukerRettigheter
    {
        /// <summary>
        /// Keyed by module id; holds only ids that ErBrukerModul accepts.
        /// </summary>
        Dictionary<Int32, AccessLevel> _moduler = new Dictionary<int, AccessLevel>();

        /// <summary>
        /// Fixed set of module ids that carry per-user access; any id not listed returns false.
        /// </summary>
        public static bool ErBrukerModul(Int32 modulId)
        {
            switch (modulId)
            {
                case 1:
                case 4:
                case 6:
                case 8:
                case 10:
                case 11:
                case 12:
                case 13:
                case 16:
                case 21:
                case 22:
                case 23:
                case 25:
                case 26:
                case 27:
                case 29:
                case 30:
                case 34:
                case 35:
                case 37:
                case 38:
                case 39:
                case 40:
                case 48:
                case 50:
                case 51:
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                case 63:
                case 81:
                case 83:
                case 84:
                case 165:
                case 166:
                case 167:
                case 174:
                case 175:
                case 176:
                case 177:
                case 178:
                case 182:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Silently ignores ids outside the list. A second call for the same module overwrites the
        /// stored level, so the last call wins.
        /// </summary>
        public void SettTilgang(Int32 modulId, AccessLevel access)
        {
            if (ErBrukerModul(modulId))
            {
                _moduler[modulId] = access;
            }
        }

        /// <summary>
        /// Falls back to AccessLevel.none both for ids outside the list and for listed modules
        /// never set. For example, SettTilgang(5, ...) stores nothing, so LesTilgang(5) returns
        /// none.
        /// </summary>
        public AccessLevel LesTilgang(Int32 modulId)
        {
            AccessLevel access;
            if (ErBrukerModul(modulId) && _moduler.TryGetValue(modulId, out access))
            {
                return access;
            }
            else
            {
                return AccessLevel.none;
            }
        }
    }
}
