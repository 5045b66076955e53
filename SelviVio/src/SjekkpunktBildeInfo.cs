/*
 * Picture metadata without the image bytes, and it builds the same id as the full picture object
 * with the same BildeId.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class SjekkpunktBildeInfo
    {
        public int BildeId { get; set; }

        /// <summary>
        /// Computed on every read from BildeId, so it follows later changes to BildeId.
        /// </summary>
        public MelrefenObjectId Id { get { return SjekkpunktBildeId.Create(BildeId); } }

        public DateTime Dato { get; set; }

        public string Beskrivelse { get; set; }
    }
}
