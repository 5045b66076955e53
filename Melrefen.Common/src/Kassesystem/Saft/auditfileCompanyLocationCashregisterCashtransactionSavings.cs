namespace Melrefen.Common.Kassesystem.Saft {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:StandardAuditFile-Taxation-CashRegister:NO")]
    public partial class auditfileCompanyLocationCashregisterCashtransactionSavings {
        
        private string savingsTypeField;
        
        private string savingsUnitsField;
        
        private string empIDField;
        
        private string accIDField;

        /// <remarks/>
        public string savingsType {
            get {
                return this.savingsTypeField;
            }
            set {
                this.savingsTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string savingsUnits {
            get {
                return this.savingsUnitsField;
            }
            set {
                this.savingsUnitsField = value;
            }
        }
        
        /// <remarks/>
        public string empID {
            get {
                return this.empIDField;
            }
            set {
                this.empIDField = value;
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
