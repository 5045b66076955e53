/*
 * Read options for this config, adding no options.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class MultiscanConfigReadParam : ExtraReadParams
    {
    }
}
