/*
 * Service configuration kinds numbered explicitly from 1 to 17. No member has the value 0, so an
 * uninitialised value, default(ServiceConfigType), matches no named kind.
 */
namespace SelviVio {

  public enum ServiceConfigType {
    eFaktura = 1,
    Inkasso = 2,
    Boligmappa = 3,
    SMS = 4,
    In4mo = 5,
    Ordrebekreftelse = 6,
    Skjemabank = 7,
    Hokas = 8,
    AltInn = 9,
    NelfoDigitalpenn = 10,
    CrediCare = 11,
    Fylkesskattesjefen = 12,
    Multiscan = 13,
    Smtp = 14,
    PosHardware = 15,
		AzureDevops = 16,
		ServiceSelector = 17,

  }
}
