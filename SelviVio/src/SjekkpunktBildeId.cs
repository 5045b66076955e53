/*
 * Key value for a checklist picture. It wraps one int and packs it into a typed object id, and it
 * can read the id back out.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct SjekkpunktBildeId
    {
        #region Members
        /// <summary>
        /// The picture number that SjekkpunktBilde.BildeId and SjekkpunktBildeInfo.BildeId pass in.
        /// </summary>
        public readonly int Id;
        #endregion
        #region Construction
        public SjekkpunktBildeId(int Id)
        {
            this.Id = Id;
        }
        #endregion
        #region Object creation
        /// <summary>
        /// Pairs the key with TypeId.SjekkpunktBilde, so the same number under another type gives a
        /// different id.
        /// </summary>
        public static MelrefenObjectId<SjekkpunktBildeId> Create(int Id)
        { 
            return new MelrefenObjectId<SjekkpunktBildeId>(TypeId.SjekkpunktBilde, new SjekkpunktBildeId(Id)); 
        }

        /// <summary>
        /// Returns false when the generic base cannot extract a SjekkpunktBildeId from Id; on
        /// success, IdValues receives the key.
        /// </summary>
        public static bool TryGetValues(MelrefenObjectId Id, ref SjekkpunktBildeId IdValues)
        { 
            return MelrefenObjectId<SjekkpunktBildeId>.TryGetValues(Id, ref IdValues); 
        }
        #endregion
    }
}
