/*
 * Describes a single module definition, holding its numeric id and name, as a MelrefenObject keyed
 * by that module id. The id struct wraps ModulId in a MelrefenObjectId tagged LisensModulDef.
 * GetValue exposes the two properties for generic field lookups.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct MelrefenLisensModulDefId
    {
        public readonly int ModulId;

        public MelrefenLisensModulDefId(int modulId)
        {
            this.ModulId = modulId;
        }

        public static MelrefenObjectId<MelrefenLisensModulDefId> Create(int modulId)
        {
            return new MelrefenObjectId<MelrefenLisensModulDefId>(TypeId.LisensModulDef, new MelrefenLisensModulDefId(modulId));
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref MelrefenLisensModulDefId IdValues)
        {
            return MelrefenObjectId<MelrefenLisensModulDefId>.TryGetValues(Id, ref IdValues);
        }
    }


    [Serializable]
    public class MelrefenLisensModulDef : MelrefenObject
    {
        public MelrefenLisensModulDef() : base() { }
        public MelrefenLisensModulDef(String DatabaseTag) : base(DatabaseTag) { }

        public override TypeId Type { get { return TypeId.LisensModulDef; } }

        public override MelrefenObjectId GetId()
        {
            // Reads ModulId at call time, so changing ModulId changes the object's identity.
            return MelrefenLisensModulDefId.Create(this.ModulId);
        }

        public int ModulId { get; set; }
        public String Navn { get; set; }

        /// <summary>
        /// Returns ModulId boxed as an int and Navn as stored; any other field id gives null.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.LisensModulDef__Navn:
                    return Navn;
                case FeltId.LisensModulDef__ModulId:
                    return ModulId;
                default:
                    return null;
            }
        }
    }

}
