// Part of the server stand-in (stubs/TenderServer): writes the one-page PDFs served as attachments in
// place of the real scanned certificates. Plain PDF 1.4 by hand: the first line (the server file name)
// in Helvetica, the other lines in the Adobe CJK font STSong-Light (not embedded, UniGB-UCS2-H encoding)
// so Chinese text is readable by PDF readers and pdftotext (with poppler-data).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TenderServer
{
    public static class Pdf
    {
        public static byte[] Make(string asciiLine, IEnumerable<string> lines)
        {
            var content = new StringBuilder();
            content.Append("BT /F1 12 Tf 72 780 Td (" + Escape(asciiLine) + ") Tj ET\n");
            int y = 740;
            foreach (string line in lines)
            {
                if (string.IsNullOrEmpty(line)) continue;
                content.Append("BT /F2 20 Tf 72 " + y + " Td <");
                foreach (char c in line) content.Append(((int)c).ToString("X4"));
                content.Append("> Tj ET\n");
                y -= 36;
            }
            string stream = content.ToString();

            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R /F2 6 0 R >> >> >>",
                "<< /Length " + stream.Length + " >>\nstream\n" + stream + "endstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type0 /BaseFont /STSong-Light /Encoding /UniGB-UCS2-H /DescendantFonts [7 0 R] >>",
                "<< /Type /Font /Subtype /CIDFontType0 /BaseFont /STSong-Light /CIDSystemInfo << /Registry (Adobe) /Ordering (GB1) /Supplement 2 >> /FontDescriptor 8 0 R /DW 1000 /W [1 95 500] >>",
                "<< /Type /FontDescriptor /FontName /STSong-Light /Flags 6 /FontBBox [-25 -254 1000 880] /ItalicAngle 0 /Ascent 880 /Descent -120 /CapHeight 880 /StemV 93 >>",
            };

            // Everything written is ASCII, so string length equals byte offset.
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c > 126 || c < 32) sb.Append('?');
                else if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
