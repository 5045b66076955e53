/*
 * Records one event keyed by an int Id and exposes its fields for generic access.
 * KontantnotaEventId tags the Id as KontantnotaEvent, and GetId rebuilds that id from the Id
 * property. GetValue maps each KontantnotaEvent FeltId onto its matching property.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct KontantnotaEventId
    {
        public readonly int Id;

        public KontantnotaEventId(int id)
        {
            Id = id;
        }

        public static MelrefenObjectId<KontantnotaEventId> Create(int id)
        {
            return new MelrefenObjectId<KontantnotaEventId>(TypeId.KontantnotaEvent, new KontantnotaEventId(id));
        }

        public static bool TryGetValues(MelrefenObjectId id, ref KontantnotaEventId idValues)
        {
            return MelrefenObjectId<KontantnotaEventId>.TryGetValues(id, ref idValues);
        }
    }

    [Serializable]
    public class KontantnotaEvent : MelrefenObject
    {

        public override TypeId Type
        {
            get
            {
                return TypeId.KontantnotaEvent;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return KontantnotaEventId.Create(this.Id);
        }


        /// <summary>
        /// Only Id forms the key. NotaId, RapportId and the other fields are plain data and play no
        /// part in GetId.
        /// </summary>
        public int Id { get; set; }
        public string KassepunktId { get; set; }
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// EventType is a plain int, so this class puts no limit on its values.
        /// </summary>
        public int EventType { get; set; }
        public int NotaId { get; set; }
        public int RapportId { get; set; }
        public int MedarbeiderNr { get; set; }
        public decimal Antall { get; set; }
        public decimal Belop { get; set; }
        public string Tekst { get; set; }

        /// <summary>
        /// Covers all ten properties, each with its own case. Ints, decimals and the DateTime come
        /// back boxed, strings come back as they are and may be null, and any other FeltId returns
        /// null. Example: with Belop 149.50, FeltId.KontantnotaEvent_Belop returns a boxed decimal
        /// 149.50.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {

            switch (feltid)
            {
                case FeltId.KontantnotaEvent_Id:
                    return Id;
                case FeltId.KontantnotaEvent_KassepunktId:
                    return KassepunktId;
                case FeltId.KontantnotaEvent_TimeStamp:
                    return TimeStamp;
                case FeltId.KontantnotaEvent_EventType:
                    return EventType;
                case FeltId.KontantnotaEvent_NotaId:
                    return NotaId;
                case FeltId.KontantnotaEvent_RapportId:
                    return RapportId;
                case FeltId.KontantnotaEvent_MedarbeiderNr:
                    return MedarbeiderNr;
                case FeltId.KontantnotaEvent_Antall:
                    return Antall;
                case FeltId.KontantnotaEvent_Belop:
                    return Belop;
                case FeltId.KontantnotaEvent_Tekst:
                    return Tekst;
                default:
                    return null;
            }



        }


    }
}
