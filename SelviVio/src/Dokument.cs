/*
 * Models documents and folders as tree nodes that share one TypeId and are told apart by their
 * runtime type. DokumentId pairs the database number with that type, and IdString prefixes the
 * number by kind, so Dokument.Id gives a text key such as mappe_42 for a folder. External
 * references arrive through ConnectObject. GetValue answers field lookups, with DokumentMappe
 * handling its name and passing the rest to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelviVio
{
    [Serializable]
    public struct DokumentId
    {
        public readonly int Id;
        /// <summary>
        /// Part of the id, so the same number for a folder and for a document gives two distinct
        /// ids.
        /// </summary>
        public readonly System.Type RecordType;

        public DokumentId(Int32 dbaOrDokId, Type recordType)
        {
            Id = dbaOrDokId;
            RecordType = recordType;
        }

        public String IdString
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // A DokumentData with number 3 gives document_3. A record type other than these
                // two gets no prefix, so number 7 yields just 7.
                if (RecordType == typeof(DokumentData))
                {
                    sb.Append("document_");
                }
                else if (RecordType == typeof(DokumentMappe))
                {
                    sb.Append("mappe_");
                }

                sb.Append(Id);

                return sb.ToString();
            }
        }

        public static MelrefenObjectId<DokumentId> Create(int dbaOrDokId, System.Type type)
        {
            return new MelrefenObjectId<DokumentId>(TypeId.Dokument, new DokumentId(dbaOrDokId, type));
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref DokumentId IdValues)
        {
            return MelrefenObjectId<DokumentId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class DokumentReadParams : ExtraReadParams
    {
        public Boolean LesEksterneReferanser { get; set; }
        /// <summary>
        /// Nullable, so this option can be left unset as well as true or false.
        /// </summary>
        public Boolean? LesKunMappeHierarki { get; set; }
    }

    [Serializable]
    public abstract class Dokument : MelrefenTreeObject
    {
        public Dokument() : base() { }
        /// <summary>
        /// The parameterless constructor leaves _dbaOrdokId at 0.
        /// </summary>
        public Dokument(String DatabaseTag, int dokId) : base(DatabaseTag) { _dbaOrdokId = dokId; }

        public override TypeId Type { get { return TypeId.Dokument; } }

        public override MelrefenObjectId GetId()
        {
            // Passes the runtime type, so a DokumentMappe and a DokumentData built with the same
            // number produce different ids.
            return DokumentId.Create(_dbaOrdokId, GetType());
        }

        public String Id
        {
            get
            {
                return (GetId() as MelrefenObjectId<DokumentId>).Values.IdString;
            }
        }

        public Boolean Privat { get; set; }
        public List<EksternReferanse> EksterneReferanser { get; set; }
        protected int _dbaOrdokId;

        public const int ConnectEksternReferanse = 1;
        
        /// <summary>
        /// Only ConnectEksternReferanse is handled. The list is created on first use and every call
        /// appends, so duplicates are kept.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            if (connectParm == ConnectEksternReferanse)
            {
                if (EksterneReferanser == null) EksterneReferanser = new List<EksternReferanse>();
                EksterneReferanser.Add(obj as EksternReferanse);
            }
        }

        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.Dokument__Privat:
                    return Privat;
                default:
                    return null;
            }
        }
    }

    [Serializable]
    public class DokumentMappe : Dokument
    {
        public DokumentMappe(String DatabaseTag, int dba) : base(DatabaseTag, dba) { }
        public DokumentMappe() : base() { }

        public String Navn { get; set; }

        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                // A folder reports its Navn as the description field. Every other field, including
                // Privat, falls through to Dokument.GetValue.
                case FeltId.Dokument__Beskrivelse:
                    return Navn;
                default:
                    return base.GetValue(feltid);
            }
        }
    }
}
