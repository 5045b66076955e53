using System;

namespace SelviVio
{
    /// <summary>
    /// Calculation data for an order specification, with order, job and delivery week.
    /// </summary>
    [Serializable]
    public class BestSpesKalkData : SpesKalkData
    {
        #region Construction
        public BestSpesKalkData(BestillingSpesifikasjon bestSpes)
            : base(bestSpes)
        { }
        #endregion
        #region Data ...
        /// <summary>
        /// Kobles til motasvarende felt i Ordre når spesifikasjonen hentes
        /// </summary>
        public int OrdreNummer { get; set; }

        /// <summary>
        /// Kobles til motasvarende felt i Jobb når spesifikasjonen hentes
        /// </summary>
        public string JobbNummer { get; set; }

        public System.DateTime LeveringsUke { get; set; }
        #endregion
    }
}
