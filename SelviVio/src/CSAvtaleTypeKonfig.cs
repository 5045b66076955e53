/*
 * Defines the configuration of an appointment type, keyed by its Dba number. AvtaleTypeId.Create
 * tags that number as AvtaleTypeKonfig, and GetId rebuilds the id from the property. GetValue
 * exposes the type number, description and colour by FeltId.
 */
using System;
using System.Drawing;

namespace SelviVio
{
    [Serializable]
    public struct AvtaleTypeId
    {
        public readonly int Dba;


        public AvtaleTypeId(int Dba)
        {
            this.Dba = Dba;
        }

        public static MelrefenObjectId Create(int Dba)
        {
            return new MelrefenObjectId<AvtaleTypeId>(TypeId.AvtaleTypeKonfig, new AvtaleTypeId(Dba));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref AvtaleTypeId IdValues)
        {
            return MelrefenObjectId<AvtaleTypeId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class AvtaleTypeKonfig : MelrefenObject
    {
        public override MelrefenObjectId GetId()
        {
            return AvtaleTypeId.Create(this.Dba);
        }

        /// <summary>
        /// Dba can be set only here, because its setter is private. This constructor passes no
        /// DatabaseTag to the base.
        /// </summary>
        public AvtaleTypeKonfig(int Dba) 
        {
            this.Dba = Dba;
        }

        public int Dba { get; private set; }
        public int Typenr { get; set; }
        public string Beskrivelse { get; set; }
        public Color Farge { get; set; }

        public override TypeId Type
        {
            get
            {
                return TypeId.AvtaleTypeKonfig;
            }
        }

        /// <summary>
        /// Farge comes back as a boxed System.Drawing.Color and Typenr as a boxed int. Dba has no
        /// case, so it returns null, as does any other FeltId.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.AvtaleTypeKonfig__Nr:
                    return this.Typenr;
                case FeltId.AvtaleTypeKonfig__Beskrivelse:
                    return this.Beskrivelse;
                case FeltId.AvtaleTypeKonfig__Farge:
                    return this.Farge;
                default:
                    return null;

            }
        }

    }
}
