/*
 * Lets the user pick the current company's attachments by category, view one, and combine the
 * checked ones into a single PDF that is then recorded in an XML file. On load, GetData fetches a
 * JSON list from the backup service, swaps category codes for display names and keeps the result
 * in listAll. BindGrid then draws that list as group header rows and checkable child rows, and the
 * combo box redraws it filtered by category. The 查看 button downloads one file into File/Attachment
 * under SysPath, shows it and deletes it again. Save runs inside a waiting box: it downloads every
 * checked file, merges or copies them into a new GUID-named PDF and writes the names to
 * CopyFile.xml or CopyFileZGSC.xml, depending on Type.
 */
using BiddingApp.BLL;
using BiddingApp.Entity;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 选择复印件关系部分
    /// </summary>
    public partial class frmSelectCopyFile : BaseForm
    {
        /// <summary>
        /// TypeName is passed to saveCopyFileData as the record's name, and Type "1" selects
        /// CopyFile.xml while any other value, null included, selects CopyFileZGSC.xml.
        /// </summary>
        public string TypeName { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Holds the full unfiltered list that the combo box filters. It stays null when the first
        /// response is empty, and BindGrid then closes the form.
        /// </summary>
        List<SysAttachment> listAll = null;
        /// <summary>
        /// One client is shared by the view handler and Save for every download.
        /// </summary>
        Viman.Library.Common.Network.Web.WebClient webClient = new Viman.Library.Common.Network.Web.WebClient();

        public frmSelectCopyFile()
        {
            InitializeComponent();
            // This static switch turns off cross-thread access checks for every control in the
            // process, not only for this form.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        private void frmSelectCopyFile_Load(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // The order of the items matters: cmbType_SelectedIndexChanged maps index i to RecID
            // i+1, so 企业基本信息 is RecID "1" and 人员资质 is RecID "11".
            cmbType.Items.Add("企业基本信息");
            cmbType.Items.Add("资质资格信息");
            cmbType.Items.Add("财务信息");
            cmbType.Items.Add("人员构成");
            cmbType.Items.Add("人员明细");
            cmbType.Items.Add("设备明细");
            cmbType.Items.Add("在建工程");
            cmbType.Items.Add("业绩工程");
            cmbType.Items.Add("单位获奖");
            cmbType.Items.Add("个人获奖");
            cmbType.Items.Add("人员资质");


            // GetData must fill listAll before BindGrid. No item is selected yet, so the first
            // grid shows every category.
            GetData();
            BindGrid(listAll);
            this.Cursor = Cursors.Arrow;
        }


        private void GetData()
        {
            // departId() is appended to the query as it is. An empty response returns at once and
            // leaves listAll unchanged.
            string json = Common.GetResponseByGet(Common.GetBackupUrlPath() + "TenderCompany/GetAttachments?companyId=" + departId());
            if (json.Length == 0)
            {
                return;
            }
            // Each code is replaced only as a whole quoted JSON value, so a file name that contains
            // a code keeps it. This runs before deserializing.
            json = json.Replace("\"BaseInfo\"", "\"企业基本信息\"");         //企业基本
            json = json.Replace("\"QuaInfo\"", "\"资质资格信息\"");     //资质资格
            json = json.Replace("\"FinanceInfo\"", "\"财务信息\"");   //财务信息
            json = json.Replace("\"PersonInfo\"", "\"人员构成\"");    //人员构成
            json = json.Replace("\"PersonDetail\"", "\"人员明细\"");    //人员明细
            json = json.Replace("\"DeviceDetail\"", "\"设备明细\"");    //设备明细
            json = json.Replace("\"CurrPrj\"", "\"在建工程\"");     //在建工程
            json = json.Replace("\"OldPrj\"", "\"业绩工程\"");      //业绩工程
            json = json.Replace("\"CorpAward\"", "\"单位获奖\"");	//单位获奖
            json = json.Replace("\"PersonAward\"", "\"个人获奖\"");  //个人获奖
            json = json.Replace("\"PersonQua\"", "\"人员资质\"");  //人员资质
            // After the replacements above, AttType holds the display name that the 类别 column
            // shows.
            listAll = Common.GetObject<List<SysAttachment>>(json);
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="list"></param>
        private void BindGrid(List<SysAttachment> list)
        {
            // A null list means GetData got no data, so the form closes instead of showing an
            // empty grid.
            if (list == null)
            {
                this.Close();
                return;
            }
            dvList.AutoGenerateColumns = false;
            // Clearing the columns also drops the old rows, so each call, including every filter
            // change, rebuilds the grid from scratch.
            dvList.Columns.Clear();
            dvList.Columns.Add("check", "选择");
            dvList.Columns.Add("no", "序号");
            dvList.Columns.Add("type", "类别");
            dvList.Columns.Add("name", "文件名称");
            // This column is hidden below but is read by name to build the download URL in both
            // the view handler and Save.
            dvList.Columns.Add("newFileName", "newFileName");
            dvList.Columns.Add("view", "查看");

            DataGridViewRow dvr;
            DataGridViewCell dcell;
            string RecID = string.Empty;
            int _no = 0;
            int _child = 0;
            foreach (var item in list)
            {
                dvr = new DataGridViewRow();

                //判断是否是一个类别
                if (string.IsNullOrEmpty(RecID) || RecID != item.RecID && !string.IsNullOrEmpty(RecID) && int.Parse(item.RecID) >= int.Parse(RecID))
                {
                    _no++;
                    _child = 0;
                    // The header row's select cell is an empty text cell, so the value check in
                    // Save skips it and the item that starts a group cannot be chosen.
                    dcell = new DataGridViewTextBoxCell() { Value = "" };
                    dvr.Cells.Add(dcell);
                    RecID = item.RecID;
                    // The group's RecID is shown in the 序号 column of the header row.
                    dcell = new DataGridViewTextBoxCell() { Value = RecID };
                    dvr.Cells.Add(dcell);
                }
                else
                {
                    _child++;
                    // Child rows get an unchecked checkbox, and Save reads this cell by the name
                    // "check".
                    dcell = new DataGridViewCheckBoxCell() { Value = false };
                    dvr.Cells.Add(dcell);
                    dcell = new DataGridViewTextBoxCell() { Value = " " }; //主键
                    dvr.Cells.Add(dcell);
                }

                dcell = new DataGridViewTextBoxCell() { Value = item.AttType };
                dvr.Cells.Add(dcell);
                dcell = new DataGridViewTextBoxCell() { Value = item.FileName };
                dvr.Cells.Add(dcell);
                dcell = new DataGridViewTextBoxCell() { Value = item.NewFileName };
                dvr.Cells.Add(dcell);

                dcell = new DataGridViewButtonCell() { Value = "查看" };
                dvr.Cells.Add(dcell);

                dvList.Rows.Add(dvr);

            }
            // Widths are set by index, so the order of Columns.Add above must stay as it is.
            dvList.Columns[0].Width = 40;
            dvList.Columns[1].Width = 40;
            dvList.Columns[2].Width = 140;
            dvList.Columns[3].Width = 240;
            dvList.Columns[4].Visible = false;
            dvList.Columns[5].Width = 60;
        }

        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dvList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column 5 is the 查看 button column; a header click has no row.
                if (e.ColumnIndex == 5 && e.RowIndex >= 0)
                {
                    // The same folder is used by Save, and the viewed copy is removed after the
                    // viewer closes.
                    string path = System.IO.Path.Combine(SysPath, "File/Attachment");
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }

                    if (dvList.Rows[e.RowIndex].Cells["name"].Value == null)
                    {
                        AlertForm("不是有效的文件，无法查看！");
                        return;
                    }

                    // The local name comes from the 文件名称 cell, while the download uses
                    // newFileName. A name that resolves outside the folder gets null and is
                    // refused.
                    string savePath = GetAttachmentPath(path, dvList.Rows[e.RowIndex].Cells["name"].Value.ToString());
                    if (savePath == null)
                    {
                        AlertForm("不是有效的文件，无法查看！");
                        return;
                    }
                    // A file already present locally is shown without downloading it again.
                    if (!System.IO.File.Exists(savePath))
                    {
                        webClient.DownloadFile(string.Format(Common.GetDownloadPath() + "attachment/{0}", dvList.Rows[e.RowIndex].Cells["newFileName"].Value), savePath);
                    }

                    frmCheckCopyFile showForm = new frmCheckCopyFile(savePath);
                    // ShowDialog blocks until the viewer closes, so the delete below never removes
                    // a file that is still being shown.
                    showForm.ShowDialog();


                    if (System.IO.File.Exists(savePath))
                    {
                        System.IO.File.Delete(savePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, for example in the download or in the viewer, ends here and is
                // logged.
                AlertForm("原件的复印件加载失败！");
                WriteLog(ex);
            }
        }


        /// <summary>
        /// 取得附件目录下的文件路径，不在该目录内时返回 null
        /// </summary>
        private static string GetAttachmentPath(string folder, string fileName)
        {
            // The folder is normalised to exactly one trailing separator, so that StartsWith
            // cannot match a sibling such as Attachment2. For example, "C:\App\File/Attachment"
            // becomes "C:\App\File\Attachment\".
            string baseDir = System.IO.Path.GetFullPath(folder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." segments. With the base above, "a.pdf" gives
            // C:\App\File\Attachment\a.pdf, while "..\a.pdf" gives C:\App\File\a.pdf and is
            // rejected.
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, fileName));
            // An empty file name resolves to the folder itself, whose length equals baseDir, so it
            // also returns null.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseDir.Length)
            {
                return null;
            }
            return fullPath;
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For example, index 2 (财务信息) keeps items whose RecID is "3". FindAll returns an empty
            // list rather than null, so an empty category shows an empty grid and does not close
            // the form.
            BindGrid(listAll.FindAll(t => t.RecID == (cmbType.SelectedIndex + 1).ToString()));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            frmWaitingBox wi = new frmWaitingBox((obj, args) =>
            {
                // The form closes with OK only after a save that recorded its file. When nothing
                // is checked or the merge or copy fails, it stays open.
                if (Save())
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }, 0, "正在保存附件信息，请稍后......", false, false);
            // 将窗体显示出来，前面执行的方法也在执行  
            wi.ShowDialog(this);  
        
        }

        /// <summary>
        /// 保存的复印件数据
        /// </summary>

        private bool Save()
        {
            BiddingApp.BLL.XmlBLL xmlBLL = new BiddingApp.BLL.XmlBLL();
            // {0} is filled with each row's newFileName.
            string downloadUrl = Common.GetDownloadPath() + "attachment/{0}";
            string path = System.IO.Path.Combine(SysPath, "File/Attachment");
            string xmlPath = null;
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            List<string> listFile = new List<string>();  //需要合并的文件
            string savePath = string.Empty;
            string names = string.Empty, newPDFNames = string.Empty;
            for (int i = 0; i < dvList.Rows.Count; i++)
            {
                // Null or empty values (header rows) and unchecked boxes are skipped, and
                // Convert.ToBoolean parses the "True"/"False" text of the cell.
                if (dvList.Rows[i].Cells["check"].Value != null && dvList.Rows[i].Cells["check"].Value.ToString().Length > 0 && Convert.ToBoolean(dvList.Rows[i].Cells["check"].Value.ToString()))
                {
                    // Rows whose name resolves outside the attachment folder are left out of
                    // names, newPDFNames and listFile alike.
                    savePath = GetAttachmentPath(path, dvList.Rows[i].Cells["name"].Value.ToString());
                    if (savePath == null)
                    {
                        continue;
                    }
                    // Both lists are joined with commas. names is trimmed before saving, while
                    // newPDFNames is passed with its trailing comma.
                    names = names + dvList.Rows[i].Cells["name"].Value.ToString() + ",";
                    newPDFNames = newPDFNames + dvList.Rows[i].Cells["newFileName"].Value.ToString() + ",";
                    listFile.Add(savePath);
                    // Both branches download, so a local file that already exists is overwritten
                    // with a fresh copy.
                    if (!System.IO.File.Exists(savePath))
                    {
                        webClient.DownloadFile(string.Format(downloadUrl, dvList.Rows[i].Cells["newFileName"].Value), savePath);
                    }
                    else
                    {
                        webClient.DownloadFile(string.Format(downloadUrl, dvList.Rows[i].Cells["newFileName"].Value), savePath);
                    }
                }
            }

            // Returning false keeps the form open, as the save handler only closes it on true.
            if (listFile.Count == 0)
            {
                AlertForm("请至少选择一条记录。");
                return false;
            }

            // The 32 hex characters of the GUID give the combined PDF a new name on each save, so
            // earlier results are not overwritten.
            string netpdf = Guid.NewGuid().ToString().Replace("-", "") + ".pdf";
            string localpdf = System.IO.Path.Combine(path, netpdf);
            if (listFile.Count > 1)
            {
                try
                {
                    // The downloaded sources are deleted only after the merge returns, leaving
                    // just the combined PDF in the folder.
                    MergePDFFiles(listFile.ToArray(), localpdf);
                    for (int i = 0; i < listFile.Count; i++)
                    {
                        if (System.IO.File.Exists(listFile[i]))
                        {
                            System.IO.File.Delete(listFile[i]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure is shown and nothing is recorded in the XML.
                    AlertForm(ex.ToString());
                    return false;
                }
            }
            else
            {
                try
                {
                    // A single file is copied rather than merged, then its download is deleted.
                    // Copy fails if localpdf already exists.
                    System.IO.File.Copy(listFile[0], localpdf);
                    if (System.IO.File.Exists(listFile[0]))
                    {
                        System.IO.File.Delete(listFile[0]);
                    }
                }
                catch (Exception ex)
                {
                    AlertForm(ex.ToString());
                    return false;
                }

            }

            if (Type == "1")
            {
                // The path is built from the startup folder, not from SysPath as the attachment
                // folder is.
                xmlPath = Application.StartupPath + "\\File\\Xml\\CopyFile.xml";
            }
            else
            {
                xmlPath = Application.StartupPath + "\\File\\Xml\\CopyFileZGSC.xml";
            }
            // The combined PDF stays in File/Attachment, and only its generated name is recorded.
            xmlBLL.saveCopyFileData(xmlPath, TypeName, names.TrimEnd(','), netpdf, newPDFNames);
            return true;
        }
    }
}
