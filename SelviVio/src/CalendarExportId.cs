/*
 * Links one appointment (Avtale) and one employee (Medarbeider) to an export action, keyed by an
 * integer id fixed at construction. Readers attach the two objects through ConnectObject using
 * ConnectAppointment or ConnectUser.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct CalendarExportId
    {
        public readonly int id;

        public CalendarExportId(int id)
        {
            this.id = id;
        }

        /// <summary>
        /// Returns the non-generic MelrefenObjectId, unlike the other id factories here, so callers
        /// read the value back through TryGetValues.
        /// </summary>
        public static MelrefenObjectId Create(int id)
        {
            return new MelrefenObjectId<CalendarExportId>(TypeId.CalendarExport, new CalendarExportId(id));
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref CalendarExportId IdValues)
        {
            return MelrefenObjectId<CalendarExportId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class CalendarExport : MelrefenObject
    {
        public const Int32 ConnectAppointment = 1;
        public const Int32 ConnectUser = 2;

        public Medarbeider user { get; set; }
        public Avtale appointment { get; set; }
        public ExchangePushAction action { get; set; }
        /// <summary>
        /// Only settable inside the class, so the constructor argument is the one value the id can
        /// take.
        /// </summary>
        public int id { get; private set; }

        public override TypeId Type { get { return TypeId.CalendarExport; } }

        /// <summary>
        /// No parameterless constructor exists, so every instance needs both an id and a database
        /// tag.
        /// </summary>
        public CalendarExport(int _id, String DatabaseTag) : base(DatabaseTag)
		{
            this.id = _id;
		}

        public override MelrefenObjectId GetId()
        {
            return CalendarExportId.Create(id);
        }

        /// <summary>
        /// Each case checks the type first, so a wrong-type object leaves the current field
        /// untouched rather than clearing it; unknown parameters are ignored.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectAppointment:
					if(obj is Avtale)
                    	appointment = obj as Avtale;
                    break;
                case ConnectUser:
					if(obj is Medarbeider)
					    user = obj as Medarbeider;
                    break;
            }
        }
    }
}
