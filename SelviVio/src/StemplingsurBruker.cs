/*
 * Time-clock user, with its read options and its id types. The user is identified by the employee
 * number of its linked Medarbeider and keeps a list of clock entries in Logg. XmlNode writes the
 * user and every log entry as XML, and each entry formats itself with the date format passed in.
 * Medarbeider must be set before GetId or XmlNode is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelviVio
{
    [Serializable]
    public class StemplingsurBrukerReadParams : ExtraReadParams 
    {
        /// <summary>
        /// Les alle loggposter for en person
        /// </summary>
        public bool LesAlleLoggposter { get; set; }
        /// <summary>
        /// Hvis satt, les gitt antall loggposter for en person
        /// </summary>
        public int LesAntallLoggposter { get; set; } = 30;
    }

    #region Id'er
    [Serializable]
    public struct StemplingsurBrukerId
    {
        #region Members
        public readonly int MedarbeiderNummer;
        #endregion
        #region Construction
        public StemplingsurBrukerId(int Medarbeidernummer)
        {
            this.MedarbeiderNummer = Medarbeidernummer;
        }
        #endregion
        #region Object creation
        /// <summary>
        /// The key is only the employee number, so one user exists per employee under
        /// TypeId.StemplingsurBruker.
        /// </summary>
        public static MelrefenObjectId<StemplingsurBrukerId> Create(int MedarbeiderNummer)
        {
            return new MelrefenObjectId<StemplingsurBrukerId>(TypeId.StemplingsurBruker, new StemplingsurBrukerId(MedarbeiderNummer));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref StemplingsurBrukerId IdValues)
        {
            return MelrefenObjectId<StemplingsurBrukerId>.TryGetValues(Id, ref IdValues);
        }
        #endregion
    }

    [Serializable]
    public struct StemplingsurStemplingId
    {
        #region Members
        public readonly int StemplingId;
        #endregion
        #region Construction
        public StemplingsurStemplingId(int StemplingId)
        {
            this.StemplingId = StemplingId;
        }
        #endregion
        #region Object creation
        /// <summary>
        /// Separate key for a single clock entry, tagged with its own TypeId so it never compares
        /// equal to a user id with the same number.
        /// </summary>
        public static MelrefenObjectId<StemplingsurStemplingId> Create(int StemplingId)
        {
            return new MelrefenObjectId<StemplingsurStemplingId>(TypeId.StemplingsurStempling, new StemplingsurStemplingId(StemplingId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref StemplingsurStemplingId IdValues)
        {
            return MelrefenObjectId<StemplingsurStemplingId>.TryGetValues(Id, ref IdValues);
        }
        #endregion
    }
    #endregion

    [Serializable]
    public class StemplingsurBruker : MelrefenObject
    {
        #region Overrides
        public override TypeId Type { get { return TypeId.StemplingsurBruker; } }
        /// <summary>
        /// Reads the number from Medarbeider, so the call throws a NullReferenceException while
        /// Medarbeider is null.
        /// </summary>
        public override MelrefenObjectId GetId() { return StemplingsurBrukerId.Create(this.Medarbeider.MedarbeiderNummer); }
        #endregion

        #region Construction
        public StemplingsurBruker()
        {
            // Both constructors create an empty log, so Logg is not null after construction unless
            // it is later assigned null.
            Logg = new List<StemplingsurStempling>();
        }

        public StemplingsurBruker(string DatabaseTag)
            : base(DatabaseTag)
        {
            Logg = new List<StemplingsurStempling>();
        }
        #endregion
        #region Proporties
        public Medarbeider Medarbeider { get; set; }
        public List<StemplingsurStempling> Logg { get; set; }
        #endregion

        #region XML
        /// <summary>
        /// Builds an element named medarbeider with an attribute medarbeider_nr, then one child for
        /// each log entry in list order. For example, employee 42 with two entries gives a
        /// medarbeider element with medarbeider_nr set to 42 and two children. The element is
        /// created on doc but not appended to it, which is left to the caller.
        /// </summary>
        public System.Xml.XmlNode XmlNode(System.Xml.XmlDocument doc, string dateFormat)
        {
            System.Xml.XmlNode medNode;
            medNode = doc.CreateElement("medarbeider");
            System.Xml.XmlAttribute medNr = doc.CreateAttribute("medarbeider_nr");
            medNr.Value = this.Medarbeider.MedarbeiderNummer.ToString();
            medNode.Attributes.Append(medNr);

            foreach (StemplingsurStempling sus in this.Logg)
            {
                // Each entry builds its own node on the same document, so the child can be
                // appended without importing it, and dateFormat is passed on unchanged to format
                // the entry's dates.
                medNode.AppendChild(sus.XmlNode(doc, dateFormat));
            }
            return medNode;
        }
        #endregion
    }
}
