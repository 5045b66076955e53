using Melrefen.Common.FileTools;
using Melrefen.Export.SAFTFinancial.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melrefen.Export.SAFTFinancial
{
    /*
    * \mainpage
    *
    * <h2>SAF-T Finansiell</h2>
    *
    * \brief Hoved kontroll klasse.
    *
    * \details SAFTFinancialReport er rotobjektet i SAF-T filen. Kontrollerer generering av XML og sørger for
    * rekkefølge på over alle filer. SAF-T Financial håndteres alltid som en zip fil på disk.
    */
    public class SAFTFinancialReport
    {
        /// <summary>
        /// Controls writing one master file and one file for each journal period, then zips the
        /// temp folder into the target directory.
        /// </summary>
        private AuditFileHeader m_header;
        private DirectoryInfo m_directory;
        private UserTemp m_tempDirectory;
        private int m_numberOfPeriods;

        /// <summary>
        /// Master data types that are wrapped in a group element; a section of any other type has
        /// no wrapper element.
        /// </summary>
        private Dictionary<Type, string> groupNodeNames = new Dictionary<Type, string>()
        {
            {typeof(AuditFileMasterFilesAccount),"GeneralLedgerAccounts" },
            {typeof(AuditFileMasterFilesCustomer),"Customers" },
            {typeof(AuditFileMasterFilesSupplier),"Suppliers" },
            {typeof(AuditFileMasterFilesTaxTableEntry),"TaxTable" },
            {typeof(AuditFileMasterFilesAnalysisTypeTableEntry),"AnalysisTypeTable" }
        };

        /// <summary>
        /// Starts at 1 because number 1 is the master file, so the first journal file gets number
        /// 2.
        /// </summary>
        private int m_counterPeriods = 1;
        private List<string> errorMessages = new List<string>();
        private Dictionary<FileType, XMLFile> files = new Dictionary<FileType, XMLFile>();

        /// <summary>
        /// Initialiserer ny eksportrapport for SAF-T Financial
        /// </summary>
        /// <param name="header">Headerinformasjon som skal benyttes for rapport. (AuditFileHeader)</param>
        /// <param name="directory">Mappe med brukersertifikat.</param>
        /// <param name="numberOfPeriods">Antall perioder som finnes i rapporten.</param>
        public SAFTFinancialReport(AuditFileHeader header, DirectoryInfo directory, int numberOfPeriods)
        {
            m_tempDirectory = new UserTemp();
            m_header = header;
            m_directory = directory;
            m_numberOfPeriods = numberOfPeriods;
        }

        /// <summary>
        /// Henter filstien til masterfilen
        /// </summary>
        /// <param name="name">Filtype som skal hentes</param>
        /// <returns>Komplett filsti</returns>
        public string GetFilePath(FileType name)
        {
            // Throws if no file of this type has been created.
            return files[name].File.FullName;
        }

        /// <summary>
        /// Oppretter filen som skal inneholde MasterData for SAF-T perioden
        /// </summary>
        /// <returns>true ved riktige data. false ved feil</returns>
        public bool CreateMaster()
        {
            bool returnValue = false;
            try
            {
                XMLFile file = CreateFile(FileType.Master, 1);
                if (WriteHeader(file))
                {
                    file.StartElement("MasterFiles");
                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                errorMessages.Add(ex.Message);
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Number 1 is the master file, so numberOfPeriods allows that many journal files on top of
        /// it.
        /// </summary>
        private XMLFile CreateFile(FileType fileType, int fileNumber)
        {
            if (fileNumber > m_numberOfPeriods + 1)
            {
                throw new ArgumentException($"flere filer for perioder er opprettet en spesifisert antall perioder.");
            }
            // The name holds the current time to the second and the file number, so each file in
            // the same run gets a distinct name.
            string name = $"SAF-T Financial_{m_header.Company.RegistrationNumber}_{DateTime.Now.ToString("yyyyMMddHHmmss")}_{fileNumber}_{m_numberOfPeriods + 1}.xml";
            XMLFile file = new XMLFile(new FileInfo(Path.Combine(m_tempDirectory.GetFolder().FullName, name)));
            // Dictionary.Add throws on a repeated file type; each FileType can hold only one file
            // per report.
            files.Add(fileType, file);
            return file;
        }

        /// <summary>
        /// Oppretter fil for generelle transaksjoner i reskonteringsperioden. Hvis ny periode må en ny fil opprettes. 
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public bool CreateGeneralEntryFile(FileType fileType, AuditFileGeneralLedgerEntriesJournal journal,
                                           decimal totalDebit, decimal totalCredit, int transactionCount)
        {
            bool returnValue = false;
            try
            {
                // Every call uses up a period number, even when it fails.
                var file = CreateFile(fileType, ++m_counterPeriods);

                if (WriteHeader(file))
                {
                    StartGeneralLedgerEntries(file, totalDebit, totalCredit, transactionCount);
                    // Leaves Journal and GeneralLedgerEntries open; CloseGeneralEntryFile closes
                    // them in reverse order.
                    StartJournal(journal, file);
                    returnValue = true;
                }
            }
            catch (Exception ex)
            {
                errorMessages.Add(ex.Message);
                returnValue = false;
            }

            return returnValue;
        }

        private static void StartJournal(AuditFileGeneralLedgerEntriesJournal journal, XMLFile file)
        {
            file.StartElement("Journal");
            file.CreateElement("JournalID", journal.JournalID);
            file.CreateElement("Description", journal.Description);
            file.CreateElement("Type", journal.Type);
        }

        private static void StartGeneralLedgerEntries(XMLFile file, decimal totalDebit, decimal totalCredit, int transactionCount)
        {
            file.StartElement("GeneralLedgerEntries");
            file.CreateElement("NumberOfEntries", transactionCount);
            file.CreateElement("TotalDebit", totalDebit);
            file.CreateElement("TotalCredit", totalCredit);
        }

        /// <summary>
        /// Avslutter masterfilen.
        /// </summary>
        /// <returns>true ved riktige data. false ved feil</returns>
        public bool CloseMaster()
        {
            var file = files[FileType.Master];
            // A file closed already is left as it is, so FinalizeReport can follow an earlier close.
            if (file.IsClosed)
                return true;
            // This closes only the MasterFiles element. A section that is still open is not closed
            // here.
            file.EndElement(); //MasterFiles
            CloseFile(file);
            return true;
        }

        /// <summary>
        /// Avslutter alle general entry filene. For bruk når all data er genererte og alle filene kan avsluttes. 
        /// </summary>
        /// <returns></returns>
        public bool CloseAllGeneralEntryFiles()
        {
            var returnValue = true;
            foreach (var type in files.Keys)
            {
                if (type != FileType.Master)
                {
                    if (!CloseGeneralEntryFile(type))
                    {
                        returnValue = false;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Assumes the only open elements are Journal and GeneralLedgerEntries, so the transaction
        /// section must already be complete.
        /// </summary>
        public bool CloseGeneralEntryFile(FileType fileType)
        {
            var file = files[fileType];
            if (file.IsClosed)
                return true;

            file.EndElement(); //Journal
            file.EndElement(); //GeneralLedgerEntries

            CloseFile(file);
            return true;
        }

        /// <summary>
        /// Avslutter rapport og komprimerer ned alle filene.
        /// </summary>
        /// <returns>true ved riktige data. false ved feil</returns>
        public bool FinalizeReport()
        {
            CloseMaster();
            CloseAllGeneralEntryFiles();
            CreateZipFile();

            return true;
        }

        private bool CloseFile(XMLFile file)
        {
            file.CloseFile();
            return true;
        }

        private bool WriteHeader(XMLFile file)
        {
            file.AddNode(m_header);
            return true;
        }

        /// <summary>
        /// Legger til XML-Noder i masterfilen for SAF-T dokumentert. 
        /// </summary>
        /// <typeparam name="T">Typen som kan serialiseres i SAF-T XML. Typene må være noder i SAF-T dokumentet. </typeparam>
        /// <param name="item">Objektet som skal skrives til XML.</param>
        public void AddToMasterFile<T>(T item) where T : new()
        {
            // The master file is created on first use when CreateMaster has not been called.
            if (!files.ContainsKey(FileType.Master))
            {
                CreateMaster();
            }

            AddNode(files[FileType.Master], item);
        }

        /// <summary>
        /// Legger til XML-Noder i GeneralLedgerEntries for SAF-T dokumentert. 
        /// </summary>
        /// <typeparam name="T">Typen som kan serialiseres i SAF-T XML. Typene må være noder i SAF-T dokumentet. </typeparam>
        /// <param name="item">Objektet som skal skrives til XML.</param>
        public void AddToGeneralLedgerEntries<T>(FileType fileType, T item) where T : new()
        {
            // The file for fileType must already exist; create it with CreateGeneralEntryFile
            // first.
            AddNode(files[fileType], item);
        }

        private void CreateZipFile()
        {
            //eks: SAF-T Financial_<orgnr>_20190405095400_1_1.zip
            string zipFileName = $"SAF-T Financial_{m_header.Company.RegistrationNumber}_{DateTime.Now.ToString("yyyyMMddHHmmss")}_1_1.zip";
            zipFileName = Path.Combine(m_directory.FullName, zipFileName);

            Compression.CreateZipFile(zipFileName, m_tempDirectory.GetFolder().FullName);
        }

        /// <summary>
        /// Items of one type must come in one run. Switching type closes the current section for
        /// good, and a later item of a closed type throws.
        /// </summary>
        private void AddNode<T>(XMLFile file, T item) where T : new()
        {
            Type type = typeof(T);

            if (!file.CompletedSections.Contains(type))
            {
                if (file.CurrentSection == null)
                {
                    StartNewSection(file, type);
                    file.AddNode(item);
                }
                else if (type == file.CurrentSection)
                {
                    file.AddNode(item);
                }
                else
                {
                    EndCurrentSection(file);
                    StartNewSection(file, type);
                    file.AddNode(item);
                }
            }
            else
            {
                throw new ArgumentException($"Section for itemtype {type} has been closed.");
            }
        }

        /// <summary>
        /// A section is marked complete even when it has no group element to close.
        /// </summary>
        private void EndCurrentSection(XMLFile file)
        {
            file.CompletedSections.Add(file.CurrentSection);

            if (groupNodeNames.ContainsKey(file.CurrentSection))
            {
                file.EndElement();
            }
        }

        private void StartNewSection(XMLFile file, Type type)
        {
            file.CurrentSection = type;

            if (groupNodeNames.ContainsKey(type))
            {
                file.StartElement(groupNodeNames[type]);
            }
        }
    }
}
