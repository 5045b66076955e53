using System.Windows.Forms;

namespace Melrefen.CustomForms
{
    /// <summary>
    /// Base for the FTP and SFTP transfers. The work runs on a worker thread, so every report to
    /// the form is marshalled with Invoke.
    /// </summary>
    abstract class FtpClient
    {
        protected FtpForm ftpForm;

        public FtpClient(FtpForm ftpForm)
        {
            this.ftpForm = ftpForm;
        }

        protected bool DeleteFileAfterDownload { get { return ftpForm.DeleteFileAfterDownload;} }

        protected void AddMessage(string message)
        {
            // Once the form is gone or its handle is not created, reports are dropped without
            // error.
            if (ftpForm?.IsHandleCreated ?? false)
            {
                try
                {
                    System.Action action = () => ftpForm.AddMessage(message);
                    ftpForm.Invoke(action);
                }
                catch (System.ObjectDisposedException)
                {
                    // OK. Just keep going. Many methods in this module check if ftpForm is null before
                    // calling Invoke(), but this runs in another thread. The window that ftpForm points 
                    // to could be closed at this point.
                    ftpForm = null;
                }
            }
        }

        protected void AddTransferedBytes(int numBytes)
        {
            if (ftpForm?.IsHandleCreated ?? false)
            {
                try
                {
                    System.Action action = () => ftpForm.AddTransferedBytes(numBytes);
                    ftpForm.Invoke(action);
                }
                catch (System.ObjectDisposedException)
                {
                    // OK. Just keep going. Many methods in this module check if ftpForm is null before
                    // calling Invoke(), but this runs in another thread. The window that ftpForm points 
                    // to could be closed at this point.
                    ftpForm = null;
                }
            }
        }

        protected void Finito(bool success)
        {
            if (ftpForm?.IsHandleCreated ?? false)
            {
                try
                {
                    System.Action action = () => ftpForm.Finito(success);
                    ftpForm.Invoke(action);
                }
                catch (System.ObjectDisposedException)
                {
                    // OK. Just keep going. Many methods in this module check if ftpForm is null before
                    // calling Invoke(), but this runs in another thread. The window that ftpForm points 
                    // to could be closed at this point.
                    ftpForm = null;
                }
            }
        }

        public abstract void BeginDownload();

        public abstract void BeginUpload();

    }
}
