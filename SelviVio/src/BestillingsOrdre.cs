/*
 * Describes an incoming customer order with its delivery address, the customer's own order number
 * and reference, and a list of item lines. It is keyed by the integer Id through
 * BestillingsOrdreId, which wraps that integer in a MelrefenObjectId tagged BestillingsOrdre;
 * TryGetValues unpacks it again.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    [Serializable]
    public struct BestillingsOrdreId
    {
        public readonly int Id;

        public BestillingsOrdreId(int Id)
        {
            this.Id = Id;
        }

        public static MelrefenObjectId<BestillingsOrdreId> Create(int Id)
        {
            return new MelrefenObjectId<BestillingsOrdreId>(TypeId.BestillingsOrdre, new BestillingsOrdreId(Id));
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref BestillingsOrdreId IdValues)
        {
            return MelrefenObjectId<BestillingsOrdreId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class BestillingsOrdre : MelrefenObject
    {
        public BestillingsOrdre() : base() { }
        public BestillingsOrdre(String DatabaseTag) : base(DatabaseTag) { }
        
        public override TypeId Type { get { return TypeId.BestillingsOrdre; } }

        public Int32 Id { get; set; }
        public Kunde Kunde { get; set; }
        public Adresse VareAdresse { get; set; }
        public String KundeBestillingsNr { get; set; }
        public String KundeBestillingsReferanse { get; set; }
        /// <summary>
        /// Says which kind of customer identifier the order carries, one of the three values listed
        /// in KundeIdType.
        /// </summary>
        public KundeIdType IdType { get; set; }
        /// <summary>
        /// Neither constructor creates the list, so it is null until a caller assigns one.
        /// </summary>
        public List<BestillingsOrdreVare> Varer { get; set; }

        public override MelrefenObjectId GetId()
        {
            return BestillingsOrdreId.Create(Id);
        }
        
        public enum KundeIdType
        {
            KundeNummer = 0,
            TelefonNummer = 1,
            EpostAdresse = 2
        }
    }

    /// <summary>
    /// Item lines are plain serializable values, not MelrefenObjects, so they have no id of their
    /// own and exist only inside an order's Varer list.
    /// </summary>
    [Serializable]
    public class BestillingsOrdreVare
    {
        public BestillingsOrdreVare(){}
        public String VareNr { get; set; }
        public String Beskrivelse { get; set; }
        /// <summary>
        /// Price and quantity are both decimal, so fractional quantities are representable.
        /// </summary>
        public Decimal Enhetspris { get; set; }
        public Decimal Antall { get; set; }
        public String KundeLinjeReferanse { get; set; }
    }
}
