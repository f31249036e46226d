/*
 * A dialog that lists company staff fetched from the backup web API, filtered by a typed name, and
 * lets the user tick people to add as main project staff. Load and the query button both call
 * BindGrid, which rebinds the grid from a fresh server reply. The add button turns each ticked row
 * into a People item and skips anyone whose id is already in lstExist. It then appends lstExist,
 * writes the combined list to Appoint.xml and hands it to the owning ProjectMainPeople form
 * through proData. The caller sets Owner to that form and passes the existing list through the
 * second constructor.
 */
using BiddingApp.Entity;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BiddingApp.BLL;
namespace TenderApp.ClientForm
{
    public class SelectMainPeople : BaseForm
    {
        /// <summary>
        /// People already chosen by the caller, used by btnAdd_Click to skip repeated ids and
        /// appended after the new picks; the parameterless constructor leaves it null.
        /// </summary>
        private List<People> lstExist;
        private Panel panel1;
        private Button btnAdd;
        private Button btnSelect;
        private TextBox txtPrjManagerName;
        private Label label1;
        private DataGridView dgvSelectManager;
        private DataGridViewCheckBoxColumn check;
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn age;
        private DataGridViewTextBoxColumn career;
        private DataGridViewTextBoxColumn empfunction;
        private DataGridViewTextBoxColumn time;
        private System.ComponentModel.IContainer components = null;

        public SelectMainPeople()
        {
            InitializeComponent();
        }
        public SelectMainPeople(List<People> lsts)
        {
            InitializeComponent();
            lstExist = lsts;
        }
        /// <summary>
        /// 打开本窗体的子窗体（主窗体中显示的人员界面）。mono的ShowDialog会把Form.Owner换成当前激活的顶层窗体（主窗体），所以调用方设置的Owner另存在这里
        /// </summary>
        public new Form Owner { get; set; }

        /// <summary>
        /// Writes the combined selection to the XML file when the add button is clicked.
        /// </summary>
        XmlBLL xmlBLL = new XmlBLL();
        /// <summary>
        /// 查询人员列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectMainPeople_Load(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Replaced with a new list on every add click, so it only ever holds the result of the
        /// latest click.
        /// </summary>
        private List<People> lst = new List<People>();

        /// <summary>
        /// 绑定人员信息
        /// </summary>
        private void BindGrid()
        {
            // The columns are declared in InitializeComponent and bound by DataPropertyName, so
            // automatic generation is turned off to avoid a second set of columns.
            dgvSelectManager.AutoGenerateColumns = false;

            // The query sends the company id from departId and the trimmed name box text, escaped
            // for the URL; a blank box sends an empty name.
            string apiurl = Common.GetBackupUrlPath() + "tendercompany/GetPersonByCompany?companyId=" + this.departId() + "&name=" + Uri.EscapeDataString(txtPrjManagerName.Text.Trim());
            string result = Common.GetResponseByGet(apiurl);
            // An empty reply only shows a message; parsing and binding still run after it.
            if (result.Length == 0)
            {
                this.AlertForm("当前未获取到人员的相关信息，请确保人员信息已经存在，或重新操作。");
            }
            // Whatever GetObject returns becomes the grid's DataSource and replaces the previous
            // rows.
            List<BiddingApp.Entity.People> listPerson = Common.GetObject<List<BiddingApp.Entity.People>>(result);
            dgvSelectManager.DataSource = listPerson;
        }

        /// <summary>
        /// 查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Starting empty keeps repeated clicks from piling up entries.
                lst = new List<People>();
                if (dgvSelectManager.Rows.Count > 0)
                {
                    string path = Application.StartupPath + "\\File\\Xml\\Appoint.xml";

                    if (dgvSelectManager.Rows.Count > 0)
                    {
                        for (int i = 0; i < dgvSelectManager.Rows.Count; i++)
                        {
                            // EditedFormattedValue includes a tick the user has made while the
                            // cell is still being edited; only rows whose value reads "True" are
                            // taken.
                            string checkValue = dgvSelectManager.Rows[i].Cells[0].EditedFormattedValue.ToString();
                            if (checkValue == "True")
                            {

                                People item = new People();
                                // Cells are read by index, matching the column order check, id,
                                // name, age, career, empfunction, time set in InitializeComponent;
                                // a null cell becomes an empty string.
                                item.id = dgvSelectManager.Rows[i].Cells[1].Value == null ? "" : dgvSelectManager.Rows[i].Cells[1].Value.ToString();//标识码
                                item.name = dgvSelectManager.Rows[i].Cells[2].Value == null ? "" : dgvSelectManager.Rows[i].Cells[2].Value.ToString();//姓名
                                item.age = dgvSelectManager.Rows[i].Cells[3].Value == null ? "" : dgvSelectManager.Rows[i].Cells[3].Value.ToString();//年龄
                                item.career = dgvSelectManager.Rows[i].Cells[4].Value == null ? "" : dgvSelectManager.Rows[i].Cells[4].Value.ToString();//拟定职务
                                item.empfunction = dgvSelectManager.Rows[i].Cells[5].Value == null ? "" : dgvSelectManager.Rows[i].Cells[5].Value.ToString();//技术职称

                                item.time = dgvSelectManager.Rows[i].Cells[6].Value == null ? "" : dgvSelectManager.Rows[i].Cells[6].Value.ToString();//资历

                                // Each new person gets a fresh file name made of a GUID without
                                // hyphens plus .htm.
                                item.filepath = Guid.NewGuid().ToString().Replace("-", "") + ".htm";

                                // Fields not shown in the grid start as empty strings.
                                item.sex = "";//性别
                                item.shool = "";//毕业学校
                                item.zhuanye = "";//专业             

                                item.zhuceno = "";//注册资格证
                                item.zhenshuno = "";//执业证书
                                item.jinchangdata = "";//投入本工程的时间

                                // A ticked person whose trimmed id equals the id of someone in
                                // lstExist is not added again.
                                bool isSelect = true;
                                foreach (People p in lstExist)
                                {
                                    if (p.id.Equals(item.id.Trim()))
                                    {
                                        isSelect = false;
                                    }
                                }

                                // With an empty lstExist the loop leaves isSelect true anyway, so
                                // the count test only short-circuits.
                                if (lstExist.Count == 0 || isSelect)
                                {
                                    lst.Add(item);
                                }
                            }
                        }
                    }
                    // The cast reads the Owner property declared above, not Form.Owner; an Owner
                    // of another type throws here and the catch below reports it.
                    ProjectMainPeople pmp = ((ProjectMainPeople)this.Owner);
                    // New picks come first, then the existing people: two new and three existing
                    // give five entries in that order.
                    lst.AddRange(lstExist);
                    xmlBLL.CreateAppoint(path, lst, false);
                    // The file is written before the owner is updated, so a failed write skips
                    // proData and keeps the dialog open.
                    pmp.proData(lst);
                    this.Close();
                }
                else
                {
                    // Reached when the grid has no rows at all, for example after an empty query.
                    AlertForm("数据不存在，无法进行操作！");
                }

            }
            catch (Exception ex)
            {
                // Any exception in the add steps is logged and shown as a generic message, and the
                // dialog stays open.
                WriteLog(ex);
                AlertForm("程序出错，请稍后再试！");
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

        /// <summary>
        /// The id column is hidden but btnAdd_Click still reads it at cell index 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvSelectManager = new System.Windows.Forms.DataGridView();
            this.check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.age = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.career = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.empfunction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.txtPrjManagerName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectManager)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSelectManager
            // 
            this.dgvSelectManager.AllowUserToAddRows = false;
            this.dgvSelectManager.AllowUserToResizeColumns = false;
            this.dgvSelectManager.AllowUserToResizeRows = false;
            this.dgvSelectManager.BackgroundColor = System.Drawing.Color.White;
            this.dgvSelectManager.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelectManager.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.check,
            this.id,
            this.name,
            this.age,
            this.career,
            this.empfunction,
            this.time});
            this.dgvSelectManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelectManager.Location = new System.Drawing.Point(0, 42);
            this.dgvSelectManager.Name = "dgvSelectManager";
            this.dgvSelectManager.RowHeadersVisible = false;
            this.dgvSelectManager.RowTemplate.Height = 23;
            this.dgvSelectManager.Size = new System.Drawing.Size(595, 335);
            this.dgvSelectManager.TabIndex = 2;
            // 
            // check
            // 
            this.check.HeaderText = "选择";
            this.check.Name = "check";
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "序号";
            this.id.Name = "id";
            this.id.Visible = false;
            // 
            // name
            // 
            this.name.DataPropertyName = "name";
            this.name.HeaderText = "姓名";
            this.name.Name = "name";
            // 
            // age
            // 
            this.age.DataPropertyName = "age";
            this.age.HeaderText = "年龄";
            this.age.Name = "age";
            // 
            // career
            // 
            this.career.DataPropertyName = "career";
            this.career.HeaderText = "拟在本项目中担任的职务";
            this.career.Name = "career";
            // 
            // empfunction
            // 
            this.empfunction.DataPropertyName = "empfunction";
            this.empfunction.HeaderText = "技术职称";
            this.empfunction.Name = "empfunction";
            // 
            // time
            // 
            this.time.DataPropertyName = "time";
            this.time.HeaderText = "资历(年)";
            this.time.Name = "time";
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
            this.panel1.Size = new System.Drawing.Size(595, 42);
            this.panel1.TabIndex = 1;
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
            // SelectMainPeople
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 377);
            this.Controls.Add(this.dgvSelectManager);
            this.Controls.Add(this.panel1);
            this.Name = "SelectMainPeople";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "现在主要人员";
            this.Load += new System.EventHandler(this.SelectMainPeople_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectManager)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
