namespace Melrefen.Common.Kassesystem.Saft {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:StandardAuditFile-Taxation-CashRegister:NO")]
    public partial class auditfileCompanyLocationCashregisterCashtransactionVat {
        
        private string vatCodeField;
        
        private decimal vatPercField;
        
        private bool vatPercFieldSpecified;
        
        private decimal vatAmntField;
        
        private Debitcredittype vatAmntTpField;
        
        private bool vatAmntTpFieldSpecified;
        
        private decimal vatBasAmntField;
        
        private bool vatBasAmntFieldSpecified;
        
        private string accIDField;

        /// <remarks/>
        public string vatCode {
            get {
                return this.vatCodeField;
            }
            set {
                this.vatCodeField = value;
            }
        }
        
        /// <remarks/>
        public decimal vatPerc {
            get {
                return this.vatPercField;
            }
            set {
                this.vatPercField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vatPercSpecified {
            get {
                return this.vatPercFieldSpecified;
            }
            set {
                this.vatPercFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal vatAmnt {
            get {
                return this.vatAmntField;
            }
            set {
                this.vatAmntField = value;
            }
        }
        
        /// <remarks/>
        public Debitcredittype vatAmntTp {
            get {
                return this.vatAmntTpField;
            }
            set {
                this.vatAmntTpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vatAmntTpSpecified {
            get {
                return this.vatAmntTpFieldSpecified;
            }
            set {
                this.vatAmntTpFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal vatBasAmnt {
            get {
                return this.vatBasAmntField;
            }
            set {
                this.vatBasAmntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vatBasAmntSpecified {
            get {
                return this.vatBasAmntFieldSpecified;
            }
            set {
                this.vatBasAmntFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string accID {
            get {
                return this.accIDField;
            }
            set {
                this.accIDField = value;
            }
        }
    }
}
