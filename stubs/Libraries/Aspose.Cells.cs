// Stand-in for the commercial library Aspose.Cells (not used): Workbook(path).Save(path, SaveFormat.Pdf) writes a
// one-page PDF that names the source workbook (no spreadsheet rendering).
using StubLibraries;

namespace Aspose.Cells
{
    public enum SaveFormat
    {
        Pdf
    }

    public class Workbook
    {
        private readonly string _path;

        public Workbook(string path)
        {
            _path = path;
        }

        public void Save(string path, SaveFormat format)
        {
            PdfHelper.WriteNotePdf(path, "Aspose.Cells stand-in: workbook", _path);
        }
    }
}
