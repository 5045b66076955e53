/*
 * Read options for this config; it adds no options of its own.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class HokasConfigReadParam : ExtraReadParams
    {
    }
}
