/*
 * Checklist template kinds stored as uint with values 1 to 5; the default of 0 matches no named
 * kind.
 */
namespace SelviVio {
	public enum SjekklisteMalType : uint {
		OrdreTilbud = 1,
		Medarbeidere = 2,
		Firma = 3,
		Henvendelse = 4,
		Diverse = 5
	}
}
