using System;
using System.Collections.Generic;
using System.IO;

namespace SelviVio
{
    /// <summary>
    /// Id til timereg fra web.
    /// </summary>
    [Serializable]
    public struct TimeRegistreringId
    {
        public readonly int Dba;

        public TimeRegistreringId(int Dba)
        {
            this.Dba = Dba;
        }

        public static MelrefenObjectId<TimeRegistreringId> Create(TypeId Type, int Dba)
        {
            return new MelrefenObjectId<TimeRegistreringId>(Type, new TimeRegistreringId(Dba));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref TimeRegistreringId IdValues)
        {
            return MelrefenObjectId<TimeRegistreringId>.TryGetValues(Id, ref IdValues);
        }

    }
    /// <summary>
    /// Hendelser som er spesielle for å lese objekter av type WebTimereg / WebTimeregApi fra databasen 
    /// </summary>
    [Serializable]
    public class TimeRegistreringReadParams : ExtraReadParams
    {
        /// <summary>
        /// Ordre som timereg gjelder for skal tas med som Connected Object
        /// </summary>
        public bool LesOrdre { get; set; }

        /// <summary>
        /// Kunde som er medlem av den ordren som timeregen gjelder for skal tas med. 
        /// Kan ikke settes uten at det i tillegg letes etter ordren
        /// </summary>
        public bool LesKunde { get; set; }

        /// <summary>
        /// Timekategorien som timeregen gjelder for skal tas med som Connected Object
        /// </summary>
        public bool LesTimeKategori { get; set; }


        /// <summary>
        /// Medarbeideren som timeregen gjelder for skal tas med som Connected Object
        /// </summary>
        public bool LesMedarbeider { get; set; }

        /// <summary>
        /// Eksterne referanser til timereg skal leses som et connected object
        /// </summary>
        public bool LesEksterneReferanser { get; set; }

    }


    /// <summary>
    /// Basisklasse til alle flate-timeregservice ressurser
    /// </summary>
    [Serializable]
    public abstract class TimeRegistrering : MelrefenObject
    {
        /// <summary>
        /// En ordre kan kobles som "henget på" timereg. Hvis en ordre kobles til WebTimereg, bør objektet KUNSTIG koble ordren etterpå.
        /// </summary>
        public const int ConnectOrdre = 1;

        /// <summary>
        /// En timekategori kan kobles som "henget på" timereg. Hvis denne kobles til WebTimereg, bør objektet KUNSTIG koble timekategorien etterpå.
        /// </summary>
        public const int ConnectTimekategori = 2;

        /// <summary>
        /// En medarbeider kan kobles som "henget på" timereg. Hvis en medarbeider kobles til WebTimereg, bør objektet KUNSTIG koble medarbeideren etterpå.
        /// </summary>
        public const int ConnectMedarbeider = 3;

        /// <summary>
        /// Unlike the other connect kinds, this one adds to a list, so each call appends another
        /// reference.
        /// </summary>
        public const int ConnectEksternReferanse = 4;

        /// <summary>
        /// Konstruktør
        /// </summary>
        public TimeRegistrering(string DatabaseTag)
            : base(DatabaseTag)
        {
        }

        #region Properties

        public string TimeKategoriNr { get; set; }
        public TimeKategori TimeKategori { get; set; }

        public decimal Antall { get; set; }
        public DateTime Dato { get; set; }
        public DateTime StartTid { get; set; }
        public DateTime SluttTid { get; set; }

        public int OrdreNr { get; set; }
        public string JobbNr { get; set; }

        public Ordre Ordre { get; set; }


        public int MedarbeiderNr { get; set; }
        public Medarbeider Medarbeider { get; set; }

        public string Notat { get; set; }
        public string InterntNotat { get; set; }

        /// <summary>
        /// Null until the first ConnectEksternReferanse, so readers must check for null.
        /// </summary>
        public List<EksternReferanse> EksterneReferanser { get; set; }

        #endregion

        #region Melrefen overrides

        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.TimeRegistrering__TimeKategori: return this.TimeKategoriNr;
                case FeltId.TimeRegistrering__Antall: return this.Antall;
                case FeltId.TimeRegistrering__Dato: return this.Dato;
                case FeltId.TimeRegistrering__StartTid: return this.StartTid;
                case FeltId.TimeRegistrering__SluttTid: return this.SluttTid;
                case FeltId.TimeRegistrering__OrdreNr: return this.OrdreNr;
                case FeltId.TimeRegistrering__JobbNr: return this.JobbNr;
                case FeltId.TimeRegistrering__MedarbeiderNr: return this.MedarbeiderNr;
                case FeltId.TimeRegistrering__Notat: return this.Notat;
                case FeltId.TimeRegistrering__InterntNotat: return this.InterntNotat;
                default: return null;
            }
        }

        /// <summary>
        /// Uses "as", so an object of the wrong type is stored as null instead of throwing. An
        /// unknown connectParm is ignored without any error.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectOrdre:
                    this.Ordre = obj as Ordre;
                    break;

                case ConnectTimekategori:
                    this.TimeKategori = obj as TimeKategori;
                    break;

                case ConnectMedarbeider:
                    this.Medarbeider = obj as Medarbeider;
                    break;

                case ConnectEksternReferanse:
                    // The list is created lazily, so an object with no external references keeps
                    // null, not an empty list.
                    if (EksterneReferanser == null)
                    {
                        EksterneReferanser = new List<EksternReferanse>();
                    }

                    // A null or wrongly typed obj is still added, as a null entry.
                    EksterneReferanser.Add(obj as EksternReferanse);
                    
                    break;

            }
        }
        #endregion

    }

    [Serializable]
    public class WebTimereg : TimeRegistrering
    {
        /// <summary>
        /// The key is the Dba number given to the constructor. It has no setter, so objects made
        /// with the parameterless constructor keep key 0.
        /// </summary>
        private int _htermitemDba;

        /// <summary>
        /// Returnerer typen på objektet
        /// </summary>
        public override TypeId Type
        {
            get { return TypeId.WebTimereg; }
        }

        /// <summary>
        /// Returnerer objektets nøkkel.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            // The key includes Type, so a WebTimereg and a WebTimeregApi with the same Dba get
            // different ids.
            return TimeRegistreringId.Create(this.Type, this._htermitemDba);
        }

        public int Dba { get { return this._htermitemDba; }  }

        public List<LønnsartReg> Lønnsarter = new List<LønnsartReg>();

        public WebTimereg(string DatabaseTag, int dba)
            : base(DatabaseTag)
        {
            this._htermitemDba = dba;
        }

        /// <summary>
        /// Passes a null DatabaseTag to the base.
        /// </summary>
        public WebTimereg()
            : base(null)
        {
        }

        #region Melrefen overrides


        public override object GetValue(FeltId feltid)
        {
            return base.GetValue(feltid);
        }
        #endregion
    }

    [Serializable]
    public class LønnsartReg : Lønnsart
    {
        // Antall registrert pr lønnsart
        public Decimal Antall { get; set; }
    }

    /// <summary>
    /// Differs from WebTimereg only in its TypeId, so it is read and saved as a separate object
    /// type.
    /// </summary>
    [Serializable]
    public class WebTimeregApi : WebTimereg
    {
        /// <summary>
        /// Returnerer typen på objektet
        /// </summary>
        public override TypeId Type
        {
            get { return TypeId.WebTimeregApi; }
        }

        public WebTimeregApi(string DatabaseTag, int dba)
            : base(DatabaseTag, dba)
        {
        }

        /// <summary>
        /// Chains to WebTimereg(), which passes a null DatabaseTag and leaves Dba at 0.
        /// </summary>
        public WebTimeregApi()
        {
        }
    }
}
