// Stand-in for the commercial library Aspose.Words (not used): Document(path).Save(path, SaveFormat.Pdf) renders an
// HTML file to PDF with iTextSharp's simple HTML parser (HtmlWorker), every element in the CJK font wqy-microhei
// (the HTML's own font-family / face choices are dropped).
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using StubLibraries;

namespace Aspose.Words
{
    public enum SaveFormat
    {
        Pdf
    }

    public class Document
    {
        // Tags given the CJK font through the style sheet; nested tags inherit it (the input may be a bare <table>).
        private static readonly string[] FontTags =
        {
            "html", "body", "div", "p", "span", "font", "table", "thead", "tbody", "tr", "td", "th", "b", "strong",
            "i", "em", "u", "a", "center", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li", "pre", "blockquote"
        };

        private readonly string _path;

        public Document(string path)
        {
            _path = PdfHelper.FixPath(path);
        }

        /// <summary>Renders the HTML document as PDF (the only format).</summary>
        public void Save(string path, SaveFormat format)
        {
            // HtmlWorker would print the text of <head>/<style>/<script>, so those go; author font choices
            // (font-family, <font face>) go too, so the style sheet's CJK face applies.
            string html = File.ReadAllText(_path);
            html = Regex.Replace(html, @"<(head|style|script|title)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            html = Regex.Replace(html, @"font-family\s*:[^;""'>}]*;?", "", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"\sface\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", "", RegexOptions.IgnoreCase);
            var styles = new StyleSheet();
            if (PdfHelper.RegisterCjkFont())
            {
                foreach (string tag in FontTags)
                {
                    styles.LoadTagStyle(tag, "face", PdfHelper.CjkFontAlias);
                    styles.LoadTagStyle(tag, "encoding", iTextSharp.text.pdf.BaseFont.IDENTITY_H);
                }
            }
            List<IElement> elements;
            using (var reader = new StringReader(html))
                elements = HtmlWorker.ParseToList(reader, styles);
            PdfHelper.WritePdf(path, document =>
            {
                foreach (IElement element in elements)
                    document.Add(element);
            });
        }
    }
}
