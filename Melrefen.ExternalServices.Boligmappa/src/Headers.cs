namespace Melrefen.ExternalServices.BoligmappaApi
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetDocumentsByMatrikkel", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class GetDocumentsByMatrikkelRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public Matrikkel matrikkel;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public string applicationName;
        
        public GetDocumentsByMatrikkelRequest()
        {
        }
        
        public GetDocumentsByMatrikkelRequest(UserAuthentication UserAuthentication, Matrikkel matrikkel, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.matrikkel = matrikkel;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetDocumentsByMatrikkel2", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class GetDocumentsByMatrikkel2Request
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public GetDocumentsByMatrikkelInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public string applicationName;
        
        public GetDocumentsByMatrikkel2Request()
        {
        }
        
        public GetDocumentsByMatrikkel2Request(UserAuthentication UserAuthentication, GetDocumentsByMatrikkelInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetDocumentsByBoligmappaNumber", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class GetDocumentsByBoligmappaNumberRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public string boligmappaNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public string applicationName;
        
        public GetDocumentsByBoligmappaNumberRequest()
        {
        }
        
        public GetDocumentsByBoligmappaNumberRequest(UserAuthentication UserAuthentication, string boligmappaNumber, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.boligmappaNumber = boligmappaNumber;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetDocumentsForHousingCoopShare", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class GetDocumentsForHousingCoopShareRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public int organizationNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public int shareNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 2)]
        public string applicationName;
        
        public GetDocumentsForHousingCoopShareRequest()
        {
        }
        
        public GetDocumentsForHousingCoopShareRequest(UserAuthentication UserAuthentication, int organizationNumber, int shareNumber, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.organizationNumber = organizationNumber;
            this.shareNumber = shareNumber;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetDocumentsForHousingCoopShare2", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class GetDocumentsForHousingCoopShare2Request
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public GetDocumentsForHousingCoopShareInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public string applicationName;
        
        public GetDocumentsForHousingCoopShare2Request()
        {
        }
        
        public GetDocumentsForHousingCoopShare2Request(UserAuthentication UserAuthentication, GetDocumentsForHousingCoopShareInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetBoligmappaNumber", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class GetBoligmappaNumberRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public Matrikkel matrikkel;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public HousingCoopInputModel housingCoopInputModel;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 2)]
        public string applicationName;
        
        public GetBoligmappaNumberRequest()
        {
        }
        
        public GetBoligmappaNumberRequest(UserAuthentication UserAuthentication, Matrikkel matrikkel, HousingCoopInputModel housingCoopInputModel, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.matrikkel = matrikkel;
            this.housingCoopInputModel = housingCoopInputModel;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "LookupMorePropertyDetailsByMatrikkel", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class LookupMorePropertyDetailsByMatrikkelRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public Matrikkel matrikkel;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public long buildingNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 2)]
        public string applicationName;
        
        public LookupMorePropertyDetailsByMatrikkelRequest()
        {
        }
        
        public LookupMorePropertyDetailsByMatrikkelRequest(UserAuthentication UserAuthentication, Matrikkel matrikkel, long buildingNumber, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.matrikkel = matrikkel;
            this.buildingNumber = buildingNumber;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetRoomsForProperty", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class GetRoomsForPropertyRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public string boligmappaNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public string applicationName;
        
        public GetRoomsForPropertyRequest()
        {
        }
        
        public GetRoomsForPropertyRequest(UserAuthentication UserAuthentication, string boligmappaNumber, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.boligmappaNumber = boligmappaNumber;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetDevicesForProperty", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class GetDevicesForPropertyRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public string boligmappaNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public string applicationName;
        
        public GetDevicesForPropertyRequest()
        {
        }
        
        public GetDevicesForPropertyRequest(UserAuthentication UserAuthentication, string boligmappaNumber, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.boligmappaNumber = boligmappaNumber;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CreateDevices", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class CreateDevicesRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public long plantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public DeviceInput[] devices;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 2)]
        public string applicationName;
        
        public CreateDevicesRequest()
        {
        }
        
        public CreateDevicesRequest(UserAuthentication UserAuthentication, long plantId, DeviceInput[] devices, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.plantId = plantId;
            this.devices = devices;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "AddJob", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class AddJob
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public long plantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public Job job;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 2)]
        public int chapterOneDocumentId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 3)]
        public File[] workDocuments;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 4)]
        public File[] productDocuments;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 5)]
        public DeviceInput[] devices;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 6)]
        public string documentName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 7)]
        public string applicationName;
        
        public AddJob()
        {
        }
        
        public AddJob(UserAuthentication UserAuthentication, long plantId, Job job, int chapterOneDocumentId, File[] workDocuments, File[] productDocuments, DeviceInput[] devices, string documentName, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.plantId = plantId;
            this.job = job;
            this.chapterOneDocumentId = chapterOneDocumentId;
            this.workDocuments = workDocuments;
            this.productDocuments = productDocuments;
            this.devices = devices;
            this.documentName = documentName;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "CreateMaintenanceTasks", WrapperNamespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped = true)]
    public class CreateMaintenanceTasksRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 0)]
        public long plantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 1)]
        public TaskInput[] maintenanceTasks;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.boligmappa.no/BoligmappaApi.asmx", Order = 2)]
        public string applicationName;
        
        public CreateMaintenanceTasksRequest()
        {
        }
        
        public CreateMaintenanceTasksRequest(UserAuthentication UserAuthentication, long plantId, TaskInput[] maintenanceTasks, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.plantId = plantId;
            this.maintenanceTasks = maintenanceTasks;
            this.applicationName = applicationName;
        }
    }
}
