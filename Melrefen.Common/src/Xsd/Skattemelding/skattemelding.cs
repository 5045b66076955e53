namespace Melrefen.Common.Xsd.Skattemelding {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class MvaAvgift {
        
        private long? innlandOmsetningUttakHoeySatsField;
        
        private bool innlandOmsetningUttakHoeySatsFieldSpecified;
        
        private long? innlandOmsetningUttakMiddelsSatsField;
        
        private bool innlandOmsetningUttakMiddelsSatsFieldSpecified;
        
        private long? innlandOmsetningUttakLavSatsField;
        
        private bool innlandOmsetningUttakLavSatsFieldSpecified;
        
        private long? innfoerselVareHoeySatsField;
        
        private bool innfoerselVareHoeySatsFieldSpecified;
        
        private long? innfoerselVareMiddelsSatsField;
        
        private bool innfoerselVareMiddelsSatsFieldSpecified;
        
        private long? kjoepUtlandTjenesteHoeySatsField;
        
        private bool kjoepUtlandTjenesteHoeySatsFieldSpecified;
        
        private long? kjoepInnlandVareTjenesteHoeySatsField;
        
        private bool kjoepInnlandVareTjenesteHoeySatsFieldSpecified;
        
        private long? fradragInnlandInngaaendeHoeySatsField;
        
        private bool fradragInnlandInngaaendeHoeySatsFieldSpecified;
        
        private long? fradragInnlandInngaaendeMiddelsSatsField;
        
        private bool fradragInnlandInngaaendeMiddelsSatsFieldSpecified;
        
        private long? fradragInnlandInngaaendeLavSatsField;
        
        private bool fradragInnlandInngaaendeLavSatsFieldSpecified;
        
        private long? fradragInnfoerselMvaHoeySatsField;
        
        private bool fradragInnfoerselMvaHoeySatsFieldSpecified;
        
        private long? fradragInnfoerselMvaMiddelsSatsField;
        
        private bool fradragInnfoerselMvaMiddelsSatsFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? innlandOmsetningUttakHoeySats {
            get {
                return this.innlandOmsetningUttakHoeySatsField;
            }
            set {
                this.innlandOmsetningUttakHoeySatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool innlandOmsetningUttakHoeySatsSpecified {
            get {
                return this.innlandOmsetningUttakHoeySatsFieldSpecified;
            }
            set {
                this.innlandOmsetningUttakHoeySatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? innlandOmsetningUttakMiddelsSats {
            get {
                return this.innlandOmsetningUttakMiddelsSatsField;
            }
            set {
                this.innlandOmsetningUttakMiddelsSatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool innlandOmsetningUttakMiddelsSatsSpecified {
            get {
                return this.innlandOmsetningUttakMiddelsSatsFieldSpecified;
            }
            set {
                this.innlandOmsetningUttakMiddelsSatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? innlandOmsetningUttakLavSats {
            get {
                return this.innlandOmsetningUttakLavSatsField;
            }
            set {
                this.innlandOmsetningUttakLavSatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool innlandOmsetningUttakLavSatsSpecified {
            get {
                return this.innlandOmsetningUttakLavSatsFieldSpecified;
            }
            set {
                this.innlandOmsetningUttakLavSatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? innfoerselVareHoeySats {
            get {
                return this.innfoerselVareHoeySatsField;
            }
            set {
                this.innfoerselVareHoeySatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool innfoerselVareHoeySatsSpecified {
            get {
                return this.innfoerselVareHoeySatsFieldSpecified;
            }
            set {
                this.innfoerselVareHoeySatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? innfoerselVareMiddelsSats {
            get {
                return this.innfoerselVareMiddelsSatsField;
            }
            set {
                this.innfoerselVareMiddelsSatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool innfoerselVareMiddelsSatsSpecified {
            get {
                return this.innfoerselVareMiddelsSatsFieldSpecified;
            }
            set {
                this.innfoerselVareMiddelsSatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? kjoepUtlandTjenesteHoeySats {
            get {
                return this.kjoepUtlandTjenesteHoeySatsField;
            }
            set {
                this.kjoepUtlandTjenesteHoeySatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kjoepUtlandTjenesteHoeySatsSpecified {
            get {
                return this.kjoepUtlandTjenesteHoeySatsFieldSpecified;
            }
            set {
                this.kjoepUtlandTjenesteHoeySatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? kjoepInnlandVareTjenesteHoeySats {
            get {
                return this.kjoepInnlandVareTjenesteHoeySatsField;
            }
            set {
                this.kjoepInnlandVareTjenesteHoeySatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kjoepInnlandVareTjenesteHoeySatsSpecified {
            get {
                return this.kjoepInnlandVareTjenesteHoeySatsFieldSpecified;
            }
            set {
                this.kjoepInnlandVareTjenesteHoeySatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? fradragInnlandInngaaendeHoeySats {
            get {
                return this.fradragInnlandInngaaendeHoeySatsField;
            }
            set {
                this.fradragInnlandInngaaendeHoeySatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fradragInnlandInngaaendeHoeySatsSpecified {
            get {
                return this.fradragInnlandInngaaendeHoeySatsFieldSpecified;
            }
            set {
                this.fradragInnlandInngaaendeHoeySatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? fradragInnlandInngaaendeMiddelsSats {
            get {
                return this.fradragInnlandInngaaendeMiddelsSatsField;
            }
            set {
                this.fradragInnlandInngaaendeMiddelsSatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fradragInnlandInngaaendeMiddelsSatsSpecified {
            get {
                return this.fradragInnlandInngaaendeMiddelsSatsFieldSpecified;
            }
            set {
                this.fradragInnlandInngaaendeMiddelsSatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? fradragInnlandInngaaendeLavSats {
            get {
                return this.fradragInnlandInngaaendeLavSatsField;
            }
            set {
                this.fradragInnlandInngaaendeLavSatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fradragInnlandInngaaendeLavSatsSpecified {
            get {
                return this.fradragInnlandInngaaendeLavSatsFieldSpecified;
            }
            set {
                this.fradragInnlandInngaaendeLavSatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? fradragInnfoerselMvaHoeySats {
            get {
                return this.fradragInnfoerselMvaHoeySatsField;
            }
            set {
                this.fradragInnfoerselMvaHoeySatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fradragInnfoerselMvaHoeySatsSpecified {
            get {
                return this.fradragInnfoerselMvaHoeySatsFieldSpecified;
            }
            set {
                this.fradragInnfoerselMvaHoeySatsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? fradragInnfoerselMvaMiddelsSats {
            get {
                return this.fradragInnfoerselMvaMiddelsSatsField;
            }
            set {
                this.fradragInnfoerselMvaMiddelsSatsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fradragInnfoerselMvaMiddelsSatsSpecified {
            get {
                return this.fradragInnfoerselMvaMiddelsSatsFieldSpecified;
            }
            set {
                this.fradragInnfoerselMvaMiddelsSatsFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class MvaSumAvgift {
        
        private long? aaBetaleField;
        
        private bool aaBetaleFieldSpecified;
        
        private long? tilGodeField;
        
        private bool tilGodeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? aaBetale {
            get {
                return this.aaBetaleField;
            }
            set {
                this.aaBetaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool aaBetaleSpecified {
            get {
                return this.aaBetaleFieldSpecified;
            }
            set {
                this.aaBetaleFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? tilGode {
            get {
                return this.tilGodeField;
            }
            set {
                this.tilGodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tilGodeSpecified {
            get {
                return this.tilGodeFieldSpecified;
            }
            set {
                this.tilGodeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Tilleggsopplysning {
        
        private string forklaringField;
        
        private bool forklaringSendtField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string forklaring {
            get {
                return this.forklaringField;
            }
            set {
                this.forklaringField = value;
            }
        }
        
        public bool forklaringSendt {
            get {
                return this.forklaringSendtField;
            }
            set {
                this.forklaringSendtField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class MvaMeldingsopplysning {
        
        private MvaMeldingstype meldingstypeField;
        
        private MvaTermintypeForAlminneligOgPrimaerNaering termintypeField;
        
        private MvaTerminForAlminneligOgPrimaerNaering terminField;
        
        private string aarField;
        
        public MvaMeldingstype meldingstype {
            get {
                return this.meldingstypeField;
            }
            set {
                this.meldingstypeField = value;
            }
        }
        
        public MvaTermintypeForAlminneligOgPrimaerNaering termintype {
            get {
                return this.termintypeField;
            }
            set {
                this.termintypeField = value;
            }
        }
        
        public MvaTerminForAlminneligOgPrimaerNaering termin {
            get {
                return this.terminField;
            }
            set {
                this.terminField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYear")]
        public string aar {
            get {
                return this.aarField;
            }
            set {
                this.aarField = value;
            }
        }
    }
}
