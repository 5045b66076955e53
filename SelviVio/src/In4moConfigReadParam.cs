/*
 * Read options for this config, with no options of its own.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class In4moConfigReadParam : ExtraReadParams
    {
    }
}
