/*
 * Represents a record keyed by its Anleggsnummer string. AnleggId.Create tags that number with
 * TypeId.Anlegg, Anlegg.GetId rebuilds the id from the current property, and TryGetValues unpacks
 * a generic id by ref into an AnleggId. Apart from the key, the class only carries address,
 * contact, Bm and numbering data.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct AnleggId
    {
        public readonly string Anleggsnummer;

        public AnleggId(string Anleggsnummer)
        {
            this.Anleggsnummer = Anleggsnummer;
        }

        public static MelrefenObjectId<AnleggId> Create(string Anleggsnummer)
        {
            return new MelrefenObjectId<AnleggId>(TypeId.Anlegg, new AnleggId(Anleggsnummer));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref AnleggId idValues)
        {
            return MelrefenObjectId<AnleggId>.TryGetValues(Id, ref idValues);
        }
    }

    [Serializable]
    public class Anlegg : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.Anlegg;
            }
        }

        public override MelrefenObjectId GetId()
        {
            // Identity comes from Anleggsnummer alone, so it must be set before the object is used
            // by id. Create accepts a null number and still builds an id from it.
            return AnleggId.Create(this.Anleggsnummer);
        }

        public Anlegg(string DatabaseTag) : base(DatabaseTag) { }

        public string Anleggsnummer { get; set; }
        public string Anleggsnavn { get; set; }
        public string Adresse { get; set; }
        public string Adresse2 { get; set; }
        public string Postnummer { get; set; }
        public string Poststed { get; set; }
        public string Telefon { get; set; }
        public string Kontaktperson { get; set; }
        public string Epost { get; set; }
        public int BmPlantId { get; set; }
        public EiendomsType BmType { get; set; }
        public string BmAdresse { get; set; }
        public string BmFornavn { get; set; }
        public string BmEtternavn { get; set; }
        /// <summary>
        /// These int fields read 0 when never set, so 0 cannot be told apart from an absent value.
        /// </summary>
        public int Kommunenummer { get; set; }
        public int Gaardsnummer { get; set; }
        public int Bruksnummer { get; set; }
        public int Festenummer { get; set; }
        public int Seksjonsnummer { get; set; }
        public int Andelsnummer { get; set; }
        public int Kundeummer { get; set; }
        public Navn Kundenavn { get; set; }
    }
}
