using System;
namespace ObmeRia.Helpers.ServiceSelector
{
    /// <summary>
    /// Enum for å velge hvilken versjonsforespørsel som skal gjøres
    /// </summary>
    public enum RequestType
    {
        /// <summary>
        /// IsActive sits among the version kinds so boolean services can use the same config key.
        /// </summary>
        MinimumVersion,
        MaximumVersion,
        PreferredVersion,
        IsActive
    }

    /// <summary>
    /// Enum for å velge hvilken tjenestetype som skal velges
    /// </summary>
    public enum ServiceType
    {
        /// <summary>
        /// NotSelected is -1; the real values start at 1, so the default value 0 is not a named
        /// member.
        /// </summary>
        NotSelected = -1,
        EHFBilling = 1,
        PrintingProcess,
        SolvaliaFtpConfig,
        SeptemberBIRegen,
        EHFOrder,
        ComplaintRecipient,
        PreviewChannel
    }

    /// <summary>
    /// Enum for å velge EHF faktura versjon
    /// </summary>
    public enum EHFBillingVersion
    {
        /// <summary>
        /// Enum values hold the EHF version number times ten, for example 30 stands for EHF 3.0.
        /// </summary>
        NotSelected = -1,
        EHF20 = 20,
        EHF30 = 30
    }

    /// <summary>
    /// Enum for å velge versjon av utskriftsprosessen
    /// </summary>
    public enum PrintingProcessVersion
    {
        NotSelected = -1,
        /// <summary>
        /// Melrefen1x has the value 10 and stands for every 1.x version.
        /// </summary>
        Melrefen1x = 10,
        Melrefen20 = 20
    }

    /// <summary>
    /// Enum for å velge EHF ordre versjon
    /// </summary>
    public enum EHFOrderVersion
    {
        /// <summary>
        /// Enum values hold the EHF version number times ten, for example 10 stands for EHF 1.0.
        /// </summary>
        NotSelected = -1,
        EHF10 = 10,
        EHF30 = 30
    }
}
