// Stand-in for the DevExpress.Office.Services namespace.
using DevExpress.Office.Utils;

namespace DevExpress.Office.Services
{
    public interface IUriProvider
    {
        string CreateCssUri(string rootUri, string styleText, string relativeUri);
        string CreateImageUri(string rootUri, OfficeImage image, string relativeUri);
    }
}
