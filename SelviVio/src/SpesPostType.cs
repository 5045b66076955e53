/*
 * Record kinds; Vare and Kalkyleort are other names for vare (2), and ukjent is 0, the default.
 */
namespace SelviVio {
	public enum SpesPostType {
		ukjent,
		startpost,
		vare,
		time,
		avsnitt,
		Vare = vare,
		Kalkyleort = vare
	}
}
