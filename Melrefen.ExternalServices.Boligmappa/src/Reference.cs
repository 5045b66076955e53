namespace Melrefen.ExternalServices.BoligmappaApi {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddImageToProperty", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class AddImageToPropertyRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.AddImageToPropertyInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public AddImageToPropertyRequest() {
        }
        
        public AddImageToPropertyRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.AddImageToPropertyInput input, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateBuildingPlant", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class CreateBuildingPlantRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.BuildingInput building;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public Melrefen.ExternalServices.BoligmappaApi.Matrikkel matrikkel;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=2)]
        public string applicationName;
        
        public CreateBuildingPlantRequest() {
        }
        
        public CreateBuildingPlantRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.BuildingInput building, Melrefen.ExternalServices.BoligmappaApi.Matrikkel matrikkel, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.building = building;
            this.matrikkel = matrikkel;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ConnectTenantToBuildingPlant", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class ConnectTenantToBuildingPlant {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.ConnectTenantToBuildingInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public ConnectTenantToBuildingPlant() {
        }
        
        public ConnectTenantToBuildingPlant(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.ConnectTenantToBuildingInput input, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentsByPlantId", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class GetDocumentsByPlantIdRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public long plantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public bool includeSubFolders;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=2)]
        public string applicationName;
        
        public GetDocumentsByPlantIdRequest() {
        }
        
        public GetDocumentsByPlantIdRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, long plantId, bool includeSubFolders, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.plantId = plantId;
            this.includeSubFolders = includeSubFolders;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMyDocumentsByPlantId", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class GetMyDocumentsByPlantIdRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.GetMyDocumentsByPlantIdInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public GetMyDocumentsByPlantIdRequest() {
        }
        
        public GetMyDocumentsByPlantIdRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.GetMyDocumentsByPlantIdInput input, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendDocuments", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class SendDocumentsRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public long plantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=2)]
        public Melrefen.ExternalServices.BoligmappaApi.DocumentInput[] documents;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=3)]
        public string propertyOwnerEmail;
        
        public SendDocumentsRequest() {
        }
        
        public SendDocumentsRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, long plantId, string applicationName, Melrefen.ExternalServices.BoligmappaApi.DocumentInput[] documents, string propertyOwnerEmail) {
            this.UserAuthentication = UserAuthentication;
            this.plantId = plantId;
            this.applicationName = applicationName;
            this.documents = documents;
            this.propertyOwnerEmail = propertyOwnerEmail;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendDocumentsToPlant", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class SendDocumentsToPlantRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.SendDocumentsToPlantInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public SendDocumentsToPlantRequest() {
        }
        
        public SendDocumentsToPlantRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.SendDocumentsToPlantInput input, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EditDocument", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class EditDocumentRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.EditDocumentInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public EditDocumentRequest() {
        }
        
        public EditDocumentRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.EditDocumentInput input, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EditApartmentTag", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class EditApartmentTagRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.EditApartmentTagInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public EditApartmentTagRequest() {
        }
        
        public EditApartmentTagRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.EditApartmentTagInput input, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendDocument", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class SendDocumentRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public long plantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=2)]
        public Melrefen.ExternalServices.BoligmappaApi.DocumentInput document;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=3)]
        public string propertyOwnerEmail;
        
        public SendDocumentRequest() {
        }
        
        public SendDocumentRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, long plantId, string applicationName, Melrefen.ExternalServices.BoligmappaApi.DocumentInput document, string propertyOwnerEmail) {
            this.UserAuthentication = UserAuthentication;
            this.plantId = plantId;
            this.applicationName = applicationName;
            this.document = document;
            this.propertyOwnerEmail = propertyOwnerEmail;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendDocumentsToPrivateSection", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class SendDocumentsToPrivateSectionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.SendDocumentsToPrivateSectionInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public SendDocumentsToPrivateSectionRequest() {
        }
        
        public SendDocumentsToPrivateSectionRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.SendDocumentsToPrivateSectionInput input, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreatePropertyPlantForHousingCooperative", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public partial class CreatePropertyPlantForHousingCooperativeRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public Melrefen.ExternalServices.BoligmappaApi.Matrikkel matrikkel;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public Melrefen.ExternalServices.BoligmappaApi.Address address;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=2)]
        public string unitNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=3)]
        public Melrefen.ExternalServices.BoligmappaApi.BuildingInput building;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=4)]
        public string applicationName;
        
        public CreatePropertyPlantForHousingCooperativeRequest() {
        }
        
        public CreatePropertyPlantForHousingCooperativeRequest(Melrefen.ExternalServices.BoligmappaApi.UserAuthentication UserAuthentication, Melrefen.ExternalServices.BoligmappaApi.Matrikkel matrikkel, Melrefen.ExternalServices.BoligmappaApi.Address address, string unitNumber, Melrefen.ExternalServices.BoligmappaApi.BuildingInput building, string applicationName) {
            this.UserAuthentication = UserAuthentication;
            this.matrikkel = matrikkel;
            this.address = address;
            this.unitNumber = unitNumber;
            this.building = building;
            this.applicationName = applicationName;
        }
    }
}
