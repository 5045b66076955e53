/*
 * Product information categories with sixteen implicit values from 0 to 15; Bilde is 0, the
 * default.
 */
namespace SelviVio {

	public enum ProduktInfoType {
		Bilde,
		Fdv,
		Hms,
		Breeam,
		Bro,
		Epd,
		Esds,
		Hmf,
		Ifc,
		Man,
		Mlj,
		Mtg,
		Pre,
		Ser,
		Vb,
		Yte

	}
}
