/*
 * Manages the bid material attachments listed in ZtbAttachment.xml. loadList reads the entries
 * through XmlBLL.GetZtbAttachment and shows one row for each entry except 清单—TB, keeping the ids
 * and file names in hidden columns. The 上传 button copies a chosen .doc/.docx into File\Other,
 * first removing files that match the row's current TB file name, and records the new name through
 * updateZtbAttachment. 查看 opens frmView on that name. btnAdd opens frmAddAttachment and reloads
 * the list. btnDelete removes the selected entries from the XML and the grid, and deletes files
 * under File whose names contain the material name.
 */
using BiddingApp.BLL;
using BiddingApp.Entity;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using XSConvertToPDFLib;


namespace TenderApp.ClientForm
{
    public partial class frmTbAttachment : BaseForm
    {
        public frmTbAttachment()
        {
            InitializeComponent();
        }
        private XmlBLL xmlBLL=new XmlBLL();
        /// <summary>
        /// "\\\\" in a normal string literal yields two backslashes, so this path holds doubled
        /// separators. Windows path handling treats them as one.
        /// </summary>
        private string path = Application.StartupPath + "\\\\File\\\\Xml\\\\ZtbAttachment.xml";

        private void frmTbAttachment_Load(object sender, EventArgs e)
        {
            this.dvList.AutoGenerateColumns = false;
            loadList();
        }

        /// <summary>
        /// 加载投标材料附件列表
        /// </summary>
        private void loadList()
        {
            // Rows and columns are both cleared, so loadList can be run again after btnAdd to
            // rebuild the grid from scratch.
            dvList.Rows.Clear();
            dvList.Columns.Clear();
            IList<Data> list = xmlBLL.GetZtbAttachment(path, "field");
            dvList.Columns.Add("no", "序号");
            dvList.Columns.Add("name", "材料名称");
            dvList.Columns.Add("isneed", "是否必需");
            dvList.Columns.Add("upload", "上传");
            dvList.Columns.Add("view", "查看");
            dvList.Columns.Add("file", "ZB文件名");
            dvList.Columns.Add("uploadfile", "TB文件名");
            dvList.Columns.Add("id", "id");
            if (list != null && list.Count > 0)
            {
                DataGridViewRow dr;
                DataGridViewCell dcell;
                int number = 0;
                foreach (Data tr in list)
                {
                    // The 清单—TB entry is never listed, and number counts only the shown rows, so
                    // 序号 can differ from the entry's position in the XML.
                    if (tr.Name!="清单—TB")
                    {
                        number++;
                        dr = new DataGridViewRow();
                        dcell = new DataGridViewTextBoxCell() { Value = number };
                        dr.Cells.Add(dcell);
                        dcell = new DataGridViewTextBoxCell() { Value = tr.Name };
                        dr.Cells.Add(dcell);
                        // message fills the hidden 是否必需 column and is carried back into
                        // updateZtbAttachment on upload.
                        dcell = new DataGridViewTextBoxCell() { Value = tr.message };
                        dr.Cells.Add(dcell);
                        dcell = new DataGridViewButtonCell() { Value = "上传" };
                        dr.Cells.Add(dcell);
                        dcell = new DataGridViewButtonCell() { Value = "查看" };
                        dr.Cells.Add(dcell);
                        dcell = new DataGridViewTextBoxCell() { Value = tr.file };
                        dr.Cells.Add(dcell);
                        dcell = new DataGridViewTextBoxCell() { Value = tr.tbrFile };
                        dr.Cells.Add(dcell);
                        dcell = new DataGridViewTextBoxCell() { Value = tr.ID };
                        dr.Cells.Add(dcell);
                        dvList.Rows.Add(dr);
                    }
                    
                }
            }
            // Only 序号, 材料名称 and the 上传/查看 buttons are visible. The hidden columns are still read by index in the
            // handlers, so the Add order must stay as it is.
            dvList.Columns[0].Width = 80;
            dvList.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dvList.Columns[1].Width = 800;
            dvList.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dvList.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dvList.Columns[2].Visible = false;
            dvList.Columns[5].Visible = false;
            dvList.Columns[6].Visible = false;
            dvList.Columns[7].Visible = false;
        }


        /// <summary>
        /// 获取DataGridView选中的行的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dvList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Any exception in this handler is caught, logged and shown. A header click has no row.
                if (e.RowIndex < 0)
                {
                    return;
                }
                DataGridViewCell cell = dvList.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // The row's current TB file name (column 6) is read before the clicked column is
                // checked.
                string tbrFile = dvList.Rows[e.RowIndex].Cells[6].Value.ToString();
                if (cell is DataGridViewButtonCell)
                {
                    // Column 3 is the 上传 button and column 4 is 查看.
                    if (cell.ColumnIndex == 3)
                    {
                        myFileDialog.Filter = "物理文件(*.doc)|*.doc|物理文件(*.docx)|*.docx";
                        if (DialogResult.OK == myFileDialog.ShowDialog())
                        {
                            DirectoryInfo directoryInfo = new DirectoryInfo(getFilePath(@"\File\Other\"));
                            // The folder is created before GetFiles runs below, which fails on a
                            // missing directory.
                            if (!Directory.Exists(getFilePath(@"\File\Other")))
                            {
                                Directory.CreateDirectory(getFilePath(@"\File\Other"));
                            }
                            FileInfo[] files = directoryInfo.GetFiles();
                            string newPath = myFileDialog.FileName.Substring(myFileDialog.FileName.LastIndexOf("\\") + 1);
                            // Files whose names contain the row's current TB file name, if it has one,
                            // are removed first, so the new upload replaces the previous one. Read-only is
                            // cleared so that Delete does not fail on such files.
                            foreach (FileInfo fileInfo in files)
                            {
                                // An empty TB file name skips the cleanup, since every name
                                // contains "".
                                if (tbrFile != "" && fileInfo.Name.Contains(tbrFile))
                                {
                                    fileInfo.IsReadOnly = false;
                                    fileInfo.Delete();
                                }
                            }
                           
                            //将文件复制到File\Other中      
                            string tbfilename = myFileDialog.FileName;
                            tbfilename = System.IO.Path.GetFileName(tbfilename);

                            string savePath = getFilePath("File\\Other\\")+ tbfilename;
                            // overwrite is true, so choosing a file with the same name as an
                            // existing one replaces it.
                            File.Copy(myFileDialog.FileName, savePath, true);

                            if (File.Exists(savePath))
                            {
                                Data data = new Data();
                                // The Data record is rebuilt from the hidden cells 7, 2 and 5 and
                                // the shown cell 1, with only tbrFile new.
                                data.ID = dvList.Rows[e.RowIndex].Cells[7].Value.ToString();
                                data.Name = dvList.Rows[e.RowIndex].Cells[1].Value.ToString();
                                data.message = dvList.Rows[e.RowIndex].Cells[2].Value.ToString();
                                data.file = dvList.Rows[e.RowIndex].Cells[5].Value.ToString();
                                data.tbrFile = tbfilename;
                                //在投标方的xml中插入选中的数据
                                xmlBLL.updateZtbAttachment(data);
                                // The grid cell is updated as well, so 查看 and the next upload see
                                // the new name without a reload.
                                dvList.Rows[e.RowIndex].Cells[6].Value = tbfilename;
                                AlertForm("文件上传成功！");
                            }
                            else
                            {
                                AlertForm("文件上传失败！");
                            }
                        }
                    }
                    if (cell.ColumnIndex == 4)
                    {
                        //查看已选择的附件
                        frmView frm = new frmView();
                        // Column "uploadfile" is the same cell as index 6 that the upload handler
                        // writes.
                        frm.FileName = dvList.Rows[e.RowIndex].Cells["uploadfile"].Value.ToString();
                        frm.ShowDialog();
                    }
                }
            }
            catch (System.Exception ex)
            {
                WriteLog(ex);
                AlertForm(ex.Message);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            frmAddAttachment frm = new frmAddAttachment();
            frm.ShowDialog(this);
            // The list is reloaded whatever the dialog returned, so entries added in
            // frmAddAttachment appear.
            loadList();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            //ZtbAttachment.xml 查询时候使用
            string path = Application.StartupPath + "\\\\File\\\\Xml\\\\ZtbAttachment.xml";

            if (dvList.SelectedRows.Count == 0)
            {
                MessageBox.Show("没有选中行");
            }
            foreach (DataGridViewRow vi in dvList.SelectedRows)
            {
                if (vi.Index.ToString() != null)
                {
                    try
                    {
                        string name = vi.Cells[1].Value.ToString();
                        String file = vi.Cells[5].Value.ToString();
                        // Entries are removed from the XML by material name, so every entry with
                        // that name goes.
                        xmlBLL.delData(path, name);
                        dvList.Rows.Remove(vi);

                        //删除表格后，删除物理文件
                        DirectoryInfo directoryInfo = new DirectoryInfo(getFilePath(@"\File"));
                        // GetFiles is not recursive, so only files directly in File are checked,
                        // not those in File\Other or File\Xml.
                        FileInfo[] files = directoryInfo.GetFiles();
                        foreach (FileInfo fileInfo in files)
                        {
                            // A substring match is used, so deleting material "资质" also removes a
                            // file named "企业资质.doc".
                            if (fileInfo.Name.Contains(name))
                            {
                                fileInfo.IsReadOnly = false;
                                fileInfo.Delete();
                            }
                        }
                        // A success message is shown once for each deleted row.
                        SuccessForm("删除成功！");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }

                }
                else
                {
                    MessageBox.Show("没有选中行");
                }

            }

        }
    }
}
