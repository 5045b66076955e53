/*
 * Describes the installation's company data as a Melrefen object. Its id type always wraps the
 * number 0, so every SystemInfo object gets the same key. GetValue maps field ids to the stored
 * properties.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct SystemInfoId
    {
        public readonly int Id;

        public SystemInfoId(int Id)
        {
            this.Id = Id;
        }

        /// <summary>
        /// Takes no arguments: the id carries 0 whatever the object contains.
        /// </summary>
        public static MelrefenObjectId<SystemInfoId> Create()
        {
            return new MelrefenObjectId<SystemInfoId>(TypeId.SystemInfo, new SystemInfoId(0));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref SystemInfoId IdValues)
        {
            return MelrefenObjectId<SystemInfoId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class SystemInfo : MelrefenObject
    {
        public override TypeId Type
        {
            get { return TypeId.SystemInfo; }
        }
        public override MelrefenObjectId GetId()
        {
            return SystemInfoId.Create();
        }

        public SystemInfo()
            : base()
        {
        }

        public SystemInfo(string DatabaseTag)
            : base(DatabaseTag)
        {
        }

        public string firmanavn { get; set; }
        public string adresse { get; set; }
        public string postadresse { get; set; }
        public string telefon { get; set; }
        public string organisasjonsnr { get; set; }
        public short databaseversjon { get; set; }

        /// <summary>
        /// Not reachable through GetValue; it is only set and read as a property.
        /// </summary>
        public MelrefenLisens systemLisens { get; set; }


        /// <summary>
        /// Field ids not listed here return null.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.SystemInfo__Firmanavn: return firmanavn;
                case FeltId.SystemInfo__Adresse: return adresse;
                case FeltId.SystemInfo__PostAdresse: return postadresse;
                case FeltId.SystemInfo__Telefon: return telefon;
                case FeltId.SystemInfo__Organisasjonsnr: return organisasjonsnr;
                // Returned as a boxed short, so a caller must unbox it to short; unboxing it to
                // int throws InvalidCastException.
                case FeltId.SystemInfo__DatabaseVersjon: return databaseversjon;
                default: return null;
            }
        }
    }
}
