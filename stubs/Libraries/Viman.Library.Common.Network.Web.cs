// Stand-in for the vendor library Viman.Library.Common (network): a WebClient whose DownloadFile is System.Net's.
using StubLibraries;

namespace Viman.Library.Common.Network.Web
{
    public class WebClient
    {
        public WebClient() { }

        /// <summary>Downloads url into fileName (overwritten); throws WebException on failure like System.Net.WebClient.</summary>
        public void DownloadFile(string url, string fileName)
        {
            using (var client = new System.Net.WebClient())
                client.DownloadFile(url, PdfHelper.FixPath(fileName));
        }
    }
}
