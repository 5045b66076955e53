/*
 * Holds a deadline in days for one configuration record, whose id is empty and tagged only by its
 * type.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class HenvendelseConfig : MelrefenObject
    {
        public override MelrefenObjectId GetId()
        {
            return new EmptyObjectId(TypeId.HenvendelseConfig);
        }

        public override TypeId Type { get { return TypeId.HenvendelseConfig; } }
        
        public Int32 TidsfristDager { get; set; }

        public HenvendelseConfig()
        {
            // New instances start with a seven-day deadline until a stored value replaces it.
            this.TidsfristDager = 7;
        }
    }
}
