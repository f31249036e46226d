/*
 * Decides at startup whether to update or run the client. A version read from localFiles.xml is
 * compared with one fetched from the configured UpdateUrl. If the server's sorts higher, the
 * updater executable in the startup folder is launched and Main returns. Otherwise, if no updater
 * process is running, a named mutex gates a single instance that shows the login form.
 */
using System;
using BiddingApp.BLL;
using System.Configuration;
using System.Xml;
namespace TenderApp.ClientForm
{
    static class Program
    {
        /// <summary>
        /// Win32 code CreateMutex leaves as its last error when a mutex of that name already
        /// exists; the returned handle then refers to that existing mutex.
        /// </summary>
        private const int ERROR_ALREADY_EXISTS = 183;

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetLastError();
        [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true)]
        private static extern IntPtr CreateMutex(
         SECURITY_ATTRIBUTES lpMutexAttributes,
         bool bInitialOwner, string lpName);
        [System.Runtime.InteropServices.DllImport("Kernel32")]
        private static extern int ReleaseMutex(IntPtr hMutex);
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public class SECURITY_ATTRIBUTES
        {
            public int nLength;
            public int lpSecurityDescriptor;
            public int bInheritHandle;
        }
        [STAThread]
        static void Main()
        {
            if (Upgrade())
            {
                var p = new System.Diagnostics.Process();
                p.StartInfo.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
                p.StartInfo.FileName = "BT.ClientTender.Update.exe";
                p.Start();
            }
            else
            {
                // While the updater is running, Main starts nothing and simply returns, so the
                // client never opens during an update.
                System.Diagnostics.Process[] MyProcess = System.Diagnostics.Process.GetProcessesByName("BT.ClientTender.Update");
                if (MyProcess.Length == 0)
                {
                    IntPtr MyMutex = CreateMutex(null, false, "test");
                    // CreateMutex's last error, as the runtime saved it right after the call
                    // (a direct GetLastError may read a code the runtime has overwritten since).
                    int lastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    if (lastError != ERROR_ALREADY_EXISTS)
                    {
                        System.Windows.Forms.Application.EnableVisualStyles();
                        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                        System.Windows.Forms.Application.Run(new frmLogin());
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("本程序只允许同时运行一个");
                        // Only this second instance's handle is released here before Main returns.
                        ReleaseMutex(MyMutex);
                    }
                }
            }
           
        }


        /// <summary>
        /// Returns true only for a non-empty server version that compares greater, character by
        /// character, than the local one. An empty local version makes any non-empty server version
        /// win. For example, "1.10" sorts below "1.9", because '1' compares below '9'.
        /// </summary>
        private static bool Upgrade()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(System.Windows.Forms.Application.StartupPath + "\\localFiles.xml");

            // Takes the first file element anywhere in the document; with none, the local version
            // stays empty.
            XmlNode node = xmlDoc.SelectSingleNode("//file");
            string localVersion = "";
            if (node != null)
            {
                localVersion = node.InnerText;
            }
            string serverVersion = Common.GetResponseByGet(ConfigurationManager.AppSettings["UpdateUrl"]);
            if (serverVersion.Length != 0)
            {
                // Strips double quotes, so a quoted reply such as "1.2" compares as 1.2.
                serverVersion = serverVersion.Replace("\"", "");
                if (String.Compare(serverVersion, localVersion) > 0)
                {
                    return true;
                }
               
            }
            return false;
        }
    }
}
