/*
 * Creates service selectors and the parameter object they share. Each typed selector converts
 * between its own value type and the string values of one service type. CreateBooleanSelector is
 * the only creator that takes the service type from the caller. Callers build an IParameters with
 * CreateParameters first and pass it to any of these creators.
 */
namespace ObmeRia.Helpers.ServiceSelector
{
    public abstract class Factory
    {
        static public IServiceSelector<EHFBillingVersion> CreateEHFBillingServiceSelector(IParameters parameters)
        {
            return new EHFBillingServiceSelector(parameters);
        }

        static public IServiceSelector<EHFOrderVersion> CreateEHFOrderServiceSelector(IParameters parameters)
        {
            return new EHFOrderServiceSelector(parameters);
        }

        static public IServiceSelector<PrintingProcessVersion> CreatePrintingProcessServiceSelector(IParameters parameters)
        {
            return new PrintingProcessServiceSelector(parameters);
        }

        static public IServiceSelector<SolvaliaUploadFtpConfig> CreateSolvaliaUploadServiceSelector(IParameters parameters)
        {
            return new SolvaliaUploadServiceSelector(parameters);
        }

        static public IServiceSelector<SeptemberBIRegenData> CreateSeptemberBIRegenSelector(IParameters parameters)
        {
            return new SeptemberBIRegenServiceSelector(parameters);
        }

        static public IServiceSelector<ComplaintRecipientData> CreateComplaintRecipientSelector(IParameters parameters)
        {
            return new ComplaintRecipientServiceSelector(parameters);
        }

        static public IBooleanServiceSelector CreateBooleanSelector(ServiceType serviceType, IParameters parameters)
        {
            return new BooleanServiceSelector(serviceType, parameters);
        }

        /// <summary>
        /// All eight arguments are strings passed on in the same order, so swapped arguments still
        /// compile.
        /// </summary>
        static public IParameters CreateParameters(string clientID, string trade, string organization, string release, string dbVersion, string licenseID, string companyName, string postalCode)
        {
            return new Parameters(clientID, trade, organization, release, dbVersion, licenseID, companyName, postalCode);
        }
    }
}
