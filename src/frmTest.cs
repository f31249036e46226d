/*
 * Checks a packed bid file (.TBWJ/.MTBWJ or .SWWJ) on a background thread. The file is unzipped
 * into c:\jiemi, the CA tool is given a licence, CA.TBWJ or CA.SWWJ is decrypted into CA.zip with
 * FileUtil.DesDecryptFile, and that archive is unpacked into c:\wpf\. The TenderInfo.xml fields
 * are then validated, and the PDFs and attachments listed in the XML files must exist. Each step
 * writes log lines to lbShuchu through AddLine, which DrawItem colours by their success or failure
 * markers, and adds to the shared progress field toward the bar maximum of 1000. A run that passes
 * opens frmCheckSign modally with isdouble "1" for TBWJ or "2" for SWWJ.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using System.IO;
using System.Xml;

using Viman.Library.Common.Utility;

using BiddingApp.BLL;

using BiddingApp.Entity;
namespace TenderApp.ClientForm
{
    public partial class frmTest : BaseForm
    {
        /// <summary>
        /// Running total for progressBar2, shared by CheckTenderFile and the check methods on the
        /// worker thread. It is 100 at the start, +300 after unpacking, and +300 at the end of each
        /// of the two checks that is not left early, so a full run reaches the maximum of 1000
        /// (100+300+300+300).
        /// </summary>
        int progress = 0;
        /// <summary>
        /// Bid file path passed to the second constructor; when set, frmTest_Load puts it in the
        /// text box and starts a check at once.
        /// </summary>
        private string tbwjPath;

        public frmTest()
        {
            InitializeComponent();
        }

        public frmTest(string Path)
        {
            // Only frmTest_Load reads this field, and Load runs after construction, so setting it
            // before InitializeComponent is not required.
            tbwjPath=Path;
            InitializeComponent();
        }

        private void frmTest_Load(object sender, EventArgs e)
        {
            // A null or empty path (the parameterless constructor) leaves the form waiting for the
            // user to choose a file.
            if (!string.IsNullOrEmpty(tbwjPath))
            {
                textBox2.Text=tbwjPath;
                // Calls the Check button's handler directly, so a form opened with a path starts
                // the same background check that a click would.
                button6_Click(button6, new EventArgs());
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked: a cancelled dialog leaves FileName empty, which
            // clears textBox2, and a later check then matches neither suffix and only moves the
            // bar to 100.
            OpenFileDialog ofd = new OpenFileDialog();
            // Offers .TBWJ and .SWWJ only; CheckTenderFile also accepts .MTBWJ, which can be typed
            // into the box.
            ofd.Filter = "投标文件(*.TBWJ)|*.TBWJ|商务文件(*.SWWJ)|*.SWWJ";
            ofd.ShowDialog();

            textBox2.Text = ofd.FileName;

        }


        /// <summary>
        /// 检测投标文件格式及内容 包括：开标所需（封面、招标函、投标函、开标一览表、法定代表人授权书、分项报价表）、 投标文件（装订册目录、投标函及投标函附录、投标及资格能力审查资料、投标一览表、主要项目经理信息表、项目经理自我评价表、
        ///拟担任项目经理类似工程业绩表、拟投入的各专业技术人员情况表、企业类似工程业绩表、技术负责人简历、财务报告及附注、流动资金来源情况表、效标窗几个等）
        /// 创建线程并检查
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            // Every click starts a new thread running CheckTenderFile; the UI thread returns at
            // once, and all control access in the check goes through Invoke.
            Thread thread = new Thread(new ThreadStart(CheckTenderFile));

            //解决线程报错无法打开Aspose转换文件，原因是线程为MTA，要转换成STA才可以
            thread.SetApartmentState(ApartmentState.STA);

            //启动线程
            thread.Start();

        }

        /// <summary>
        /// 检测在线程中运行：结果行交给界面线程写入列表
        /// </summary>
        private void AddLine(string text)
        {
            // Invoke is synchronous, so the worker waits until the UI thread has added the line.
            // Lines therefore appear in call order; lbShuchu_MeasureItem sizes each one as it is
            // added, and lbShuchu_DrawItem colours it when drawn.
            Invoke(new Action(() => lbShuchu.Items.Add(text)));
        }

        /// <summary>
        /// Copies path to toPath with the byte order of the whole file reversed, creating toPath's
        /// folder when needed. Returns false for a null or empty path, or when any step throws
        /// (after showing the message), and true otherwise, including when path does not exist and
        /// nothing is written.
        /// </summary>
        private static bool DecryFile(string path, string toPath)
        {
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    if (File.Exists(path))
                    {
                        FileStream fs = new FileStream(path, FileMode.Open);  //初始化文件读取流
                        byte[] c = new byte[fs.Length];                       //创建Buffer数组不然没法写入文件呀
                        fs.Read(c, 0, (int)fs.Length);                     //将文件流存到Buffer中
                        fs.Close();                                        //关闭流
                        fs.Dispose();                                      //释放流

                        // Swaps bytes from both ends toward the middle. For bytes 1 2 3 4 5,
                        // Length/2 is 2, so index 0 swaps with 4 and 1 with 3 while the middle 3
                        // stays, giving 5 4 3 2 1; applying the same loop again restores the
                        // input.
                        for (int j = 0; j < c.Length / 2; j++)
                        {
                            byte temp = c[j];
                            c[j] = c[c.Length - 1 - j];
                            c[c.Length - 1 - j] = temp;
                        }

                        //先判断该文件的文件夹名称是否已经存在,如果不存在先创建文件夹，再将文件放入该文件夹里面
                        string directory = Path.GetDirectoryName(toPath);
                        // A toPath with no folder part gives an empty directory name, which
                        // CreateDirectory rejects with an exception, ending in the catch and
                        // false.
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }

                        FileStream Newfs = new FileStream(toPath, FileMode.Create); //创建新文件写入流
                        Newfs.Write(c, 0, c.Length);                                //写入文件
                        Newfs.Close();                                              //释放创建的文件
                        Newfs.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                    return false;
                }
                return true;
            }
            return false;

        }
        #region [读取气泡值]
        /// <summary>
        /// Runs on the STA worker thread started by button6_Click. Any exception not handled deeper
        /// ends in the message box at the bottom, including XML loads outside the check methods'
        /// own try blocks and the rethrow from ZipHelper.
        /// </summary>
        private void CheckTenderFile()
        {
            try
            {
                // Reset so that a repeat run starts again at 100. Maximum is raised to 1000 before
                // any Value is set, since a Value above Maximum throws, and later values reach 400
                // and more.
                progress = 0;
                Invoke(new Action(() => progressBar2.Maximum = 1000));
                Invoke(new Action(() => progressBar2.Minimum = 0));
                progress += 100;
                Invoke(new Action(() => progressBar2.Value = progress));
                #region [判断文件类型]


                // The text box is read through Invoke on the UI thread, because this method runs
                // on the worker thread.
                string path = (string)Invoke(new Func<string>(() => textBox2.Text));
                // EndsWith is case-sensitive, so a name such as bid.tbwj matches neither branch
                // and the run ends quietly with the bar at 100.
                if (path.EndsWith(".MTBWJ") || path.EndsWith(".TBWJ"))
                {
                    #region [投标文件批量]

                    // Clears the folder left by an earlier run, so CA.TBWJ and CA.zip below can
                    // only come from this file; Windows paths ignore case, so C:\jiemi and
                    // c:\jiemi are the same folder.
                    if (Directory.Exists(@"C:\jiemi"))
                    {
                        Directory.Delete(@"C:\jiemi", true);
                    }
                    string newFilePath = "c:\\jiemi";
                    AddLine("-------------------------------------------------开始---------------------------------------------------");
                    AddLine("解压投标文件中......");

                    // The catch only rethrows, so an unpack failure still leaves through the outer
                    // catch with its message; throw; keeps the original stack.
                    try
                    {
                        ZipHelper.UnZipFile(path, newFilePath);
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    #region [增加证书]

                    string cxxLicense = "<CA_TOOL_LICENSE>";

                    // The licence must be accepted before decryption is tried. When it is refused,
                    // CA.zip is not written into the folder just cleared, so unZipFile below
                    // cannot open it (unless the outer archive itself held one) and the run ends
                    // in the unpack-failed branch.
                    XSCAToolLib.CATool catool = new XSCAToolLib.CATool();

                    bool success = catool.AddLicense(cxxLicense);


                    #endregion

                    //获取原始投标文件名称
                    if (success)
                    {
                        try
                        {
                            // A decryption failure is only logged here; the missing or unusable
                            // CA.zip is then reported by the unpack step below.
                            FileUtil.DesDecryptFile("c:\\jiemi\\CA.TBWJ", @"c:\jiemi\CA.zip", "<TBWJ_DES_KEY>");
                        }
                        catch (Exception)
                        {
                            AddLine("投标文件解密失败！");
                        }
                    }
                    //如果为真，则读取文件名称，解密成功为True,成功则返回原FileName
                    else
                    {
                        AddLine("投标文件解密失败！");
                    }


                    // Clears c:\wpf\ so the checks see only files unpacked from this CA.zip; its
                    // AllPdf subfolder is where ReadAndWritePdfXmlData looks for the menu PDFs.
                    string newPath = @"c:\wpf\";
                    if (Directory.Exists(newPath))
                    {
                        Directory.Delete(newPath, true);
                    }
                    string pdfEncptPath = @"c:\wpf\AllPdf\";
                    // unZipFile returns "" only from its catch (an open, read or write error, or
                    // an entry escaping c:\wpf\) and a non-empty string otherwise, so any
                    // non-empty result counts as success.
                    bool unzipFailed = unZipFile(@"c:\jiemi\CA.zip", newPath) == "";


                    // 100 becomes 400 after unpacking.
                    progress += 300;
                    Invoke(new Action(() => progressBar2.Value = progress));
                    if (!unzipFailed)
                    {
                        AddLine("解压成功");
                        #region [读取开标所需文档]
                        // Fields are checked first, then documents. Each failure shows a message
                        // box and returns with c:\jiemi still in place, since only the paths below
                        // delete it.
                        bool isSuccessreadOpenBidCompanyInfo = ReadOpenBidCompanyInfo(newPath);
                        if (!isSuccessreadOpenBidCompanyInfo)
                        {
                            MessageBox.Show("检查公司信息失败，请从新生成投标文件.");

                            return;
                        }
                        #endregion

                        #region [读取PDF内容]
                        bool isSuccessReadandWrite = ReadAndWritePdfXmlData(newPath, pdfEncptPath);
                        if (!isSuccessReadandWrite)
                        {
                            MessageBox.Show("检测失败，请重新生成！");
                            return;
                        }
                        #endregion

                        // Only the outer unpack folder is removed here; the unpacked contents of
                        // c:\wpf\ stay.
                        Directory.Delete(newFilePath, true);
                    }
                    else
                    {
                        // On a failed unpack the outer folder is removed before returning, and the
                        // failure goes only to the log, with no message box.
                        Directory.Delete(newFilePath, true);
                        AddLine("投标文件解压失败，请重新检测.");
                        return;
                    }
                    // Shown modally on this worker thread, so the success message below appears
                    // only after the user closes frmCheckSign.
                    frmCheckSign wc = new frmCheckSign();
                    wc.isdouble = "1";
                    wc.ShowDialog();
                    MessageBox.Show("格式检查成功，可以投标.");
                    #endregion


                }

                // A separate if rather than else: the suffixes cannot both match, so at most one
                // branch runs per call.
                if (path.EndsWith(".SWWJ"))
                {

                    if (Directory.Exists(@"C:\jiemi"))
                    {
                        Directory.Delete(@"C:\jiemi", true);
                    }
                    string newFilePath = "c:\\jiemi";
                    AddLine("-------------------------------------------------开始---------------------------------------------------");
                    AddLine("解压投标文件中......");
                    // Unlike the TBWJ route, the unpack and the decryption below have no local
                    // catch, so their exceptions go straight to the outer message box instead of a
                    // log line.
                    ZipHelper.UnZipFile(path, newFilePath);

                    string cxxLicense = "<CA_TOOL_LICENSE>";

                    XSCAToolLib.CATool catool = new XSCAToolLib.CATool();

                    bool success = catool.AddLicense(cxxLicense);

                    //获取原始投标文件名称
                    if (success)
                    {
                        
                            FileUtil.DesDecryptFile(@"c:\jiemi\CA.SWWJ", @"c:\jiemi\CA.zip", "<SWWJ_DES_KEY>");
                        
                    }
                    //如果为真，则读取文件名称，解密成功为True,成功则返回原FileName
                    else
                    {
                        AddLine("投标文件解密失败！");
                    }
                    string newPath = @"c:\wpf\";
                    if (Directory.Exists(newPath))
                    {
                        Directory.Delete(newPath, true);
                    }
                    // For SWWJ the PDFs are looked up directly in c:\wpf\, not in an AllPdf
                    // subfolder.
                    string pdfEncptPath = @"c:\wpf\";
                    bool unzipFailed = unZipFile(@"c:\jiemi\CA.zip", newPath) == "";

                    // Same step from 100 to 400 as on the TBWJ route.
                    progress += 300;
                    Invoke(new Action(() => progressBar2.Value = progress));
                    if (!unzipFailed)
                    {
                        AddLine("解压成功");

                        #region [读取开标所需文档]
                        bool isSuccessReadOpenBidCompanyInfoSW = ReadOpenBidCompanyInfoSW(newPath);
                        if (!isSuccessReadOpenBidCompanyInfoSW)
                        {
                            MessageBox.Show("检查公司信息失败，请从新生成投标文件.");

                            return;
                        }
                        #endregion

                        #region [读取PDF内容]
                        bool isSuccessReadAndWritePdfXmlDataSW = ReadAndWritePdfXmlDataSW(newPath, pdfEncptPath);
                        if (!isSuccessReadAndWritePdfXmlDataSW)
                        {
                            MessageBox.Show("检测失败，请重新生成！");
                            return;
                        }
                        #endregion

                        Directory.Delete(newFilePath, true);
                    }
                    else
                    {
                        Directory.Delete(newFilePath, true);
                        AddLine("投标文件解压失败，请重新检测.");
                        return;
                    }


                    frmCheckSign wc = new frmCheckSign();
                    // "2" marks an SWWJ run for frmCheckSign, where the TBWJ route passes "1".
                    wc.isdouble = "2";
                    wc.ShowDialog();
                    MessageBox.Show("格式检查成功，可以投标.");
                }

                #endregion
            }
            catch (Exception exception)
            {
                // Also reached by errors thrown in the check methods outside their try blocks,
                // such as a missing TenderMenu.xml, whose Load sits before
                // ReadAndWritePdfXmlData's try.
                MessageBox.Show("检测失败，失败原因为：" + exception.Message);
            }
        }


        #region[读取检测内容,PDF文件]
        /// <summary>
        /// 读取检测内容招标文件ZtbAttachment.xml和PDF
        /// </summary>
        /// <param name="zbwjUrl">zb文件解压路径</param>
        /// <param name="pdfEncptPath">招标文件路径</param>
        /// <returns>Boolean</returns>
        private bool ReadAndWritePdfXmlData(string zbwjUrl, string pdfEncptPath)
        {
            // zbwjUrl already ends with a backslash (c:\wpf\), so this path holds a doubled
            // separator, which Windows path handling accepts. isdouble from this file chooses the
            // menu rules below; a value other than "1" or "2" checks nothing and returns true.
            string filename=zbwjUrl+"\\Xml\\MethodSettingPage.xml";
            XmlBLL bllXml = new XmlBLL();

            MethodSetting methodSetting = bllXml.GetMethodSetting(filename);

            AddLine("-------------------------------------------检测开标所需文档-------------------------------------------");
            bool success = true;
            XmlDocument doc = new XmlDocument();
            // Loaded outside the try, so a missing or malformed TenderMenu.xml propagates to
            // CheckTenderFile instead of returning false.
            doc.Load(zbwjUrl + "TenderMenu.xml");

            try
            {
                XmlNodeList nodeList = doc.SelectNodes("//menu");
                if (methodSetting.isdouble == "1")
                {
                    foreach (XmlNode xn in nodeList)
                    {
                        // Entries outside this exclusion list must have their own PDF under
                        // pdfEncptPath, or, when haveChildren is true, each selected child's PDF.
                        // Entries named 原件复印件 or using origcopyFiles.pdf go to the else-if branch,
                        // and the other excluded names are skipped. A missing attribute throws
                        // NullReferenceException, which the catch turns into false.
                        if (xn.Attributes["name"].Value.Equals("招标文件") == false && (xn.Attributes["name"].Value.Equals("原件复印件") == false) && xn.Attributes["name"].Value.Equals("工程量清单") == false && (xn.Attributes["name"].Value.Equals("投标材料附件") == false) && (xn.Attributes["name"].Value.Equals("生成投标文件") == false) && xn.Attributes["pdf"].Value.Equals("origcopyFiles.pdf") == false)
                        {
                            // Convert.ToBoolean accepts "True" or "False" in any case; other text
                            // throws FormatException and fails the whole check through the catch.
                            if (Convert.ToBoolean(xn.Attributes["haveChildren"].Value))
                            {
                                foreach (XmlNode child in xn.ChildNodes)
                                {
                                    if (Convert.ToBoolean(child.Attributes["isSelect"].Value))
                                    {
                                        // The sleeps (700 ms per item) pace the log; they block
                                        // only this worker thread, and each item's line is written
                                        // before its result.
                                        Thread.Sleep(200);
                                        AddLine("检测" + child.Attributes["name"].Value + "中......");
                                        Thread.Sleep(500);
                                        if (File.Exists(pdfEncptPath + child.Attributes["pdf"].Value))
                                        {
                                            AddLine("成功！");
                                        }
                                        else
                                        {
                                            AddLine("PDF缺失！");
                                            // The first missing PDF returns false at once,
                                            // skipping the progress step at the end of the method.
                                            return false;
                                        }
                                    }

                                }

                            }

                            else
                            {
                                if (Convert.ToBoolean(xn.Attributes["isSelect"].Value))
                                {
                                    Thread.Sleep(200);
                                    AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                    Thread.Sleep(500);
                                    if (File.Exists(pdfEncptPath + xn.Attributes["pdf"].Value))
                                    {
                                        AddLine("成功！");
                                    }
                                    else
                                    {
                                        AddLine("PDF缺失！");
                                        return false;
                                    }
                                }
                            }
                        }
                        else if (xn.Attributes["name"].Value == "原件复印件" || xn.Attributes["pdf"].Value == "origcopyFiles.pdf")
                        {
                            // Original-copy attachments are listed in CopyFile.xml. Only the
                            // file-name part of each field's text is used and is looked up under
                            // c:\wpf\Attachment\, so a stored D:\scan\a.pdf is checked as
                            // c:\wpf\Attachment\a.pdf.
                            XmlDocument doc1 = new XmlDocument();
                            string NewPath = @"c:\wpf\Attachment\";
                            doc1.Load(zbwjUrl + "\\Xml\\CopyFile.xml");

                            XmlNodeList nodel = doc1.SelectNodes("//field");
                            foreach (XmlNode xnl in nodel)
                            {
                                Thread.Sleep(200);
                                AddLine("检测" + xnl.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                string filevalue = Path.GetFileName(xnl.InnerText);
                                if (File.Exists(NewPath + filevalue))
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("PDF缺失！");
                                    return false;
                                }
                            }
                        }


                    }

                    // Only the "1" route also requires the file named by each ZtbAttachment.xml
                    // field's file attribute to exist directly under c:\wpf\.
                    XmlDocument doczb = new XmlDocument();
                    doczb.Load(zbwjUrl + "\\Xml\\ZtbAttachment.xml");
                    XmlNodeList nodelzb = doczb.SelectNodes("//field");
                    foreach (XmlNode xnzb in nodelzb)
                    {
                        Thread.Sleep(200);
                        AddLine("检测" + xnzb.Attributes["name"].Value + "中......");
                        string pdfPath = @"c:\wpf\";
                        Thread.Sleep(500);
                        if (File.Exists(pdfPath + xnzb.Attributes["file"].Value))
                        {
                            AddLine("成功！");
                        }
                        else
                        {
                            AddLine("文件缺失！");
                            return false;
                        }
                    }
                }
                else if (methodSetting.isdouble == "2")
                {
                    foreach (XmlNode xn in nodeList)
                    {
                        // The "2" route excludes more entries from the own-PDF check: besides
                        // these names, it skips pdf values CoverSW.pdf, tbLetter.pdf, qingdan.pdf,
                        // shuoming.pdf and hetongyongkuangusuan.pdf and the ids first and second.
                        // origcopyFiles.pdf entries still reach the CopyFile.xml branch.
                        if (xn.Attributes["name"].Value.Equals("招标文件") == false && (xn.Attributes["name"].Value.Equals("原件复印件") == false) && (xn.Attributes["name"].Value.Equals("生成投标文件") == false) && xn.Attributes["name"].Value.Equals("投标信息") == false && (xn.Attributes["name"].Value.Equals("投标函及投标函附录") == false) && xn.Attributes["pdf"].Value != "CoverSW.pdf" && xn.Attributes["pdf"].Value != "tbLetter.pdf" && xn.Attributes["pdf"].Value != "qingdan.pdf" && xn.Attributes["id"].Value != "first" && xn.Attributes["id"].Value != "second" && xn.Attributes["pdf"].Value.Equals("origcopyFiles.pdf") == false && xn.Attributes["pdf"].Value != "shuoming.pdf" && xn.Attributes["pdf"].Value != "hetongyongkuangusuan.pdf")
                        {
                            if (Convert.ToBoolean(xn.Attributes["haveChildren"].Value))
                            {
                                foreach (XmlNode child in xn.ChildNodes)
                                {
                                    // Selected children named 投标函（报价） or 投标函（报价文件） are not checked
                                    // on this route.
                                    if (Convert.ToBoolean(child.Attributes["isSelect"].Value) && child.Attributes["name"].Value != "投标函（报价）" && child.Attributes["name"].Value != "投标函（报价文件）")
                                    {
                                        Thread.Sleep(200);
                                        AddLine("检测" + child.Attributes["name"].Value + "中......");
                                        Thread.Sleep(500);
                                        if (File.Exists(pdfEncptPath + child.Attributes["pdf"].Value))
                                        {
                                            AddLine("成功！");
                                        }
                                        else
                                        {
                                            AddLine("PDF缺失！");
                                            return false;
                                        }
                                    }

                                }

                            }

                            else
                            {

                                if (Convert.ToBoolean(xn.Attributes["isSelect"].Value))
                                {
                                    Thread.Sleep(200);
                                    AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                    Thread.Sleep(500);
                                    if (File.Exists(pdfEncptPath + xn.Attributes["pdf"].Value))
                                    {
                                        AddLine("成功！");
                                    }
                                    else
                                    {
                                        AddLine("PDF缺失！");
                                        return false;
                                    }
                                }
                            }

                        }
                        else if (xn.Attributes["name"].Value == "原件复印件" || xn.Attributes["pdf"].Value == "origcopyFiles.pdf")
                        {
                            XmlDocument doc1 = new XmlDocument();
                            string NewPath = @"c:\wpf\Attachment\";
                            doc1.Load(zbwjUrl + "\\Xml\\CopyFile.xml");

                            XmlNodeList nodel = doc1.SelectNodes("//field");
                            foreach (XmlNode xnl in nodel)
                            {
                                Thread.Sleep(200);
                                AddLine("检测" + xnl.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                string filevalue = Path.GetFileName(xnl.InnerText);
                                if (File.Exists(NewPath + filevalue))
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("PDF缺失！");
                                    return false;
                                }
                            }
                        }


                    }
                }

            }

            catch (Exception e)
            {
                // Any exception inside the try, such as a missing attribute, bad boolean text, or
                // a missing CopyFile.xml or ZtbAttachment.xml, is logged with its message and
                // returns false, after the bar still advances.
                AddLine("检测开标所需文档中失败！");
                AddLine(e.Message);
                success = false;
            }

            // 700 becomes 1000 on a full TBWJ run; this is also reached after the catch, but not
            // after the early returns above.
            progress += 300;
            Invoke(new Action(() => progressBar2.Value = progress));

            return success;

        }
        #endregion

        #region [读取检测内容，TenderInfo.xml]
        /// <summary>
        /// 读取检测内容TenderInfo.xml
        /// </summary>
        /// <param name="zbwjUrl">zb文件解压路径</param>
        /// <returns>Boolean</returns>
        private bool ReadOpenBidCompanyInfo(string zbwjUrl)
        {

            // isdouble from MethodSettingPage.xml decides whether the tender price is checked;
            // this read sits outside the try, so its failures go to CheckTenderFile.
            string filename=zbwjUrl+"\\Xml\\MethodSettingPage.xml";
            XmlBLL bllXml = new XmlBLL();
            MethodSetting methodSetting = bllXml.GetMethodSetting(filename);
            // From here zbwjUrl is c:\wpf\Xml/, and the mixed separators still resolve on Windows.
            zbwjUrl += "Xml/";
            AddLine("-------------------------------------------检测开标所需数据-------------------------------------------");
            bool success = true;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(zbwjUrl + "TenderInfo.xml");

                XmlNodeList nodelist = doc.SelectNodes("//field");
                // Fields whose key is not listed pass without a log line; a field missing its key
                // or name attribute throws, and the catch returns false.
                foreach (XmlNode xn in nodelist)
                {
                    if (methodSetting.isdouble == "1")
                    {
                        switch (xn.Attributes["key"].Value)
                        {
                            case "tenderPrice":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                double cprice;
                                // TryParse uses the current culture and allows thousands
                                // separators, so under a culture with a dot decimal point both
                                // 1234.5 and 1,234.5 pass, while empty or non-numeric text fails.
                                if (double.TryParse(xn.InnerText, out cprice))
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    // Returning here skips the progress step below, so a failed
                                    // field leaves the bar at 400.
                                    success = false; return success;
                                }
                                break;
                            case "date":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                // Only emptiness is tested, so whitespace-only text passes.
                                if (xn.InnerText != "")
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    success = false; return success;
                                }
                                break;
                            case "margin":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                if (xn.InnerText != "")
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    success = false; return success;
                                }
                                break;
                            case "quality":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                if (xn.InnerText != "")
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    success = false; return success;
                                }
                                break;
                            case "manager":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                if (xn.InnerText != "")
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    success = false; return success;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else if (methodSetting.isdouble == "2")
                    {
                        // The "2" route has no tenderPrice case, so the price is not checked at
                        // all.
                        switch (xn.Attributes["key"].Value)
                        {

                            case "date":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                if (xn.InnerText != "")
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    success = false; return success;
                                }
                                break;
                            case "margin":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                if (xn.InnerText != "")
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    success = false; return success;
                                }
                                break;
                            case "quality":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                if (xn.InnerText != "")
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    success = false; return success;
                                }
                                break;
                            case "manager":
                                Thread.Sleep(200);
                                AddLine("检测" + xn.Attributes["name"].Value + "中......");
                                Thread.Sleep(500);
                                if (xn.InnerText != "")
                                {
                                    AddLine("成功！");
                                }
                                else
                                {
                                    AddLine("失败！");
                                    success = false; return success;
                                }
                                break;
                            default:
                                break;
                        }
                    }

                }
            }
            catch (Exception)
            {
                // Any exception, including a missing TenderInfo.xml, is logged without its message
                // and returns false after the bar advances.
                AddLine("检测开标所需数据中失败！");
                success = false;
            }

            // 400 becomes 700 when every field passes.
            progress += 300;
            Invoke(new Action(() => progressBar2.Value = progress));

            return success;
        }

        /// <summary>
        /// SWWJ variant: MethodSettingPage.xml is not read, and the tender price is always required
        /// to parse as a number; the other fields follow the same emptiness rules.
        /// </summary>
        private bool ReadOpenBidCompanyInfoSW(string zbwjUrl)
        {

            zbwjUrl += "Xml/";
            AddLine("-------------------------------------------检测开标所需数据-------------------------------------------");
            bool success = true;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(zbwjUrl + "TenderInfo.xml");

                XmlNodeList nodelist = doc.SelectNodes("//field");
                foreach (XmlNode xn in nodelist)
                {
                    switch (xn.Attributes["key"].Value)
                    {
                        case "tenderPrice":
                            Thread.Sleep(200);
                            AddLine("检测" + xn.Attributes["name"].Value + "中......");
                            Thread.Sleep(500);
                            double cprice;
                            if (double.TryParse(xn.InnerText, out cprice))
                            {
                                AddLine("成功！");
                            }
                            else
                            {
                                AddLine("失败！");
                                success = false; return success;
                            }
                            break;
                        case "date":
                            Thread.Sleep(200);
                            AddLine("检测" + xn.Attributes["name"].Value + "中......");
                            Thread.Sleep(500);
                            if (xn.InnerText != "")
                            {
                                AddLine("成功！");
                            }
                            else
                            {
                                AddLine("失败！");
                                success = false; return success;
                            }
                            break;
                        case "margin":
                            Thread.Sleep(200);
                            AddLine("检测" + xn.Attributes["name"].Value + "中......");
                            Thread.Sleep(500);
                            if (xn.InnerText != "")
                            {
                                AddLine("成功！");
                            }
                            else
                            {
                                AddLine("失败！");
                                success = false; return success;
                            }
                            break;
                        case "quality":
                            Thread.Sleep(200);
                            AddLine("检测" + xn.Attributes["name"].Value + "中......");
                            Thread.Sleep(500);
                            if (xn.InnerText != "")
                            {
                                AddLine("成功！");
                            }
                            else
                            {
                                AddLine("失败！");
                                success = false; return success;
                            }
                            break;
                        case "manager":
                            Thread.Sleep(200);
                            AddLine("检测" + xn.Attributes["name"].Value + "中......");
                            Thread.Sleep(500);
                            if (xn.InnerText != "")
                            {
                                AddLine("成功！");
                            }
                            else
                            {
                                AddLine("失败！");
                                success = false; return success;
                            }
                            break;
                        default:
                            break;
                    }

                }
            }
            catch (Exception)
            {
                AddLine("检测开标所需数据中失败！");
                success = false;
            }

            progress += 300;
            Invoke(new Action(() => progressBar2.Value = progress));

            return success;
        }

        private bool ReadAndWritePdfXmlDataSW(string zbwjUrl, string pdfEncptPath)
        {

            // Fixed document list for SWWJ: CoverSW.pdf, tbLetter.pdf and qingdan.pdf must exist
            // under pdfEncptPath (c:\wpf\ here), and the first missing one returns false.
            AddLine("-------------------------------------------检测开标所需文档-------------------------------------------");
            bool success = true;
            try
            {
                AddLine("检测封面中......");

                if (File.Exists(pdfEncptPath + "CoverSW.pdf"))
                {
                    AddLine("成功！");
                }
                else
                {
                    AddLine("文件缺失！");
                    return false;
                }
                AddLine("检测投标函中......");
                if (File.Exists(pdfEncptPath + "tbLetter.pdf"))
                {
                    AddLine("成功！");
                }
                else
                {
                    AddLine("文件缺失！");
                    return false;
                }
                Thread.Sleep(200);
                AddLine("检测工程量清单中......");

                if (File.Exists(pdfEncptPath + "qingdan.pdf"))
                {
                    AddLine("成功！");
                }
                else
                {
                    AddLine("文件缺失！");
                    return false;
                }

                // Loaded inside the try, so a missing ZtbAttachment.xml returns false through the
                // catch. Of its fields, only those named 清单TB are checked, each for its file under
                // c:\wpf\; the others only pass through the sleep.
                XmlDocument doczb = new XmlDocument();
                doczb.Load(zbwjUrl + "\\Xml\\ZtbAttachment.xml");

                XmlNodeList nodelzb = doczb.SelectNodes("//field");
                foreach (XmlNode xnzb in nodelzb)
                {
                    Thread.Sleep(200);
                    if (xnzb.Attributes["name"].Value == "清单TB")
                    {
                        AddLine("检测" + xnzb.Attributes["name"].Value + "中......");
                        string pdfPath = @"c:\wpf\";
                        Thread.Sleep(500);
                        if (File.Exists(pdfPath + xnzb.Attributes["file"].Value))
                        {
                            AddLine("成功！");
                        }
                        else
                        {
                            AddLine("文件缺失！");
                            return false;
                        }
                    }
                }

                // hetongyongkuangusuan.pdf is optional: it is logged only when present, so the
                // inner test always succeeds and its absence never fails the check.
                if (File.Exists(pdfEncptPath + "hetongyongkuangusuan.pdf"))
                {
                    AddLine("检测合同用款估算表中......");
                    if (File.Exists(pdfEncptPath + "hetongyongkuangusuan.pdf"))
                    {
                        AddLine("成功！");
                    }
                    else
                    {
                        AddLine("文件缺失！");
                        return false;
                    }
                }



            }

            catch (Exception e)
            {
                AddLine("检测开标所需文档中失败！");
                AddLine(e.Message);
                success = false;
            }

            // 700 becomes 1000 on a full SWWJ run.
            progress += 300;
            Invoke(new Action(() => progressBar2.Value = progress));

            return success;

        }

        #endregion

        #region[解压Zip文件]
        /// <summary>
        /// 解压Zip文件
        /// </summary>
        /// <param name="TargetFile">zip文件</param>
        /// <param name="fileDir">解压路径</param>
        /// <returns>成功返回根目录下的文件名（默认" "），失败返回""</returns>
        public static string unZipFile(string TargetFile, string fileDir)
        {
            // The success value stays a single space unless the branch for dir equal to a space
            // runs, which sets a non-empty file name, so callers can tell success from the "" that
            // only the catch returns.
            string rootFile = " ";
            ICSharpCode.SharpZipLib.Zip.ZipInputStream s = null;
            FileStream streamWriter = null;
            try
            {
                //读取压缩文件(zip文件),准备解压缩 
                s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(TargetFile.Trim()));
                ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
                string path = fileDir;
                string rootDir = " ";
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Rejects any entry whose full path leaves fileDir, such as ..\x.txt; the
                    // throw is caught below, so it reads as a failed unpack ("").
                    if (!IsUnderFolder(fileDir + "\\", fileDir + "\\" + theEntry.Name))
                    {
                        throw new IOException("压缩包条目路径超出解压目录：" + theEntry.Name);
                    }
                    // rootDir is the entry's first folder: A\B\c.txt gives A\B, cut to A\ with the
                    // backslash kept; Xml\a.xml gives Xml; and a root-level name gives an empty
                    // string.
                    rootDir = Path.GetDirectoryName(theEntry.Name);    //得到根目录  
                    if (rootDir.IndexOf("\\") >= 0)
                    {
                        rootDir = rootDir.Substring(0, rootDir.IndexOf("\\") + 1);
                    }
                    string dir = Path.GetDirectoryName(theEntry.Name);  //得到根目录 
                    string fileName = Path.GetFileName(theEntry.Name);  //根目录下的第一个子文件夹及其下面的文件名 
                    // For ordinary entry names GetDirectoryName gives an empty string rather than
                    // a space, so this branch runs for each entry and builds path from the entry's
                    // folder. For a root-level entry it creates fileDir itself, which
                    // CheckTenderFile deleted just before.
                    if (dir != " ")  //创建根目录下的子文件夹,不限制级别 
                    {
                        path = fileDir + "\\" + dir;
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                    }
                    else if (dir == " " && fileName != "") //根目录下的文件 
                    {
                        path = fileDir;
                        rootFile = fileName;
                    }
                    else if (dir != " " && fileName != "") //根目录下的第一级子文件夹下的文件 
                    {
                        if (dir.IndexOf("\\") > 0)  //指定文件保存的路径 
                        {
                            path = fileDir + "\\" + dir;
                        }
                    }

                    // For an entry one folder deep, such as Xml\a.xml, dir equals rootDir and path
                    // becomes fileDir\Xml. Deeper entries keep the path set above, such as
                    // fileDir\A\B for A\B\c.txt.
                    if (dir == rootDir)   //判断是不是需要保存在根目录下的文件   
                    {
                        path = fileDir + "\\" + rootDir;
                    }
                    // Directory entries, whose names end in a separator, have an empty file name
                    // and only get their folder created.
                    if (fileName != String.Empty)
                    {
                        //以下为解压缩zip文件的基本步骤  
                        //基本思路就是遍历压缩文件里的所有文件，创建一个相同的文件。  
                        streamWriter = File.Create(path + "\\" + fileName);
                        // Copies the entry's bytes in 2048-byte chunks until Read returns 0 at the
                        // end of this entry.
                        int size = 2048;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                                streamWriter.Write(data, 0, size);
                            else
                                break;
                        }
                        streamWriter.Close();
                    }
                }
                s.Close();
                return rootFile;
            }
            catch (Exception)
            {
                // Closes whatever was open when the failure happened; a file being written is left
                // partly written.
                if (streamWriter != null) streamWriter.Close();
                if (s != null) s.Close();
                return "";
            }
        }
        #endregion
        #region [替换解压目录]
        /// <summary>
        /// Unpacks zipedFile under strDirectory, with an empty string meaning the current
        /// directory; existing files are replaced only when overWrite is true. Unlike unZipFile,
        /// errors are thrown to the caller, including an entry that escapes strDirectory, and the
        /// using blocks close the streams.
        /// </summary>
        public void UnZip(string zipedFile, string strDirectory, bool overWrite)
        {
            if (strDirectory == "") strDirectory = Directory.GetCurrentDirectory();
            // D:\out becomes D:\out\, so rootDir and fileName can be appended directly below.
            if (!strDirectory.EndsWith("\\")) strDirectory = strDirectory + "\\";

            using (ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(zipedFile)))
            {
                ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
                string rootDir = "";
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string pathToZip = "";
                    pathToZip = theEntry.Name;

                    if (!IsUnderFolder(strDirectory, strDirectory + pathToZip))
                    {
                        throw new IOException("压缩包条目路径超出解压目录：" + pathToZip);
                    }

                    // Xml/a.xml gives rootDir Xml\ and the file D:\out\Xml\a.xml; a root-level
                    // a.xml gives rootDir \, and the doubled separator still resolves to
                    // D:\out\a.xml.
                    if (pathToZip != "")
                        rootDir = Path.GetDirectoryName(pathToZip) + "\\";
                    else
                        rootDir = pathToZip;


                    string fileName = Path.GetFileName(pathToZip);

                    // Runs for every entry; CreateDirectory does nothing when the folder already
                    // exists.
                    Directory.CreateDirectory(strDirectory + rootDir);

                    if (fileName != "")
                    {
                        // Writes when the file is absent, or when it exists and overWrite is true;
                        // an existing file with overWrite false is skipped, and its data is not
                        // read.
                        if ((File.Exists(strDirectory + rootDir + fileName) && overWrite) || (!File.Exists(strDirectory + rootDir + fileName)))
                        {
                            using (FileStream streamWriter = File.Create(strDirectory + rootDir + fileName))
                            {
                                int size = 2048;
                                byte[] data = new byte[size];
                                while (true)
                                {
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                        streamWriter.Write(data, 0, size);
                                    else
                                        break;
                                }
                                streamWriter.Close();
                            }
                        }
                    }
                }
                s.Close();
            }
        }

        /// <summary>
        /// Both paths are made absolute, which resolves .. segments, and end in a backslash before
        /// comparing, so c:\wpf\..\x becomes c:\x\ and fails. The root's trailing backslash also
        /// keeps c:\wpf2\a from passing as a prefix match of c:\wpf. Case is ignored, as in Windows
        /// paths.
        /// </summary>
        private static bool IsUnderFolder(string folder, string target)
        {
            string root = Path.GetFullPath(folder);
            if (!root.EndsWith("\\")) root += "\\";
            string full = Path.GetFullPath(target);
            if (!full.EndsWith("\\")) full += "\\";
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
        
        private void button7_Click(object sender, EventArgs e)
        {

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();

        }
        #endregion


        /// <summary>
        /// Colours each log line by its text: lines containing 成功！ are green; lines containing 失败！,
        /// PDF缺失！ or 文件缺失！ are red in 22-point 宋体; others are black in the list font. The success
        /// test comes first, so a line with both markers is green.
        /// </summary>
        private void lbShuchu_DrawItem(object sender, DrawItemEventArgs e)
        {
            // e.Index 等于-1就返回  

            if (e.Index < 0) return;

            // f is created only for red lines and disposed right after drawing; the Brushes values
            // are shared system brushes and are not disposed.
            Font f = null;

            e.DrawBackground();   // 绘制背景色  

            Brush myBrush = Brushes.Black;   // 初始化画笔   



            // 根据具体情况不同设置不同的画笔颜色  

            if (lbShuchu.Items[e.Index].ToString().IndexOf("成功！") != -1)
            {
                myBrush = Brushes.Green;        // 检监通过显示绿色  
                e.DrawFocusRectangle();

                e.Graphics.DrawString(  //绘制文本信息  
                    lbShuchu.Items[e.Index].ToString(),
                    e.Font,
                    myBrush,
                    e.Bounds,
                    StringFormat.GenericDefault);
            }
            else if (lbShuchu.Items[e.Index].ToString().IndexOf("失败！") != -1 || lbShuchu.Items[e.Index].ToString().IndexOf("PDF缺失！") != -1 || lbShuchu.Items[e.Index].ToString().IndexOf("文件缺失！") != -1)
            {
                myBrush = Brushes.Red;        // 检监未通过显示红色  
                f = new Font("宋体", 22);
                e.DrawFocusRectangle();

                e.Graphics.DrawString(  //绘制文本信息  
                   lbShuchu.Items[e.Index].ToString(),
                   f,
                   myBrush,
                   e.Bounds,
                   StringFormat.GenericDefault);
                f.Dispose();
            }
            else
            {
                e.DrawFocusRectangle();

                e.Graphics.DrawString(  //绘制文本信息  
                 lbShuchu.Items[e.Index].ToString(),
                 e.Font,
                 myBrush,
                 e.Bounds,
                 StringFormat.GenericDefault);
            }

        }

        /// <summary>
        /// Gives red lines a 30-pixel row so the 22-point text drawn by lbShuchu_DrawItem has room;
        /// other lines keep the designer's ItemHeight of 12. The marker tests here must match
        /// DrawItem's, or large text would be clipped.
        /// </summary>
        private void lbShuchu_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (lbShuchu.Items[e.Index].ToString().IndexOf("失败！") != -1 || lbShuchu.Items[e.Index].ToString().IndexOf("PDF缺失！") != -1 || lbShuchu.Items[e.Index].ToString().IndexOf("文件缺失！") != -1)
            {
                e.ItemHeight = 30;
            }
        }

    }
}
