// Stand-in for the vendor library CertificateLib (reads the certificate of the CA USB key through an SKF module):
// Load() reads X.509 certificate files (*.cer, *.crt, *.pem) from a folder instead: the environment variable
// CA_CERT_DIR if set, else the folder "certs" beside the exe. The module settings are accepted and ignored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CertificateLib
{
    public class CertificateCollectionX
    {
        private readonly List<X509Certificate2> _certificates = new List<X509Certificate2>();

        public int CryptoInterface { set; get; }
        public int CF_KeyUsage { set; get; }
        public string ProviderModuleName { set; get; }

        /// <summary>(Re)reads the certificate folder; returns how many certificates were loaded.</summary>
        public int Load()
        {
            _certificates.Clear();
            _certificates.AddRange(CertificateFolder.ReadAll());
            return _certificates.Count;
        }

        /// <summary>No dialog: the first loaded certificate (files in name order), or null if none is loaded.</summary>
        public CertificateX SelectCertificateDialog()
        {
            return _certificates.Count == 0 ? null : new CertificateX(_certificates[0]);
        }
    }

    public class CertificateX
    {
        private readonly X509Certificate2 _certificate;

        public CertificateX() { }

        internal CertificateX(X509Certificate2 certificate) { _certificate = certificate; }

        /// <summary>The subject DN as .NET/mono prints it (X509Certificate2.Subject); "" for an empty object.</summary>
        public string Subject
        {
            get { return _certificate == null ? "" : _certificate.Subject; }
        }
    }

    /// <summary>The folder standing in for the USB key (shared with the CryptoKitLib stand-in).</summary>
    internal static class CertificateFolder
    {
        internal static string Path
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("CA_CERT_DIR");
                return string.IsNullOrEmpty(dir) ? System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "certs") : dir;
            }
        }

        /// <summary>The readable certificates of the folder, files in ordinal name order; unreadable files are skipped.</summary>
        internal static List<X509Certificate2> ReadAll()
        {
            var result = new List<X509Certificate2>();
            if (!Directory.Exists(Path)) return result;
            var files = Directory.GetFiles(Path)
                .Where(f => new[] { ".cer", ".crt", ".pem" }.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal);
            foreach (string file in files)
            {
                try { result.Add(new X509Certificate2(ReadDer(file))); }
                catch (Exception) { }
            }
            return result;
        }

        /// <summary>DER bytes of a DER or PEM certificate file (the first PEM block).</summary>
        private static byte[] ReadDer(string file)
        {
            byte[] data = File.ReadAllBytes(file);
            string text = Encoding.ASCII.GetString(data);
            const string begin = "-----BEGIN CERTIFICATE-----", end = "-----END CERTIFICATE-----";
            int start = text.IndexOf(begin, StringComparison.Ordinal);
            if (start < 0) return data;
            start += begin.Length;
            int stop = text.IndexOf(end, start, StringComparison.Ordinal);
            return Convert.FromBase64String(text.Substring(start, stop - start));
        }
    }
}
