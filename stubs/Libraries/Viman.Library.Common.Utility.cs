// Stand-in for the vendor library Viman.Library.Common (utilities): ZipHelper unzips with SharpZipLib, FileUtil
// decrypts a DES-encrypted file with System.Security.Cryptography.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using StubLibraries;

namespace Viman.Library.Common.Utility
{
    public static class ZipHelper
    {
        /// <summary>Extracts every entry of zipFile under targetDir (created if missing).</summary>
        public static void UnZipFile(string zipFile, string targetDir)
        {
            new FastZip().ExtractZip(PdfHelper.FixPath(zipFile), PdfHelper.FixPath(targetDir), null);
        }
    }

    public static class FileUtil
    {
        /// <summary>
        /// DES-CBC, PKCS7 padding. Key and IV are both the first 8 bytes of the UTF-8 encoded key
        /// (a shorter key is padded with zero bytes).
        /// </summary>
        public static void DesDecryptFile(string inFile, string outFile, string key)
        {
            byte[] keyBytes = new byte[8];
            byte[] utf8 = Encoding.UTF8.GetBytes(key ?? "");
            Array.Copy(utf8, keyBytes, Math.Min(8, utf8.Length));
            using (DES des = DES.Create())
            using (ICryptoTransform decryptor = des.CreateDecryptor(keyBytes, keyBytes))
            using (var input = new FileStream(PdfHelper.FixPath(inFile), FileMode.Open, FileAccess.Read))
            using (var output = new FileStream(PdfHelper.FixPath(outFile), FileMode.Create, FileAccess.Write))
            using (var crypto = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
            {
                crypto.CopyTo(output);
            }
        }
    }
}
