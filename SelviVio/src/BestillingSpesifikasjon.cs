/*
 * Order specification: it sets up its calculation parameters and, by default, a root post, and
 * every post created under it gets order-specific calculation data.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class BestillingSpesifikasjon : Spesifikasjon
    {
        public BestillingSpesifikasjon(bool lagStartPost = true)
        {
            // This must come before the start post is created, because the SpesPost constructor
            // calls CreateSpesKalkData, and that reads KalkParm.PrisEnhet.
            KalkParm = new SpesKalkParm();
            if (lagStartPost)
                StartPost = new SpesPost(this, SpesPostType.startpost);
        }

        /// <summary>
        /// Opprett en SpesKalkData for denne spesen
        /// </summary>
        /// <returns></returns>
        public override SpesKalkData CreateSpesKalkData()
        {
            return new BestSpesKalkData(this);
        }
    }
}
