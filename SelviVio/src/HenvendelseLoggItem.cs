/*
 * One log entry for an inquiry, recording the event kind, when it happened, which user id made it,
 * and whether it marked creation.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class HenvendelseLoggItem
    {
        public Loggkode Kode { get; set; }

        public DateTime Timestamp { get; set; }

        public string UserID { get; set; }

        public bool NewlyCreated { get; set; }

        public enum Loggkode
        {
            Manuell = 1,
            Ordre = 2,
            Tilbud = 3,
            EPost = 4,
            SMS = 5,
            EndretUte = 6,
            EndreSaksbehandler = 7
        }
    }
}
