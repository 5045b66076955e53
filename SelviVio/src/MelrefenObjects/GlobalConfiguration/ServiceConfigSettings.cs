/*
 * Holds one service's configuration: its type, config identifiers, login, host and port, SSH keys,
 * postal address, bank accounts, a date and free-form parameters.
 */
using System;

namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class ServiceConfigSettings
    {
        public ServiceConfigType ServiceConfigType { get; set; }
        public string ConfigID_DBA { get; set; }
        public string ConfigID_String { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string eMail { get; set; }
        public string HostURL { get; set; }
        public long HostPort { get; set; }

        /// <summary>
        /// The array properties have private setters, so callers cannot replace the arrays but can
        /// write to their elements.
        /// </summary>
        public string[] Path { get; private set; }
        public string[] IdentityString { get; private set; }
        public long[] IdentityNumber { get; private set; }

        public string SSHPrivateKey { get; set; }
        public string SSHPublicKey { get; set; }

        public string AddressantName { get; set; }
        public string[] Address { get; private set; }
        public string ZipCode { get; set; }
        public string PostOffice { get; set; }

        public string[] BankAccountNumber { get; private set; }

        public DateTime ServiceDate { get; set; }

        public string[] DivParmString { get; private set; }
        public long[] DivParm { get; private set; }

        /// <summary>
        /// The constructor is private, so outside code cannot create instances with new. It gives
        /// Path, IdentityString, IdentityNumber, Address and BankAccountNumber three slots each and
        /// DivParmString and DivParm five; indexing past these throws.
        /// </summary>
        private ServiceConfigSettings()
        {
            Path = new string[3];
            IdentityString = new string[3];
            IdentityNumber = new long[3];
            Address = new string[3];
            BankAccountNumber = new string[3];
            DivParmString = new string[5];
            DivParm = new long[5];

        }
    }
}
