using Melrefen.Export.SAFTFinancial.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Melrefen.Export.SAFTFinancial
{
    /// <summary>
    /// Klasse som kontrollerer filen på disk som er en komplett 
    /// eksport av Brønnøysund XML.
    /// </summary>
    public class XMLFile
    {
        /// <summary>
        /// Writes one SAF-T XML file as a stream of fragments inside one AuditFile root.
        /// </summary>
        private XmlWriter m_writer;
        private FileStream m_fileStream;
        private XmlSerializer serializer;
        private Type serializerType;
        private XmlSerializerNamespaces namespaces;
        public Type CurrentSection;

        private string m_namespace = "urn:StandardAuditFile-Taxation-Financial:NO";

        /// <summary>
        /// Access to the xmlwriter being used
        /// </summary>
        private XmlWriter Writer
        {
            get
            {
                return GetXmlWriter();
            }
        }

        private FileInfo m_file;       

        /// <summary>
        /// Fileinformasjon for XML dokumentet. 
        /// </summary>
        public FileInfo File
        {
            get { return m_file; }
            set { m_file = value; }
        }
        
        private Dictionary<Type, string> rootNames = new Dictionary<Type, string>()
        {
            {typeof(AuditFileHeader),"Header" },
            {typeof(AuditFileMasterFilesAccount),"Account" },
            {typeof(AuditFileMasterFilesCustomer),"Customer" },
            {typeof(AuditFileMasterFilesSupplier),"Supplier" },
            {typeof(AuditFileGeneralLedgerEntriesJournalTransaction),"Transaction" },
            {typeof(AuditFileMasterFilesAnalysisTypeTableEntry),"AnalysisTypeTableEntry" },
            {typeof(AuditFileMasterFilesTaxTableEntry),"TaxTableEntry" }
        };

        /// <summary>
        /// Hvilke sekvenser er komplette. Benyttes for å forhindre at man legger noder inn to ganger. 
        /// </summary>
        public List<Type> CompletedSections = new List<Type>();

        /// <summary>
        /// Initialiserer en ny XML-Fil på brønnøysund format.
        /// </summary>
        /// <param name="file">Fileinfo for dokumentet som skal opprettes</param>
        public XMLFile(FileInfo file)
        {
            m_file = file;
            namespaces = new XmlSerializerNamespaces();
            // The empty prefix and namespace stop the serializer from adding its own xsi and xsd
            // declarations to every node.
            namespaces.Add("", "");
        }

        /// <summary>
        /// Created lazily on first write: the declaration, the AuditFile root and its namespace
        /// attributes are written once.
        /// </summary>
        private XmlWriter GetXmlWriter()
        {
            if (m_writer == null)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "\t";
                settings.CheckCharacters = false;
                // Fragment level is needed so each serializer call can write into the open root
                // without its own document declaration.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.Encoding = Encoding.UTF8;

                m_writer = XmlWriter.Create(GetFileStream(), settings);
                m_writer.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");

                //Root / wrapper node
                m_writer.WriteStartElement("n1", "AuditFile", m_namespace);

                //NameSpace
                m_writer.WriteAttributeString("xmlns", "n1", null, m_namespace);
                m_writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                m_writer.WriteAttributeString("xsi", "schemaLocation", null, $"{m_namespace} Norwegian_SAF-T_Financial_Schema_v_1.10.xsd");
            }

            return m_writer;
        }

        /// <summary>
        /// Satt når CloseFile har avsluttet filen.
        /// </summary>
        public bool IsClosed { get; private set; }

        /// <summary>
        /// Kontrollerer at XMLen er riktig markert og frigjør filstrømmen til fil på disk.
        /// </summary>
        public void CloseFile()
        {
            this.Writer.WriteEndElement(); //Rootnode
            this.Writer.Flush();
            this.Writer.Close();

            GetFileStream().Close();
            IsClosed = true;
        }

        /// <summary>
        /// Avslutter nåværende skrivenode
        /// </summary>
        public void EndElement()
        {
            this.Writer.WriteEndElement();
        }

        /// <summary>
        /// Starter en ny XML element
        /// </summary>
        /// <param name="elementName">Navn på elementet</param>
        public void StartElement(string elementName)
        {
            this.Writer.WriteStartElement(elementName, m_namespace);
        }


        /// <summary>
        /// Oppretter element og avslutter umiddelbart. Benyttes til generering av enkeltelementer i XML.
        /// </summary>
        /// <param name="elementName">Navn på element</param>
        /// <param name="elementValue">Verdi til elementet</param>
        public void CreateElement(string elementName, object elementValue)
        {
            this.StartElement(elementName);
            this.Writer.WriteValue(elementValue);
            this.EndElement();
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file of the same name.
        /// </summary>
        private FileStream GetFileStream()
        {
            if (m_fileStream == null)
            {
                m_fileStream = new FileStream(m_file.FullName, FileMode.Create);
            }
            return m_fileStream;
        }
        
        /// <summary> 
        /// Serializes a supplied class into XML and outputs it to the XML document
        /// </summary> 
        /// <typeparam name="T">The type to serialize</typeparam> 
        /// <param name="obj">The object to be serialized.  Needs to have the same type as T</param>
        public void AddNode<T>(T obj) where T : new()
        {
            Type type = typeof(T);

            // The serializable check only looks at the type's flag or interface, not at what it
            // contains.
            if (!type.IsSerializable && !typeof(ISerializable).IsAssignableFrom(typeof(T)))
            {
                //Note: we're not actually checking if ISerializable has been implemented properly ...
                throw new InvalidOperationException("A serializable Type is required");
            }

            XmlRootAttribute root = null;

            // Types in rootNames get the element name the schema uses for them. Others use the
            // serializer's default root name.
            if (rootNames.ContainsKey(type))
            {
                root = new XmlRootAttribute(rootNames[type]);
                root.Namespace = m_namespace;
            }

            // The serializer is cached for the last type only, so writing types one after another
            // reuses it; changing type builds a new one.
            if (serializerType == null || serializerType != type)
            {
                serializer = new XmlSerializer(type, root);
                serializerType = type;
            }

            serializer.Serialize(this.Writer, obj, namespaces);
        }
    }
}
