/*
 * Kinds of element in a package tree; the implicit values run 0 to 6, and root is 0, the default.
 */
namespace SelviVio {
	public enum PakkeElementType {
		root,
		vare,
		time,
		rundsum,
		avsnitt,
		pakke,
		akkord
	}
}
