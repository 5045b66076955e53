/*
 * Clock-in states with explicit values 0 to 3; Udefinert is 0, the default.
 */
namespace SelviVio {
	public enum StemplingStatus {
		Udefinert = 0,
		Inn = 1,
		Ut = 2,
		Complete = 3
	}
}
