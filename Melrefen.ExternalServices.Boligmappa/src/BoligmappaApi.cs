namespace Melrefen.ExternalServices.BoligmappaApi
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDevicesForProject", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class GetDevicesForProjectRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public GetDevicesForProjectInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public GetDevicesForProjectRequest()
        {
        }
        
        public GetDevicesForProjectRequest(UserAuthentication UserAuthentication, GetDevicesForProjectInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddDevicesForProject", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class AddDevicesForProjectRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public AddDevicesForProjectInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public AddDevicesForProjectRequest()
        {
        }
        
        public AddDevicesForProjectRequest(UserAuthentication UserAuthentication, AddDevicesForProjectInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddRoom", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class AddRoomRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public long plantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public int roomTypeId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=2)]
        public string roomName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=3)]
        public string applicationName;
        
        public AddRoomRequest()
        {
        }
        
        public AddRoomRequest(UserAuthentication UserAuthentication, long plantId, int roomTypeId, string roomName, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.plantId = plantId;
            this.roomTypeId = roomTypeId;
            this.roomName = roomName;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreatePropertyPlant", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class CreatePropertyPlantRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public CreatePropertyPlantInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public CreatePropertyPlantRequest()
        {
        }
        
        public CreatePropertyPlantRequest(UserAuthentication UserAuthentication, CreatePropertyPlantInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompanyJobDetails", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class GetCompanyJobDetails
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public GetCompaniesWithJobDetailsInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public GetCompanyJobDetails()
        {
        }
        
        public GetCompanyJobDetails(UserAuthentication UserAuthentication, GetCompaniesWithJobDetailsInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateUser", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class CreateUserRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public UserInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public CreateUserRequest()
        {
        }
        
        public CreateUserRequest(UserAuthentication UserAuthentication, UserInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EditUser", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class EditUserRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public EditUserInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public EditUserRequest()
        {
        }
        
        public EditUserRequest(UserAuthentication UserAuthentication, EditUserInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentsByProject3", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class GetDocumentsByProject3Request
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public GetDocumentsByProjectInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public GetDocumentsByProject3Request()
        {
        }
        
        public GetDocumentsByProject3Request(UserAuthentication UserAuthentication, GetDocumentsByProjectInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateBuyerOrSeller", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class CreateBuyerOrSeller
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public CreateStakeholderInput createBuyerOrSellerInput;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public CreateBuyerOrSeller()
        {
        }
        
        public CreateBuyerOrSeller(UserAuthentication UserAuthentication, CreateStakeholderInput createBuyerOrSellerInput, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.createBuyerOrSellerInput = createBuyerOrSellerInput;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentsByStakeholder", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class GetDocumentsByStakeholderRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public GetDocumentsByStakeholderInput input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public GetDocumentsByStakeholderRequest()
        {
        }
        
        public GetDocumentsByStakeholderRequest(UserAuthentication UserAuthentication, GetDocumentsByStakeholderInput input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.input = input;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsAvailable", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class IsAvailable
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public string applicationName;
        
        public IsAvailable()
        {
        }
        
        public IsAvailable(UserAuthentication UserAuthentication, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetTaskToComplete", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class SetTaskToComplete
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public long plantId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public long taskId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=2)]
        public string applicationName;
        
        public SetTaskToComplete()
        {
        }
        
        public SetTaskToComplete(UserAuthentication UserAuthentication, long plantId, long taskId, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.plantId = plantId;
            this.taskId = taskId;
            this.applicationName = applicationName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFranchiseMembers", WrapperNamespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", IsWrapped=true)]
    public class GetFranchiseMembersRequest
    {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx")]
        public UserAuthentication UserAuthentication;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=0)]
        public GetFranchiseMembersInput Input;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservice.boligmappa.no/BoligmappaApi.asmx", Order=1)]
        public string applicationName;
        
        public GetFranchiseMembersRequest()
        {
        }
        
        public GetFranchiseMembersRequest(UserAuthentication UserAuthentication, GetFranchiseMembersInput Input, string applicationName)
        {
            this.UserAuthentication = UserAuthentication;
            this.Input = Input;
            this.applicationName = applicationName;
        }
    }
}
