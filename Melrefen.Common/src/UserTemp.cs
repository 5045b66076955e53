using System;
using System.IO;

namespace Melrefen.Common
{
    /// <summary>
    /// Each instance has a folder of its own under the user's temp folder, made on first use.
    /// </summary>
    public class UserTemp
    {
        private string m_Folder = Path.Combine(Path.GetTempPath(), "Melrefen", Guid.NewGuid().ToString("N"));

        public DirectoryInfo GetFolder()
        {
            return Directory.CreateDirectory(m_Folder);
        }

        public string GetTempfilePath(string fileName)
        {
            return Path.Combine(GetFolder().FullName, fileName);
        }
    }
}
