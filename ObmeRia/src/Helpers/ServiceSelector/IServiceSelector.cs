using System;

namespace ObmeRia.Helpers.ServiceSelector
{
    /// <summary>
    /// Generisk interface som tilbyr metoder for å hente og sette versjonsparametere knyttet til evt applikasjonsspesifikke revisjoner (VersionType), og som kontrollererer hvilken versjon av tjenesten som skal benyttes
    /// </summary>
    /// <typeparam name="VersionType">Versjonstypen som skal behandles</typeparam>
    public interface IServiceSelector<VersionType>
    {
        /// <summary>
        /// Henter valgt versjonsnummer
        /// </summary>
        /// <param name="requestType">Enum for å velge custom eller default versjon</param>
        /// <param name="version">Objekt for retur av kontrollert versjonsnummer</param>
        /// <returns>En boolean som andtyder suksess</returns>
        bool GetVersion(RequestType requestType, out VersionType version);

        /// <summary>
        /// Setter et valgt versjonsnummer
        /// </summary>
        /// <param name="requestType">Enum for å velge custom eller default versjon</param>
        /// <param name="version">Versjonsnummer som skal settes</param>
        void SetVersion(RequestType requestType, VersionType version);

        /// <summary>
        /// Resetter alle custom versjonsnummer og setter dem til default
        /// </summary>
        void Reset();
    }
}
