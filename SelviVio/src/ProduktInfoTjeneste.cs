/*
 * Product information sources with implicit values 0 to 2; standard is 0, the default.
 */
namespace SelviVio {

	public enum ProduktInfoTjeneste {
		standard,
		Nrf,
		Nobb,
		

		
	}
}
