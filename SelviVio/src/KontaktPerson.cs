/*
 * Defines a contact person that is generic over its owner, Kunde or Leverandør, plus a two-part id
 * struct of owner id and contact code. The owner type decides the TypeId, so the object's Type and
 * KontaktPersonId.Create both throw InvalidOperationException for any other type argument.
 * External references arrive one at a time through ConnectObject.
 */
using System;

namespace SelviVio
{
    [Serializable()]
    public struct KontaktPersonId<OwnerType>
    {
        public readonly int EierId;
        public readonly int Kode;

        public KontaktPersonId(int EierId, int Kode)
        {
            this.EierId = EierId;
            this.Kode = Kode;
        }

        public static MelrefenObjectId<KontaktPersonId<OwnerType>> Create(
            int EierId, int Kode)
        {
            // Builds a throwaway KontaktPerson only to read its Type, so an unsupported OwnerType
            // throws here.
            return new MelrefenObjectId<KontaktPersonId<OwnerType>>(new KontaktPerson<OwnerType>().Type, 
                new KontaktPersonId<OwnerType>(EierId, Kode));
        }

        public static bool TryGetValues(MelrefenObjectId Id, 
            ref KontaktPersonId<OwnerType> IdValue)
        {
            return MelrefenObjectId<KontaktPersonId<OwnerType>>
                .TryGetValues(Id, ref IdValue);
        }
    }

    public class KontaktPersonReadParams : ExtraReadParams
    {
        // Henter også eksterne referanser fra eksternereferanse-tabellen.
        public bool LesEksterneReferanser { get; set; }
    }

    [Serializable()]
    public class KontaktPerson<OwnerType> : MelrefenObject
    {
        public KontaktPerson(string databaseTag) : base(databaseTag) {}
        public KontaktPerson() {}

        public override TypeId Type 
        { 
            get 
            {
                // The typeof comparison is exact, so a subclass of Kunde or Leverandør used as
                // OwnerType also throws.
                if (typeof(OwnerType) == typeof(Kunde))
                    return TypeId.KundeKontaktPerson;
                else
                    if (typeof(OwnerType) == typeof(Leverandør))
                        return TypeId.LeverandørKontaktPerson;
                    else
                        throw new InvalidOperationException("Feil type parameter.");
            }
        }

        public override MelrefenObjectId GetId()
        {
            // The short Id widens to int as the id's Kode; EierId must already hold the owner's
            // number.
            return SelviVio.KontaktPersonId<OwnerType>.Create(EierId, Id);
        }

        public short Id { get; set; }

        public int EierId { get; set; }
        public string Navn { get; set; }

        public string Stilling { get; set; }
        public string DirekteTelefon { get; set; }
        public string MobilTelefon { get; set; }
        public string Epost { get; set; }

        /// <summary>
        /// Null until the first ConnectEksternReferanse call or an explicit set, so readers must
        /// allow for null.
        /// </summary>
        public System.Collections.Generic.List<EksternReferanse> EksterneReferanser { get; set; }

        /// <summary>
        /// Returns null for any FeltId outside the five contact fields.
        /// </summary>
        public override Object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.KontaktPerson__Navn: return Navn;
                case FeltId.KontaktPerson__Stilling: return Stilling;
                case FeltId.KontaktPerson__DirekteTelefon: return DirekteTelefon;
                case FeltId.KontaktPerson__MobilTelefon: return MobilTelefon;
                case FeltId.KontatkPerson__Epost: return Epost;
            }

            return null;
        }

        public const int ConnectEksternReferanse = 1;

        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            // The base handling runs first for every connectParm; the switch then adds the
            // external-reference case.
            base.ConnectObject(obj, connectParm);

            switch (connectParm)
            {
                case ConnectEksternReferanse:
                    {
                        if (EksterneReferanser == null)
                            EksterneReferanser = new System.Collections.Generic.List<EksternReferanse>();

                        EksterneReferanser.Add(obj as EksternReferanse);
                    }
                    break;
            }
        }

    }
}
