/*
 * Read option that also asks for a package's specification tree.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class PakkeReadParams: ExtraReadParams
    {
        public bool LesSpesifikasjon { get; set; }
    }
}
