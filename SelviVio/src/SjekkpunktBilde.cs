/*
 * Stored picture attached to a checklist item. It holds the raw image bytes along with the format,
 * date, description and which checklist and item it belongs to. Its identity comes only from
 * BildeId.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class SjekkpunktBilde : MelrefenObject
    {
        /// <summary>
        /// The format of the bytes in BildeData. ukjent is the default value of the enum.
        /// </summary>
        public enum BildeTyper { ukjent, jpg, png }

        #region Overrides
        public override TypeId Type
        {
            get { return TypeId.SjekkpunktBilde; }
        }

        /// <summary>
        /// The id is built only from BildeId, so two pictures with the same BildeId give equal id
        /// values even if their checklist fields differ.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return SjekkpunktBildeId.Create(BildeId);
        }
        #endregion

        #region Constructor
        public SjekkpunktBilde() : base() { }
        public SjekkpunktBilde(string DatabaseTag) : base(DatabaseTag) { }
        #endregion

        #region Proporties
        public int BildeId { get; set; }

        public string SjekklisteId { get; set; }
        public int SjekkpunktId { get; set; }

        public DateTime Dato { get; set; }

        public string Beskrivelse { get; set; }

        public BildeTyper BildeType { get; set; }
        
        public byte[] BildeData { get; set; }

        #endregion
    }
}
