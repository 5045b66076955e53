// Stand-in for the Microsoft.VisualStudio.Services.Common namespace.
namespace Microsoft.VisualStudio.Services.Common
{
    public class VssBasicCredential
    {
        public VssBasicCredential(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }
        public string Password { get; }
    }
}
