using System;

namespace SelviVio
{
    [Serializable]
    public class PosHardwareConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.PosHardwareConfig; } }
        /// <summary>
        /// Each till point has its own settings, keyed by KassepunktId.
        /// </summary>
        public override MelrefenObjectId GetId() { return PosHardwareConfigId.Create(this.KassepunktId); }

        /// <summary>
        /// Kassepunktid
        /// </summary>
        public string KassepunktId { get; set; }

        /// <summary>
        /// Url til lokal service som kobles til
        /// </summary>
        public string Url { get; set; }
    }
}
