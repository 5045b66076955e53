/*
 * Units a price can refer to; mengde is 0, the default, and pakke is 1.
 */
namespace SelviVio {
	public enum VarePrisEnhet {
		mengde,
		pakke
	}

}
