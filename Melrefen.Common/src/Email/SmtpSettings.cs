namespace Melrefen.Common.Email
{
    /// <summary>
    /// A settings class that stores information about SMTP settings
    /// </summary>
    public class SmtpSettings
    {
        public string Host { get; set; }
        public int Port { get; set; }
        /// <summary>
        /// Leaving both Username and Password blank makes the SMTP client use default credentials.
        /// </summary>
        public string Username { get; set; }
        public string Password { get; set; }
        public bool UseSsl { get; set; }
        public string From { get; set; }
    }
}
