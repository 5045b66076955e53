using System;

namespace SelviVio
{
    /// <summary>
    /// Timeinnregistering fra DBA OrdTimMedg
    /// </summary>
    [Serializable]
    public class OrdreTimereg : TimeRegistrering
    {
        private int _ordtimemedgDba;

        /// <summary>
        /// Returnerer typen på objektet
        /// </summary>
        public override TypeId Type
        {
            get { return TypeId.OrdreTimereg; }
        }

        /// <summary>
        /// Returnerer objektets nøkkel.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            // The key is Type plus the Dba number. Subclasses that return the same Type share this
            // key space.
            return TimeRegistreringId.Create(this.Type, this._ordtimemedgDba);
        }

        public OrdreTimereg(string DatabaseTag, int dba)
            : base(DatabaseTag)
        {
            this._ordtimemedgDba = dba;
        }

        /// <summary>
        ///  Kreves av Cordels-innlesingen, ellers blir det ikke laget noe objekt
        /// </summary>
        public OrdreTimereg()
            : base(null)
        {
        }

        /// <summary>
        /// Lønnsbeløp
        /// </summary>
        public decimal LønnsBeløp { get; set; }

        #region Melrefen overrides

        /// <summary>
        /// Få tak i data fra objektet
        /// </summary>
        /// <param name="feltid">Feltet som skal leses</param>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                // Innleste felt
                case FeltId.OrdreTimereg__LønnsBeløp: return this.LønnsBeløp;

                // Overordnet sin feltid
                default: return base.GetValue(feltid);
            }
        }

        #endregion

    }

    /// <summary>
    /// Timeinnregistering fra DBA OrdTimMedg
    /// </summary>
    [Serializable]
    public class TimebankTimereg : OrdreTimereg
    {

        /// <summary>
        /// Returnerer typen på objektet
        /// </summary>
        public override TypeId Type
        {
            // Returns OrdreTimereg, not a type of its own. Its ids therefore match OrdreTimereg
            // ids that have the same Dba.
            get { return TypeId.OrdreTimereg; }
        }

        public TimebankTimereg(string DatabaseTag, int dba)
            : base(DatabaseTag, dba)
        {
        }

        /// <summary>
        ///  Kreves av Cordels-innlesingen, ellers blir det ikke laget noe objekt
        /// </summary>
        public TimebankTimereg()
        {
        }

        /// <summary>
        /// Akkumulert timer i timebanken til medarbeideren
        /// </summary>
        public decimal TimebankAntall { get; set; }

        #region Melrefen overrides

        /// <summary>
        /// Få tak i data fra objektet
        /// </summary>
        /// <param name="feltid">Feltet som skal leses</param>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                // Innleste felt
                case FeltId.TimebankTimereg__TimebankAntall: return this.TimebankAntall;

                // Overordnet sin feltid
                default: return base.GetValue(feltid);
            }
        }

        #endregion


    }
}
