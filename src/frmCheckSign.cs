/*
 * When the form loads, it checks the signature of each PDF in the unpacked bid folder and lists
 * one result line per file in a list box that fills the form.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 检查解压后投标文件中PDF的签章
    /// </summary>
    public class frmCheckSign : Form
    {
        private ListBox lbResult;

        /// <summary>
        /// 是否双信封（"1" 检查 c:\wpf\AllPdf\，"2" 检查 c:\wpf\）
        /// </summary>
        public string isdouble;

        public frmCheckSign()
        {
            InitializeComponent();
        }

        private void frmCheckSign_Load(object sender, EventArgs e)
        {
            // Load reads isdouble, so it must be set before the form is shown; any value other
            // than "1", including null, selects c:\wpf\.
            string dir = isdouble == "1" ? "c:\\wpf\\AllPdf\\" : "c:\\wpf\\";
            if (!Directory.Exists(dir))
            {
                lbResult.Items.Add("未找到投标文件：" + dir);
                return;
            }
            XSCAToolLib.CATool catool = new XSCAToolLib.CATool();
            // Only the top folder is searched, so PDFs in subfolders are not checked.
            foreach (string file in Directory.GetFiles(dir, "*.pdf"))
            {
                bool ok = catool.VerifySignFile(file, "");
                lbResult.Items.Add(Path.GetFileName(file) + (ok ? "：签章有效" : "：签章无效"));
            }
        }

        private void InitializeComponent()
        {
            this.lbResult = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lbResult
            // 
            this.lbResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbResult.Name = "lbResult";
            // 
            // frmCheckSign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 320);
            this.Controls.Add(this.lbResult);
            this.Name = "frmCheckSign";
            this.Text = "签章检查";
            this.Load += new System.EventHandler(this.frmCheckSign_Load);
            this.ResumeLayout(false);
        }
    }
}
