/*
 * Shows the tender fields from TenderInfo.xml as an editable grid, checks amount entries and fills
 * in their Chinese uppercase form, and on save writes the grid back to XML, records host details
 * in a second XML file, fills an HTML template and converts it to PDF. The shared path field must
 * point at TenderInfo.xml before BindGrid, SaveXml or the manager selection run, so Load sets it
 * first. Each grid row keeps its required flag in Tag and its key in a hidden third column, and
 * both save routines rebuild Data objects from these cells. SetGridStyle must follow every
 * BindGrid call, because binding recreates the columns. The two BaseForm overrides work from files
 * on disk rather than the grid: one builds a menu entry's PDF, the other lists required fields
 * left empty.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;
using System.Management;
using System.Net;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace TenderApp.ClientForm
{
    public partial class frmInfo : BaseForm
    {
        /// <summary>
        /// Single XML reader and writer used for loading, saving and validating the tender and host
        /// data.
        /// </summary>
        XmlBLL xmlBLL = new XmlBLL();
        /// <summary>
        /// Full path of TenderInfo.xml. It is set by Load, ValidateFile and SaveXml and read by
        /// BindGrid, btnSelect_Click and SaveXml.
        /// </summary>
        string path;
        /// <summary>
        /// Row of the last edited cell. CellEndEdit overwrites it before reading it, so the initial
        /// 2 is replaced before the handler uses it.
        /// </summary>
        int rowindex = 2;

        public frmInfo()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Converts the menu entry's HTML page to PDF only when the entry names a file and the
        /// target PDF is not already there. The output name is PdfFile, or the HTML base name plus
        /// .pdf when PdfFile is empty; for example "Info.htm" gives "File/AllPdf/Info.pdf".
        /// </summary>
        public override bool GeneratePdf(SysMenu sysMenu)
        {
            try
            {
                // When the PDF already exists or no HTML file is named, nothing is converted and
                // the method still returns true.
                if (sysMenu.File.Length > 0 && !File.Exists(GetPath("File/AllPdf/" + sysMenu.PdfFile)))
                {
                    string fromFile = GetPath("File/Html/" + sysMenu.File);
                    String toFile = string.Empty;
                    if (string.IsNullOrEmpty(sysMenu.PdfFile))
                    {
                        // If File contains no ".htm", IndexOf returns -1 and Substring throws. The
                        // catch then logs the error and the method returns false.
                        toFile = GetPath("File/AllPdf/" + sysMenu.File.Substring(0, sysMenu.File.IndexOf(".htm")) + ".pdf");
                    }
                    else
                    {
                        toFile = GetPath("File/AllPdf/" + sysMenu.PdfFile);
                    }
                    if (!Directory.Exists("File/AllPdf"))
                    {
                        Directory.CreateDirectory("File/AllPdf");
                    }
                    ConvertHtml2PDF(fromFile, toFile);
                }
            }
            catch (Exception e)
            {
                // Any failure in path building, folder creation or conversion is logged and
                // reported to the caller as false instead of being thrown.
                WriteLog(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the saved XML, not the grid, so unsaved edits do not count. It returns one
        /// CheckEntity for each required (Custom) field whose value is null or empty; an empty list
        /// means every required field is filled.
        /// </summary>
        public override IList<CheckEntity> ValidateFile(SysMenu menu)
        {
            IList<CheckEntity> list = new List<CheckEntity>();

            // Also leaves the shared path field pointing at TenderInfo.xml as a side effect.
            path = System.Windows.Forms.Application.StartupPath + @"\File\Xml\TenderInfo.xml";
            IList<BiddingApp.Entity.Data> dataList1 = xmlBLL.getTenderInfoNodes(path, "field");
            foreach (BiddingApp.Entity.Data d in dataList1)
            {
                // tenderPriceBig is left out of the check even when it is required and empty.
                if (string.IsNullOrEmpty(d.Value) == true && d.Custom && d.key != "tenderPriceBig")
                {
                    CheckEntity check = new CheckEntity();
                    check.Path = menu.Name;
                    check.Value = "X";
                    check.Name = d.Name;
                    check.Must = d.Custom;
                    check.Error = "没有填写数据";
                    list.Add(check);
                }
            }
            return list;
        }

        private void frmInfo_Load(object sender, EventArgs e)
        {
            // The path must be set before BindGrid, which loads from it. SetGridStyle must come
            // after, because it indexes the columns that BindGrid creates.
            path = System.Windows.Forms.Application.StartupPath + @"\File\Xml\TenderInfo.xml";
            BindGrid();
            SetGridStyle();
        }

        /// <summary>
        /// Rebuilds the grid from scratch, removing both rows and columns, with one row per XML
        /// field: name in column 0, value in column 1, key in column 2.
        /// </summary>
        private void BindGrid()
        {
            try
            {
                dvList.Rows.Clear();
                dvList.Columns.Clear();
                IList<BiddingApp.Entity.Data> dataList = xmlBLL.getTenderInfoNodes(path, "field");
                dvList.Columns.Add("name", "名称");
                dvList.Columns.Add("value", "内容");
                dvList.Columns.Add("key", "key");

                DataGridViewRow row;
                DataGridViewCell cell;
                foreach (BiddingApp.Entity.Data d in dataList)
                {
                    row = new DataGridViewRow();

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = d.Name;
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = d.Value;
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = d.key;
                    row.Cells.Add(cell);

                    row.Cells[0].ReadOnly = true;
                    // 是否必填（custom）随行保存
                    row.Tag = d.Custom;
                    if (d.key == "tenderPrice")//报价不全部在这里显示
                    {
                        row.Cells[1].ReadOnly = true;
                    }
                    // The manager value is always editable. For every other key, ReadOnly comes
                    // from the field data, and the save routines later write that cell flag back
                    // to the XML.
                    if (d.key == "manager")
                    {
                        row.Cells[1].ReadOnly = false;
                    }
                    else
                    {
                        row.Cells[1].ReadOnly = d.ReadOnly;//false表示可编辑
                    }
                    dvList.Rows.Add(row);
                    // The managerID row is hidden but stays in Rows. The save loops go by
                    // Rows.Count, so its value is still written out.
                    if (d.key == "managerID")
                    {
                        row.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {      
                // A failure part-way leaves whatever rows were already added. The user is alerted
                // and the exception is logged.
                AlertForm("投标信息不符合要求，加载失败！");
                WriteLog(ex);
            }

        }

        /// <summary>
        /// Index-based, so it needs the three columns from BindGrid: column 0 is a read-only label
        /// of fixed width, column 1 fills the remaining width, and the key column 2 is hidden.
        /// </summary>
        private void SetGridStyle()
        {
            dvList.BorderStyle = BorderStyle.None;
            dvList.AllowUserToAddRows = false;
            dvList.AllowUserToResizeColumns = false;
            dvList.AllowUserToResizeRows = false;
            dvList.AllowUserToOrderColumns = false;
            dvList.Columns[0].Width = 400;
            dvList.Columns[1].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dvList.Columns[0].ReadOnly = true;
            dvList.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            dvList.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            dvList.Columns[2].Visible = false;
        }

        /// <summary>
        /// Nothing changes unless the dialog returns OK. Then every row is rebuilt as Data and
        /// saved at once, with the chosen manager written into the last two rows, before the grid
        /// is reloaded from the saved XML.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            SelectPrjManager f = new SelectPrjManager();
            if (f.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    IList<BiddingApp.Entity.Data> dataList = new List<BiddingApp.Entity.Data>();
                    for (int i = 0; i < dvList.Rows.Count; i++)
                    {
                        Data data = new Data();
                        data.Name = dvList.Rows[i].Cells[0].Value.ToString();

                        data.ReadOnly = dvList.Rows[i].Cells[1].ReadOnly;
                        data.Custom = (bool)dvList.Rows[i].Tag;
                        data.key = dvList.Rows[i].Cells[2].Value.ToString();

                        // Position decides the value: the second-to-last row gets the selected
                        // name and the last row gets the selected ID, whatever their keys are. The
                        // XML field order therefore controls which fields are filled.
                        if (i == dvList.Rows.Count - 2)
                        {
                            data.Value = f.PrjName;
                            dataList.Add(data);
                        }
                        else if (i == dvList.Rows.Count - 1)
                        {
                            data.Value = f.PrjID;
                            dataList.Add(data);
                        }
                        else
                        {
                            // Empty cells are saved as "" so every field keeps a value node.
                            if (dvList.Rows[i].Cells[1].Value != null)
                            {
                                data.Value = dvList.Rows[i].Cells[1].Value.ToString();
                            }
                            else
                            {

                                data.Value = "";
                            }
                            dataList.Add(data);
                        }
                    }
                    this.xmlBLL.saveTenderInfoData(path, dataList);
                    SuccessForm("保存成功！");

                    // BindGrid drops the columns, so the style has to be applied again right
                    // after.
                    BindGrid();
                    SetGridStyle();
                }
                catch (Exception)
                {
                    // The exception is not logged here; only the alert is shown.
                    AlertForm("保存投标信息失败！");
                }
            }
        }

        /// <summary>
        /// Runs only for rows whose label contains "（元）". It accepts a non-negative integer or
        /// decimal, clears the cell otherwise, and writes the uppercase Chinese form into the row
        /// directly below.
        /// </summary>
        private void dvList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dv = (DataGridView)sender;
            rowindex = e.RowIndex;
            // A null label would throw here, outside the try block.
            if (dv.Rows[e.RowIndex].Cells[0].Value.ToString().IndexOf("（元）") != -1)
            {
                try
                {
                    Regex r1 = new Regex("^-?\\d+$");//整数

                    Regex r2 = new Regex(@"^(-?\d+)(\.\d+)?$");//例如0.5
                    // An empty string matches neither pattern, because both need at least one
                    // digit. So an emptied amount takes the "not a number" branch and stays
                    // cleared.
                    if (r1.IsMatch(dv.Rows[e.RowIndex].Cells[1].Value.ToString())
                        || r2.IsMatch(dv.Rows[e.RowIndex].Cells[1].Value.ToString()))
                    {
                        if (!string.IsNullOrEmpty(dv.Rows[e.RowIndex].Cells[1].Value.ToString()))
                        {
                            // Example: "-3" matches r1, converts to -3 and is cleared. "12.50"
                            // passes and is kept.
                            if (Convert.ToDouble(dv.Rows[e.RowIndex].Cells[1].Value.ToString()) < 0)
                            {
                                AlertForm("金额大于零！");
                                dv.Rows[rowindex].Cells[1].Value = "";
                            }
                        }
                    }
                    else
                    {
                        AlertForm("单位是（元）,请填写正确的数字。");
                        dv.Rows[rowindex].Cells[1].Value = "";
                    }
                    //将数字转换成中文
                    // 金额被清空时大写也为空（changeNumToWord对空值返回null）
                    dv.Rows[rowindex + 1].Cells[1].Value = changeNumToWord(dv.Rows[rowindex].Cells[1].Value.ToString()) ?? "";
                }
                catch (Exception)
                {
                    // A null cell value makes ToString throw inside the try and ends up here. This
                    // path clears the amount but does not update the uppercase row below.
                    AlertForm("请填写正确！");
                    dv.Rows[rowindex].Cells[1].Value = "";
                }
            }
        }

        /// <summary>
        /// Order matters: SaveXml writes the XML first, and CreateHtml then fills the template from
        /// the grid. If SaveXml throws after its own alert, the rethrown exception is only logged
        /// here, and no HTML or PDF is produced.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveXml();
                // CreateHtml已提示出错，不再用旧文件生成PDF
                if (!CreateHtml())
                {
                    return;
                }
                ConvertHtml2PDF(GetPath("File/Html/NewTenderInfo.htm"), GetPath("File/AllPdf/TenderInfo.pdf"));
                SuccessForm("保存成功！");
            }
            catch (Exception ex)
            {
                this.WriteLog(ex);
            }
        }

        /// <summary>
        /// Turns each grid row back into Data and writes it to TenderInfo.xml. It also gathers
        /// local IP, public IP, MAC, OS version and CPU ID into HostInfo.xml, with every host field
        /// marked not required.
        /// </summary>
        public void SaveXml()
        {
            IList<BiddingApp.Entity.Data> dataList = new List<BiddingApp.Entity.Data>();
            IList<BiddingApp.Entity.Data> dataList1 = new List<BiddingApp.Entity.Data>();
            try
            {
                for (int i = 0; i < dvList.Rows.Count; i++)
                {
                    Data data = new Data();
                    data.Name = dvList.Rows[i].Cells[0].Value.ToString();
                    data.ReadOnly = dvList.Rows[i].Cells[1].ReadOnly;
                    data.Custom = (bool)dvList.Rows[i].Tag;
                    data.key = dvList.Rows[i].Cells[2].Value.ToString();
                    // A null value cell makes ToString throw. The catch below then alerts, logs
                    // and rethrows.
                    if (!string.IsNullOrEmpty(dvList.Rows[i].Cells[1].Value.ToString()))
                    {
                        data.Value = dvList.Rows[i].Cells[1].Value.ToString();
                    }
                    else
                    {
                        // An empty managerID is filled with a new GUID, so it is never saved
                        // blank. Other empty fields are saved as "".
                        if (data.key == "managerID")
                        {
                            data.Value = Guid.NewGuid().ToString();
                        }
                        else
                        {

                            data.Value = "";
                        }

                    }
                    dataList.Add(data);
                }
                Data data1 = new Data();
                data1.Name = "本机ip";
                data1.key = "localIP";
                data1.Value = Get_UserIP();
                data1.Custom = false;
                dataList1.Add(data1);

                Data data2 = new Data();
                data2.Name = "外网ip";
                data2.key = "webIP";
                data2.Value = GetOutIP();
                data2.Custom = false;
                dataList1.Add(data2);

                Data data3 = new Data();
                data3.Name = "本机mac";
                data3.key = "MAC";
                data3.Value = GetNetCardMAC();
                data3.Custom = false;
                dataList1.Add(data3);

                OperatingSystem osInfo = System.Environment.OSVersion;
                Data data4 = new Data();
                data4.Name = "操作系统信息";
                data4.key = "SYS";
                data4.Value = osInfo.VersionString;
                data4.Custom = false;
                dataList1.Add(data4);

                Data data5 = new Data();
                data5.Name = "CPU序列号";
                data5.key = "CPU";
                data5.Value = GetCPUId();
                data5.Custom = false;
                dataList1.Add(data5);

                string hostPath = System.Windows.Forms.Application.StartupPath + @"\File\Xml\HostInfo.xml";
                // The tender data is written before the host data. If the first write fails,
                // HostInfo.xml is left unchanged.
                this.xmlBLL.saveTenderInfoData(path, dataList);
                this.xmlBLL.saveTenderInfoData(hostPath, dataList1);
                path = System.Windows.Forms.Application.StartupPath + @"\File\Xml\TenderInfo.xml";
            }
            catch (Exception ex)
            {
                AlertForm("投标信息不符合要求，录入数据失败！");
                this.WriteLog(ex);
                // Rethrowing lets btnSave_Click stop before building the HTML and PDF.
                throw;
            }
        }

        /// <summary>
        /// 阿拉伯数字转换成大写中文数字
        /// </summary>
        /// <param name="numin">输入数字</param>
        /// <returns></returns>
        public string changeNumToWord(string numin)
        {
            try
            {
                String sNum = "零壹贰叁肆伍陆柒捌玖";  //0-9所对应的汉字
                String sUnit = "万仟佰拾亿仟佰拾万仟佰拾元角分";  //数字位所对应的汉字
                String sTemp = "";  //从原num值中取出的值
                String sTmpIN = "";
                String sRetValue = "";
                string mstrTemp1 = "";
                string mstrTemp2 = "";
                int iZero = 0;
                int i;
                int m;
                int q;
                decimal de = Convert.ToDecimal(numin);
                de = Math.Round(Math.Abs(de), 2);
                // After rounding to 2 places the product is a whole number, so the cast to Int64
                // loses nothing.
                sTmpIN = (((System.Int64)(de * 100))).ToString();
                m = sTmpIN.Length;
                // Fifteen units fit at most 15 digits, that is 13 integer digits plus jiao and
                // fen. Longer numbers return "溢出".
                if (m > 15) { return "溢出"; }
                // 截取单位
                sUnit = sUnit.Substring(15 - m);

                for (i = 0; i < m; i++)
                {
                    sTemp = sTmpIN.Substring(i, 1);
                    q = Convert.ToInt32(sTemp);
                    // Positions m-3, m-7, m-11 and m-15 are the 元, 万, 亿 and top 万 positions. At
                    // these places the unit may be written even when the digit is 0, which the
                    // else branch handles.
                    if ((i != m - 3) && ((i != m - 7) && ((i != m - 11) && (i != m - 15))))
                    {
                        if (sTemp == "0")
                        {
                            mstrTemp1 = "";
                            mstrTemp2 = "";
                            iZero += 1;
                        }
                        else if (sTemp != "0" && iZero != 0)
                        {
                            mstrTemp1 = "零";
                            mstrTemp1 += sNum.Substring(q, 1);
                            mstrTemp2 = sUnit.Substring(i, 1);
                            iZero = 0;
                        }
                        else
                        {
                            mstrTemp1 = sNum.Substring(q, 1);
                            mstrTemp2 = sUnit.Substring(i, 1);
                            iZero = 0;
                        }
                    }
                    else
                    {
                        // At a section unit, a zero after fewer than three zeros still writes the
                        // unit. Three or more zeros in a row suppress the section unit entirely.
                        if (sTemp != "0" && iZero != 0)
                        {
                            mstrTemp1 = "零";
                            mstrTemp1 += sNum.Substring(q, 1);
                            mstrTemp2 = sUnit.Substring(i, 1);
                            iZero = 0;
                        }
                        else if (sTemp != "0" && iZero == 0)
                        {
                            mstrTemp1 = sNum.Substring(q, 1);
                            mstrTemp2 = sUnit.Substring(i, 1);
                            iZero = 0;
                        }
                        else if (sTemp == "0" && iZero >= 3)
                        {
                            mstrTemp1 = "";
                            mstrTemp2 = "";
                            iZero += 1;
                        }
                        else
                        {
                            if (m >= 11)
                            {
                                mstrTemp1 = "";
                                mstrTemp2 = sUnit.Substring(i, 1);
                                iZero += 1;
                            }
                            else
                            {
                                mstrTemp1 = "";
                                mstrTemp2 = sUnit.Substring(i, 1);
                                iZero += 1;
                            }
                        }
                    }
                    // The 元 and 亿 units are always written at their positions, even when the digit
                    // and the zero logic have cleared the unit.
                    if ((i == m - 11) || (i == m - 3))
                    {
                        mstrTemp2 = sUnit.Substring(i, 1);
                    }
                    sRetValue = sRetValue + mstrTemp1 + mstrTemp2;
                    // A trailing 0 in the fen place ends the text with 整, for example 12.30 gives
                    // "壹拾贰元叁角整".
                    if (i == m - 1 && sTemp == "0")
                    {
                        sRetValue += "整";
                    }
                }
                // Zero gives "0" and m=1, so the loop has only written "整". This case replaces the
                // result with the full zero wording.
                if (de == 0M)
                {
                    sRetValue = "零元整";
                }
                return sRetValue;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first address that DNS resolution of the local host name gives. It returns
        /// "" when there is none or when the lookup fails.
        /// </summary>
        public static string Get_UserIP()
        {
            string IP = "";
            try
            {
                //获取本机用作与互联网通讯的IP
                //获取本机名
                string hostName = System.Net.Dns.GetHostName();

                //根据本机名可获取本机所在机下所有IP地址（内网的）
                System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostByName(hostName);

                if (ipEntry.AddressList.Length != 0)
                {
                    IP = ipEntry.AddressList[0].ToString();
                }

                return IP;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the raw response body of an external web service as the public IP, or "" on any
        /// failure.
        /// </summary>
        public static string GetOutIP()
        {
            try
            {
                WebRequest wr = WebRequest.Create("http://ifconfig.me/ip");
                using (WebResponse response = wr.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {

                return "";
            }
        }

        /// <summary>
        /// Joins the MAC addresses of all IP-enabled adapters with no separator between them. It
        /// returns "" if the WMI query or a property read fails.
        /// </summary>
        public static string GetNetCardMAC()
        {
            try
            {
                string macAddress = "";
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc2 = mc.GetInstances();
                foreach (ManagementObject mo in moc2)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        macAddress += mo["MACAddress"].ToString();
                    }
                }
                return macAddress;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Queries WMI for processors and keeps only the ProcessorId of the last one listed. It
        /// returns "" if none are listed or on error.
        /// </summary>
        public static string GetCPUId()
        {
            try
            {
                string cpuInfo = "";
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    cpuInfo =  mo.Properties["ProcessorId"].Value.ToString();
                }
                return cpuInfo;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the UTF-8 template TenderInfo.htm and replaces placeholder words in it with grid
        /// values matched by key. It writes the result to NewTenderInfo.htm and returns false,
        /// after showing the exception text, if reading or writing fails.
        /// </summary>
        public bool CreateHtml()
        {
            Encoding encoding = Encoding.GetEncoding("utf-8");
            string srcPath = System.Windows.Forms.Application.StartupPath + @"\File\Html\TenderInfo.htm";
            string desPath = System.Windows.Forms.Application.StartupPath + @"\File\Html\NewTenderInfo.htm";
       
            StreamReader sr = null;
            StreamWriter sw = null;
            string outString = "";
            
            try
            {
                sr = new StreamReader(srcPath, encoding);
                outString = sr.ReadToEnd();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                return false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

            for (int i = 0; i < dvList.Rows.Count; i++)
            {
                // Each key maps to a fixed placeholder word, for example date to "data" and
                // paragraphCodeAndName to "pragraphcode". Replace changes every occurrence in the
                // template. A null value in a matched row would throw here, outside any try block.
                if (dvList.Rows[i].Cells[2].Value.ToString() == "projectName")
                {
                    outString = outString.Replace("projectname", dvList.Rows[i].Cells[1].Value.ToString());
                }
                else if (dvList.Rows[i].Cells[2].Value.ToString() == "bidCode")
                {
                    outString = outString.Replace("bidcode", dvList.Rows[i].Cells[1].Value.ToString());
                }
                else if (dvList.Rows[i].Cells[2].Value.ToString() == "paragraphCodeAndName")
                {
                    outString = outString.Replace("pragraphcode", dvList.Rows[i].Cells[1].Value.ToString());
                }
                else if (dvList.Rows[i].Cells[2].Value.ToString() == "tenderPrice")
                {
                    outString = outString.Replace("price", dvList.Rows[i].Cells[1].Value.ToString());
                }
                else if (dvList.Rows[i].Cells[2].Value.ToString() == "date")
                {
                    outString = outString.Replace("data", dvList.Rows[i].Cells[1].Value.ToString());
                }
                else if (dvList.Rows[i].Cells[2].Value.ToString() == "margin")
                {
                    outString = outString.Replace("margin", dvList.Rows[i].Cells[1].Value.ToString());
                }
                else if (dvList.Rows[i].Cells[2].Value.ToString() == "quality")
                {
                    outString = outString.Replace("quality", dvList.Rows[i].Cells[1].Value.ToString());
                }
                else if (dvList.Rows[i].Cells[2].Value.ToString() == "warranty")
                {
                    outString = outString.Replace("warranty", dvList.Rows[i].Cells[1].Value.ToString());
                }
                else if (dvList.Rows[i].Cells[2].Value.ToString() == "manager")
                {
                    outString = outString.Replace("manager", dvList.Rows[i].Cells[1].Value.ToString());
                }
            }

            //创建一个StreamWriter的实例sw，再往当前目录下写入这个文件
            //由于这个实例需要操作系统资源，所以需要关闭
            //最好使用try-finally，在finally中关闭这个实例资源
            //写入时，会覆盖掉原有的内容
            try
            {
                sw = new StreamWriter(desPath, false, encoding);
                sw.Write(outString);
                sw.Flush();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                return false;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        
            return true;
        }

        private enum isFind
        {
            Normal = 0,
            Start = 1,
            End = 2,
        }
    }
}
