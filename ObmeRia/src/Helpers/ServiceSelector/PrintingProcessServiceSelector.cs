/*
 * Translates printing process versions to and from the strings handled by the base selector's
 * string GetVersion and SetVersion. It also keeps a preferred version within the minimum and
 * maximum. Reading the preferred version makes three string lookups: preferred, minimum and
 * maximum.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace ObmeRia.Helpers.ServiceSelector
{
    internal class PrintingProcessServiceSelector : BaseServiceSelector, IServiceSelector<PrintingProcessVersion>
    {
        /// <summary>
        /// Only these two versions can be sent or recognised; an unknown remote string maps back to
        /// NotSelected.
        /// </summary>
        private static Dictionary<PrintingProcessVersion, string> codes = new Dictionary<PrintingProcessVersion, string> { { PrintingProcessVersion.Melrefen1x, "Melrefen1x" }, { PrintingProcessVersion.Melrefen20, "Melrefen20" } };

        public PrintingProcessServiceSelector(IParameters parameters) : base(parameters)
        {
            serviceType = ServiceType.PrintingProcess;
        }

        /// <summary>
        /// A version not in codes, such as NotSelected, leaves the string null, and null is passed
        /// on.
        /// </summary>
        public void SetVersion(RequestType requestType, PrintingProcessVersion printingProcessVersion)
        {
            string remoteVersion;
            codes.TryGetValue(printingProcessVersion, out remoteVersion);
            SetVersion(requestType, remoteVersion);
        }

        /// <summary>
        /// When the first string lookup succeeds and the preferred version was asked for, the
        /// bounds are read and applied: a value below min becomes min, and one above max becomes
        /// max. Example: preferred Melrefen20 with maximum Melrefen1x returns Melrefen1x. The
        /// comparisons use the enum's numeric order. The result is true only when the final value
        /// is not NotSelected.
        /// </summary>
        public bool GetVersion(RequestType requestType, out PrintingProcessVersion printingProcessVersion)
        {
            printingProcessVersion = PrintingProcessVersion.NotSelected;
            string remoteVersion;
            bool result = GetVersion(requestType, out remoteVersion);
            if (result == true)
            {
                printingProcessVersion = GetPrintingProcessVersion(remoteVersion);
                if (requestType == RequestType.PreferredVersion)
                {
                    string minRemoteVersion, maxRemoteVersion;
                    // The results of these calls are ignored. If a bound cannot be fetched, it
                    // maps to NotSelected and still takes part in the comparison.
                    GetVersion(RequestType.MinimumVersion, out minRemoteVersion);
                    GetVersion(RequestType.MaximumVersion, out maxRemoteVersion);

                    PrintingProcessVersion min = GetPrintingProcessVersion(minRemoteVersion);
                    PrintingProcessVersion max = GetPrintingProcessVersion(maxRemoteVersion);
                    if (printingProcessVersion < min)
                    {
                        printingProcessVersion = min;
                    }
                    if (printingProcessVersion > max)
                    {
                        printingProcessVersion = max;
                    }
                }
            }
            return printingProcessVersion != PrintingProcessVersion.NotSelected;
        }

        /// <summary>
        /// Reverse lookup by exact, case-sensitive string; null or an unknown string gives
        /// NotSelected.
        /// </summary>
        private PrintingProcessVersion GetPrintingProcessVersion(string version)
        {
            return codes.Where(x => x.Value == version).Select(x => x.Key).DefaultIfEmpty(PrintingProcessVersion.NotSelected).First();
        }
    }
}
