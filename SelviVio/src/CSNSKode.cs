/*
 * Defines a code object keyed by a code string plus a number. NSKodeId holds both values, Create
 * tags them NSKode, and TryGetValues unpacks a generic id back into them by ref.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct NSKodeId
    {
        public readonly string Kode;
        public readonly int Id;

        public NSKodeId(string Kode, int Id)
        {
            this.Kode = Kode;
            this.Id = Id;
        }

        public static MelrefenObjectId<NSKodeId> Create(string Kode, int Id)
        {
            return new MelrefenObjectId<NSKodeId>(TypeId.NSKode, new NSKodeId(Kode, Id));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref NSKodeId idValues)
        {
            return MelrefenObjectId<NSKodeId>.TryGetValues(Id, ref idValues);
        }
    }

    [Serializable]
    public class NSKode : MelrefenObject
    {
        public NSKode(string DatabaseTag) : base(DatabaseTag) { }

        public string Kode { get; set; }
        public string Beskrivelse { get; set; }
        public int KategoriId { get; set; }

        public string FagmessigBehandling { get; set; }
        public DateTime SistOppdatert { get; set; }
        public override TypeId Type
        {
            get
            {
                return TypeId.NSKode;
            }
        }

        public override MelrefenObjectId GetId()
        {
            // Passes KategoriId as the struct's Id field, so the key is Kode together with the
            // category. The same Kode under categories 3 and 4 gives two distinct ids.
            return NSKodeId.Create(this.Kode, this.KategoriId);
        }

    }
}
