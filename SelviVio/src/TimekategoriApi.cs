/*
 * Defines an hour category keyed by its number, plus a helper that prices one hour for an employee
 * by summing over every active pay type attached to the category. The id struct wraps the number
 * together with TypeId.Timekategori. GetId rebuilds that id from TimekatNr, so the key always
 * follows that property.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    /// <summary>
    /// Id til TimeKategori
    /// </summary>
    [Serializable]
    public struct TimekatId
    {
        public readonly string TimekatNr;

        public TimekatId(string _timekatnr)
        {
            TimekatNr = _timekatnr;
        }

        public static MelrefenObjectId<TimekatId> Create(string _timekatnr)
        {
            return new MelrefenObjectId<TimekatId>(TypeId.Timekategori, new TimekatId(_timekatnr));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref TimekatId IdValues)
        {
            return MelrefenObjectId<TimekatId>.TryGetValues(Id, ref IdValues);
        }
    }

    /// <summary>
    /// Melrefen Timekategori 
    /// </summary>
    [Serializable]
    public class TimeKategori : MelrefenObject
    {
        /// <summary>
        /// Starts as an empty list and can only be replaced from inside the class, so callers add
        /// pay types to the existing list.
        /// </summary>
        public List<Lønnsart> Lønnsarter { get; private set; } = new List<Lønnsart>();

        #region Konstruktorer

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TimeKategori()
            : base()
        {
            // Ingenting å instansiere her
        }


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="DatabaseTag">Legger på en databasetagg i Id'en til objektet</param>
        public TimeKategori(string DatabaseTag)
            : base(DatabaseTag)
        {
            // Ingenting å instansiere her
        }
        #endregion

        #region Spesiall Id

        /// <summary>
        /// Type til dette objektet
        /// </summary>
        public override TypeId Type
        {
            get { return TypeId.Timekategori; }
        }

        /// <summary>
        /// Returnerer Id'en til objectet
        /// </summary>
        /// <returns>MelrefenObjectId</returns>
        public override MelrefenObjectId GetId()
        {
            // Built from the current TimekatNr, so changing that property changes the object's id.
            return TimekatId.Create(this.TimekatNr);
        }

        #endregion

        #region Properties
        public string TimekatNr { get; set; }
        public string Navn { get; set; }
        public short KatType { get; set; }
        public string Enhet { get; set; }
        public decimal Timepris { get; set; }
        public decimal Timekost { get; set; }
        public bool Tillegg { get; set; }
        public DateTime TimeStamp { get; set; }

        #endregion


        #region finn LP funksjoner
        /// <summary>
        /// Linear scan that returns the first pay type with that id, or null when none matches or
        /// the list is empty.
        /// </summary>
        public Lønnsart FinnLønnsart(int id)
        {
            foreach (Lønnsart lp in this.Lønnsarter)
            {
                if (lp.LønnsartId == id) return lp;
            }
            return null;
        }

        /// <summary>
        /// Beregne timepris pr lønnsart med den med sats på medarbeideren
        /// </summary>
        public decimal LønnPerTime(Medarbeider medarb)
        {
            // Worked case: Timesats 300, TimeFaktor 1, Timesats2 100, TimeFaktor2 0.5 and FastPris
            // 20 give 300 + 50 + 20 = 370 for that pay type. The results of all active pay types
            // are added together. An empty list, or one with no active entries, gives 0.
            decimal timepris = 0;
            foreach (Lønnsart lp in Lønnsarter)
            {
                // Inactive pay types are skipped. The employee is read only inside this branch, so
                // a null medarb throws only when at least one pay type is active.
                if (lp.Aktiv)
                    {
                        decimal lPTimepris =
                            medarb.Timesats * lp.TimeFaktor +
                            medarb.Timesats2 * lp.TimeFaktor2 +
                            lp.FastPris;
                        timepris += lPTimepris;
                    }
            }
            return timepris;
        }



        #endregion

    }
}
