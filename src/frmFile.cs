/*
 * Shows a tree of menu entries read from Menu.xml and opens an entry's PDF in the embedded viewer
 * control when it is selected. On export it merges the menu's PDFs that exist on disk into one
 * file, which the user then saves. Load builds the tree once under a single root node, and each
 * node carries its SysMenu in Tag, which AfterSelect reads back. Export first calls CreateXml to
 * write a list of PDF paths in menu order. It passes that list to the merger, then copies the
 * merged temporary file to the chosen location.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;
using System.Xml;

namespace TenderApp.ClientForm
{
    public partial class frmFile : BaseForm
    {
        private XmlBLL xmlBLL = new XmlBLL();

        public frmFile()
        {
            InitializeComponent();
        }

        private void frmFile_Load(object sender, EventArgs e)
        {
            // This root becomes Nodes[0], and every top-level entry is added beneath it; it has no
            // Tag, so selecting it opens nothing.
            tvMenu.Nodes.Add("招标文件");
            TreeNode tn = null;
            TreeNode tn1 = null;
            IList<SysMenu> ml = SysMenuBLL.GetMenus(Path.Combine(SysPath, "File\\Menu.xml"));
            foreach (SysMenu m in ml)
            {
                // These three named entries are left out of the tree.
                if (m.Name == "生成招标文件" || m.Name == "证件扫描件" || m.Name == "招标信息")
                {
                    continue;
                }
                tn = new TreeNode();
                tn.Text = m.Name;
                tn.Tag = m;
                // Only children with IsSelect set become child nodes; the parent is still added
                // when none qualify or it has no children.
                if (m.Children != null && m.Children.Count > 0)
                {
                    foreach (SysMenu temp in m.Children)
                    {
                        if (!temp.IsSelect)
                            continue;
                        tn1 = new TreeNode();
                        tn1.Text = temp.Name;
                        tn1.Tag = temp;
                        tn.Nodes.Add(tn1);
                    }
                }
                tvMenu.Nodes[0].Nodes.Add(tn);
            }
            tvMenu.ExpandAll();
        }

        private void tvMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            BiddingApp.Entity.SysMenu m = e.Node.Tag as BiddingApp.Entity.SysMenu;
            // Only entries with a non-empty PdfFile open a document; the root and entries without
            // a PDF are ignored.
            if (m != null && m.PdfFile != null && m.PdfFile.Length > 0)
                axActiveX1.XSOpenFile(GetPath("File/Pdf/" + m.PdfFile), "");
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            XS_PDF_DoS.text.PDFfactory pdfFac = new XS_PDF_DoS.text.PDFfactory();
            string list = CreateXml();
            // A list that could not be written was already reported.
            if (list == null)
            {
                return;
            }
            // The merger writes to a fixed temporary file, newpdf.pdf; when it fails, the else
            // branch shows the path of the input it reports as faulty.
            if (pdfFac.MergePdfFilesOverloads(getFilePath("File\\Pdf\\newpdf.pdf"),
            list))
            {

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "招标文件(*.pdf)|*.pdf";
                saveFileDialog.FileName = "招标文件";
                saveFileDialog.RestoreDirectory = true;
                try
                {
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (File.Exists(getFilePath("File\\Pdf\\newpdf.pdf")))
                        {
                            // An existing target is never overwritten: the user is asked to choose
                            // another name, and the temporary file stays in place.
                            if (!File.Exists(saveFileDialog.FileName))
                            {
                                File.Copy(getFilePath("File\\Pdf\\newpdf.pdf"), saveFileDialog.FileName);
                                SuccessForm("投标文件保存成功！");
                                // The temporary merge output is removed only after a successful
                                // copy.
                                File.Delete(getFilePath("File\\Pdf\\newpdf.pdf"));
                            }
                            else
                            {
                                AlertForm("存在同名文件，请重新命名！");
                            }
                        }
                        else
                        {
                            AlertForm(" 招标文件未打印成功！");
                        }

                    }


                }
                catch (Exception ex)
                {
                    WriteLog(ex);
                    AlertForm(ex.Message);
                }
            }
            else
            {
                MessageBox.Show("合并文档有问题!有问题的文档名称：" + pdfFac.GetErrorFilePath());
            }
        }

        /// <summary>
        /// Rebuilds printBids.xml from scratch and returns its path as the merge input, or null
        /// after showing why it could not be written. Menu order sets the merge order.
        /// </summary>
        private string CreateXml()
        {
            // Any earlier list is removed, so the rebuilt file starts with only the files root.
            if (File.Exists(getFilePath("File\\Xml\\printBids.xml")))
            {
                File.Delete(getFilePath("File\\Xml\\printBids.xml"));
            }
            XmlDocument xmldoc = new XmlDocument();
            //创建类型声明节点
            XmlNode node = xmldoc.CreateXmlDeclaration("1.0", "utf-8", "");
            xmldoc.AppendChild(node);
            //创建根节点
            XmlNode root = xmldoc.CreateElement("files");
            xmldoc.AppendChild(root);

            try
            {
                // Only this first write is guarded; a failure is logged, shown, and turned into
                // the null return the caller checks.
                xmldoc.Save(getFilePath("File\\Xml\\printBids.xml"));
            }
            catch (Exception e)
            {
                WriteLog(e);
                AlertForm(e.Message);
                return null;
            }
            XmlDocument xmldoc1 = new XmlDocument();
            xmldoc1.XmlResolver = null;
            xmldoc1.Load(getFilePath("File\\Xml\\printBids.xml"));
            XmlNode root1 = xmldoc1.SelectSingleNode("//files");
            XmlDocument xmldocXml = new XmlDocument();
            xmldocXml.XmlResolver = null;
            xmldocXml.Load(getFilePath("File\\\\Menu.xml"));
            // Entries are visited in document order, which becomes the merge order. Every menu
            // element needs a pdf attribute, and one with an empty pdf also needs haveChildren, or
            // the attribute lookup throws.
            XmlNodeList nodeList = xmldocXml.SelectNodes("//menu");
            // fileId counts only listed files, so ids stay consecutive. For example, if the first
            // entry's PDF exists it gets 0, and a following parent with two children, one of which
            // exists, gives that child 1.
            int fileId = 0;
            foreach (XmlNode node1 in nodeList)
            {

                if (String.IsNullOrEmpty(node1.Attributes["pdf"].Value))
                {
                    // For a parent without its own PDF, each child whose file exists is listed by
                    // its name and full path. Unlike the tree, children here are not filtered by
                    // IsSelect.
                    if (node1.Attributes["haveChildren"].Value == "true")
                    {
                        XmlNodeList nodeList1 = node1.ChildNodes;
                        foreach (XmlNode node11 in nodeList1)
                        {
                            if (File.Exists(getFilePath("File\\Pdf\\") + node11.Attributes["pdf"].Value))
                            {
                                XmlElement xe1 = xmldoc1.CreateElement("file");
                                xe1.SetAttribute("id", fileId.ToString());
                                xe1.SetAttribute("bname", node11.Attributes["name"].Value);
                                xe1.InnerText = getFilePath("File\\Pdf\\") + node11.Attributes["pdf"].Value;
                                root1.AppendChild(xe1);
                                fileId++;
                            }
                        }
                    }
                    continue;
                }
                // An entry whose PDF is missing on disk is skipped without notice.
                if (File.Exists(getFilePath("File\\Pdf\\") + node1.Attributes["pdf"].Value))
                {

                    XmlElement xe1 = xmldoc1.CreateElement("file");
                    xe1.SetAttribute("id", fileId.ToString());
                    xe1.SetAttribute("bname", node1.Attributes["name"].Value);
                    xe1.InnerText = getFilePath("File\\Pdf\\") + node1.Attributes["pdf"].Value;
                    root1.AppendChild(xe1);
                    fileId++;
                }

            }
            xmldoc1.Save(getFilePath("File\\Xml\\printBids.xml"));
            return getFilePath("File\\Xml\\printBids.xml");
        }
    }
}
