/*
 * Represents a job in a material list, identified by order number plus job number. It carries
 * text, notes, an end date, sub-jobs and its own staffing. ConnectObject attaches a loaded note to
 * one of three slots chosen by the note's type. The sub-job list and the staffing object are
 * created with the job and exposed without setters, so callers fill them in place.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    /// <summary>
    /// Jobb i materialliste.
    /// </summary>
    [Serializable]
    public class Jobb : MelrefenObject
    {
        #region Connect konstanter

        public const int ConnectNotat = 1;

        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectNotat:
                    Notat notat = obj as Notat;
                    if (notat != null)
                    {
                        // A note whose type is not one of the three listed, or an object that is
                        // not a Notat, is dropped without error.
                        switch (notat.notatType)
                        {
                            case NotatType.ordre: this.Notat = notat; break;
                            case NotatType.intern: this.InterntNotat = notat; break;
                            case NotatType.service: this.ServiceNotat = notat; break;
                        }
                    }
                    break;
            }
        }

        #endregion

        #region MelrefenObject implementasjon

        public override TypeId Type { get { return TypeId.Jobb;  } }
        public override MelrefenObjectId GetId() { return JobbId.Create(this.OrdreNummer, this.JobbNummer); }

        #endregion

        #region Enkle eiendommer

        public int OrdreNummer { get; set; }

        public JobbType JobbType { get; set; }

        public string JobbNummer { get; set; }

        public string Beskrivelse { get; set; }

        public Notat Notat { get; set; }

        public Notat InterntNotat { get; set; }

        public Notat ServiceNotat { get; set; }

        public DateTime? Arbeidslutt_Dato { get; set; }

        #endregion

        public bool Selectable { get; set; }

        List<Jobb> _underJobber = new List<Jobb>();
        /// <summary>
        /// Has no setter, so the same list lives as long as the job.
        /// </summary>
        public List<Jobb> UnderJobber {
            get { return this._underJobber; }
        }

        public bool HarEgenBemanning { get; set; }
        OrdreBemanning _bemanning = new OrdreBemanning();
        public OrdreBemanning Bemanning
        {
            get { return this._bemanning; }
        }
    }
}
