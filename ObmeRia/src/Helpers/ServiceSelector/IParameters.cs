using System.Collections.Generic;
using System.Net.Http;
namespace ObmeRia.Helpers.ServiceSelector
{
    /// <summary>
    /// Basisinterface for URL parametere, sørger for at alle klasser som sender med parametere til ServiceSelector vil implementere disse metodene
    /// </summary>
    public interface IParameters
    {
        /// <summary>
        /// Konverterer postparametere til URL-parametere
        /// </summary>
        string GetURLParameters();

        /// <summary>
        /// Henter alle parametere og verdier knyttet til parameterklassen
        /// </summary>
        List<KeyValuePair<string, string>> GetParameters();

        /// <summary>
        /// Konverterer parameterne til FormURLEncodedContent generisk
        /// </summary>
        /// <param name="parameters">Parametere som skal generere objektet</param>
        FormUrlEncodedContent GetPostParameters(List<KeyValuePair<string, string>> parameters);

        /// <summary>
        /// Konverterer parameterne til FormURLEncodedContent
        /// </summary>
        FormUrlEncodedContent GetPostParameters();
    }
}
