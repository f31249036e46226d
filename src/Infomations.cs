/*
 * Shows a personnel tree built from Appoint.xml and, for the selected person, a per-person HTML
 * page in the embedded browser. When that page does not exist yet, it is created from the
 * Information.htm template plus remote detail data. Selecting a person sets personId and the
 * static htmlpdf path, and creating a page also fetches the person's experience list into
 * lstExist. The public peoplePro rewrites the experience rows in the live DOM from a given list,
 * and Save writes rows for lstExist into the page's tbody and saves the result to htmlpdf.
 * GeneratePdf separately converts each person's existing page to PDF and merges them into one
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;
using System.Xml;
using System.IO;
using mshtml;
using System.Text.RegularExpressions;
using System.Text;
using System.Net;

namespace TenderApp.ClientForm
{
    public partial class Infomations : TenderApp.ClientForm.BaseForm
    {
        /// <summary>
        /// The XmlBLL calls in this form use this instance, always with the Appoint.xml path under
        /// the startup folder.
        /// </summary>
        XmlBLL xmlBLL = new XmlBLL();
        /// <summary>
        /// Id of the selected person, or empty for the root, a group node, or before any selection.
        /// Both remote requests send it as RecID.
        /// </summary>
        public string personId = "";

        /// <summary>
        /// Experience records of the current person, replaced by FillList and by peoplePro. Save
        /// writes one row per entry, and when the list is empty Save writes no rows.
        /// </summary>
        public List<Experience> lstExist = new List<Experience>();

        public Infomations()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true only when every step succeeds. Any exception, whether from conversion,
        /// merging, copying or a bad file name, is logged and becomes false.
        /// </summary>
        public override bool GeneratePdf(SysMenu sysMenu)
        {
            try
            {
                string xmlPath = Application.StartupPath + "\\File\\Xml\\Appoint.xml";
                List<People> lstPeople = xmlBLL.GetPeople(xmlPath);

                string upPath = string.Empty;
                List<string> lst = new List<string>();
                //创建文件夹
                if (!Directory.Exists("File/AllPdf"))
                {
                    Directory.CreateDirectory("File/AllPdf");
                }
                foreach (People l in lstPeople)
                {
                    // People whose page was never generated are skipped, so the PDF set holds only
                    // people whose page exists.
                    upPath = Application.StartupPath + "\\File\\Html\\" + l.filepath;
                    if (File.Exists(upPath))
                    {
                        // The output name is the filepath text before ".htm" plus ".pdf", so
                        // "p7.htm" gives "File/AllPdf/p7.pdf". If a filepath has no ".htm",
                        // IndexOf returns -1 and Substring throws.
                        string newPath = GetPath("File/AllPdf/" + l.filepath.Substring(0, l.filepath.IndexOf(".htm")) + ".pdf");
                        ConvertHtml2PDF(upPath, newPath);
                        lst.Add(newPath);
                    }
                }
                // The combined file is named by the menu entry, so each menu item has its own
                // output.
                string fileName = GetPath("File/AllPdf/") + sysMenu.PdfFile;
                // With zero files, lst[0] throws. That is logged, and the method returns false.
                if (lst.Count > 1)
                {
                    //合并
                    MergePDFFiles(lst.ToArray(), fileName);
                }
                else
                {
                    // With exactly one page, that PDF is copied under the target name and
                    // overwrites any earlier file.
                    File.Copy(lst[0], fileName, true);
                }
            }
            catch (Exception e)
            {
                base.WriteLog(e);
                return false;
            }

            return true;
        }

        // 窗体加载
        private void Infomations_Load(object sender, EventArgs e)
        {

            // 获取人员信息
            string xmlPath = Application.StartupPath + "\\File\\Xml\\Appoint.xml";

            // Convert.ToBoolean returns false for null and accepts only "True" or "False" text in
            // any case. Any other string throws FormatException, which this handler does not
            // catch.
            string result = xmlBLL.getAppoint_datas(xmlPath);

            if (Convert.ToBoolean(result))
            {
                loadTree();
                tvview.ExpandAll();

                string pathText = "";
                // Cleared so that Save has no target path until a person node is selected.
                htmlpdf = "";

                pathText = Application.StartupPath + "\\File\\Html\\Information.htm";
                webBrowser1.Url = new Uri(pathText);
                DocumentReady(webBrowser1);
            }
            else
            {
                AlertForm("请先对 \"主要人员汇总表\" 进行操作！");
            }

        }

        /// <summary>
        /// 加载树菜单
        /// 拟报个人资质目录
        /// </summary>
        private void loadTree()
        {
            // The root tag "-1" has no comma, so splitting it in AfterSelect yields "-1" as the
            // id.
            TreeNode tn_Root = new TreeNode();
            tn_Root.Text = "人员管理";
            tn_Root.Tag = "-1";
            // An empty career asks for the top-level entries.
            treeNodeByXml("", tn_Root);
            tvview.Nodes.Add(tn_Root);
        }

        /// <summary>
        /// 加载根节点下子节点
        /// </summary>
        /// <param name="career"></param>
        /// <param name="tn_Root"></param>
        private void treeNodeByXml(string career, System.Windows.Forms.TreeNode tn_Root)
        {
            string xmlpath = Application.StartupPath + "\\File\\Xml\\Appoint.xml";
            IList<information> lsttags = xmlBLL.getFileByXml(xmlpath, career);
            try
            {
                bool isRequestLoad = false;
                foreach (var tags in lsttags)
                {
                    TreeNode u = new TreeNode();
                    // An entry with an empty id is a group: it is labelled by its parent text and
                    // filled by a recursive call that uses that text as the career. Entries with
                    // an id are leaves labelled by their title.
                    if (tags.id.Trim().Equals(""))
                    {
                        isRequestLoad = true;
                        u.Text = tags.parent.Trim();
                    }
                    else
                    {
                        isRequestLoad = false;
                        u.Text = tags.title.Trim();
                    }
                    // The tag has the form "id,name". AfterSelect takes the id from part 0 and
                    // passes part 1 into the page as slot 7. A name containing a comma keeps only
                    // its first segment there.
                    u.Tag = tags.id + "," + tags.name;
                    tn_Root.Nodes.Add(u);
                    if (isRequestLoad)
                    {
                        // Recursion depth follows the nesting of groups in the XML.
                        treeNodeByXml(tags.parent, u);
                    }
                }
            }
            catch (Exception ex) { WriteLog(ex); }
        }


        /// <summary>
        /// 节点选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvview_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Cleared first and set again only after the person's XML entry has been found.
            personId = "";
            // An empty id (group node) or "-1" (root) shows the blank template, and personId stays
            // empty.
            if (e.Node.Tag.ToString().Trim().Split(',')[0] == "" || e.Node.Tag.ToString().Trim().Split(',')[0] == "-1")
            {

                string pathText = "";
                pathText = Application.StartupPath + "\\File\\Html\\Information.htm";
                webBrowser1.Url = new Uri(pathText);
                DocumentReady(webBrowser1);
                personId = "";
            }
            else
            {
                //判断htmlpdf文件是否存在
                //有该文件则加载信息不存在则重新生成html
                string pathText = Application.StartupPath + "\\File\\Html\\Information.htm";
                List<string> li = new List<string>();
                XmlDocument doc = new XmlDocument();
                doc.Load(getFilePath("File\\Xml\\Appoint.xml"));
                // Finds the data element whose id attribute equals the node's id. Its filepath
                // attribute names this person's page under File\Html.
                XmlNode node = doc.SelectSingleNode("//data[@id='" + e.Node.Tag.ToString().Trim().Split(',')[0] + "']");
                htmlpdf = Application.StartupPath + "\\File\\Html\\" + node.Attributes["filepath"].Value;
                personId = e.Node.Tag.ToString().Trim().Split(',')[0];
                // An existing page is shown as saved; only a missing page is built from the remote
                // detail data.
                if (!File.Exists(htmlpdf))
                {
                    // An empty response means no detail came back. An alert is shown and no file
                    // is written, so selecting the node again repeats the request.
                    string m = Common.GetResponseByGet(Common.GetBackupUrlPath() + "TenderCompany/GetPersonDetail?RecID=" + personId);
                    if (m.Length == 0)
                    {
                        AlertForm("当前未获取到该人员的相关信息，请确保该人员信息已经存在，或重新操作。");
                        return;
                    }
                    List<PersonInfo> lm = Common.GetObject<List<PersonInfo>>(m);
                    string perName = e.Node.Text;
                    if (string.IsNullOrEmpty(perName) == false)
                    {
                        // This guards against a response for another person. Only the first
                        // record's name is compared with the node text. On an empty list or a
                        // mismatch no file is written, so clicking again retries the request.
                        if (lm.Count == 0 || lm[0].name.Trim() != perName.Trim())
                        {
                            MessageBox.Show("获取数据异常，请重新点击节点获取数据。");
                            return;
                        }
                    }

                    // Each record adds 11 values in template order 0–10. Slot 4 is always empty
                    // and slot 7 is the name part of the node tag. CreateHtml reads only the first
                    // 11, so values from later records are not used.
                    foreach (var l in lm)
                    {
                        //基本信息
                        li.Add(l.name);
                        li.Add(l.age);
                        li.Add(l.LEARNING);
                        li.Add(l.career);
                        li.Add("");
                        li.Add(l.empfunction);
                        li.Add(l.POSITIONID);
                        li.Add(e.Node.Tag.ToString().Trim().Split(',')[1]);
                        li.Add(l.GRADUCATIONTIME);
                        li.Add(l.SCHOOL);
                        li.Add(l.SPECIALITY);
                    }
                    // The filled template is written to htmlpdf. CreateHtml only logs its own
                    // exceptions, so navigation below still goes ahead.
                    CreateHtml(pathText, htmlpdf, li);
                }
                webBrowser1.Url = new Uri(htmlpdf);
                DocumentReady(webBrowser1);
            }
        }

        /// <summary>
        /// 生成新的Html文件
        /// </summary>
        /// <param name="html">范本路径</param>
        /// <param name="filepath">新文件</param>
        /// <param name="li"></param>
        protected void CreateHtml(string html, string filepath, List<string> li)
        {
            try
            {


                StreamReader reader = null;
                StreamWriter writer = null;
                string content = "";
                // The template is read as UTF-8 and the result is written as UTF-8 bytes, and
                // Encoding.UTF8.GetBytes emits no byte order mark.
                reader = new StreamReader(html, System.Text.Encoding.UTF8);
                content = reader.ReadToEnd();
                reader.Close();
                //============
                for (int i = 0; i < 11; i++)
                {
                    // This loop's i hides the field i, so the shared row counter is not touched
                    // here.
                    try
                    {
                        if (li[i] != "")
                        {
                            // Slots 3 and 4 become bare encoded text. The other slots become a
                            // value='...' attribute, so "7" in slot 1 turns "value[1]" into
                            // value='7'.
                            if (i == 3 || i == 4)
                                content = content.Replace("value[" + i + "]", WebUtility.HtmlEncode(li[i] + ""));
                            else
                                content = content.Replace("value[" + i + "]", "value='" + WebUtility.HtmlEncode(li[i]) + "'");
                        }
                        else
                        {
                            // An empty value removes the placeholder.
                            content = content.Replace("value[" + i + "]", "");
                        }
                    }
                    catch
                    {
                        // A list shorter than 11 throws ArgumentOutOfRangeException at li[i], and
                        // the placeholder is then removed instead.
                        content = content.Replace("value[" + i + "]", "");
                    }
                }
                // FillList also stores the person's experience list in lstExist, which the
                // selection dialog and Save use afterwards. It relies on personId already holding the
                // selected id.
                content = content.Replace("@Value", FillList());

                // FileMode.Create truncates an existing page before writing.
                FileStream fs = new FileStream(filepath, System.IO.FileMode.Create);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(content.ToCharArray());
                fs.Write(data, 0, data.Length);
                fs.Close();
                fs.Dispose();
            }
            catch (Exception ex) { WriteLog(ex); }
        }

        private string FillList()
        {
            // Fetches the experience list of the person in personId.
            string m = Common.GetResponseByGet(Common.GetBackupUrlPath() + "TenderCompany/GetPersonExper?RecID=" + personId);
            if (m.Length == 0)
            {
                AlertForm("当前未获取到该人员的相关信息，请确保该人员信息已经存在。");
                return string.Empty;
            }
            List<Experience> lm = Common.GetObject<List<Experience>>(m);
            // lstExist is replaced by the parsed list before any markup is built.
            lstExist = lm;
            StringBuilder sb = new StringBuilder();

            return sb.ToString();
        }

        private void btnSelected_Click(object sender, EventArgs e)
        {
            // The current id and experience list go to the dialog. Show is non-modal, so this
            // handler returns at once and the form stays usable.
            SelectPersonProject sp = new SelectPersonProject(personId, lstExist);
            sp.Owner = this;
            sp.Show();
        }
        /// <summary>
        /// Row counter shared by peoplePro and Save, and each resets it before use.
        /// </summary>
        int i = 0;
        public void peoplePro(List<Experience> lstex)
        {
            // An empty list changes nothing: lstExist and the rows on the page are kept.
            if (lstex.Count > 0)
            {
                //关闭页面后再次打开选择项目经历时，lstExist 也需要赋值
                lstExist = lstex;

                // Rows go into the first tbody of the loaded page, so a page is expected to be
                // loaded already.
                HtmlElement webBody = this.webBrowser1.Document.GetElementsByTagName("tbody")[0]; //加载的html文档webBrowser1
                int tableRowCount = webBody.GetElementsByTagName("tr").Count;    //原固定tr的数量
                //先将之前的项目信息删除，然后重新添加tr和td
                HTMLDocumentClass _doc = this.webBrowser1.Document.DomDocument as HTMLDocumentClass;
                // Earlier experience rows carry title="pro". ToList copies the rows first, so
                // removing nodes does not alter the collection being iterated.
                foreach (IHTMLElement itemTags in _doc.getElementsByTagName("tr").Cast<IHTMLElement>().ToList())
                {
                    if (itemTags.getAttribute("title", 0) != null && itemTags.getAttribute("title", 0).Equals("pro"))
                    {
                        IHTMLDOMNode removeElement = itemTags as IHTMLDOMNode;
                        removeElement.parentNode.removeChild(removeElement);
                    }
                }
                // Starts at -1 so the first row gets index 0 after the increment.
                i = -1;
                foreach (var item in lstex)
                {
                    i++;
                    HtmlElement tr = webBrowser1.Document.CreateElement("tr");
                    // The title marks the row so the next call removes it before adding fresh
                    // rows.
                    tr.SetAttribute("title", "pro");
                    tr.SetAttribute("isnull", "true");
                    webBody.AppendChild(tr);


                    HtmlElement td1 = webBrowser1.Document.CreateElement("td");
                    tr.AppendChild(td1);

                    HtmlElement input1 = webBrowser1.Document.CreateElement("input");
                    input1.SetAttribute("class", "text");
                    // The time, project and duty fields are read-only; only the tel input further
                    // down stays editable.
                    input1.SetAttribute("disabled", "disabled");
                    input1.SetAttribute("name", "timecontents[" + i + "]");
                    input1.SetAttribute("value", item.begintime);
                    td1.AppendChild(input1);

                    HtmlElement td2 = webBrowser1.Document.CreateElement("td");
                    td2.SetAttribute("colspan", "3");
                    tr.AppendChild(td2);

                    HtmlElement input2 = webBrowser1.Document.CreateElement("input");
                    input2.SetAttribute("class", "text");
                    input2.SetAttribute("disabled", "disabled");
                    input2.SetAttribute("name", "procontents[" + i + "]");
                    input2.SetAttribute("value", item.prjname);
                    td2.AppendChild(input2);

                    HtmlElement td3 = webBrowser1.Document.CreateElement("td");
                    tr.AppendChild(td3);

                    HtmlElement input3 = webBrowser1.Document.CreateElement("input");
                    input3.SetAttribute("class", "text");
                    input3.SetAttribute("disabled", "disabled");
                    input3.SetAttribute("name", "jobcontents[" + i + "]");
                    input3.SetAttribute("value", item.duty);
                    td3.AppendChild(input3);

                    HtmlElement td4 = webBrowser1.Document.CreateElement("td");
                    tr.AppendChild(td4);

                    HtmlElement input4 = webBrowser1.Document.CreateElement("input");
                    input4.SetAttribute("class", "text");
                    input4.SetAttribute("name", "telcontents[" + i + "]");
                    input4.SetAttribute("value", item.tel);
                    td4.AppendChild(input4);
                }
            }

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from Save, including those from createHtmlExper, appear as a message
                // box and the success notice is skipped.
                Save();
                SuccessForm("保存成功");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Save()
        {
            string temp = "";
            if (lstExist.Count > 0)
            {
                HtmlElement webBody = this.webBrowser1.Document.GetElementsByTagName("tbody")[0]; //加载的html文档webBrowser1  
                int tableRowCount = webBody.GetElementsByTagName("tr").Count;    //原固定tr的数量
                // Numbering starts after the current row count: with 3 tr in the tbody, the first
                // row is named with index 4.
                i = tableRowCount;
                foreach (var item in lstExist)
                {
                    //选择了几个项目 默认显示几个tr和td
                    i++;
                    // Values are HtmlEncoded so quotes and angle brackets in the data cannot break
                    // the markup, which must load as XML later.
                    temp += "<tr title=\"pro\">";
                    temp += "<td><input disabled=\"disabled\" class=\"text\" name=\"timecontents[" + i + "]\"" + " value=\"" + WebUtility.HtmlEncode(item.begintime) + "\" /></td>";
                    temp += "<td colspan=\"3\"><input disabled=\"disabled\" class=\"text\" name=\"procontents[" + i + "]\""
                        + " value=\"" + WebUtility.HtmlEncode(item.prjname) + "\" /></td>";
                    temp += "<td><input disabled=\"disabled\" class=\"text\" name=\"jobcontents[" + i + "]\""
                        + " value=\"" + WebUtility.HtmlEncode(item.duty) + "\" /></td>";
                    temp += "<td><input class=\"text\" name=\"telcontents[" + i + "]\""
                        + " value=\"" + WebUtility.HtmlEncode(item.tel) + "\" /></td>";
                    temp += "</tr>";
                }
            }
            // Even an empty row string is passed on, and the page is then saved with an empty
            // tbody.
            createHtmlExper(webBrowser1, htmlpdf, temp);
        }

        /// <summary>
        /// 生成新的Html文件
        /// </summary>
        /// <param name="web">当前WebBrowser</param>
        /// <param name="filepath">新文件</param>
        /// <param name="newhtml"></param>
        protected void createHtmlExper(WebBrowser web, string filepath, string newhtml)
        {
            string html = web.DocumentText;
            // The match is greedy and runs from the first "<tbody" to the last "</tbody>", so
            // several tbody elements form one match.
            Regex re = new Regex("<tbody.*>([\\s\\S]*)</tbody>");
            HtmlDocument doc = web.Document;
            XmlDocument xd = new XmlDocument();
            // With no resolver, LoadXml fetches no external DTDs or entities.
            xd.XmlResolver = null;
            MatchCollection mc = re.Matches(html);
            if (mc.Count == 0)
            {
                // Deleting the page makes the next selection of this person rebuild it from the
                // template.
                File.Delete(filepath);
                throw new ArgumentException("文件异常，需要重新打开操作界面。");
            }
            foreach (Match m in mc)
            {
                // The matched text must be well-formed XML, or LoadXml throws an XmlException that
                // reaches btnSave_Click.
                xd.LoadXml(m.Value);
                // The whole content of the first tbody is replaced by newhtml, so any row missing
                // from newhtml is dropped.
                xd.SelectSingleNode("//tbody").InnerXml = newhtml;
                html = html.Replace(m.Value, xd.OuterXml);
            }

            re = new Regex(@"<input[\r\n]{0,} [^~]*?>|<input[\r\n]{0,} .*?>");
            html = HtmlXml(web, "input", re, html);

            re = new Regex("<textarea [^~]*?>[^~]*?</textarea>");
            html = HtmlXml(web, "textarea", re, html);

            // XML serialization writes CR LF inside attribute values as "&#xD;&#xA;", and this
            // turns each such pair into a space.
            html = html.Replace("&#xD;&#xA;", " ");

            // FileMode.Create overwrites the person's page with the rebuilt source.
            FileStream fs = new FileStream(filepath, System.IO.FileMode.Create);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(html.ToCharArray());
            fs.Write(data, 0, data.Length);
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// Static, so every instance shares it. It holds the path of the current person's page, and
        /// Save writes to that path.
        /// </summary>
        public static string htmlpdf = "";//生成pdf时需要一个路径赋值--所以生成html时将参数全局化


    }
}
