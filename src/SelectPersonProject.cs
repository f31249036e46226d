/*
 * A dialog that loads one person's project experience from the backup web API and lets the user
 * tick entries to hand back. The id given to the constructor is sent as RecID by DataBind, which
 * runs on Load. The ticked rows are rebuilt as Experience objects and passed to the owning
 * Infomations form through peoplePro, after which the dialog closes. The caller sets Owner to an
 * Infomations form before showing it.
 */
using BiddingApp.BLL;
using BiddingApp.Entity;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TenderApp.ClientForm
{
    public class SelectPersonProject : BaseForm
    {
        private Panel panel1;
        private DataGridView dgvpro;
        private Button btnSelected;
        private DataGridViewCheckBoxColumn check;
        private DataGridViewTextBoxColumn projectid;
        private DataGridViewTextBoxColumn begintime;
        private DataGridViewTextBoxColumn duty;
        private DataGridViewTextBoxColumn prjname;
        private DataGridViewTextBoxColumn tel;
        private System.ComponentModel.IContainer components = null;

        public SelectPersonProject()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Sent as RecID in the query; stays empty when the parameterless constructor is used.
        /// </summary>
        private string PK = "";//人员ID
        private List<Experience> listExper = new List<Experience>();
        public SelectPersonProject(string pk, List<Experience> lst)
        {
            InitializeComponent();
            PK = pk;
            listExper = lst;
        }
        private void SelectPersonProject_Load(object sender, EventArgs e)
        {
            DataBind();
        }

        /// <summary>
        /// 绑定业绩
        /// </summary>
        public void DataBind()
        {
            dgvpro.AutoGenerateColumns = false;

            string apiurl = Common.GetBackupUrlPath() + "TenderCompany/GetPersonExper?RecID=" + PK;
            string result = Common.GetResponseByGet(apiurl);
            // An empty reply, or one that parses to null or to no entries, returns early and
            // leaves the grid without a data source.
            if (result.Length == 0)
            {
                return;
            }
            List<BiddingApp.Entity.Experience> expList = Common.GetObject<List<BiddingApp.Entity.Experience>>(result);
            if (expList == null || expList.Count == 0)
            {
                return;
            }
            List<BiddingApp.Entity.Experience> ListProjectexper = new List<BiddingApp.Entity.Experience>();
            foreach (BiddingApp.Entity.Experience exp in expList)
            {
                // Every T in the time text becomes a space, so a value shaped like
                // yyyy-MM-ddTHH:mm:ss is shown as yyyy-MM-dd HH:mm:ss.
                exp.begintime = exp.begintime.Replace("T", " ");
                ListProjectexper.Add(exp);
            }
            dgvpro.DataSource = ListProjectexper;
        }

        /// <summary>
        /// 选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelected_Click(object sender, EventArgs e)
        {
            List<Experience> expList = new List<Experience>();
            if (dgvpro.Rows.Count > 0)
            {
                for (int i = 0; i < dgvpro.Rows.Count; i++)
                {
                    // EditedFormattedValue includes a tick still in edit mode; only rows reading
                    // "True" are collected.
                    string checkValue = dgvpro.Rows[i].Cells[0].EditedFormattedValue.ToString();

                    if (checkValue == "True")
                    {
                        Experience exper = new Experience();
                        // Cells are read by column name, so the hidden projectid column supplies
                        // the id; null cells become empty strings.
                        exper.id = dgvpro.Rows[i].Cells["projectid"].Value == null ? "" : dgvpro.Rows[i].Cells["projectid"].Value.ToString();
                        exper.begintime = dgvpro.Rows[i].Cells["begintime"].Value == null ? "" : dgvpro.Rows[i].Cells["begintime"].Value.ToString();
                        exper.duty = dgvpro.Rows[i].Cells["duty"].Value == null ? "" : dgvpro.Rows[i].Cells["duty"].Value.ToString();
                        exper.prjname = dgvpro.Rows[i].Cells["prjname"].Value == null ? "" : dgvpro.Rows[i].Cells["prjname"].Value.ToString();
                        exper.tel = dgvpro.Rows[i].Cells["tel"].Value == null ? "" : dgvpro.Rows[i].Cells["tel"].Value.ToString();

                        expList.Add(exper);
                    }
                }
            }
            // Runs even when nothing is ticked, so the owner then receives an empty list; an Owner
            // that is not an Infomations makes the cast throw.
            Infomations ifs = ((Infomations)this.Owner);
            ifs.peoplePro(expList);
            this.Close();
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
            this.dgvpro = new System.Windows.Forms.DataGridView();
            this.check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.projectid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.begintime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.duty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prjname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSelected = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvpro)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvpro
            // 
            this.dgvpro.AllowUserToAddRows = false;
            this.dgvpro.AllowUserToResizeRows = false;
            this.dgvpro.BackgroundColor = System.Drawing.Color.White;
            this.dgvpro.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvpro.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.check,
            this.projectid,
            this.begintime,
            this.duty,
            this.prjname,
            this.tel});
            this.dgvpro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvpro.Location = new System.Drawing.Point(0, 43);
            this.dgvpro.Name = "dgvpro";
            this.dgvpro.RowHeadersVisible = false;
            this.dgvpro.RowTemplate.Height = 23;
            this.dgvpro.Size = new System.Drawing.Size(606, 288);
            this.dgvpro.TabIndex = 1;
            // 
            // check
            // 
            this.check.HeaderText = "选择";
            this.check.Name = "check";
            this.check.Width = 40;
            // 
            // projectid
            // 
            this.projectid.DataPropertyName = "id";
            this.projectid.HeaderText = "业绩编号";
            this.projectid.Name = "projectid";
            this.projectid.Visible = false;
            // 
            // begintime
            // 
            this.begintime.DataPropertyName = "begintime";
            this.begintime.HeaderText = "项目时间";
            this.begintime.Name = "begintime";
            // 
            // duty
            // 
            this.duty.DataPropertyName = "duty";
            this.duty.HeaderText = "职务";
            this.duty.Name = "duty";
            // 
            // prjname
            // 
            this.prjname.DataPropertyName = "prjname";
            this.prjname.HeaderText = "项目名称";
            this.prjname.Name = "prjname";
            // 
            // tel
            // 
            this.tel.DataPropertyName = "tel";
            this.tel.HeaderText = "发包人及联系电话";
            this.tel.Name = "tel";
            this.tel.Width = 200;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSelected);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(606, 43);
            this.panel1.TabIndex = 0;
            // 
            // btnSelected
            // 
            this.btnSelected.Location = new System.Drawing.Point(21, 10);
            this.btnSelected.Name = "btnSelected";
            this.btnSelected.Size = new System.Drawing.Size(75, 23);
            this.btnSelected.TabIndex = 0;
            this.btnSelected.Text = "选 择";
            this.btnSelected.UseVisualStyleBackColor = true;
            this.btnSelected.Click += new System.EventHandler(this.btnSelected_Click);
            // 
            // SelectPersonProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(606, 331);
            this.Controls.Add(this.dgvpro);
            this.Controls.Add(this.panel1);
            this.Name = "SelectPersonProject";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SelectPersonProject";
            this.Load += new System.EventHandler(this.SelectPersonProject_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvpro)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
