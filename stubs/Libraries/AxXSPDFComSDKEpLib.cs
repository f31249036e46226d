// Stand-in for the vendor ActiveX PDF viewer AxXSPDFComSDKEpLib.AxActiveX (an AxHost needing a registered OCX):
// a plain control that shows the opened file's name and page count; the licence call is accepted and ignored.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using StubLibraries;

namespace AxXSPDFComSDKEpLib
{
    public class AxActiveX : Control, ISupportInitialize
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public AxActiveX()
        {
            Controls.Add(_label);
        }

        /// <summary>Designer state of the OCX; the designer's resx gives null, which is accepted.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        /// <summary>Path of the file shown, or null.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OpenedFile { get; private set; }

        /// <summary>Page count of the file shown (0 if none could be read).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageCount { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Licence key: accepted and ignored.</summary>
        public void FX_SignPDF_AddAboutLicense(string license) { }

        /// <summary>Opens a PDF: shows its name and page count. False (with the reason shown) if it cannot be read.</summary>
        public bool XSOpenFile(string path, string password)
        {
            string file = PdfHelper.FixPath(path);
            OpenedFile = path;
            PageCount = 0;
            try
            {
                byte[] owner = string.IsNullOrEmpty(password) ? null : System.Text.Encoding.UTF8.GetBytes(password);
                var reader = new PdfReader(file, owner);
                try { PageCount = reader.NumberOfPages; }
                finally { reader.Close(); }
                _label.Text = Path.GetFileName(file) + Environment.NewLine + PageCount + " 页";
                return true;
            }
            catch (Exception ex)
            {
                _label.Text = Path.GetFileName(file) + Environment.NewLine + "无法打开: " + ex.Message;
                return false;
            }
        }
    }
}
