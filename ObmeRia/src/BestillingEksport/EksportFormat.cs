using System.IO;
using ObmeRia;

namespace BestillingEksport
{
    /// <summary>
    /// Base for the writers of a bestilling in a supplier's file format.
    /// </summary>
    public abstract class EksportFormat
    {
        protected BestillingModel model;
        protected SelviVio.Bestilling bestilling;

        public EksportFormat(BestillingModel bestillingModel)
        {
            this.model = bestillingModel;
            this.bestilling = bestillingModel.bestilling;
        }

        public abstract void SkrivBestilling(Stream stream);
    }
}
