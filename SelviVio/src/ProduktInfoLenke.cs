/*
 * Link to product information, holding an item number, a document type and a URL. Its id has no
 * values. TjenesteErGyldig accepts only the two services named in its switch and rejects every
 * other value.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class ProduktInfoLenke : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.ProduktInfoLenke; } }
        public override MelrefenObjectId GetId() { return new EmptyObjectId(TypeId.ProduktInfoLenke); }

        public string VareNummer { get; set; }

        public ProduktInfoType DokumentType { get; set; }

        public string Url { get; set; }

        public static bool TjenesteErGyldig(ProduktInfoTjeneste tjeneste)
        {
            switch (tjeneste)
            {
                case ProduktInfoTjeneste.Nobb:
                case ProduktInfoTjeneste.Nrf:
                    return true;
                default:
                    return false;
            }
        }
    }
}
