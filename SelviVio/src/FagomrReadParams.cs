/*
 * Extra read options for subject areas; both flags are off unless set.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class FagomrReadParams : ExtraReadParams
    {
        public bool LesPrisTypeLeverandører = false;
        public bool LesVaregrupper = false;
    }
}
