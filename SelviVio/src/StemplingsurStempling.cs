using System;
using System.Linq;
using System.IO;
using System.Xml;

namespace SelviVio
{
    /// <summary>
    /// A punch-clock record. Its key is built from Id alone, so two records with the same Id
    /// resolve to the same object.
    /// </summary>
    [Serializable]
    public class StemplingsurStempling : MelrefenObject
    {
        public override TypeId Type
        {
            get { return TypeId.StemplingsurStempling; }
        }

        public override MelrefenObjectId GetId()
        {
            return StemplingsurStemplingId.Create(Id);
        }

        #region Konstruktors

        public StemplingsurStempling()
            : base()
        {
        }
        public StemplingsurStempling(string DatabaseTag)
            : base(DatabaseTag)
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Unik Id internt i Melrefen. Lokal til denne installasjonen
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Den medarbeider stempelet gjelder for
        /// </summary>
        public int Medarbeider { get; set; }


        /// <summary>
        /// 1 - Stempling inn<br/>
        /// 2 - Stempling ut
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Ordre medarbeider jobbet på i forrige stempling
        /// </summary>
        public int ForrigeOrdreNr { get; set; }

        /// <summary>
        /// Prosjekt medarbeider jobbet på i forrige stempling
        /// </summary>
        public string ForrigeJobbNr { get; set; }

        /// <summary>
        /// Angir stedet medarbeider har vært på. 
        /// </summary>
        public string Lokasjon { get; set; }

        /// <summary>
        /// Tidspunkt medarbeider har stemplet inn
        /// </summary>
        public DateTime TimestampInn { get; set; }

        /// <summary>
        /// Tidspunkt medarbeider har stemplet ut
        /// </summary>
        public DateTime TimestampUt { get; set; }

        /// <summary>
        /// Er medarbeiderene ekstern / kanHåndteresAvFlate
        /// </summary>
        public bool Ekstern { get; set; }

        #endregion


        #region Metoder

        /// <summary>
        /// Returnerer objektet som en Xml node
        /// Dette er en grei metode å serialisere objektet til XML når dette skal skrives ut til fil i forbindelse med eksport til distribusjon
        /// </summary>
        /// <param name="doc">Xml dokumentet</param>
        /// <param name="dateFormat">Format for å skrive dato. Eks @"dd.MM.yyyy HH:mm"   </param>
        /// <returns>Xml node</returns>
        public XmlNode XmlNode(XmlDocument doc, string dateFormat)
        {
            // Lag en node
            XmlElement noderoot = doc.CreateElement("loggpost");
            // attributes
            XmlAttribute status = doc.CreateAttribute("status");
            // Attribute names are the exported file format. Renaming one breaks any reader that
            // looks them up by name.
            XmlAttribute forrigeOrdre = doc.CreateAttribute("forrige_ordre");
            XmlAttribute forrigeJobb = doc.CreateAttribute("forrige_jobb");
            XmlAttribute location = doc.CreateAttribute("lokasjon");
            XmlAttribute timeInn = doc.CreateAttribute("tidspunkt_inn");
            XmlAttribute timeUt = doc.CreateAttribute("tidspunkt_ut");
            XmlAttribute ekstern = doc.CreateAttribute("ekstern");
            // values
            status.Value = Status.ToString();
            forrigeOrdre.Value = ForrigeOrdreNr.ToString();
            // ForrigeJobbNr and Lokasjon are assigned as they are, with no default, so a null here
            // gives an attribute whose value is not filled in.
            forrigeJobb.Value = ForrigeJobbNr;
            location.Value = Lokasjon;
            // Both timestamps use the caller's format. With "dd.MM.yyyy HH:mm", 5 March 2024 at
            // 07:30 becomes "05.03.2024 07:30". Seconds are dropped unless the format includes
            // them.
            timeInn.Value = TimestampInn.ToString(dateFormat);
            timeUt.Value = TimestampUt.ToString(dateFormat);
            // bool.ToString writes "True" or "False", capitalised, not "true" or "false".
            ekstern.Value = Ekstern.ToString();

            // The node is created on doc but is not appended to it. The caller must insert the
            // returned node.
            noderoot.Attributes.Append(status);
            noderoot.Attributes.Append(forrigeOrdre);
            noderoot.Attributes.Append(forrigeJobb);
            noderoot.Attributes.Append(location);
            noderoot.Attributes.Append(timeInn);
            noderoot.Attributes.Append(timeUt);
            noderoot.Attributes.Append(ekstern);

            return noderoot;
        }

        #endregion
    }
}
