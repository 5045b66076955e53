/*
 * Read options for this config, adding nothing of their own.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class InkassoConfigReadParam : ExtraReadParams
    {
    }
}
