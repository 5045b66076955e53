using System;

namespace SelviVio
{
    /// <summary>
    /// Both flags default to false, so a plain read loads neither note nor staffing.
    /// </summary>
    [Serializable]
    public class JobbReadParams : ExtraReadParams
    {
        /// <summary>
        /// Les notat for ordren også.
        /// </summary>
        public bool LesNotat { get; set; }

        /// <summary>
        /// Les bemanning for både ordren og jobbene.
        /// </summary>
        public bool LesBemanning { get; set; }
    }
}
