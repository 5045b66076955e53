/*
 * Each named version's numeric value equals the number in its name, and Unknown is 0, the default.
 */
using System.Xml.Serialization;

namespace SelviVio {
    public enum RdmVersjon {
        Unknown = 0,
        Rdm8 =8,
        Rdm11 = 11
    }
}
