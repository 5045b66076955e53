using System;

namespace SelviVio
{
    /// <summary>
    /// Settings for an order method: job list, and how material and hour registration are linked to
    /// jobs.
    /// </summary>
    [Serializable]
    public class OrdreMetode
    {
        public bool HarJobbliste { get; set; }

        /// <summary>
        /// Matr.reg motsvares av Jobb: Null = ingen kobling, -1 = som Jobb, -3 = ev.spesifikt jobb, -2 = spesifikk
        /// </summary>
        public MedgRegJobb MatrRegMotJobb { get; set; }
        /// <summary>
        /// Timereg motsvares av Jobb: Null = ingen kobling, -1 = som Jobb, -3 = ev.spesifikt jobb, -2 = spesifikk
        /// </summary>
        public MedgRegJobb TimeregMotJobb { get; set; }

        /// <summary>
        /// Nuværende bemanning per Jobb. Liste må åpnes separat fordi rekordsettet kan bli meget stort.
        /// </summary>
        public bool BemanningPerJobb { get; set; }
    }
}
