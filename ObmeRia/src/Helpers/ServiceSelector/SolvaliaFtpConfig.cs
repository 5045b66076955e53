/*
 * Fetches an upload FTP configuration as a JSON string through the base selector and deserializes
 * it into SolvaliaUploadFtpConfig. Only a PreferredVersion request yields a config. Other request
 * types give false and null, and setting a config throws NotImplementedException.
 */
using ObmeRia.Helpers.ServiceSelector;

namespace ObmeRia.Helpers.ServiceSelector
{
    #pragma warning disable IDE1006 // Naming Styles
    /// <summary>
    /// Plain public fields filled by JSON deserialization. port is a string, so a caller needing a
    /// number must parse it.
    /// </summary>
    public class SolvaliaUploadFtpConfig
    {
        public string host;
        public string port;
        public string userid;
        public string password;
        public string remotepath;
    }
    #pragma warning restore IDE1006 // Naming Styles

    class SolvaliaUploadServiceSelector : BaseServiceSelector, IServiceSelector<SolvaliaUploadFtpConfig>
    {

        public SolvaliaUploadServiceSelector(IParameters parameters) : base(parameters)
        {
            this.serviceType = ServiceType.SolvaliaFtpConfig;
        }

        public void SetVersion(
            RequestType requestType,
            SolvaliaUploadFtpConfig ftpConnectionConfig)
        {
            throw new System.NotImplementedException();
        }

        public bool GetVersion(
            RequestType requestType,
            out SolvaliaUploadFtpConfig ftpConnectionConfig)
        {
            ftpConnectionConfig = null;
            bool isSelected = base.GetVersion(requestType, out string jsonString);
            if (isSelected && requestType == RequestType.PreferredVersion)
            {
                // Malformed JSON makes DeserializeObject throw out of this method, because nothing
                // here catches it.
                ftpConnectionConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<SolvaliaUploadFtpConfig>(jsonString);
                return true;
            }
            return false;
        }
    }
}
