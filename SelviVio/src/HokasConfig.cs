/*
 * Settings record for an external account service, holding credentials, ids, a start date, a
 * processed-row marker and a department number. Its id carries no values, so every instance maps
 * to the same id.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class HokasConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.HokasConfig; } }
        public override MelrefenObjectId GetId() { return HokasConfigId.Create(); }

        public int AccountID { get; set; }

        public string AccountKey { get; set; }

        public int CreditorID { get; set; }

        public string LoginUrl { get; set; }

        public int PreviouslyProcessedRowID { get; set; }

        public DateTime Oppstartsdato { get; set; }

        public bool IkkeKobleRentenotaer { get; set; }

        public int Regnskapsavdelingsnummer { get; set; }
    }
}
