/*
 * Server command codes with explicit values 0 to 7, so the same number always selects the same
 * command.
 */
namespace SelviVio {
	public enum ServerCommandCode {
		HentFtpBestillingLøpenummer = 0,
		CopyStemplingDBToFile = 1,
		TestCommand = 2,
		PullExchange = 3,
		PushExchange = 4,
		ResetExchangeSyncState = 5,
		ImportStemplingFraFil = 6,
		HentServerKlokke = 7,
	}
}
