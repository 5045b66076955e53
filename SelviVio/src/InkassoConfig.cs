/*
 * Settings for file exchange with a server: host, port, authentication mode, login, upload and
 * download paths, and flags for test mode and SFTP. It also holds SSH keys, a customer id and a
 * method number. Its id holds no values, so every instance maps to the same id.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class InkassoConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.InkassoConfig; } }
        public override MelrefenObjectId GetId() { return InkassoConfigId.Create(); }

        public string FTPHost { get; set; }

        public int FTPPort { get; set; }

        public int FTPAuthentication { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string PathToPutToServer { get; set; }

        public string PathToGetFromServer { get; set; }

        public bool TestMode { get; set; }

        public bool SFTPMode { get; set; }

        public string SSHPrivateKey { get; set; }

        public string SSHPublicKey { get; set; }

        public string CustomerID { get; set; }

        public int Method { get; set; }
    }
}
