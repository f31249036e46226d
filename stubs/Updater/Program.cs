// Stand-in for the real updater (BT.ClientTender.Update.exe), which downloads and replaces the program
// files. Here only the version is recorded: it reads UpdateUrl from the client's config beside it
// (TenderApp.ClientForm.exe.config), GETs the version, writes it into localFiles.xml
// (<files><file>version</file></files>), starts TenderApp.ClientForm.exe again and exits. On a
// failure it exits with 1 and leaves the client stopped.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Updater
{
    public static class Program
    {
        public static int Main()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(dir, "TenderApp.ClientForm.exe");
            try
            {
                // The client's config, not this program's own, so XmlDocument rather than ConfigurationManager.
                var config = new XmlDocument();
                config.Load(exe + ".config");
                var node = (XmlElement)config.SelectSingleNode("/configuration/appSettings/add[@key='UpdateUrl']");
                string url = node.GetAttribute("value");

                string version;
                using (var web = new WebClient { Encoding = Encoding.UTF8 })
                    version = web.DownloadString(url).Replace("\"", "").Trim();

                var files = new XmlDocument();
                files.AppendChild(files.CreateElement("files"))
                     .AppendChild(files.CreateElement("file")).InnerText = version;
                files.Save(Path.Combine(dir, "localFiles.xml"));
                Console.WriteLine("version " + version);
            }
            catch (Exception ex)
            {
                // The client is not restarted: it would see the newer version again and start this
                // program again, without end.
                Console.Error.WriteLine("update failed: " + ex.Message);
                return 1;
            }

            // Under mono the client is started through mono itself.
            var start = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", "\"" + exe + "\"")
                : new ProcessStartInfo(exe);
            start.WorkingDirectory = dir;
            start.UseShellExecute = false;
            Process.Start(start);
            return 0;
        }
    }
}
