/*
 * Id value for a job, made of order number and job number. Create tags the pair with the job type,
 * and TryGetValues reads both parts back out of a general id.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct JobbId
    {
        public readonly int OrdreNummer;
        public readonly string JobbNummer;

        public JobbId(int OrdreNummer, string JobbNummer)
        {
            this.OrdreNummer = OrdreNummer;
            this.JobbNummer = JobbNummer;
        }

        #region Ikke-interessante lettvinthets-metoder

        public static MelrefenObjectId<JobbId> Create(int OrdreNummer, string JobbNummer)
        {
            return new MelrefenObjectId<JobbId>(TypeId.Jobb, new JobbId(OrdreNummer, JobbNummer));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref JobbId IdValues)
        {
            return MelrefenObjectId<JobbId>.TryGetValues(Id, ref IdValues);
        }

        #endregion
    }
}
