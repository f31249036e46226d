// Shared helper of the stand-ins in this folder (not a vendor library): path fixing and small iTextSharp PDF writing.
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace StubLibraries
{
    internal static class PdfHelper
    {
        // Chinese-capable font shipped by the Debian package fonts-wqy-microhei.
        internal const string CjkFontFile = "/usr/share/fonts/truetype/wqy/wqy-microhei.ttc";
        internal const string CjkFontAlias = "wqy-microhei";

        private static readonly object Sync = new object();
        private static BaseFont _baseFont;

        /// <summary>The client writes Windows paths; on Linux a backslash becomes a separator.</summary>
        internal static string FixPath(string path)
        {
            return path != null && Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        /// <summary>Registers the CJK font with iTextSharp's FontFactory under CjkFontAlias; false if it is missing.</summary>
        internal static bool RegisterCjkFont()
        {
            if (!File.Exists(CjkFontFile)) return false;
            lock (Sync)
            {
                if (!FontFactory.IsRegistered(CjkFontAlias))
                    FontFactory.Register(CjkFontFile + ",0", CjkFontAlias);
            }
            return true;
        }

        /// <summary>The CJK font (first face of the collection, Identity-H, embedded), or Helvetica without it.</summary>
        internal static Font Font(float size)
        {
            lock (Sync)
            {
                if (_baseFont == null)
                    _baseFont = File.Exists(CjkFontFile)
                        ? BaseFont.CreateFont(CjkFontFile + ",0", BaseFont.IDENTITY_H, BaseFont.EMBEDDED)
                        : BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED);
            }
            return new Font(_baseFont, size);
        }

        /// <summary>Writes an A4 PDF whose pages hold the given elements (the directory is created).</summary>
        internal static void WritePdf(string pdfPath, Action<Document> addContent)
        {
            pdfPath = FixPath(pdfPath);
            string dir = Path.GetDirectoryName(Path.GetFullPath(pdfPath));
            Directory.CreateDirectory(dir);
            using (var stream = new FileStream(pdfPath, FileMode.Create, FileAccess.Write))
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                addContent(document);
                document.Close();
            }
        }

        /// <summary>A one-page PDF saying which stand-in converted which source file.</summary>
        internal static void WriteNotePdf(string pdfPath, string standIn, string sourcePath)
        {
            WritePdf(pdfPath, document =>
            {
                document.Add(new Paragraph(standIn, Font(14)));
                document.Add(new Paragraph("Source file: " + Path.GetFileName(FixPath(sourcePath)), Font(12)));
            });
        }
    }
}
