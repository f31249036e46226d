/*
 * Lists the downloadable materials described in ZtbAttachment.xml in a grid and copies a chosen
 * material from the OtherDoc folder to a location the user picks. loadList rebuilds five columns
 * and one row per entry, keeping each entry's file key in a hidden column. The cell-click handler
 * reads that hidden key to find a matching file on disk.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;

namespace TenderApp.ClientForm
{
    public partial class frmZbAttachment : BaseForm
    {
        public frmZbAttachment()
        {
            InitializeComponent();
        }

        private XmlBLL xmlBLL = new XmlBLL();
        /// <summary>
        /// Location of the attachment list, under the executable's folder.
        /// </summary>
        private string path = Application.StartupPath + "\\\\File\\\\Xml\\\\ZtbAttachment.xml";
        private void frmZbAttachment_Load(object sender, EventArgs e)
        {
            this.dvList.AutoGenerateColumns = false;
            loadList();
        }

        private void loadList()
        {
            // Rows and columns are both cleared, so a repeated call does not stack duplicate
            // columns.
            this.dvList.Rows.Clear();
            this.dvList.Columns.Clear();

            IList<Data> list = xmlBLL.GetZtbAttachment(path, "field");
            // Column order is fixed: the width settings below and the click handler address
            // columns by index 0 to 4.
            this.dvList.Columns.Add("no", "序号");
            this.dvList.Columns.Add("name", "材料名称");
            this.dvList.Columns.Add("isneed", "是否必需");
            this.dvList.Columns.Add("downLoad", "下载");
            this.dvList.Columns.Add("file", "文件名");
            // With no entries, only the headers are shown.
            if (list != null && list.Count > 0)
            {
                // Serial numbers start at 1, in list order.
                var i = 0;
                DataGridViewRow row;
                DataGridViewCell cell;
                foreach (Data t in list)
                {
                    i++;
                    row = new DataGridViewRow();
                    cell = new DataGridViewTextBoxCell();
                    cell.Value = i;
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = t.Name;
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = t.message;
                    row.Cells.Add(cell);

                    cell = new DataGridViewButtonCell();
                    cell.Value = "下载";
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = t.file;
                    row.Cells.Add(cell);

                    this.dvList.Rows.Add(row);
                }
            }
            this.dvList.Columns[0].Width = 80;
            this.dvList.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dvList.Columns[1].Width = 750;
            this.dvList.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;


            this.dvList.Columns[2].Width = 200;
            this.dvList.Columns[2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            this.dvList.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dvList.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // The hidden column holds the lookup key used when a download button is clicked.
            this.dvList.Columns[4].Visible = false;
        }

        private void dvList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A header click has no row.
                if (e.RowIndex < 0)
                {
                    return;
                }

                DataGridViewCell cell = this.dvList.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // This is read for every clicked cell, not only the button; a null key throws here
                // and ends in the catch below.
                string value = this.dvList.Rows[e.RowIndex].Cells[4].Value.ToString();

                // Only the button in column 3 starts a download.
                if (cell is DataGridViewButtonCell && cell.ColumnIndex == 3)
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    string strDoc = Application.StartupPath + "\\File\\OtherDoc\\";
                    DirectoryInfo dic = new DirectoryInfo(strDoc);
                    FileInfo[] files = dic.GetFiles();
                    FileInfo fi = null;
                    // Every file whose name contains the key matches, and a later match replaces
                    // an earlier one, so the last match in the listing wins.
                    foreach (FileInfo temp in files)
                    {
                        if (temp.Name.Contains(value))
                        {
                            // Two keys get fixed default save names, and any other non-empty key
                            // is offered under its own name. The filter keeps the source file's
                            // extension, so a matching .xlsx gives (*.xlsx)|*.xlsx.
                            if (value == "清单列表-ZB")
                            {
                                fi = temp;
                                sfd.FileName = "工程量清单";
                                sfd.Filter = "(*" + temp.Extension + ")|*" + temp.Extension;
                            }
                            else if (value == "图纸文件-ZB")
                            {
                                fi = temp;
                                sfd.FileName = "图纸文件";
                                sfd.Filter = "(*" + temp.Extension + ")|*" + temp.Extension;
                            }
                            else if (value != null && value != "")
                            {
                                fi = temp;
                                sfd.FileName = value;
                                sfd.Filter = "(*" + temp.Extension + ")|*" + temp.Extension;
                            }
                           
                        }

                    }
                    // An empty key matches every file through Contains, but none of the branches
                    // above accepts it, so it also ends here as a missing file.
                    if (fi == null)
                    {
                        sfd.Dispose();
                        AlertForm("文件不存在！");
                        return;
                    }
                    if (DialogResult.OK == sfd.ShowDialog())
                    {

                        if (fi != null)
                        {
                            string path = sfd.FileName;
                            // Overwrite is allowed, so an existing file at the chosen target is
                            // replaced.
                            fi.CopyTo(path, true);
                            SuccessForm("下载成功！");


                        }
                    }
                    sfd.Dispose();

                }

            }
            catch (Exception ex)
            {
                WriteLog(ex);
                // Any failure, including copy errors, is logged and reported with a generic
                // message.
                AlertForm("程序出错，请稍后再试！");
            }
        }
    }
}
