// Stand-in for the NetOffice namespace: the base of the Outlook objects.
namespace NetOffice
{
    public class COMObject
    {
    }
}
