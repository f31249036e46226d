/*
 * A dialog for picking one project leader from the company's staff. On Load it fetches the staff
 * list from the backup web API with an hour-based token and keeps it in lst. BindGrid then builds
 * the grid's columns and rows by hand. The query button filters lst locally by a name substring
 * and rebuilds the grid without a new request. The add button takes the first ticked row, stores
 * its RecID and Name in PrjID and PrjName, and closes with DialogResult.OK so the caller can read
 * both properties.
 */
using TenderApp.ClientForm;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BiddingApp.Entity;
using BiddingApp.BLL;

namespace TenderApp.ClientForm
{
    public class SelectPrjManager : BaseForm
    {
        private Panel panel1;
        private Button btnAdd;
        private Button btnSelect;
        private TextBox txtPrjManagerName;
        private Label label1;
        private DataGridView dvList;
        /// <summary>
        /// Set on Load to TenderInfo.xml in the File\Xml folder under the startup path.
        /// </summary>
        private string path = "";
        private System.ComponentModel.IContainer components = null;

        public SelectPrjManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Name of the person accepted by btnAdd_Click, read by the caller once the dialog returns
        /// OK.
        /// </summary>
        public string PrjName { get; set; }

        /// <summary>
        /// RecID of the accepted person; btnAdd_Click treats null as nothing chosen.
        /// </summary>
        public string PrjID { get; set; }
        XmlBLL xmlBLL = new XmlBLL();

        /// <summary>
        /// Full staff list from Load, filtered by the search without refetching; stays null if the
        /// reply was empty.
        /// </summary>
        List<PrjManager> lst = null;
        private void SelectPrjManager_Load(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            path = Application.StartupPath + "\\File\\Xml\\TenderInfo.xml";

            // The key is the current local time cut to the hour in the form yyyyMMddHH, so the
            // token changes each hour; it is appended to a fixed string and passed through
            // JSONHelper.EncBase64.
            string keycode = DateTime.Now.ToString("yyyyMMddHH");
            string token = JSONHelper.EncBase64("YOUR_TOKEN_SECRET" + keycode);

            string apiurl = Common.GetBackupUrlPath() + "TenderCompany/GetPersonByCompany?companyId=" + this.departId() + "&token=" + token;
            string result = Common.GetResponseByGet(apiurl);

            // On an empty reply the grid stays empty and lst stays null, so the query button then
            // does nothing.
            if (result.Length == 0)
            {
                this.AlertForm("获取数据为空值，请确保网络正常后，重新打开。");
                this.Cursor = Cursors.Arrow;
            }
            else
            {
                // A reply that parses to null makes BindGrid close the dialog.
                lst = Common.GetObject<List<BiddingApp.Entity.PrjManager>>(result);
                BindGrid(lst);
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        private void BindGrid(List<PrjManager> listPerson)
        {
            if (listPerson == null)
            {
                Close();
            }
            else
            {
                dvList.AllowUserToResizeColumns = true;
                dvList.AutoGenerateColumns = false;

                // Clearing the columns also removes all rows, so each call fully replaces the
                // previous grid.
                dvList.Columns.Clear();

                // These column names are the keys btnAdd_Click uses to read check, RecID and Name.
                dvList.Columns.Add("check", "选择");
                dvList.Columns.Add("RecID", "ID");
                dvList.Columns.Add("Name", "姓名");
                dvList.Columns.Add("Sex", "性别");
                dvList.Columns.Add("CNEMPFUNCTION", "职称");
                dvList.Columns.Add("CNPOSITIONID", "职位");
                dvList.Columns.Add("IDCardNo", "身份证号");

                foreach (PrjManager pre in listPerson)
                {
                    // Cells are added in column order; the checkbox starts as false so every row
                    // has a check value.
                    DataGridViewRow row = new DataGridViewRow();

                    DataGridViewCell cbcel = new DataGridViewCheckBoxCell();
                    cbcel.Value = false;
                    row.Cells.Add(cbcel);

                    DataGridViewCell celID = new DataGridViewTextBoxCell();
                    celID.Value = pre.RecID;
                    row.Cells.Add(celID);

                    DataGridViewCell celName = new DataGridViewTextBoxCell();
                    celName.Value = pre.Name;
                    row.Cells.Add(celName);

                    DataGridViewCell celSex = new DataGridViewTextBoxCell();
                    celSex.Value = pre.Sex;
                    row.Cells.Add(celSex);

                    DataGridViewCell celEmp = new DataGridViewTextBoxCell();
                    celEmp.Value = pre.CNEMPFUNCTION;
                    row.Cells.Add(celEmp);

                    DataGridViewCell celPosition = new DataGridViewTextBoxCell();
                    celPosition.Value = pre.CNPOSITIONID;
                    row.Cells.Add(celPosition);

                    DataGridViewCell celIdco = new DataGridViewTextBoxCell();
                    celIdco.Value = pre.IDCardNo;
                    row.Cells.Add(celIdco);

                    dvList.Rows.Add(row);
                }
                // Widths by index: 0 is check, 3 Sex, 2 Name, 5 CNPOSITIONID, 6 IDCardNo; index 1
                // is RecID, hidden but still read on add.
                dvList.Columns[0].Width = 40;
                dvList.Columns[3].Width = 40;
                dvList.Columns[2].Width = 100;
                dvList.Columns[5].Width = 100;
                dvList.Columns[6].Width = 100;
                dvList.Columns[1].Visible = false;
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (lst != null)
            {
                // A blank or whitespace-only name only shows a prompt and leaves the current grid
                // as it is.
                if (string.IsNullOrEmpty(txtPrjManagerName.Text.Trim()))
                {
                    AlertForm("请输入需查询的名称。");
                }
                else
                {
                    // Matching is a case-sensitive substring test on Name; for each matching
                    // person the grid is rebuilt with all matches.
                    bool found = false;
                    foreach (PrjManager ttr in lst)
                    {
                        if (ttr.Name.IndexOf(txtPrjManagerName.Text.Trim()) != -1)
                        {
                            found = true;
                            BindGrid(lst.FindAll(m => m.Name.IndexOf(txtPrjManagerName.Text.Trim()) > -1));

                        }
                    }
                    if (!found)
                    {
                        AlertForm("在列表中未查询出匹配的数据。");
                    }
                }
            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The loop stops at the first ticked row, so later ticks are ignored.
            for (int i = 0; i < dvList.Rows.Count; i++)
            {

                // The check value must be non-null and parse as true through Convert.ToBoolean.
                if (dvList.Rows[i].Cells["check"].Value != null)
                    if (dvList.Rows[i].Cells["check"].Value.ToString().Length > 0 && Convert.ToBoolean(dvList.Rows[i].Cells["check"].Value.ToString()))
                    {
                        PrjID = dvList.Rows[i].Cells["RecID"].Value.ToString();

                        PrjName = dvList.Rows[i].Cells["Name"].Value.ToString();
                        break;
                    }
            }

            // Null means no ticked row has been accepted.
            if (PrjID == null)
            {
                this.AlertForm("请选择一条记录。");
            }
            else
            {
                // OK tells the caller that PrjID and PrjName hold the chosen person.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;

                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dvList = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.txtPrjManagerName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dvList)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dvList
            // 
            this.dvList.AllowUserToAddRows = false;
            this.dvList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvList.Location = new System.Drawing.Point(0, 42);
            this.dvList.Name = "dvList";
            this.dvList.RowHeadersVisible = false;
            this.dvList.RowTemplate.Height = 23;
            this.dvList.Size = new System.Drawing.Size(538, 310);
            this.dvList.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnSelect);
            this.panel1.Controls.Add(this.txtPrjManagerName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(538, 42);
            this.panel1.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(323, 9);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "添 加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(214, 10);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "查 询";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // txtPrjManagerName
            // 
            this.txtPrjManagerName.Location = new System.Drawing.Point(47, 11);
            this.txtPrjManagerName.Name = "txtPrjManagerName";
            this.txtPrjManagerName.Size = new System.Drawing.Size(121, 21);
            this.txtPrjManagerName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "姓名";
            // 
            // SelectPrjManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(538, 352);
            this.Controls.Add(this.dvList);
            this.Controls.Add(this.panel1);
            this.Name = "SelectPrjManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择项目负责人";
            this.Load += new System.EventHandler(this.SelectPrjManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dvList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
