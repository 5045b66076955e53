/*
 * Describes one stock movement and its Guid identity; GetId wraps the current Id in a typed
 * MelrefenObjectId, and TryGetValues unpacks such a wrapper back into a LagerBevegelseId.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct LagerBevegelseId
    {
        public readonly Guid Id;

        public LagerBevegelseId(Guid id)
        {
            this.Id = id;
        }

        public static MelrefenObjectId<LagerBevegelseId> Create(Guid id)
        {
            // The id is tagged TypeId.LagerBevegelse, matching the Type property.
            return new MelrefenObjectId<LagerBevegelseId>(TypeId.LagerBevegelse, new LagerBevegelseId(id));
        }

        /// <summary>
        /// Delegates to the generic TryGetValues, so the bool result comes straight from its check
        /// of Id.
        /// </summary>
        public static bool TryGetValues(MelrefenObjectId Id, ref LagerBevegelseId IdValues)
        {
            return MelrefenObjectId<LagerBevegelseId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class LagerBevegelse : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.LagerBevegelse;
            }
        }

        /// <summary>
        /// A new id is built on each call, so it follows any later change to the settable Id.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return LagerBevegelseId.Create(this.Id);
        }

        /// <summary>
        /// Leaves Id at its default until it is assigned.
        /// </summary>
        public LagerBevegelse() { }
        public LagerBevegelse(string DatabaseTag) : base(DatabaseTag) { }

        public Guid Id { get; set; }

        public string Varenr { get; set; }

        public int Fagområde { get; set; }

        public int LagerId { get; set; }

        /// <summary>
        /// The sign of the quantity is not checked here.
        /// </summary>
        public decimal Antall { get; set; }

        public DateTime Registrert { get; set; }

        public string Merknad { get; set; }



    }
}
