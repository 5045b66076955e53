using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Melrefen.Export.SAFTFinancial.Data
{
    /// <remarks/> 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO", IsNullable = false)]
    public class AuditFile
    {

        private AuditFileHeader headerField;

        private AuditFileMasterFiles masterFilesField;

        private AuditFileGeneralLedgerEntries generalLedgerEntriesField;

        private AuditFileSourceDocuments sourceDocumentsField;

        /// <remarks/>
        public AuditFileHeader Header
        {
            get
            {
                return this.headerField;
            }
            set
            {
                this.headerField = value;
            }
        }

        /// <remarks/>
        public AuditFileMasterFiles MasterFiles
        {
            get
            {
                return this.masterFilesField;
            }
            set
            {
                this.masterFilesField = value;
            }
        }

        /// <remarks/>
        public AuditFileGeneralLedgerEntries GeneralLedgerEntries
        {
            get
            {
                return this.generalLedgerEntriesField;
            }
            set
            {
                this.generalLedgerEntriesField = value;
            }
        }

        /// <remarks/>
        public AuditFileSourceDocuments SourceDocuments
        {
            get
            {
                return this.sourceDocumentsField;
            }
            set
            {
                this.sourceDocumentsField = value;
            }
        }
    }

    /// <remarks/> 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CompanyHeaderStructure))]
    public class CompanyStructure
    {

        private string registrationNumberField;

        private string nameField;

        private AddressStructure[] addressField;

        private ContactInformationStructure[] contactField;

        private TaxIDStructure[] taxRegistrationField;

        private BankAccountStructure[] bankAccountField;

        /// <remarks/>
        public string RegistrationNumber
        {
            get
            {
                return this.registrationNumberField;
            }
            set
            {
                this.registrationNumberField = value;
            }
        }

        /// <remarks/>
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        public AddressStructure[] Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Contact")]
        public ContactInformationStructure[] Contact
        {
            get
            {
                return this.contactField;
            }
            set
            {
                this.contactField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxRegistration")]
        public TaxIDStructure[] TaxRegistration
        {
            get
            {
                return this.taxRegistrationField;
            }
            set
            {
                this.taxRegistrationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BankAccount")]
        public BankAccountStructure[] BankAccount
        {
            get
            {
                return this.bankAccountField;
            }
            set
            {
                this.bankAccountField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileHeader
    {
        public CompanyHeaderStructure Company { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class CompanyHeaderStructure : CompanyStructure
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AddressStructure
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class ContactInformationStructure
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class TaxIDStructure
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class BankAccountStructure
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileMasterFiles
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileGeneralLedgerEntries
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileSourceDocuments
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileMasterFilesAccount
    {
        public string AccountID { get; set; }
        public string AccountDescription { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileMasterFilesCustomer : CompanyStructure
    {
        public string CustomerID { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileMasterFilesSupplier : CompanyStructure
    {
        public string SupplierID { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileMasterFilesTaxTableEntry
    {
        public string TaxType { get; set; }
        public string Description { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileMasterFilesAnalysisTypeTableEntry
    {
        public string AnalysisType { get; set; }
        public string AnalysisTypeDescription { get; set; }
        public string AnalysisID { get; set; }
        public string AnalysisIDDescription { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileGeneralLedgerEntriesJournal
    {
        public string JournalID { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileGeneralLedgerEntriesJournalTransaction
    {
        public string TransactionID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime TransactionDate { get; set; }
        public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Line")]
        public AuditFileGeneralLedgerEntriesJournalTransactionLine[] Line { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AuditFileGeneralLedgerEntriesJournalTransactionLine
    {
        public string AccountID { get; set; }
        public string Description { get; set; }
        public AmountStructure DebitAmount { get; set; }
        public AmountStructure CreditAmount { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:StandardAuditFile-Taxation-Financial:NO")]
    public class AmountStructure
    {
        public decimal Amount { get; set; }
    }
}
