/*
 * Term types for the tax schema, serialized by their member names.
 */
namespace Melrefen.Common.Xsd.Skattemelding {
    
    [System.SerializableAttribute()]
    public enum MvaTermintypeForAlminneligOgPrimaerNaering {
        toMaanedlig,
        maanedlig,
        aarlig,
    }
}
