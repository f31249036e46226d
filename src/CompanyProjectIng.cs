/*
 * Lists project records stored in an XML file under the startup folder in an editable grid, and
 * can turn a matching HTML page into a PDF. On load the grid gets a checkbox column plus one text
 * column per field the XML describes. DataBind then fills it from the XML, or from a server
 * request for five years of records when the XML has none. Saving reads every row by fixed cell
 * index, rewrites the XML and then rebuilds the HTML table from that XML through pdfhtml. Deleting
 * removes checked rows by ID and rebinds, and lstExist holds the list last bound, which is what
 * the add form receives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using BiddingApp.BLL;
using BiddingApp.Entity;
using System.IO;

namespace TenderApp.ClientForm
{
    public class CompanyProjectIng : BaseForm
    {
        /// <summary>
        /// Field descriptors read from the XML on load; each becomes one text column whose
        /// DataPropertyName binds it to a TenderProjectInfo property.
        /// </summary>
        private IList<Data> list;
        /// <summary>
        /// XML file path read by DataBind; set to a startup-folder path on load and reassigned
        /// through getFilePath by btnDelete_Click.
        /// </summary>
        private string path;

        /// <summary>
        /// Scan state for pdfhtml: Normal copies template lines, Start drops the old table body
        /// after the new rows are written, and End behaves like Normal because only Start is
        /// tested.
        /// </summary>
        private enum isFind
        {
            Normal,
            Start,
            End
        }

        #region 生成PDF文件的方法
        /// <summary>
        /// 生成PDF文件的方法
        /// </summary>
        /// <returns></returns>
        public override bool GeneratePdf(SysMenu sysMenu)
        {
            // Any failure, including a conversion error, is logged, and the method returns false.
            try
            {
                // An empty file name skips conversion yet still returns true; a null File throws,
                // is logged, and the method returns false.
                if (sysMenu.File.Length > 0)
                {

                    string inWordPath = GetPath("File/Html/" + sysMenu.File);

                    string outTxtPath = string.Empty;

                    if (string.IsNullOrEmpty(sysMenu.PdfFile))
                    {
                        // Takes the text before ".htm", so "report.htm" and "report.html" both
                        // give "report.pdf"; a name without ".htm" makes IndexOf return -1,
                        // Substring throws, and the method returns false.
                        outTxtPath = GetPath("File/AllPdf/" + sysMenu.File.Substring(0, sysMenu.File.IndexOf(".htm")) + ".pdf");
                    }
                    else
                    {
                        outTxtPath = GetPath("File/AllPdf/" + sysMenu.PdfFile);
                    }

                    // Creates the output folder before the conversion writes into it.
                    if (!Directory.Exists("File/AllPdf"))
                    {
                        Directory.CreateDirectory("File/AllPdf");
                    }

                    ConvertHtml2PDF(inWordPath, outTxtPath);
                    // Lets the form process pending window messages after the conversion.
                    Application.DoEvents();
                }

            }
            catch (Exception ex)
            {
                WriteLog(ex);
                return false;
            }

            return true;

        }
        #endregion
        /// <summary>
        /// 用来获取最近五个年份的信息
        /// </summary>
        List<TenderProjectInfo> lstExist = new List<TenderProjectInfo>();

        /// <summary>
        /// Single XML helper used for every read, write and delete this form performs.
        /// </summary>
        XmlBLL xmlBLL = new XmlBLL();

        public CompanyProjectIng()
        {
            InitializeComponent();
        }

        private void CompanyProjectIng_Load(object sender, EventArgs e)
        {
            try
            {
                // DataBind reads this field, so it has to be set before the first bind below.
                path = Application.StartupPath + @"\File\Xml\SelectLastFiveYearProjInfo.xml";//XML文件地址
                list = xmlBLL.getTitle(path, "field");
                DataGridViewCheckBoxColumn dgv = new DataGridViewCheckBoxColumn();
                dgv.Name = "check";
                dgv.HeaderText = "选择";
                // Inserting the checkbox at index 0 shifts the data columns to start at index 1,
                // which the fixed cell indexes in btnSave_Click and btnDelete_Click depend on.
                dgvSelectPact.Columns.Insert(0, dgv);
                foreach (Data obj in list)
                {
                    DataGridViewTextBoxColumn textBoxColumn = new DataGridViewTextBoxColumn();
                    textBoxColumn.HeaderText = obj.Value;
                    textBoxColumn.DataPropertyName = obj.Name;
                    textBoxColumn.ReadOnly = obj.ReadOnly;
                    dgvSelectPact.Columns.Add(textBoxColumn);
                }
                // Column 1 comes from the first field descriptor and is hidden; save and delete
                // both read it as the record ID. btnSave_Click expects columns 2 to 15 in the
                // order of its assignments, so reordering fields in the XML changes what is saved
                // where.
                dgvSelectPact.Columns[1].Visible = false;
                dgvSelectPact.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False; //不自动换行
                // Binding comes after the columns exist; DataBind turns off AutoGenerateColumns so
                // only these columns show, each matched to a property by DataPropertyName.
                DataBind();

            }
            catch (Exception ex)
            {
                AlertForm(ex.ToString());
            }

        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void DataBind()
        {

            // This local list hides the field of the same name and holds records, not field
            // descriptors.
            List<TenderProjectInfo> list = xmlBLL.getProjectNodesOfProjectIng(path, "//data");
            if (list.Count > 0)
            {
                dgvSelectPact.AutoGenerateColumns = false;
                dgvSelectPact.DataSource = list;
                lstExist = list;
            }
            else
            {
                dgvSelectPact.AutoGenerateColumns = false;

                //从服务器往回拉去相关的信息
                string responsestr = BiddingApp.BLL.Common.GetResponseByGet(BiddingApp.BLL.Common.GetBackupUrlPath() + "TenderProject/GetCurrentInfoByYear?companyId=" + departId() + "&years=" + 5);
                if (responsestr.Length == 0)
                {
                    // The alert does not stop the method; the empty response still goes to
                    // GetObject below.
                    AlertForm("当前未获取到公司的相关信息，请确保该公司信息已经存在，或重新操作。");
                }
                list = BiddingApp.BLL.Common.GetObject<List<TenderProjectInfo>>(responsestr);
                dgvSelectPact.DataSource = list;
                // Server records are only shown here; they reach the XML when the user clicks
                // Save, which writes every grid row.
                lstExist = list;
            }
        }
       
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // With no rows nothing is written and no message appears.
                if (dgvSelectPact.RowCount > 0)
                {
                    List<TenderProjectInfo> list = new List<TenderProjectInfo>();
                    bool isSave = true;
                    if (dgvSelectPact.Rows.Count > 0)
                    {
                        // Every row is saved, checked or not; the checkbox only matters for
                        // delete.
                        for (int i = 0; i < dgvSelectPact.Rows.Count; i++)
                        {
                            TenderProjectInfo tenderInfo = new TenderProjectInfo();
                            tenderInfo.ID = dgvSelectPact.Rows[i].Cells[1].Value == null ? "" : dgvSelectPact.Rows[i].Cells[1].Value.ToString();
                            tenderInfo.contractno = dgvSelectPact.Rows[i].Cells[2].Value == null ? "" : dgvSelectPact.Rows[i].Cells[2].Value.ToString();
                            tenderInfo.prjaddress = dgvSelectPact.Rows[i].Cells[3].Value == null ? "" : dgvSelectPact.Rows[i].Cells[3].Value.ToString();
                            tenderInfo.SenderName = dgvSelectPact.Rows[i].Cells[4].Value == null ? "" : dgvSelectPact.Rows[i].Cells[4].Value.ToString();
                            tenderInfo.SenderAddress = dgvSelectPact.Rows[i].Cells[5].Value == null ? "" : dgvSelectPact.Rows[i].Cells[5].Value.ToString();
                            tenderInfo.SenderPhone = dgvSelectPact.Rows[i].Cells[6].Value == null ? "" : dgvSelectPact.Rows[i].Cells[6].Value.ToString();
                            // The price is the only converted cell: "1200.50" becomes 1200.50m
                            // under the current culture, while an empty or non-numeric cell throws
                            // before the inner try, so the outer catch shows the generic error
                            // alert.
                            tenderInfo.contractprice = Convert.ToDecimal(dgvSelectPact.Rows[i].Cells[7].Value == null ? "" : dgvSelectPact.Rows[i].Cells[7].Value.ToString());
                            tenderInfo.begintime = dgvSelectPact.Rows[i].Cells[8].Value == null ? "" : dgvSelectPact.Rows[i].Cells[8].Value.ToString();
                            tenderInfo.finishtime = dgvSelectPact.Rows[i].Cells[9].Value == null ? "" : dgvSelectPact.Rows[i].Cells[9].Value.ToString();
                            tenderInfo.BearJob = dgvSelectPact.Rows[i].Cells[10].Value == null ? "" : dgvSelectPact.Rows[i].Cells[10].Value.ToString();
                            tenderInfo.quajudgeresult = dgvSelectPact.Rows[i].Cells[11].Value == null ? "" : dgvSelectPact.Rows[i].Cells[11].Value.ToString();
                            tenderInfo.prjmanager = dgvSelectPact.Rows[i].Cells[12].Value == null ? "" : dgvSelectPact.Rows[i].Cells[12].Value.ToString();
                            tenderInfo.techsuperemp = dgvSelectPact.Rows[i].Cells[13].Value == null ? "" : dgvSelectPact.Rows[i].Cells[13].Value.ToString();
                            tenderInfo.MonitorPhone = dgvSelectPact.Rows[i].Cells[14].Value == null ? "" : dgvSelectPact.Rows[i].Cells[14].Value.ToString();
                            tenderInfo.prjintroduce = dgvSelectPact.Rows[i].Cells[15].Value == null ? "" : dgvSelectPact.Rows[i].Cells[15].Value.ToString();
                            list.Add(tenderInfo);
                        }
                    }
                    try
                    {
                        if (isSave)
                        {
                            string path = Application.StartupPath + @"\File\Xml\SelectLastFiveYearProjInfo.xml";//XML文件地址
                            // The XML is written before pdfhtml runs because pdfhtml reads the
                            // records back from this file, not from the grid.
                            xmlBLL.CreateXmlNodeOfProjectIng(path, "//infos", list);
                            // pdfhtml catches and reports its own errors; no success message
                            // follows if the HTML rebuild fails.
                            if (!pdfhtml())
                            {
                                return;
                            }
                        }

                        SuccessForm("保存成功！");
                    }
                    catch (Exception)
                    {
                        // Catches failures of the XML write; pdfhtml catches and reports its own.
                        AlertForm("保存失败！");
                    }
                }
            }
            catch (Exception)
            {
                AlertForm("程序出错，请稍后再试！");
            }
        }
        /// <summary>
        /// Rebuilds the table in the HTML template from the records in the XML, line by line. Any
        /// line containing "&lt;table" becomes a bare "&lt;table&gt;". At a line containing
        /// "&lt;tbody&gt;", that line is kept, one 14-cell row per record is added, and old lines
        /// are dropped up to the line containing "&lt;/tbody&gt;", which is kept. Copying stops
        /// after the line containing "&lt;/html&gt;", so later lines are lost, and blank lines are
        /// never written. Any error is logged and alerted, and false is returned.
        /// </summary>
        public bool pdfhtml()
        {
            try
            {
                IList<TenderProjectInfo> lstinfo = xmlBLL.getProjectNodesOfProjectIng(getFilePath("\\File\\Xml\\SelectLastFiveYearProjInfo.xml"), "//data");
                StreamReader sr = new StreamReader(getFilePath("\\File\\Html\\SelectedLastFiveYearProjInfo.htm"), Encoding.UTF8);
                isFind isfind = isFind.Normal;
                IList<string> fileContent = new List<string>();
                String strLine = "";
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(strLine) && strLine.IndexOf("</html>") != -1)
                    {
                        fileContent.Add(strLine);
                        break;
                    }
                    // Blank lines land here too and are skipped; in the Start state every line is
                    // dropped except the one holding "</tbody>".
                    if (isfind == isFind.Start || string.IsNullOrEmpty(strLine))
                    {
                        if (!string.IsNullOrEmpty(strLine) && strLine.IndexOf("</tbody>") != -1)
                        {
                            fileContent.Add(strLine);
                            isfind = isFind.End;
                        }

                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strLine) && strLine.IndexOf("<table") != -1)
                        {
                            // The whole line is replaced, so anything else on it is lost; if
                            // "<tbody>" shares that line, the check below no longer sees it and no
                            // rows are inserted.
                            strLine = "<table>";
                        }
                        if (!string.IsNullOrEmpty(strLine) && strLine.IndexOf("<tbody>") != -1)
                        {
                            fileContent.Add(strLine);
                            isfind = isFind.Start;

                            StringBuilder str = null;
                            foreach (TenderProjectInfo obj in lstinfo)
                            {
                                // Cell order must match the template's header columns; the ID is
                                // not written.
                                str = new StringBuilder("<tr>");
                                str.Append("<td>" + obj.contractno + "</td>");
                                str.Append("<td>" + obj.prjaddress + "</td>");
                                str.Append("<td>" + obj.SenderName + "</td>");
                                str.Append("<td>" + obj.SenderAddress + "</td>");
                                str.Append("<td>" + obj.SenderPhone + "</td>");
                                // Formatted with the current culture, so 1200.50m may appear as
                                // "1200.50" or "1200,50".
                                str.Append("<td>" + obj.contractprice.ToString() + "</td>");
                                str.Append("<td>" + obj.begintime + "</td>");
                                str.Append("<td>" + obj.finishtime + "</td>");
                                str.Append("<td>" + obj.BearJob + "</td>");
                                str.Append("<td>" + obj.quajudgeresult + "</td>");
                                str.Append("<td>" + obj.prjmanager + "</td>");
                                str.Append("<td>" + obj.techsuperemp + "</td>");
                                str.Append("<td>" + obj.MonitorPhone + "</td>");
                                str.Append("<td>" + obj.prjintroduce + "</td>");
                                str.Append("</tr>");
                                fileContent.Add(str.ToString());
                            }
                        }
                        else
                        {
                            fileContent.Add(strLine);
                        }
                    }
                }
                // The reader must be closed before the same file can be deleted and rewritten.
                sr.Close();
                if (File.Exists(getFilePath("\\File\\Html\\SelectedLastFiveYearProjInfo.htm")))
                {
                    // Deleting first matters because FileInfo.OpenWrite does not truncate; shorter
                    // content written over the old file would leave its tail behind.
                    File.Delete(getFilePath("\\File\\Html\\SelectedLastFiveYearProjInfo.htm"));
                }
                FileInfo fi = new FileInfo(getFilePath("\\File\\Html\\SelectedLastFiveYearProjInfo.htm"));
                using (FileStream fs = fi.OpenWrite())
                {
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    foreach (String str in fileContent)
                    {
                        sw.WriteLine(str);
                    }
                    sw.Flush();
                    sw.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteLog(ex);
                AlertForm("程序出错，请稍后再试！");
                // A false result tells btnSave_Click to skip its success message.
                return false;
            }
        }


        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Hands the add form the list currently bound; btnAdd is hidden by the designer, so
            // this runs only if the button is made visible.
            AddProjectIng addPact = new AddProjectIng(lstExist);
            addPact.Owner = this;
            addPact.Show();
        }

        /// <summary>
        /// Replaces the grid's rows and lstExist with the given list. DataSource is cleared first
        /// so the grid rebinds even when the same list instance is passed back; the Fill sizing set
        /// here is not set on load.
        /// </summary>
        public void rebind(List<TenderProjectInfo> list)
        {
            dgvSelectPact.DataSource = null;
            dgvSelectPact.AutoGenerateColumns = false;
            dgvSelectPact.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvSelectPact.DataSource = list;
            lstExist = list;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Resets the field that DataBind reads at the end of this method.
            path = getFilePath(@"File\Xml\SelectLastFiveYearProjInfo.xml");
            dgvSelectPact.AllowUserToDeleteRows = true;
            List<string> ids = new List<string>();
            if (dgvSelectPact.Rows.Count > 0)
            {
                for (int i = 0; i < dgvSelectPact.Rows.Count; i++)
                {
                    // EditedFormattedValue includes a tick still being edited, so a box just
                    // clicked counts; its text is "True" when checked.
                    string check = dgvSelectPact.Rows[i].Cells[0].EditedFormattedValue.ToString();
                    if (check.Equals("True"))
                    {
                        // The ID comes from hidden column 1 and must not be null.
                        ids.Add(dgvSelectPact.Rows[i].Cells[1].Value.ToString());
                    }
                }
            }
            if (ids.Count > 0)
            {
                // Declining deletes nothing, but the grid is still rebound from the XML below,
                // discarding unsaved edits.
                if (ConfirmForm("是否删除?"))
                {
                    foreach (string nodeID in ids)
                    {
                        xmlBLL.DeleteXmlNode(path, nodeID);
                    }
                }
            }
            else
            {
                AlertForm("请选择要删除的数据");
                return;
            }
            // If the deletions emptied the XML, DataBind falls back to the server fetch and shows
            // those records again.
            DataBind();
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.DataGridView dgvSelectPact;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid docks below the button panel, user-added rows are off so
        /// Rows.Count counts only bound records, and btnAdd starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.dgvSelectPact = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectPact)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(598, 41);
            this.panel1.TabIndex = 0;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(102, 7);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "删 除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(304, 7);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "新 增";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(12, 7);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保 存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // dgvSelectPact
            // 
            this.dgvSelectPact.AllowUserToAddRows = false;
            this.dgvSelectPact.AllowUserToDeleteRows = false;
            this.dgvSelectPact.AllowUserToResizeColumns = false;
            this.dgvSelectPact.AllowUserToResizeRows = false;
            this.dgvSelectPact.BackgroundColor = System.Drawing.Color.White;
            this.dgvSelectPact.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvSelectPact.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelectPact.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelectPact.Location = new System.Drawing.Point(0, 41);
            this.dgvSelectPact.Name = "dgvSelectPact";
            this.dgvSelectPact.RowHeadersVisible = false;
            this.dgvSelectPact.RowTemplate.Height = 23;
            this.dgvSelectPact.Size = new System.Drawing.Size(598, 327);
            this.dgvSelectPact.TabIndex = 1;
            // 
            // CompanyProjectIng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 368);
            this.Controls.Add(this.dgvSelectPact);
            this.Controls.Add(this.panel1);
            this.Name = "CompanyProjectIng";
            this.Text = "CompanyProjectIng";
            this.Load += new System.EventHandler(this.CompanyProjectIng_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectPact)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
