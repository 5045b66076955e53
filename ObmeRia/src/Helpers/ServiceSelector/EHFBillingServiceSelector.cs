/*
 * Maps the base selector's version strings to EHFBillingVersion values through a two-entry table.
 * GetVersion converts the cached or fetched string. For PreferredVersion it also fetches
 * MinimumVersion and MaximumVersion and clamps the preferred value between them, comparing by the
 * enum's underlying values. Strings not in the table map to NotSelected, and GetVersion returns
 * false when the final value is NotSelected.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObmeRia.Helpers.ServiceSelector
{
    class EHFBillingServiceSelector : BaseServiceSelector, IServiceSelector<EHFBillingVersion>
    {
        /// <summary>
        /// Used in both directions: enum to string for SetVersion, and string to enum by a linear
        /// search in GetEHFBillingVersion.
        /// </summary>
        private static Dictionary<EHFBillingVersion, string> codes = new Dictionary<EHFBillingVersion, string> {
            {EHFBillingVersion.EHF20, "2.0" },
            {EHFBillingVersion.EHF30, "3.0" },
        };

        public EHFBillingServiceSelector(IParameters parameters) : base(parameters)
        {
            this.serviceType = ServiceType.EHFBilling;
        }

        public void SetVersion(
            RequestType requestType,
            EHFBillingVersion ehfBillingVersion)
        {
            // For an enum value missing from codes, such as NotSelected, TryGetValue gives null.
            // The base SetVersion then ignores it, so nothing is set or locked.
            codes.TryGetValue(ehfBillingVersion, out string version);
            this.SetVersion(requestType, version);
        }

        public bool GetVersion(
            RequestType requestType,
            out EHFBillingVersion ehfBillingVersion)
        {
            ehfBillingVersion = EHFBillingVersion.NotSelected;
            if (GetVersion(requestType, out string version))
            {
                ehfBillingVersion = GetEHFBillingVersion(version);

                // This should really never happen.
                // However if it does the retrived data was malformed,
                // and therefore we ignore it and actively seek to downgrade to
                // Minimum (or back down to maximum) version - behave less desterbiing and more predictable.
                if (requestType == RequestType.PreferredVersion)
                {
                    // The bool results are ignored. A failed lookup leaves an empty string, which
                    // maps to NotSelected before the comparisons below.
                    this.GetVersion(RequestType.MinimumVersion, out string minimum);
                    this.GetVersion(RequestType.MaximumVersion, out string maximum);
                    var minimumEhfOrder = GetEHFBillingVersion(minimum);
                    var maximumEhfOrder = GetEHFBillingVersion(maximum);
                    // Make sure return versions inside the supported version.
                    if (ehfBillingVersion < minimumEhfOrder)
                    {
                        ehfBillingVersion = minimumEhfOrder;
                    }
                    if (ehfBillingVersion > maximumEhfOrder)
                    {
                        ehfBillingVersion = maximumEhfOrder;
                    }
                }
            }
            return ehfBillingVersion != EHFBillingVersion.NotSelected;
        }

        private EHFBillingVersion GetEHFBillingVersion(string version)
        {
            // Returns the key of the first entry whose value equals version. No match, including
            // null or empty input, gives NotSelected.
            return codes.Where(x => x.Value == version).Select(x => x.Key).DefaultIfEmpty(EHFBillingVersion.NotSelected).First();
        }
    }
}
