using System;
using System.Collections.Generic;

namespace SelviVio
{
    /// <summary>
    /// Id til YKT med hjelpefunksjoner for å sjekke og hente verdier
    /// </summary>
    [Serializable]
    public struct YktId
    {
        public readonly string YktNr;

        public YktId(string _yktnr)
        {
            YktNr = _yktnr;
        }

        public static MelrefenObjectId<YktId> Create(string _yktnr)
        {
            return new MelrefenObjectId<YktId>(TypeId.Ykt, new YktId(_yktnr));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref YktId IdValues)
        {
            return MelrefenObjectId<YktId>.TryGetValues(Id, ref IdValues);
        }
    }

    /// <summary>
    /// Melrefen YKT
    /// 
    /// </summary>
    [Serializable]
    public class Ykt : MelrefenObject
    {
        /// <summary>
        /// YktElement entries are not part of the key. Ykt is identified by Nr only.
        /// </summary>
        public List<YktElement> Element = new List<YktElement>();

        /// <summary>
        /// Konstruktør
        /// </summary>
        public Ykt()
            : base()
        {
            // Ingenting å instansiere her
        }

        /// <summary>
        /// Type til dette objektet
        /// </summary>
        public override TypeId Type
        {
            // Ykt has only the parameterless constructor, so it carries no DatabaseTag.
            get { return TypeId.Ykt; }
        }

        /// <summary>
        /// Returnerer Id'en til objectet
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return YktId.Create(this.Nr);
        }

        #region Properties
        public string Nr { get; set; }
        public string Navn { get; set; }
        public string Beskrivelse { get; set; }
        #endregion




    }

    /// <summary>
    /// Melrefen YKT Element. Bruker en god del initialisering av properties for å slippe require / if-state
    /// </summary>
    [Serializable]
    public class YktElement
    {

        #region Properties
        /// <summary>
        /// Antall satt på Element
        /// </summary>
        public decimal Antall { get; set; }

        /// <summary>
        /// Fast antall. Hvis satt er Element fast antall
        /// </summary>
        public short FastAntall { get; set; }

        /// <summary>
        /// Nr på varen. Alternativt beskrivelse hvis ikke vare er angitt
        /// </summary>
        public string Nr { get; set; }

        /// <summary>
        /// Beskrivelse
        /// </summary>
        public string Beskrivelse { get; set; }

        /// <summary>
        /// Aktiv / ikke aktiv
        /// </summary>
        public bool Aktiv { get; set; }
        #endregion

        public YktElement()
        {
            // Ingenting å instansiere her
        }

    }

}
