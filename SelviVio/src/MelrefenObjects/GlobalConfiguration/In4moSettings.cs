/*
 * Plain settings holder for a username, password and e-mail string, all null until set.
 */
namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class In4moSettings
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string EMail { get; set; }
    }
}
