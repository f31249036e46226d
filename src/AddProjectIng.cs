/*
 * Lets the user tick projects fetched from the backup server for the company's last five years and
 * merges the ticked ones into a list supplied by the caller. The constructor stores that list.
 * Load builds a checkbox column and read-only text columns from an XML column definition, then
 * binds the server's JSON. OK copies the stored list, adds each ticked row whose ID is not already
 * present, passes the result to the owning CompanyProjectIng form through rebind, and closes. The
 * form must be shown with a CompanyProjectIng as Owner, or the cast in OK fails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 增加在建项目：勾选服务器上的近五年在建项目，合并到已有列表
    /// </summary>
    public class AddProjectIng : BaseForm
    {
        private Panel panel1;
        private Button btnOK;
        private DataGridView dgvProject;
        /// <summary>
        /// Caller's list of projects already chosen; it is only read here, because OK builds a new
        /// list from a copy of it.
        /// </summary>
        List<TenderProjectInfo> lstExist;

        public AddProjectIng(List<TenderProjectInfo> existing)
        {
            InitializeComponent();
            lstExist = existing;
        }

        private void AddProjectIng_Load(object sender, EventArgs e)
        {
            // Turned off so that only the columns added below appear; binding would otherwise add
            // a column for every property.
            dgvProject.AutoGenerateColumns = false;
            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
            check.HeaderText = "选择";
            // The checkbox column is index 0, which OK reads to find ticked rows.
            dgvProject.Columns.Add(check);
            // Each field supplies a bound property name (Name) and a header text (Value).
            foreach (Data obj in _xmlBll.getTitle(getFilePath("File\\Xml\\SelectLastFiveYearProjInfo.xml"), "field"))
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.HeaderText = obj.Value;
                column.DataPropertyName = obj.Name;
                column.ReadOnly = true;
                dgvProject.Columns.Add(column);
            }
            // Index 1 is the first XML-defined column, because index 0 is the checkbox column.
            dgvProject.Columns[1].Visible = false;
            // GetResponseByGet returns "" on any failure, so the length check covers network
            // errors as well as an empty reply.
            string str = Common.GetResponseByGet(Common.GetBackupUrlPath() + "TenderProject/GetCurrentInfoByYear?companyId=" + departId() + "&years=5");
            if (str.Length == 0)
            {
                AlertForm("当前未获取到公司的相关信息，请确保该公司信息已经存在，或重新操作。");
                return;
            }
            dgvProject.DataSource = Common.GetObject<List<TenderProjectInfo>>(str);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Works on a copy so the caller's list is unchanged until rebind. A null list is
            // treated as empty.
            List<TenderProjectInfo> list = new List<TenderProjectInfo>(lstExist ?? new List<TenderProjectInfo>());
            foreach (DataGridViewRow row in dgvProject.Rows)
            {
                TenderProjectInfo info = (TenderProjectInfo)row.DataBoundItem;
                // An unticked cell has a null value, which Convert.ToBoolean turns into false. The
                // ID check stops a project that is already in the list from being added twice.
                if (Convert.ToBoolean(row.Cells[0].Value) && !list.Exists(p => p.ID == info.ID))
                {
                    list.Add(info);
                }
            }
            ((CompanyProjectIng)this.Owner).rebind(list);
            this.Close();
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.dgvProject = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProject)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(900, 44);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(10, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 28);
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // dgvProject
            // 
            this.dgvProject.AllowUserToAddRows = false;
            this.dgvProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvProject.Name = "dgvProject";
            // 
            // AddProjectIng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.dgvProject);
            this.Controls.Add(this.panel1);
            this.Name = "AddProjectIng";
            this.Text = "增加在建项目";
            this.Load += new System.EventHandler(this.AddProjectIng_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProject)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
