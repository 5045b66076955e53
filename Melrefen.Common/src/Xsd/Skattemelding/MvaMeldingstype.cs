/*
 * Message types for the tax schema, written to XML by member name.
 */
namespace Melrefen.Common.Xsd.Skattemelding {
    
    [System.SerializableAttribute()]
    public enum MvaMeldingstype {
        hovedmelding,
        tilleggsmelding,
        korrigertMelding,
    }
}
