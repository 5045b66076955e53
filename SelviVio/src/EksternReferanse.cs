/*
 * Describes an external reference record, the kind Bestilling and Dokument collect through
 * ConnectObject, holding a type, a reference number and a database tag. Its id is built from the
 * type and the database tag only.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct EksternReferanseId
    {
        public readonly EksternReferanseType ReferanseType;
        public readonly String ReferanseDatabaseTag;

        /// <summary>
        /// Private, so ids can only be built through Create.
        /// </summary>
        private EksternReferanseId(EksternReferanseType referanseType, String referanseDatabaseTag) 
        {
            ReferanseType = referanseType;
            ReferanseDatabaseTag = referanseDatabaseTag;
        }

        public static MelrefenObjectId<EksternReferanseId> Create(EksternReferanseType referanseType, String referanseDatabaseTag)
        {
            return new MelrefenObjectId<EksternReferanseId>(TypeId.EksternReferanse, new EksternReferanseId(referanseType, referanseDatabaseTag));
        }

        public static Boolean TryGetValues(MelrefenObjectId id, ref EksternReferanseId referanseId)
        {
            return MelrefenObjectId<EksternReferanseId>.TryGetValues(id, ref referanseId);
        }
    }


    [Serializable]
    public class EksternReferanse : MelrefenObject 
    {
        public EksternReferanse() : base() {}
        public EksternReferanse(String databaseTag) : base(databaseTag) { }

        public override TypeId Type { get { return TypeId.EksternReferanse; } }

        public override MelrefenObjectId GetId()
        {
            // ReferanseNummer is not part of the id, so two references with the same type and tag
            // but different numbers get equal ids.
            return EksternReferanseId.Create(ReferanseType, ReferanseDatabaseTag);
        }
        
        public EksternReferanseType ReferanseType { get; set; }
        public String ReferanseNummer { get; set; }
        public String ReferanseDatabaseTag { get; set; }
    }



}
