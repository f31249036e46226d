/*
 * Shows a PDF, whose path the constructor receives, in a docked ActiveX viewer window.
 */
using System;
using System.Windows.Forms;

namespace TenderApp.ClientForm
{
    public class frmCheckCopyFile : Form
    {
        
        string filepath = "";
        
        public frmCheckCopyFile(string path)
        {
            InitializeComponent();
            filepath = path;
        }

        private void frmCheckCopyFile_Load(object sender, EventArgs e)
        {
            // The license call runs before XSOpenFile; the path is opened at Load, after
            // InitializeComponent has created the control.
            axActiveXpdf.FX_SignPDF_AddAboutLicense("YOUR_XSPDF_LICENSE_KEY");
            axActiveXpdf.XSOpenFile(filepath, "");
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private AxXSPDFComSDKEpLib.AxActiveX axActiveXpdf;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCheckCopyFile));
            this.axActiveXpdf = new AxXSPDFComSDKEpLib.AxActiveX();
            ((System.ComponentModel.ISupportInitialize)(this.axActiveXpdf)).BeginInit();
            this.SuspendLayout();
            // 
            // axActiveXpdf
            // 
            this.axActiveXpdf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axActiveXpdf.Enabled = true;
            this.axActiveXpdf.Location = new System.Drawing.Point(0, 0);
            this.axActiveXpdf.Name = "axActiveXpdf";
            this.axActiveXpdf.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axActiveXpdf.OcxState")));
            this.axActiveXpdf.Size = new System.Drawing.Size(710, 424);
            this.axActiveXpdf.TabIndex = 1;
            // 
            // frmCheckCopyFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 424);
            this.Controls.Add(this.axActiveXpdf);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmCheckCopyFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查看原件复印件";
            this.Load += new System.EventHandler(this.frmCheckCopyFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axActiveXpdf)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
