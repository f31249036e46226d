/*
 * Converts the named file from File\Other to a PDF in the temp folder on load and opens it in the
 * docked viewer control.
 */
using System;
using System.IO;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 查看投标人上传的文件（File\Other下的Word文件转为PDF显示）
    /// </summary>
    public class frmView : BaseForm
    {
        private AxXSPDFComSDKEpLib.AxActiveX axActiveX1;

        /// <summary>
        /// 文件名（File\Other下）
        /// </summary>
        public string FileName { get; set; }

        public frmView()
        {
            InitializeComponent();
        }

        private void frmView_Load(object sender, EventArgs e)
        {
            // 仅供查看，不放入投标文件的File\AllPdf
            string pdf = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(FileName) + ".pdf");
            // Removes a PDF left by an earlier view of a same-named file; File.Delete ignores a
            // missing file.
            File.Delete(pdf);
            ConvertWord2PDF(GetPath("File\\Other\\" + FileName), pdf);
            axActiveX1.XSOpenFile(pdf, "");
        }

        private void InitializeComponent()
        {
            this.axActiveX1 = new AxXSPDFComSDKEpLib.AxActiveX();
            ((System.ComponentModel.ISupportInitialize)(this.axActiveX1)).BeginInit();
            this.SuspendLayout();
            // 
            // axActiveX1
            // 
            this.axActiveX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axActiveX1.Name = "axActiveX1";
            // 
            // frmView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 480);
            this.Controls.Add(this.axActiveX1);
            this.Name = "frmView";
            this.Text = "查看文件";
            this.Load += new System.EventHandler(this.frmView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axActiveX1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
