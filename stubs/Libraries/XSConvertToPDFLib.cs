// Stand-in for the vendor library XSConvertToPDFLib (Office to PDF converter): the licence call is accepted and
// ignored; each conversion writes a one-page PDF that names the source file (no Office rendering).
using StubLibraries;

namespace XSConvertToPDFLib
{
    public static class CXSConvertToPDFLib
    {
        /// <summary>Licence key: accepted and ignored.</summary>
        public static void XSAddAboutLience(string key) { }

        public static void XSConvertOfficeToPDF(string src, string dst)
        {
            PdfHelper.WriteNotePdf(dst, "XSConvertToPDFLib stand-in: Office document", src);
        }

        public static void XSConvertExcelToPDF(string src, string dst)
        {
            PdfHelper.WriteNotePdf(dst, "XSConvertToPDFLib stand-in: Excel workbook", src);
        }
    }
}
