/*
 * Describes a code keyed by a category number plus a code text. GetId packs KategoriId and Kode
 * into an AkkordkodeId, and Create tags it as Akkordkode. TryGetValues unpacks a generic id back
 * into the two fields by ref.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct AkkordkodeId
    {
        
        public readonly int KategoriId;
        public readonly string Kode;
        

        public AkkordkodeId(int kategoriId, string kode)
        {
            this.KategoriId = kategoriId;
            this.Kode = kode;
        }

        public static MelrefenObjectId<AkkordkodeId> Create(int kategoriId, string kode)
        {
            return new MelrefenObjectId<AkkordkodeId>(TypeId.Akkordkode, new AkkordkodeId(kategoriId, kode));
        }


        public static bool TryGetValues(MelrefenObjectId Id, ref AkkordkodeId idValues)
        {
            return MelrefenObjectId<AkkordkodeId>.TryGetValues(Id, ref idValues);
        }
    }

    [Serializable]
    public class Akkordkode : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.Akkordkode;
            }
        }

        public override MelrefenObjectId GetId()
        {
            // Both values form the key, so two codes with the same Kode under different KategoriId
            // values get different ids.
            return AkkordkodeId.Create(this.KategoriId, this.Kode);
        }

        public Akkordkode(string DatabaseTag) : base(DatabaseTag) { }

        public int KategoriId{ get; set; }

        public string Kode { get; set; }

        public Akkordenhet Enhet { get; set; }

        /// <summary>
        /// Sats is a decimal rather than a floating-point type, so a stored rate such as 12.35
        /// stays exact.
        /// </summary>
        public decimal Sats { get; set; }

        public string BrukersattEnhet { get; set; }

        public DateTime SistOppdatert { get; set; }

        public string Beskrivelse { get; set; }

    }
}
