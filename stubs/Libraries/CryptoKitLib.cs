// Stand-in for the vendor library CryptoKitLib (CA USB key access): certificates come from the same folder as the
// CertificateLib stand-in (CA_CERT_DIR, else "certs" beside the exe) and are passed around as base64 DER.
using System;
using System.Security.Cryptography.X509Certificates;
using CertificateLib;

namespace CryptoKitLib
{
    public class CryptoAgent
    {
        /// <summary>Base64 (DER) of the first certificate of the folder; "" if there is none. The filters are ignored.</summary>
        public string SelectSignCertificate(string issuerFilter, string subjectFilter)
        {
            var certificates = CertificateFolder.ReadAll();
            return certificates.Count == 0 ? "" : Convert.ToBase64String(certificates[0].RawData);
        }

        /// <summary>Serial number (hex) of a base64 DER certificate.</summary>
        public string GetCertificateSerialNumber(string base64)
        {
            return new X509Certificate2(Convert.FromBase64String(base64)).SerialNumber;
        }

        /// <summary>Subject DN of a base64 DER certificate, as X509Certificate2.Subject prints it.</summary>
        public string GetCertificateSubjectDN(string base64)
        {
            return new X509Certificate2(Convert.FromBase64String(base64)).Subject;
        }
    }
}
