using System;

namespace SelviVio
{
    /// <summary>
    /// All flags default to false, so a plain read loads no links, note or log.
    /// </summary>
    [Serializable]

    public class HenvendelseReadParam : ExtraReadParams
    {
        /// <summary>
        /// Les kundelenken hvis den finnes.
        /// </summary>
        public bool LesKunde { get; set; }

        /// <summary>
        /// Les saksbehandlerlenken hvis den finnes.
        /// </summary>
        public bool LesSaksbehandler { get; set; }

        /// <summary>
        /// Les notatet hvis det finnes.
        /// </summary>
        public bool LesNotat { get; set; }

        /// <summary>
        /// Les logglenkene hvis de finnes.
        /// </summary>
        public bool LesLogg { get; set; }
    }
}
