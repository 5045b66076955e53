/*
 * Describes a checklist template that is read from the database. SjekklisteMalId wraps a Guid
 * string in a typed MelrefenObjectId tagged TypeId.SjekklisteMal, and SjekklisteMal.GetId builds
 * that id from its current Guid, so a result can be looked up by it. A template holds an ordered
 * list of SjekkpunktMal points filled through LeggTilPunkt; each point can carry nested
 * UnderPunkter. External reference documents arrive separately and are attached through
 * ConnectObject. GetValue maps field ids onto properties for generic field access.
 */
using System;
using System.Collections.Generic;

namespace SelviVio {
    
    [Serializable]
    public struct SjekklisteMalId {

        public readonly String Guid;

        public SjekklisteMalId(String Guid) {
            this.Guid = Guid;
        }

        /// <summary>
        /// Wraps the Guid in a typed id that carries TypeId.SjekklisteMal, so the id holds its
        /// object type as well as its value; SjekklisteMal.GetId calls this.
        /// </summary>
        public static MelrefenObjectId<SjekklisteMalId> Create(String Guid) {
            return new MelrefenObjectId<SjekklisteMalId>(TypeId.SjekklisteMal, new SjekklisteMalId(Guid));
        }

        /// <summary>
        /// Delegates to the generic MelrefenObjectId helper and returns its result; IdValues is
        /// passed by ref so the helper can write the extracted values into the caller's variable.
        /// </summary>
        public static Boolean TryGetValues(MelrefenObjectId Id, ref SjekklisteMalId IdValues) {
            return MelrefenObjectId<SjekklisteMalId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class SjekklisteMalReadParams : ExtraReadParams {

        /// <summary>
        /// Om dette settes til true, så vil referanser under Skjema også bli lest inn direkte.
        /// </summary>
        public Boolean LesEksterneReferanser { get; set; }

    }

    [Serializable]
    public class SjekklisteMal : MelrefenObject {

        /// <summary>
        /// Initialised with the object, so Punkter and LeggTilPunkt never meet a null list; points
        /// keep the order in which they were added.
        /// </summary>
        private List<SjekkpunktMal> _punkter = new List<SjekkpunktMal>();

        public SjekklisteMal(string DatabaseTag) : base(DatabaseTag) {
        }

        public override TypeId Type {
            get { return TypeId.SjekklisteMal; }
        }

        /// <summary>
        /// Built from Guid on every call, so assigning a new Guid changes the id that this object
        /// reports.
        /// </summary>
        public override MelrefenObjectId GetId() {
            return SjekklisteMalId.Create(Guid);
        }

        public string Guid { get; set; }
        public SjekklisteMalType MalType { get; set; }
        public string UnderKategoriNavn { get; set; }
        public string Navn { get; set; }
        public string Printscript { get; set; }
        public string Beskrivelse { get; set; }

        public DateTime TimeStamp { get; set; }

        public Boolean SkjulIMelrefenUte { get; set; }

        /// <summary>
        /// Dosumenter som kan være referert via Sjekkpunktene. Referanser til disse er Guids av typen EksternReferanse
        /// </summary>
        public List<EksternReferanse> EksterneReferanser { get; set; }

        /// <summary>
        /// Returns boxed values for the six mapped field ids. Any other FeltId yields null,
        /// including properties that are not mapped here, such as UnderKategoriNavn and
        /// SkjulIMelrefenUte.
        /// </summary>
        public override object GetValue(FeltId feltid) {

            switch (feltid) {

                case FeltId.SjekklisteMal__Navn:
                    return Navn;

                case FeltId.SjekklisteMal__Beskrivelse:
                    return Beskrivelse;

                case FeltId.SjekklisteMal__MalType:
                    return MalType;

                case FeltId.SjekklisteMal__Printscript:
                    return Printscript;

                case FeltId.SjekklisteMal__TimeStamp:
                    return TimeStamp;

                case FeltId.SjekklisteMal__Guid:
                    return Guid;

                default:
                    return null;
            }
        }

        public IEnumerable<SjekkpunktMal> Punkter {
            get { return _punkter; }
        }

        public void LeggTilPunkt(SjekkpunktMal punkt) {
            _punkter.Add(punkt);
        }

        /// <summary>
        /// Linear search over the top-level points only; UnderPunkter are not searched. The first
        /// point with a matching ItemId wins, and null is returned when none matches.
        /// </summary>
        public SjekkpunktMal FinnPunkt( int id ) {
            foreach (SjekkpunktMal punkt in _punkter) {
                if (punkt.ItemId == id) {
                    return punkt;
                }
            }
            return null;
        }

        /// <summary>
        /// The only connect parameter ConnectObject acts on; objects passed with any other value
        /// are ignored.
        /// </summary>
        public const int ConnectEksternReferanse = 1;

        /// <summary>
        /// EksterneReferanser has no initialiser, so it is created on first use. obj is cast with
        /// as, so an object of another type is stored as a null entry.
        /// </summary>
        public override void ConnectObject( MelrefenObject obj, int connectParm) {

            if ( connectParm == ConnectEksternReferanse) {
                if (EksterneReferanser == null) {
                    EksterneReferanser = new List<EksternReferanse>();
                }
                EksterneReferanser.Add(obj as EksternReferanse);
            }
        }
    }

    /// <summary>
    /// Representerer en spørsmålspost i en sjekkliste som skal utføres. Spørsmålsteksten lagres kun her
    /// </summary>
    [Serializable]
    public class SjekkpunktMal
    {
        public Sjekkpunkt.Type PunktType {get;set; }
        public Int32 ItemId { get; set; }
        public String Tekst { get; set; }

        public Boolean ArbeidsBeskrivelseTilgjengelig { get; set; }
        public String ArbeidsBeskrivelse { get; set; }
        public Boolean TilleggsInformasjonTilgjengelig {get; set;}
        public Boolean ReferanseTilgjengelig { get; set; }
        public Boolean HarMåltVerdi { get; set; }
        public String EnhetMåltVerdi { get; set; }
        public Boolean MenyTillaterFritekst { get; set; }
        /// <summary>
        /// Meny and LedeTekster have no initialiser and stay null until assigned.
        /// </summary>
        public String[] Meny { get; set; }
        public String[] LedeTekster { get; set; }
        public Boolean Klokkeslett { get; set; }
        /// <summary>
        /// Nested points form a tree below this point; the list is null unless it is assigned.
        /// </summary>
        public List<SjekkpunktMal> UnderPunkter {get;set;}
    }
}
