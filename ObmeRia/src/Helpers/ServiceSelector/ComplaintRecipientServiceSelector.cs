/*
 * Reads the complaint recipient setting as a JSON string through the base version lookup and
 * deserializes it into ComplaintRecipientData. Only a PreferredVersion request returns data, and
 * setting a value through this type throws NotImplementedException.
 */
using ObmeRia.Helpers.ServiceSelector;
 
namespace ObmeRia.Helpers.ServiceSelector
{
    public class ComplaintRecipientData
    {
        public string recipientsEmail;
    }

    class ComplaintRecipientServiceSelector : BaseServiceSelector, IServiceSelector<ComplaintRecipientData>
    { 

        public ComplaintRecipientServiceSelector(IParameters parameters) : base(parameters)
        {
            this.serviceType = ServiceType.ComplaintRecipient;
        }

        public void SetVersion(
            RequestType requestType, 
            ComplaintRecipientData complaintRecipientData)
        {
            throw new System.NotImplementedException();
        }

        public bool GetVersion(
            RequestType requestType,
            out ComplaintRecipientData complaintRecipientData)
        {
            complaintRecipientData = null;
            // Calling base reaches the string overload. Request types other than PreferredVersion
            // return false even when a string was found.
            bool isSelected = base.GetVersion(requestType, out string jsonString);
            if (isSelected && requestType == RequestType.PreferredVersion)
            {
                complaintRecipientData = Newtonsoft.Json.JsonConvert.DeserializeObject<ComplaintRecipientData>(jsonString);
                return true;
            }
            return false;
        }
    }
}
