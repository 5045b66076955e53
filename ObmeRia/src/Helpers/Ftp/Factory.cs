/*
 * Builds FTP or SFTP clients behind IFTPClient. CreateClient picks SFTPClient when SFTPMode is set
 * and FTPClient otherwise, passing the given parameters on; the parameterless creators start with
 * fresh, empty Parameters.
 */
namespace ObmeRia.Helpers.Ftp
{
    class Factory
    {
        static public IFTPClient CreateFTPClient()
        {
            return new FTPClient();
        }

        static public IFTPClient CreateSFTPClient()
        {
            return new SFTPClient();
        }

        static public IFTPClient CreateClient(IParameters parameters)
        {
            IFTPClient ftpClient = null;
            if (parameters.SFTPMode)
            {
                ftpClient = new SFTPClient(parameters);
            }
            else
            {
                ftpClient = new FTPClient(parameters);
            }
            return ftpClient;
        }

        static public IParameters CreateParameters()
        {
            return new Parameters();
        }
    }
}
