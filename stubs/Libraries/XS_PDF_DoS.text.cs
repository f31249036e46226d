// Stand-in for the vendor library XS_PDF_DoS (PDF merger): PDFfactory merges the PDFs listed in a list XML
// (<files><file id=".." bname="..">path</file>...</files>, as frmFile.CreateXml writes it) in order with iTextSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using StubLibraries;

namespace XS_PDF_DoS.text
{
    public class PDFfactory
    {
        private string _errorFilePath = "";

        public PDFfactory() { }

        /// <summary>
        /// Merges the listed PDFs into outputPdf. False if the list cannot be read or holds no file (GetErrorFilePath
        /// then names the list), or if a listed file is missing or not a readable PDF (GetErrorFilePath names it);
        /// outputPdf is not written then.
        /// </summary>
        public bool MergePdfFilesOverloads(string outputPdf, string listXmlPath)
        {
            _errorFilePath = "";
            var files = new List<string>();
            try
            {
                var xml = new XmlDocument { XmlResolver = null };
                xml.Load(PdfHelper.FixPath(listXmlPath));
                foreach (XmlNode node in xml.SelectNodes("/files/file"))
                    files.Add(node.InnerText.Trim());
            }
            catch (Exception)
            {
                _errorFilePath = listXmlPath;
                return false;
            }
            if (files.Count == 0)
            {
                _errorFilePath = listXmlPath;
                return false;
            }

            var readers = new List<PdfReader>();
            try
            {
                foreach (string file in files)
                {
                    try
                    {
                        readers.Add(new PdfReader(PdfHelper.FixPath(file)));
                    }
                    catch (Exception)
                    {
                        _errorFilePath = file;
                        return false;
                    }
                }
                string output = PdfHelper.FixPath(outputPdf);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(output)));
                using (var stream = new FileStream(output, FileMode.Create, FileAccess.Write))
                {
                    var document = new Document();
                    var copy = new PdfCopy(document, stream);
                    document.Open();
                    foreach (PdfReader reader in readers)
                        for (int page = 1; page <= reader.NumberOfPages; page++)
                            copy.AddPage(copy.GetImportedPage(reader, page));
                    document.Close();
                }
                return true;
            }
            finally
            {
                foreach (PdfReader reader in readers)
                    reader.Close();
            }
        }

        /// <summary>The file that made the last merge fail ("" after a success).</summary>
        public string GetErrorFilePath()
        {
            return _errorFilePath;
        }
    }
}
