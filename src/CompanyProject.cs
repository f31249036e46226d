/*
 * Shows completed similar projects read from CompletePro.xml in a read-only grid. Load maps each
 * data element's attributes onto a ProjectInfo by property name and calls rebind. The select
 * button opens SelectCompanyProject with the current list and this form as Owner. rebind is
 * public, so an owned form can push back a new list. It swaps the list, rebinds the grid and
 * relabels the generated columns by position from ProjectInfo.xml.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using BiddingApp.Entity;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 近年完成的类似项目（File\Xml\CompletePro.xml）
    /// </summary>
    public class CompanyProject : BaseForm
    {
        private Panel panel1;
        private Button btnSelect;
        private DataGridView dgvProject;
        /// <summary>
        /// The list currently bound to the grid; rebind replaces it.
        /// </summary>
        List<ProjectInfo> rows = new List<ProjectInfo>();

        public CompanyProject()
        {
            InitializeComponent();
        }

        private void CompanyProject_Load(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load throws here if the file is missing, unlike XmlBLL's Load, which
            // falls back to an empty root.
            doc.Load(getFilePath("File\\Xml\\CompletePro.xml"));
            foreach (XmlElement node in doc.SelectNodes("//data"))
            {
                ProjectInfo info = new ProjectInfo();
                foreach (var prop in typeof(ProjectInfo).GetProperties())
                {
                    // GetAttribute returns "" for an absent attribute, so unset values become
                    // empty strings.
                    prop.SetValue(info, node.GetAttribute(prop.Name), null);
                }
                rows.Add(info);
            }
            rebind(rows);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Shown non-modally; setting Owner lets the child form reach this form.
            new SelectCompanyProject(rows) { Owner = this }.Show();
        }

        /// <summary>
        /// 重新绑定
        /// </summary>
        public void rebind(List<ProjectInfo> list)
        {
            rows = list;
            // Clearing the source first makes the grid regenerate its columns even when the same
            // list instance is passed again.
            dgvProject.DataSource = null;
            dgvProject.DataSource = list;
            // 列标题取自ProjectInfo.xml，顺序与ProjectInfo的属性一致
            IList<Data> titles = _xmlBll.getTitle(getFilePath("File\\Xml\\ProjectInfo.xml"), "field");
            // Bounded by both counts; with 5 titles and 8 columns, only the first 5 headers
            // change.
            for (int i = 0; i < titles.Count && i < dgvProject.Columns.Count; i++)
            {
                dgvProject.Columns[i].HeaderText = titles[i].Value;
            }
            // Hidden again after every rebind, because rebinding regenerates the columns.
            dgvProject.Columns[0].Visible = false;
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSelect = new System.Windows.Forms.Button();
            this.dgvProject = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProject)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSelect);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(900, 44);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(10, 8);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(90, 28);
            this.btnSelect.Text = "选择项目";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // dgvProject
            // 
            this.dgvProject.AllowUserToAddRows = false;
            this.dgvProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvProject.Name = "dgvProject";
            this.dgvProject.ReadOnly = true;
            // 
            // CompanyProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.dgvProject);
            this.Controls.Add(this.panel1);
            this.Name = "CompanyProject";
            this.Text = "近年完成的类似项目";
            this.Load += new System.EventHandler(this.CompanyProject_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProject)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
