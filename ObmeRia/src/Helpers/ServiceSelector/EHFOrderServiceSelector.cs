using System.Collections.Generic;
using System.Linq;

namespace ObmeRia.Helpers.ServiceSelector
{
    class EHFOrderServiceSelector : BaseServiceSelector, IServiceSelector<EHFOrderVersion>
    {
        private static Dictionary<EHFOrderVersion, string> codes = new Dictionary<EHFOrderVersion, string> {
            {EHFOrderVersion.EHF10, "1.0" },
            {EHFOrderVersion.EHF30, "3.0" },
        };

        public EHFOrderServiceSelector(IParameters parameters) : base(parameters)
        {
            this.serviceType = ServiceType.EHFOrder;
        }

        public void SetVersion(
            RequestType requestType, 
            EHFOrderVersion ehfOrderVersion)
        {
            // Don't really want to see this function being called.
            // But it is  implemeted because interface IServiceSelector needs it.

            codes.TryGetValue(ehfOrderVersion, out string version);
            SetVersion(requestType, version);
        }

        public bool GetVersion(
            RequestType requestType, 
            out EHFOrderVersion ehfOrderVersion)
        {
            ehfOrderVersion = EHFOrderVersion.NotSelected;
            if (this.GetVersion(requestType, out string version))
            {
                ehfOrderVersion = GetEHFOrderVersion(version);

                // This should really never happen.
                // However if it does the retrived data was malformed,
                // and therefore we ignore it and actively seek to downgrade to
                // Minimum (or back down to maximum) version - behave less desterbiing and more predictable.
                if (requestType == RequestType.PreferredVersion)
                {
                    this.GetVersion(RequestType.MinimumVersion, out string minimum);
                    this.GetVersion(RequestType.MaximumVersion, out string maximum);
                    var minimumEhfOrder = GetEHFOrderVersion(minimum);
                    var maximumEhfOrder = GetEHFOrderVersion(maximum);
                    // Make sure return versions inside the supported version.
                    if (ehfOrderVersion < minimumEhfOrder)
                    {
                        ehfOrderVersion = minimumEhfOrder;
                    }
                    if (ehfOrderVersion > maximumEhfOrder)
                    {
                        ehfOrderVersion = maximumEhfOrder;
                    }
                }
            }
            return ehfOrderVersion != EHFOrderVersion.NotSelected;
        }

        private EHFOrderVersion GetEHFOrderVersion(string version)
        {
            return codes.Where(x => x.Value == version).Select(x => x.Key).DefaultIfEmpty(EHFOrderVersion.NotSelected).First();
        }
    }
}
