/*
 * Base Windows Forms window for a tender-document client. It fills HTML bid templates shown in a
 * WebBrowser with project, bid and company data, and it writes edited templates back to HTML,
 * pushing selected values into TenderInfo.xml. It also converts Word, Excel and HTML files to PDF
 * and merges PDFs. Company data comes from an HTTP service, keyed by an organisation code read
 * from logininfo.json, and the company ID is cached in a static property that every derived form
 * shares. Project and bid data are read from ProMenu.xml and TenderInfo.xml under the startup
 * folder and kept in static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BiddingApp.Entity;
using BiddingApp.BLL;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Net.Http;
using System.Xml;
using System.Text.RegularExpressions;
using System.Resources;
using System.Drawing;
using System.Data.SqlClient;
using System.Data;
using XSConvertToPDFLib;
using Viman.Library.Common.Log;
using Newtonsoft.Json;
using Aspose.Words;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using CertificateLib;
using CryptoKitLib;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// Derived forms override GeneratePdf and ValidateFile and call the protected helpers. Every
    /// static member is shared by all instances for the life of the process, so a company ID or XML
    /// data loaded by one form is what the next form sees.
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// Startup folder of the application. GetPath, SysPath, the XML file paths and the
        /// temporary HTML file are all built from it.
        /// </summary>
        private static string _path = Application.StartupPath;
        /// <summary>
        /// 当前CA的公司ID
        /// </summary>
        public static string CompanyID { get; set; }
        /// <summary>
        /// 法定代表人
        /// </summary> 
        public static string LawDelegate;
        /// <summary>
        /// 当前CA的公司名称
        /// </summary>
        public static string CurrentCompanyName { get; set; }

        /// <summary>
        /// 标书及招标文件路径
        /// </summary>
        public string SysPath
        {
            // Same value as the static startup folder, exposed per instance.
            get { return _path; }
        }

        /// <summary>
        /// 标书XML解析
        /// </summary>
        protected static XmlBLL _xmlBll = new XmlBLL();

        /// <summary>
        /// 获取地址
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetPath(string name)
        {
            // Path.Combine returns name unchanged when it is already rooted. For example,
            // GetPath("File\\Xml\\ProMenu.xml") gives the startup folder plus that relative path.
            return System.IO.Path.Combine(_path, name);
        }

        /// <summary>
        /// 日志接口
        /// </summary>
        private ILog logger = LogManager.GetLogger(typeof(BaseForm));

        /// <summary>
        /// 项目xml
        /// </summary>
        private static ProjectEntity _prj = null;
        /// <summary>
        /// 投标xml
        /// </summary>
        private static TenderInfoEntity _tenderInfo = null;
        /// <summary>
        /// 角色
        /// </summary>
        private static string _roleName = "";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="menu"></param>
        /// <returns></returns>
        public virtual bool GeneratePdf(SysMenu menu)
        {
            // Default produces no PDF and reports success; forms that generate output override it.
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="menu"></param>
        /// <returns></returns>
        public virtual IList<CheckEntity> ValidateFile(SysMenu menu)
        {
            // An empty list means the default form reports no check problems.
            return new List<CheckEntity>();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="savefilename"></param>
        protected void ConvertWord2PDF(object filename, object savefilename)
        {
            // A null or nonexistent source returns silently without creating anything.
            // savefilename must not be null, because its ToString is used below.
            if (filename == null || !File.Exists(filename.ToString()))
            { return; }
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(savefilename.ToString());
            // The output folder is created first so the converter has somewhere to write the PDF.
            if (!System.IO.Directory.Exists(fileInfo.DirectoryName))
                System.IO.Directory.CreateDirectory(fileInfo.DirectoryName);
            //添加本地应用激活码
            XSConvertToPDFLib.CXSConvertToPDFLib.XSAddAboutLience("<XS_CONVERT_LICENSE_KEY>");
            //开始转换
            XSConvertToPDFLib.CXSConvertToPDFLib.XSConvertOfficeToPDF(filename.ToString(), savefilename.ToString());
        }

        /// <summary>
        /// HTML转PDF
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="savefilename"></param>
        protected void ConvertHtml2PDF(object filename, object savefilename)
        {
            // The source HTML is read and every input and textarea is turned into plain text
            // before conversion, so the PDF shows the entered values instead of form controls.
            string html = getHtml(filename);
            // Fixed temporary path, overwritten on each call. FileMode.Create does not create
            // folders, so the File folder must already exist under the startup path.
            string hp = Application.StartupPath + "\\File\\temp.html";
            FileStream fs1 = new FileStream(hp, FileMode.Create);
            // Encoding.UTF8.GetBytes writes no byte-order mark; only the raw UTF-8 bytes of the
            // cleaned page go to disk.
            byte[] data = Encoding.UTF8.GetBytes(html.ToCharArray());
            fs1.Write(data, 0, data.Length);
            fs1.Close();
            fs1.Dispose();
            // The cleaned temporary file, not the original, is what gets converted.
            ConvertToPDF(hp, savefilename.ToString());
        }


        /// <summary>
        /// 控制台方式转换
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="savePath"></param>
        protected void ConvertToPDF(string filePath, string savePath)
        {
            // Aspose.Words detects the input format from the file, so this serves HTML as well as
            // Word documents; the result is written as PDF to savePath.
            Aspose.Words.Document doc = new Aspose.Words.Document(filePath);
            doc.Save(savePath, Aspose.Words.SaveFormat.Pdf);
        }

        /// <summary>
        /// 控制台方式转换Excel
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="savePath"></param>
        protected void ConvertExcelToPDF(string filePath, string savePath)
        {
            // Aspose.Cells loads the workbook and saves all of it as PDF.
            Aspose.Cells.Workbook wk = new Aspose.Cells.Workbook(filePath);
            wk.Save(savePath, Aspose.Cells.SaveFormat.Pdf);
        }

        //替代word转为pdf方法
        protected void ConvertExcelPDF(string fileName, string savefilename)
        {
            //添加本地应用激活码
            XSConvertToPDFLib.CXSConvertToPDFLib.XSAddAboutLience("<XS_CONVERT_LICENSE_KEY>");
            //开始转换
            XSConvertToPDFLib.CXSConvertToPDFLib.XSConvertExcelToPDF(fileName, savefilename);
        }

        #region 转换HTML

        #region 操作html文件
        /// <summary> 
        /// 操作html文件 
        /// </summary> 
        /// <param name="filename"></param> 
        /// <returns></returns> 
        private string getHtml(object filename)
        {
            // File.OpenText reads the file as UTF-8.
            StreamReader sr = File.OpenText(filename.ToString());
            string html = sr.ReadToEnd();
            sr.Close();
            //去掉html中所有input、textarea内容 
            html = reHtml(html, true);
            //去掉html中所有input、textarea内容 
            html = reHtml(html, false);
            // The first reHtml pass handles only the first table; the second pass covers the
            // controls that are left anywhere in the page.
            return html;
        }

        /// <summary> 
        /// 去掉html中所有input、textarea内容 
        /// </summary> 
        /// <param name="html"></param> 
        /// <returns></returns> 
        private string reHtml(string html, bool isTable = true)
        {
            // When isTable is true, only the segment from the first "<table" to the first
            // "</table" is scanned, but replacements are applied to the whole html string. If
            // there is no table, the page is returned untouched. If the closing tag comes before
            // the opening one, the whole page is scanned.
            string table = html;
            if (isTable)
            {
                int beginTable = html.IndexOf("<table");
                if (beginTable == -1)
                {
                    return html;
                }
                // The length excludes the closing tag, so "</table>" is appended when the cut-off
                // segment does not already end with it.
                int tableLen = html.IndexOf("</table") - beginTable;
                if (tableLen > 0)
                {
                    table = html.Substring(beginTable, tableLen);
                    if (!table.EndsWith("</table>"))
                    {
                        table += "</table>";
                    }
                }

            }
            // Matches "<input", optional line breaks, a space, then the shortest run of any
            // characters up to the first ">". [^~] also crosses newlines.
            Regex regInput = new Regex("<input[\\r\\n]{0,} [^~]*?>|<input[\\r\\n]{0,} .*?>");
            XmlDocument xd = new XmlDocument();
            string value = "";
            string textdecoration = "";
            //处理<input> 
            foreach (Match m in regInput.Matches(table, 0))
            {
                // Each matched tag is parsed as XML, so it must be well formed, for example
                // self-closed "<input ... />". Otherwise LoadXml throws, and nothing here catches
                // it.
                xd.LoadXml(m.Value);
                if (xd.SelectSingleNode("//input[@value]") != null)
                {
                    value = xd.SelectSingleNode("//input").Attributes["value"].Value;
                    if (string.IsNullOrEmpty(value))
                    {
                        value = "&nbsp;&nbsp;&nbsp;&nbsp;";
                    }
                    else
                    {
                        // Short values are padded so the underline link keeps some width. "ab" has
                        // length 2, so Substring(0, 12) adds "&nbsp;&nbsp;". A 4-character value
                        // gets Substring(0, 0), and values longer than 4 are kept as they are.
                        value = value.Length > 4 ? value : value +
                            "&nbsp;&nbsp;&nbsp;&nbsp;".Substring(0, 6 * (4 - value.Length));
                    }
                }
                else
                {
                    value = "&nbsp;&nbsp;&nbsp;&nbsp;";
                }
                // Inside the table the link underline is suppressed; elsewhere the default link
                // decoration stays.
                textdecoration = isTable ? "text-decoration:none;" : "";
                // String.Replace swaps every identical copy of this tag in the page, not just the
                // one at this match position.
                html = html.Replace(m.Value, "<a href='#' style='color:black;" + textdecoration + "'>" + value + "</a>");
            }

            //处理<textarea> 
            regInput = new Regex("<textarea [^~]*?>[^~]*?</textarea>");
            // Textareas are searched in the same segment as the inputs: the first table when
            // isTable is true, otherwise the whole page.
            foreach (Match m in regInput.Matches(table, 0))
            {
                xd.LoadXml(m.Value);
                // InnerText of the parsed fragment is the textarea content; CRLF line breaks
                // become <br/> so they survive in HTML.
                html = html.Replace(m.Value, xd.InnerText.Replace("\r\n", "<br/>"));
            }
            return html;
        }

        #endregion
        #endregion

        public void AlertForm(string message)
        {
            // Error dialog with a fixed caption; it blocks until closed.
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void SuccessForm(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public bool ConfirmForm(string message)
        {
            // Closing an OK/Cancel box with the window button returns Cancel, so only an explicit
            // OK yields true.
            if (MessageBox.Show(message, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                return true;
            else
                return false;
        }

        public Image GetImage(string imgname)
        {
            // Reads the embedded ImgResource resources of the assembly that defines ImgResource.
            // GetObject returns null for an unknown name, so the cast yields null rather than
            // throwing.
            ResourceManager rm = new ResourceManager("TenderApp.ClientForm.ImgResource", typeof(ImgResource).Assembly);
            return (Image)rm.GetObject(imgname);
        }

        /// <summary>
        /// 验证CA是否正确
        /// </summary>
        /// <returns></returns>
        public bool validateCA()
        {
            // Returns true without examining any certificate.
            return true;
        }

         

        /// <summary>
        /// 显示工厂子窗口
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="palbody"></param>
        protected void ShowForm(SysMenu menu, Panel palbody)
        {
            Form frm;

            // isHide is never changed, so the block below always runs.
            bool isHide = false;
            try
            {
                var asm = System.Reflection.Assembly.GetExecutingAssembly();
                // The child form is created by reflection from the menu's namespace and class name
                // in this assembly. An unknown name gives null, and the next line then throws a
                // NullReferenceException that the catch below logs.
                frm = (Form)asm.CreateInstance(menu.NamespaceName + "." + menu.ClassName);
                frm.TopLevel = false;
                if (!isHide)
                {
                    // 之前显示的子窗体移除后释放
                    foreach (Control old in palbody.Controls.Cast<Control>().ToArray())
                    {
                        // Disposing each previous child form releases its window and detaches it
                        // from the panel; ToArray takes a copy first, because disposal changes the
                        // Controls collection during the loop.
                        old.Dispose();
                    }
                    palbody.Controls.Clear();
                    // The menu is stored in Tag so the child form can read which menu opened it.
                    frm.Tag = menu;
                    frm.Parent = palbody;
                    frm.TopLevel = false;
                    frm.TopMost = false;
                    frm.ControlBox = false;
                    frm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    // Size is copied once from the panel; nothing here keeps the child sized to
                    // the panel afterwards.
                    frm.Size = new Size(palbody.Width, palbody.Height);
                    frm.Top = 0;
                    frm.Left = 0;
                    frm.BringToFront();
                    frm.Show();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the panel is left empty or partly set up, and no
                // message is shown.
                WriteLog(ex);
            }
        }

        public T CreateInstance<T>(string nameSpace, string className)
        {
            try
            {
                var fullClsName = nameSpace + "." + className;
                var asm = System.Reflection.Assembly.GetExecutingAssembly();
                // A missing type makes CreateInstance return null, which becomes null for
                // reference types. A failed cast is caught below.
                return (T)asm.CreateInstance(fullClsName);
            }
            catch (Exception)
            {
                // Any failure, including a cast to an unrelated type, yields null or the default
                // of a value type instead of an exception.
                return default(T);
            }
        }

        /// <summary>
        /// 自动回显html数据
        /// </summary>
        protected void HtmlHandler(WebBrowser webBrowser, SysMenu menu)
        {
            try
            {
                // Project and bid fields are filled for every menu first. The switch then adds
                // data specific to each page, and the cover page runs the same fill a second time.
                HtmlValue(webBrowser, menu);
                switch (menu.Name)
                {
                    case "封面":
                        HtmlValue(webBrowser, menu);
                        break;
                    case "投标人基本情况表":
                        HtmlBidderInfoValue(webBrowser, menu);
                        break;
                    case "近年财务状况表":
                        HtmlFinanceInfoValue(webBrowser, menu);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure in any fill step, such as an unknown property name, a bad service
                // reply or a failed company lookup, is logged and shown to the user.
                WriteLog(ex);
                AlertForm(ex.Message);
            }

        }

        private void HtmlFinanceInfoValue(WebBrowser webBrowser, SysMenu menu)
        {
            // departId may call the company service and read logininfo.json when no company ID is
            // cached yet.
            var lst = DataService.GetFinanceInfo(departId());

            if (lst != null && lst.Count > 0)
            {
                // Records are used in the order the service returns them; the first one always
                // fills the data1 column.
                TenderFinanceInfo current = lst[0];
                DoFill(webBrowser, "data1", current);

                // latestYear tracks the year of the last filled column, so each later column needs
                // a year different from the one before it.
                var latestYear = current.CURRENTYEAR;
                // 第三列从第二列之后找，不再回到与第一列同年的记录
                var next = 2;

                if (lst.Count > 1)
                {
                    // Scans forward for the first record whose year differs from the first column.
                    // With years [2023, 2023, 2022, 2021], index 2 (2022) becomes data2 and next
                    // becomes 3.
                    for (var i = 1; i < lst.Count; i++)
                    {
                        if (lst[i] != null && lst[i].CURRENTYEAR != latestYear)
                        {
                            TenderFinanceInfo middle = lst[i];
                            DoFill(webBrowser, "data2", middle);
                            latestYear = middle.CURRENTYEAR;
                            // next points past the data2 record. If no second year exists, next
                            // stays 2 and every remaining record still matches the first year, so
                            // data3 stays empty.
                            next = i + 1;

                            break;
                        }
                    }
                }

                if (lst.Count > 2)
                {
                    // Continuing the example, the search starts at index 3; 2021 differs from 2022
                    // and becomes data3.
                    for (var i = next; i < lst.Count; i++)
                    {
                        if (lst[i] != null && lst[i].CURRENTYEAR != latestYear)
                        {
                            TenderFinanceInfo last = lst[i];
                            DoFill(webBrowser, "data3", last);

                            break;
                        }
                    }
                }
            }
        }

        private void DoFill(WebBrowser webBrowser, string id, TenderFinanceInfo data)
        {
            string tag = string.Empty;
            decimal val = 0;
            int year = 0;
            object obj = null;

            // Each input names the property it shows in an attribute whose name is the column id
            // (data1, data2 or data3); inputs without that attribute are skipped.
            foreach (HtmlElement element in webBrowser.Document.GetElementsByTagName("input"))
            {
                tag = element.GetAttribute(id);
                if (!string.IsNullOrEmpty(tag))
                {
                    // Only inputs that have no value yet are filled, so anything the user already
                    // entered is kept.
                    if (string.IsNullOrEmpty(element.GetAttribute("value")))
                    {
                        // The unit placeholder gets the fixed text 万元 instead of a property value.
                        if (tag == "danwei")
                        {
                            element.InnerText = "万元";
                            continue;
                        }
                        // The attribute value must exactly match a property name of
                        // TenderFinanceInfo; otherwise GetProperty returns null and the call
                        // throws out to HtmlHandler.
                        obj = data.GetType().GetProperty(tag).GetValue(data, null);
                        if (obj != null)
                        {
                            if (tag != "year")
                            {
                                // Numeric fields are reparsed as decimal, so text that cannot be
                                // parsed shows as 0. The year field goes through int parsing the
                                // same way.
                                decimal.TryParse(obj.ToString(), out val);
                                element.InnerText = val.ToString();
                                val = 0;
                            }
                            else
                            {
                                int.TryParse(obj.ToString(), out year);
                                element.InnerText = year.ToString();
                                year = 0;
                            }
                        }
                    }
                }
            }


        }

        private void HtmlBidderInfoValue(WebBrowser webBrowser, SysMenu menu)
        {
            // Company details come from the backup service URL, queried with the current company
            // ID and an empty paraId.
            string res = Common.GetResponseByGet(Common.GetBackupUrlPath() + "TenderCompany/GetTenderInfo?companyId=" +
                departId() + "&paraId=");
            var companyInfos = Common.GetObject<List<TenderCompanyInfo>>(res);
            if (companyInfos != null && companyInfos.Count > 0)
            {
                //获取当前公司
                TenderCompanyInfo cc = companyInfos[0];
                // The first list entry is taken as the current company; an empty or unparsable
                // reply leaves the page unchanged without any message.
                if (cc == null)
                {
                    AlertForm("获取数据出错，请重新打开。");
                }
                else
                {
                    string strElementValue = string.Empty;
                    decimal dec = 0;
                    object obj = null;

                    foreach (HtmlElement element in webBrowser.Document.GetElementsByTagName("input"))
                    {

                        // The "data" attribute of an input names the TenderCompanyInfo property to
                        // show; the name must match exactly or GetProperty returns null and the
                        // call throws.
                        strElementValue = element.GetAttribute("data");
                        if (!string.IsNullOrEmpty(strElementValue))
                        {
                            if (string.IsNullOrEmpty(element.GetAttribute("value")))
                            {
                                if (strElementValue == "FOUNDTIME")
                                {
                                    // Convert.ToDateTime turns a null property value into
                                    // DateTime.MinValue, which shows as 0001-01-01.
                                    element.InnerText = Convert.ToDateTime(cc.GetType().GetProperty(strElementValue).
                                        GetValue(cc, null)).ToString("yyyy-MM-dd");
                                }
                                else if (strElementValue == "REGISTERMONEY" || strElementValue == "YEAREMPSUM" ||
                                    strElementValue == "PRJTECHNOLOGYSUM" || strElementValue == "HAVEFUNCTIONSUM"
                                    || strElementValue == "MIDFUNCTIONSUM" || strElementValue == "ADVFUNCTIONSUM")
                                {
                                    // These six fields are numeric; they are reparsed as decimal
                                    // and shown as 0 when parsing fails. A null value leaves the
                                    // input empty.
                                    obj = cc.GetType().GetProperty(strElementValue).
                                        GetValue(cc, null);
                                    if (obj != null)
                                    {
                                        decimal.TryParse(obj.ToString(), out dec);
                                        element.InnerText = dec.ToString();
                                        dec = 0;
                                    }

                                }
                                else
                                {
                                    // Every other named property is cast to string, so a property
                                    // of any other type throws here.
                                    element.InnerText = (string)cc.GetType().GetProperty(strElementValue).
                                        GetValue(cc, null);
                                }
                            }
                        }
                    }

                    foreach (HtmlElement element in webBrowser.Document.GetElementsByTagName("textarea"))
                    {
                        strElementValue = element.GetAttribute("data");
                        if (!string.IsNullOrEmpty(strElementValue))
                        {
                            // The property is read before the empty-value check, so an unknown
                            // name throws even for a textarea that already has content.
                            obj = cc.GetType().GetProperty(strElementValue).GetValue(cc, null);
                            if (string.IsNullOrEmpty(element.GetAttribute("value")) && obj != null)
                            {
                                element.InnerText = obj.ToString();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="webBrowser"></param>
        private void HtmlValue(WebBrowser webBrowser, SysMenu menu)
        {
            // Unlike the protected overload, both XML files are reread on every call, and the
            // shared static fields are replaced. A later protected call then reuses this fresh
            // data.
            _prj = _xmlBll.GetProjectInfo(GetPath("File\\Xml\\ProMenu.xml"));
            _tenderInfo = _xmlBll.GetTenderInfo(GetPath("File\\Xml\\TenderInfo.xml"));
            // Each input is matched by its title attribute against fixed captions; the text must
            // match exactly, including full-width parentheses.
            foreach (HtmlElement element in webBrowser.Document.GetElementsByTagName("input"))
            {
                if (element.GetAttribute("title") != null)
                {
                    if (element.GetAttribute("title").Equals("项目名称"))
                    {
                        element.InnerText = _prj.ProjectName;
                    }
                    if (element.GetAttribute("title").Equals("标段名称"))
                    {
                        element.InnerText = _prj.ParaName;
                    }

                    if (element.GetAttribute("title").Equals("标段编号"))
                    {
                        element.InnerText = _prj.ParaNo;
                    }
                    if (element.GetAttribute("title").Equals("招标人名称") || element.GetAttribute("title").Equals("招标人"))
                    {
                        element.InnerText = _prj.ConstructerName;
                    }
                }
                if (element.GetAttribute("title") != null)
                {
                    if (element.GetAttribute("title").Equals("投标人名称") || element.GetAttribute("title").Equals("投标人"))
                    {
                        element.InnerText = _tenderInfo.TenderCorp;
                    }
                    if (element.GetAttribute("title").Equals("投标报价"))
                    {
                        element.InnerText = _tenderInfo.TenderPrice;
                    }
                    if (element.GetAttribute("title").Equals("投标保证金"))
                    {
                        element.InnerText = _tenderInfo.TendInsurance;

                    }
                    if (element.GetAttribute("title").Equals("工期") || element.GetAttribute("title").Equals("完工期限"))
                    {
                        element.InnerText = _tenderInfo.CompleteDays;

                    }
                    if (element.GetAttribute("title").Equals("质量标准"))
                    {
                        element.InnerText = _tenderInfo.QualityAnnounce;
                    }
                    if (element.GetAttribute("title").Equals("投标报价（大写）"))
                    {
                        element.InnerText = _tenderInfo.TenderPriceBig;

                    }
                    if (element.GetAttribute("title").Equals("投标保证金（大写）"))
                    {
                        element.InnerText = _tenderInfo.TendInsuranceBig;
                    }
                    if (element.GetAttribute("title").Equals("项目经理名称") || element.GetAttribute("title").Equals("监理姓名"))
                    {
                        element.InnerText = _tenderInfo.ProjectManager;

                    }
                    if (element.GetAttribute("title").Equals("姓名"))
                    {
                        // The legal representative name comes from the static LawDelegate field,
                        // which must be set before this runs.
                        element.InnerText = LawDelegate;
                    }

                }
            }
        }

        protected void HtmlValue(WebBrowser webBrowser)
        {
            // The XML files are loaded only when the shared fields are empty, so this overload
            // shows whatever was loaded last in the process.
            if (_prj == null)
            {
                _prj = _xmlBll.GetProjectInfo(GetPath("File\\Xml\\ProMenu.xml"));
            }
            if (_tenderInfo == null)
            {
                _tenderInfo = _xmlBll.GetTenderInfo(GetPath("File\\Xml\\TenderInfo.xml"));
            }


            foreach (HtmlElement element in webBrowser.Document.GetElementsByTagName("input"))
            {
                if (element.GetAttribute("title") != null)
                {
                    if (element.GetAttribute("title").Equals("项目名称"))
                    {
                        element.InnerText = _prj.ProjectName;
                    }
                    if (element.GetAttribute("title").Equals("标段名称"))
                    {
                        element.InnerText = _prj.ParaName;
                    }

                    if (element.GetAttribute("title").Equals("标段编号"))
                    {
                        element.InnerText = _prj.ParaNo;
                    }
                    if (element.GetAttribute("title").Equals("招标人名称") || element.GetAttribute("title").Equals("招标人"))
                    {
                        element.InnerText = _prj.ConstructerName;
                    }
                }
                if (element.GetAttribute("title") != null)
                {
                    if (element.GetAttribute("title").Equals("投标人名称") || element.GetAttribute("title").Equals("投标人"))
                    {
                        element.InnerText = _tenderInfo.TenderCorp;
                    }
                    // These captions use ASCII parentheses and differ from the private overload. A
                    // template whose titles don't match either set is left unfilled for those
                    // fields.
                    if (element.GetAttribute("title").Equals("投标总价(小写)"))
                    {
                        element.InnerText = _tenderInfo.TenderPrice;
                    }
                    if (element.GetAttribute("title").Equals("投标保证金(小写)"))
                    {
                        element.InnerText = _tenderInfo.TendInsurance;

                    }
                    if (element.GetAttribute("title").Equals("工期") || element.GetAttribute("title").Equals("完工期限"))
                    {
                        element.InnerText = _tenderInfo.CompleteDays;

                    }
                    if (element.GetAttribute("title").Equals("工程质量"))
                    {
                        element.InnerText = _tenderInfo.QualityAnnounce;
                    }
                    if (element.GetAttribute("title").Equals("投标总价(大写)"))
                    {
                        element.InnerText = _tenderInfo.TenderPriceBig;

                    }
                    if (element.GetAttribute("title").Equals("投标保证金(大写)"))
                    {
                        element.InnerText = _tenderInfo.TendInsuranceBig;
                    }
                    if (element.GetAttribute("title").Equals("项目经理名称") || element.GetAttribute("title").Equals("监理姓名"))
                    {
                        element.InnerText = _tenderInfo.ProjectManager;

                    }
                    if (element.GetAttribute("title").Equals("姓名"))
                    {
                        element.InnerText = LawDelegate;
                    }
                    // In this overload the caption 法定代表人 also receives the legal representative
                    // name.
                    if (element.GetAttribute("title").Equals("法定代表人"))
                    {
                        element.InnerText = LawDelegate;
                    }

                }
            }
        }

        /// <summary>
        /// 修改HTML---Input里的value值，并返回相应的值
        /// </summary>
        /// <param name="web">webbroser对象</param>
        /// <param name="type">input元素的类型</param>
        /// <param name="regs">正则表达</param>
        /// <param name="html"></param>
        /// <returns>替换后的html字符串</returns>
        protected string HtmlXml(WebBrowser web, string type, Regex regs, string html)
        {
            // Pairs each regex match in the markup with the DOM element of the same tag at the
            // same position. The j-th match takes the live value of the j-th element, so the
            // markup and the loaded page must list those controls in the same order.
            HtmlDocument doc = web.Document;
            XmlDocument xml = new XmlDocument();
            // A separate XmlBLL instance writes the bid data back to TenderInfo.xml under the
            // startup folder.
            XmlBLL xb = new XmlBLL();
            string xmlPath = Application.StartupPath + "\\File\\Xml\\TenderInfo.xml";
            int j = 0;
            string instr = "";
            string inname = "";
            try
            {
                foreach (Match m in regs.Matches(html, 0))
                {
                    xml.LoadXml(m.Value);
                    // Matches beyond the number of live elements are skipped and keep their
                    // original markup.
                    if (j < doc.GetElementsByTagName(type).Count)
                    {
                        instr = doc.GetElementsByTagName(type)[j].GetAttribute("value");
                        if (type.Equals("input"))
                        {
                            // The title picks which TenderInfo.xml field the user's entry updates;
                            // inputs with other titles only have their markup updated.
                            inname = doc.GetElementsByTagName(type)[j].GetAttribute("title");
                            #region "更改投标信息"
                            //投标报价
                            if (inname == "投标报价")
                                xb.updateTenderInfoData(xmlPath, "tenderPrice", instr, "True");
                            //投标报价（大写）
                            if (inname == "投标报价（大写）")
                                xb.updateTenderInfoData(xmlPath, "tenderPriceBig", instr, "True");
                            //投标保证金
                            if (inname == "投标保证金")
                            {
                                // For the deposit, duration and quality fields, the last argument
                                // is "True" when a value was entered and "False" when it was left
                                // empty; price fields always pass "True".
                                if (!string.IsNullOrEmpty(instr))
                                {
                                    xb.updateTenderInfoData(xmlPath, "margin", instr, "True");
                                }
                                else
                                {
                                    xb.updateTenderInfoData(xmlPath, "margin", instr, "False");
                                }
                            }
                            //投标保证金（大写）
                            if (inname == "投标保证金（大写）")
                                xb.updateTenderInfoData(xmlPath, "marginBig", instr, "True");
                            //工期
                            if (inname == "工期")
                            {
                                if (!string.IsNullOrEmpty(instr))
                                {
                                    xb.updateTenderInfoData(xmlPath, "date", instr, "True");
                                }
                                else
                                {
                                    xb.updateTenderInfoData(xmlPath, "date", instr, "False");
                                }
                            }

                            //质量标准
                            if (inname == "质量标准")
                            {
                                if (!string.IsNullOrEmpty(instr))
                                {
                                    xb.updateTenderInfoData(xmlPath, "quality", instr, "True");
                                }
                                else
                                {
                                    xb.updateTenderInfoData(xmlPath, "quality", instr, "False");
                                }
                            }
                            #endregion
                            // The entered value is written into the parsed tag, adding a value
                            // attribute when the tag had none.
                            if (xml.SelectSingleNode("//" + type + "[@value]") == null)
                            {
                                xml.DocumentElement.SetAttribute("value", instr);
                            }
                            else
                            {
                                xml.SelectSingleNode("//" + type).Attributes["value"].Value = instr;
                            }
                        }
                        else
                        {
                            // For textareas the entered text becomes the element content instead
                            // of an attribute.
                            xml.SelectSingleNode("//" + type).InnerText = instr;
                        }
                        // Replace swaps every identical copy of the original tag with the updated
                        // one.
                        html = html.Replace(m.Value, xml.OuterXml);
                        j++;
                    }
                }
            }
            catch (Exception ex)
            {
                // On error the user sees the message, and the html returned contains only the
                // replacements made before the failure.
                AlertForm(ex.Message);
            }
            return html;
        }

        /// <summary>
        /// 生成修改后的HTML
        /// </summary>
        /// <param name="web">webbroser对象</param>
        /// <param name="filepath">保存生成Html路径</param>
        protected void CreateHtml(WebBrowser web, string filepath)
        {
            try
            {

                // DocumentText supplies the markup that the live input and textarea values are
                // written into.
                string html = web.DocumentText;
                //替换input.regex
                Regex regs = new Regex("<input[\\r\\n]{0,} [^~]*?>|<input[\\r\\n]{0,} .*?>");
                // Inputs are rewritten before textareas; each pass keeps its own position counter
                // against the DOM.
                html = HtmlXml(web, "input", regs, html);
                //替换textarea.regex
                regs = new Regex("<textarea [^~]*?>[^~]*?</textarea>");
                html = HtmlXml(web, "textarea", regs, html);
                //替换换行
                html = html.Replace("&#xD;&#xA;", " ");
                // FileMode.Create overwrites an existing file; the page is saved as UTF-8 without
                // a byte-order mark.
                System.IO.FileStream fs1 = new System.IO.FileStream(filepath, System.IO.FileMode.Create);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(html);
                fs1.Write(data, 0, data.Length);
                fs1.Close();
                fs1.Dispose();
            }
            catch (Exception ex)
            {
                WriteLog(ex);
            }
        }

        protected void ValueReplacement(WebBrowser web)
        {
            try
            {
                //获取基本数据
                ProjectEntity pro = _xmlBll.GetProjectInfo(GetPath("File\\Xml\\ProMenu.xml"));
                // Only project and section names are filled, from a fresh read of ProMenu.xml; the
                // shared static fields are not touched.
                foreach (HtmlElement element in web.Document.GetElementsByTagName("input"))
                {
                    if (element.GetAttribute("title") != null)
                    {
                        if (element.GetAttribute("title").Equals("项目名称"))
                        {
                            element.InnerText = pro.ProjectName;
                        }
                        if (element.GetAttribute("title").Equals("标段名称"))
                        {
                            element.InnerText = pro.ParaName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex);
            }
        }

        /// <summary>
        /// 获取CA信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCAInfo()
        {
            // The result table always has username and userid columns, and at most one row; a
            // failure leaves it empty.
            DataTable resultDT = new DataTable();
            resultDT.Columns.Add("username");
            resultDT.Columns.Add("userid");
            try
            {
                // Progress steps are logged by wrapping text in Exception objects, because
                // WriteLog only logs an exception's message at error level.
                WriteLog(new Exception("开始：1"));
                //创建CryptoAgent对象
                CryptoKitLib.CryptoAgent agent = new CryptoKitLib.CryptoAgent();

                WriteLog(new Exception("已示列化：CryptoAgent"));
                //选择签名证书
                var base64Str = agent.SelectSignCertificate("", "");
                WriteLog(new Exception("已示列化：CertContent"));

                //获取证书序列号
                string certSN = agent.GetCertificateSerialNumber(base64Str);
                WriteLog(new Exception("已示列化：CertificateSN"));
                //获取证书DN格式的信息
                string certSubjectDN = agent.GetCertificateSubjectDN(base64Str);
                WriteLog(new Exception("已示列化：CertSubjectDN"));

                string[] textarr = certSubjectDN.Split(',');
                // The subject DN is split on commas. IndexOf > 0 means "CFCA" must appear after
                // the first character of the fourth part, and fewer than four parts throws into
                // the catch below.
                if (textarr[3].IndexOf("CFCA") > 0)
                {
                    //贵州CA
                    DataRow dr = resultDT.NewRow();
                    // With a first part such as "x@A@B", Split('@') gives [x, A, B]: B becomes
                    // username and A becomes userid.
                    dr["username"] = textarr[0].Split('@')[2];
                    dr["userid"] = textarr[0].Split('@')[1];
                    resultDT.Rows.Add(dr);
                }
                else if (textarr[0].IndexOf("C") != -1)
                {
                    DataRow dr = resultDT.NewRow();
                    //桂建CA
                    dr["username"] = textarr[0].Split('=')[1];
                    // In this branch the username is the text after "=" in the first part and the
                    // userid the text after "=" in the seventh part.
                    dr["userid"] = textarr[6].Split('=')[1];
                    resultDT.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex);
                // ConfirmForm's result is ignored; the dialog only reports the error, and the
                // empty table is returned.
                ConfirmForm(ex.Message);
            }

            return resultDT;
        }

        /// <summary>
        /// 获取CA信息新的版本
        /// </summary>
        /// <returns></returns>
        public DataTable GetCAInfoNew()
        {
            //实列化证书集合对象
            CertificateLib.CertificateCollectionX certificates = new CertificateLib.CertificateCollectionX();
            //实列化证书对象
            CertificateLib.CertificateX certificateX = new CertificateLib.CertificateX();
            // Unlike GetCAInfo there is no try/catch here, so load or parse failures go to the
            // caller.
            Exception e = new Exception("加载0");
            DataTable resultDT = new DataTable();
            resultDT.Columns.Add("username");
            resultDT.Columns.Add("userid");
            //证书服务提供者模块
            //ProviderModuleName是加载证书的模块名
            certificates.CryptoInterface = 3;
            certificates.CF_KeyUsage = 32;
            certificates.ProviderModuleName = "SKF_APP_XS.dll";
            //加载证书信息
            int cnt = certificates.Load();
            // Provider modules are tried one after another until one loads at least one
            // certificate; the order decides which module wins when several are installed.
            if (cnt < 1)
            {
                certificates.ProviderModuleName = "SKF_APP.dll";
                cnt = certificates.Load();//证书加载数量，小于1则表示没有加载到证书                               
                if (cnt < 1)
                {
                    certificates.ProviderModuleName = @"C:\Program Files (x86)\HTDriver\30686\GEA.dll";
                    cnt = certificates.Load();
                    if (cnt < 1)
                    {
                        certificates.ProviderModuleName = "GXCASKF_HT.dll";
                        cnt = certificates.Load();
                        if (cnt < 1)
                        {
                            MessageBox.Show("未获取到有效证书！");
                            // Returns null, not an empty table, when no module finds a
                            // certificate; callers must check for null.
                            return null;
                        }
                    }
                }
            }
            //弹出对话框选择CA
            certificateX = certificates.SelectCertificateDialog();
            //获取选择的证书
            string certSubject = certificateX.Subject;
            e = new Exception("序列号：" + certSubject);
            WriteLog(e);
            // Subject parts after the first keep the space that follows each comma.
            var stArray = certSubject.Split(',');
            // In the branch matching "CFCA" in the second part, the fifth part is split on "@":
            // index 1 is the userid and index 2 the username, as in GetCAInfo.
            if (stArray[1].IndexOf("CFCA") > 0)
            {
                //贵州CA
                DataRow dr = resultDT.NewRow();
                dr["username"] = stArray[4].Split('@')[2];
                dr["userid"] = stArray[4].Split('@')[1];
                resultDT.Rows.Add(dr);
            }
            else
            {
                for (int i = 0; i < stArray.Length; i++)
                {
                    // IndexOf > 0 accepts the marker only after the first character, which the
                    // leading space left by Split satisfies. Both spellings, with and without a
                    // space before "=", are checked.
                    if (stArray[i].IndexOf("OID.2.5.4.1 =") > 0 || stArray[i].IndexOf("OID.2.5.4.1=") > 0)
                    {
                        var num = stArray.Count();
                        var oidParts = stArray[i].Split('=');
                        DataRow dr = resultDT.NewRow();
                        //桂建CA

                        dr["username"] = stArray[num - 1].Split('=')[1];
                        // The userid is the text after the first "=" of the matching part. The
                        // username is taken from the last subject part, and only the first match
                        // is used.
                        dr["userid"] = oidParts[1];
                        resultDT.Rows.Add(dr);
                        break;
                    }
                }
            }
            // An empty table means no part matched either format.
            return resultDT;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string departId()
        {

            // The cached static ID is returned when present, so the service is called at most
            // until one lookup succeeds.
            if (!string.IsNullOrEmpty(CompanyID))
            {
                return CompanyID;
            }
            else
            {
                // The organisation code from logininfo.json identifies the company to the service.
                string res = Common.GetResponseByGet(Common.GetUrlPath() + "TenderCompany/GetCompanyInfoByID?cid=" + CAidNew());
                // An empty reply is treated as a network failure: the user is told and an empty ID
                // returned, and the next call tries again.
                if (res.Length == 0)
                {
                    MessageBox.Show("获取公司数据失败，请确保网络正常后，重新打开。");
                    return string.Empty;
                }

                var loginInfo = Common.GetObject<List<LoginUser>>(res);

                // The first record decides the role, company name and company ID; all three are
                // stored in static members for every form.
                if (loginInfo.Count > 0)
                {
                    // A UserType containing "xzjd" sets the shared role name; otherwise the
                    // previous role name is kept.
                    if (loginInfo[0].UserType.IndexOf("xzjd") != -1)
                    {
                        _roleName = "行政监督";
                    }
                    CurrentCompanyName = loginInfo[0].CompanyName;
                    CompanyID = loginInfo[0].CompanyID;
                    return CompanyID;
                }
                else
                {
                    // An empty list also returns an empty ID and caches nothing.
                    return "";
                }
            }

        }

        /// <summary>
        /// 获取公司名称
        /// </summary>
        /// <returns></returns>
        public string GetCompanyName()
        {

            // Unlike departId, the service is queried on every call, and the cached company ID and
            // name are overwritten from the first record.
            string res = Common.GetResponseByGet(Common.GetUrlPath() + "TenderCompany/GetCompanyInfoByID?cid=" + CAidNew());
            if (res.Length == 0)
            {
                MessageBox.Show("当前未获取到公司的相关信息，请确保网络正常后，重新操作。");
                return string.Empty;
            }

            var loginInfo = Common.GetObject<List<LoginUser>>(res);

            // With an empty list the previously cached name, possibly null, is returned unchanged.
            if (loginInfo.Count > 0)
            {
                if (loginInfo[0].UserType.IndexOf("xzjd") != -1)
                {
                    _roleName = "行政监督";
                }
                CurrentCompanyName = loginInfo[0].CompanyName;
                CompanyID = loginInfo[0].CompanyID;
                return CurrentCompanyName;
            }
            else
                return CurrentCompanyName;
        }

        /// <summary>
        /// 获取角色
        /// </summary>
        /// <returns></returns>
        public string roleName()
        {
            try
            {
                // The raw response text is returned as the role, without any parsing.
                return Common.GetResponseByGet(Common.GetUrlPath() + "TenderCompany/GetRoleByID?casn=" + CAidNew());
            }
            catch (Exception ex)
            {
                WriteLog(ex);
                return "";
            }

        }

        public bool haveCA()
        {
            // Returns true without checking for a certificate.
            return true;
        }

        /// <summary>
        /// 获取CA
        /// </summary>
        /// <returns></returns>
        public static string CAid()
        {
            // Returns a fixed string on every call, not read from any certificate.
            return "716250726";
        }

        /// <summary>
        /// 获取CA
        /// </summary>
        /// <returns></returns>
        public string CAidNew()
        {
            try
            {
                string casn;
                // logininfo.json must hold a flat JSON object of strings with an "orgCode" key.
                string filePath = GetPath("logininfo.json");
                string strResult = string.Empty;
                if (File.Exists(filePath))
                {
                    strResult = File.ReadAllText(filePath);
                }
                else
                {
                    MessageBox.Show("未获取到单位信息");
                }

                // A missing file leaves the text empty, which makes DeserializeObject return null.
                // The lookup below then throws, and the catch shows the error and returns an empty
                // string; a missing key ends the same way.
                Dictionary<string, string> dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(strResult);
                casn = dic["orgCode"].ToString();

                return casn;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// 合并PDF文件
        /// </summary>
        /// <param name="fileList">PDF文件列表</param>
        /// <param name="outMergeFile">合并后的PDF文件路径</param>
        public void MergePDFFiles(string[] fileList, string outMergeFile)
        {
            iTextSharp.text.Document document = new iTextSharp.text.Document();
            // iTextSharp.LGPLv2.Core不关闭传入的流，合并完（或失败）后自己关闭
            FileStream stream = null;
            try
            {

                // FileMode.Create overwrites any existing output file.
                stream = new FileStream(outMergeFile, FileMode.Create);
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
                document.Open();
                iTextSharp.text.pdf.PdfContentByte cb = writer.DirectContent;

                iTextSharp.text.Rectangle psize = null;

                // Files are appended in array order, each with all its pages from 1 to
                // NumberOfPages.
                for (int j = 0; j < fileList.Length; j++)
                {
                    iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(fileList[j]);
                    int n = reader.NumberOfPages;
                    for (int i = 1; i <= n; i++)
                    {
                        iTextSharp.text.pdf.PdfImportedPage page = writer.GetImportedPage(reader, i);
                        // The page size is set before NewPage, so each output page keeps the size
                        // of its source page.
                        psize = reader.GetPageSize(i);

                        document.SetPageSize(psize);
                        document.NewPage();

                        // Each imported page is drawn at the origin as a whole-page template,
                        // without scaling.
                        cb.AddTemplate(page, 0, 0);
                    }
                    // FreeReader flushes what the writer still needs from this reader, so the
                    // reader can be closed before the next file is opened.
                    writer.FreeReader(reader);
                    reader.Close();
                }
                document.Close();
            }
            catch (Exception)
            {
                // 源文件缺失、损坏或列表为空：合并失败，交给调用者处理
                document.Close();
                // The original exception is rethrown after the document is closed, so callers see
                // the real cause.
                throw;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        public string getFilePath(string path)
        {
            // Plain concatenation with a backslash; unlike GetPath, a rooted path is still
            // prefixed with the startup folder.
            path = Application.StartupPath + "\\" + path;
            return path;
        }
        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="exception"></param>
        protected void WriteLog(Exception exception)
        {
            // Only the message is logged, at error level; the stack trace is not recorded.
            logger.Error(exception.Message);
        }

        /// <summary>
        /// 页面是否加载完成
        /// </summary>
        /// <param name="web"></param>
        protected void DocumentReady(WebBrowser web)
        {
            int i = 0;
            // Waits at most 1001 rounds of 100 ms, about 100 seconds, and then returns even if the
            // page never finished loading.
            while (i <= 1000)
            {
                if (web.ReadyState == WebBrowserReadyState.Complete)
                {
                    break;
                }
                else
                {
                    // Pumping messages lets the WebBrowser keep loading on the UI thread while
                    // this loop blocks it.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                    i++;
                }
            }
        }

        /// <summary>
        /// 模板的excel合同号只读
        /// </summary>
        /// <param name="web"></param>
        protected void TextBoxRead(WebBrowser web)
        {
            try
            {
                foreach (HtmlElement element in web.Document.GetElementsByTagName("input"))
                {
                    if (element.GetAttribute("title") != null)
                    {
                        // Only the inline style of inputs titled 合同号 is replaced; the method sets
                        // no other attribute on them.
                        if (element.GetAttribute("title").Equals("合同号"))
                        {
                            element.SetAttribute("style", "width: 40%; font-weight: bold;font-size: large; border-top: 0px; border-right: 0px;border-left: 0px; border-bottom: black 1px solid; text-align: center;");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex);
            }
        }
    }
}
