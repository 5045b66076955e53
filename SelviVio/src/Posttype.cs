/*
 * Record type codes, each set explicitly to a one-byte value from 0x01 to 0xFF so that a code can
 * be cast from or to a byte.
 */
namespace SelviVio {
	public enum Posttype {
		PT_START = 0x01,
		PT_VARE = 0x56,
		PT_ELEM = 0x45,
		PT_ELEMEND = 0xFD,
		PT_TIME = 0x57,
		PT_KOMP = 0x4D,
		PT_AKORD = 0x41,
		PT_BELOP = 0x42,
		PT_DIRKJ = 0x44,
		PT_AVSHD = 0x48,
		PT_AVSUM = 0xFE,
		PT_PGBRK = 0x0C,
		PT_TEXT = 0x43,
		PT_TOTAL = 0x54,
		PT_BESKR = 0x74,
		PT_VBESKR = 0x76,
		PT_FAGBESKR = 0x62,
		PT_ANM = 0x61,
		PT_NSKODE = 0x4E,
		PT_KONTO = 0x4B,
		PT_UTTSEDDEL = 0x55,
		PT_INNLEDBREV = 0x49,
		PT_SLUTTBREV = 0x69,
		PT_INNLEDTEKST = 0xF8,
		PT_SLUTTTEKST = 0xF7,
		PT_INNLEDEND = 0xF9,
		PT_AVSLUTTEND = 0xFA,
		PT_NSKODEEND = 0xFB,
		PT_KONTOEND = 0xFC,
		/// <summary>
		/// This member shares 0xFD with PT_ELEMEND, so the two compare equal and ToString on that
		/// value may give either name.
		/// </summary>
		PT_NS3459ID  = 0xFD,
		PT_EXTLINJEREF = 0xFF,
		PT_KUNDENSORDRENR = 0xF6,
		PT_EGDF7 = 0xC2,
		PT_EGDF8 = 0xC3,
		PT_EGDF9 = 0xC4,
		PT_EGDF10 = 0xC5,

	}
}
