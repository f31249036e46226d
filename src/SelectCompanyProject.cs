/*
 * Lets the user pick projects returned by a web service and add them to a saved list. On load, the
 * grid's columns come from the field entries in ProjectInfo.xml, with a check column in front.
 * BindGrid then fills the grid from an HTTP request whose result stays in source for the query
 * filter. Save turns each checked row into a ProjectInfo and skips IDs already in lstExist. It
 * then appends lstExist, hands the combined list to the owning CompanyProject and writes it to
 * CompletePro.xml, so the form needs the list-taking constructor and a CompanyProject owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using BiddingApp.Entity;
using BiddingApp.BLL;

namespace TenderApp.ClientForm
{
    public partial class SelectCompanyProject : TenderApp.ClientForm.BaseForm
    {
        /// <summary>
        /// Projects already saved; a picked row whose ID matches one of these is not added again.
        /// </summary>
        List<ProjectInfo> lstExist;
        public SelectCompanyProject()
        {
            InitializeComponent();
        }
        public SelectCompanyProject(List<ProjectInfo> lsts)
        {
            InitializeComponent();
            lstExist = lsts;
        }
        BiddingApp.BLL.XmlBLL xmlBLL = new BiddingApp.BLL.XmlBLL();

        private void SelectCompanyProject_Load(object sender, EventArgs e)
        {
            dgvBidInfo.AutoGenerateColumns = false;

            string path = getFilePath("File\\Xml\\ProjectInfo.xml");
            // Each Data entry gives one column: Value is the header, Name the bound property and
            // ReadOnly the edit flag.
            IList<Data> list = xmlBLL.getTitle(path, "field");

            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
            check.Name = "check";
            check.HeaderText = "选择";

            // Inserted at index 0 ahead of the field columns, so field n sits in cell n when save
            // reads a row.
            dgvBidInfo.Columns.Insert(0, check);

            DataGridViewTextBoxColumn tbxHead = null;
            foreach (Data info in list)
            {
                tbxHead = new DataGridViewTextBoxColumn();
                tbxHead.HeaderText = info.Value;
                tbxHead.DataPropertyName = info.Name;
                tbxHead.ReadOnly = info.ReadOnly;
                dgvBidInfo.Columns.Add(tbxHead);
            }

            dgvBidInfo.Columns[0].Width = 60;
            // Column 1 is the first field from the XML, which save reads as the ID.
            dgvBidInfo.Columns[1].Visible = false;
            dgvBidInfo.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            CenterToScreen();
            // The columns must exist before binding, because AutoGenerateColumns is off and
            // binding fills only columns with a matching DataPropertyName.
            BindGrid();
        }

        List<TenderProjectInfo> source;

        private void BindGrid()
        {
            // A GET to the backup service for this department with years=5; the reply string is
            // converted into a list of TenderProjectInfo.
            string str = BiddingApp.BLL.Common.GetResponseByGet(BiddingApp.BLL.Common.GetBackupUrlPath() + "TenderProject/GetInfoByYear?companyId=" + departId()+"&years=5");
            // Kept so the query button can filter it without another request.
            source = BiddingApp.BLL.Common.GetObject<List<TenderProjectInfo>>(str);
            dgvBidInfo.DataSource = source;
        }

        /// <summary>
        /// 查询：项目名称、项目经理都包含所输入的文字的行；都不填则是全部
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            if (source != null)
            {
                // Each query filters the full source list, not the rows now shown, so successive
                // queries do not narrow each other; the name box is matched against contractno.
                dgvBidInfo.DataSource = source.FindAll(m => m.contractno.IndexOf(txtProjectName.Text.Trim()) > -1 && m.prjmanager.IndexOf(txtManager.Text.Trim()) > -1);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string path = "";  
            List < ProjectInfo > save = new List<ProjectInfo>();
            if (dgvBidInfo.Rows.Count > 0)
            {
                for (int i = 0; i < dgvBidInfo.Rows.Count; i++)
                {
                    // EditedFormattedValue includes a checkbox still being edited; its text is
                    // "True" when checked.
                    string checkValue = dgvBidInfo.Rows[i].Cells[0].EditedFormattedValue.ToString();
                    if (checkValue == "True")
                    {
                        // Thirteen columns means the check column plus twelve fields, so cells 1
                        // to 12 are read. Any other count reads cells 1 to 15, which needs at
                        // least 16 columns.
                        if (dgvBidInfo.Columns.Count == 13)
                        { 
                        ProjectInfo tmp = new ProjectInfo();
                        // A null cell becomes an empty string, so no field set here is null.
                        tmp.ID = dgvBidInfo.Rows[i].Cells[1].Value == null ? "" : dgvBidInfo.Rows[i].Cells[1].Value.ToString();
                        tmp.PactName = dgvBidInfo.Rows[i].Cells[2].Value == null ? "" : dgvBidInfo.Rows[i].Cells[2].Value.ToString();
                        tmp.PactProjPlace = dgvBidInfo.Rows[i].Cells[3].Value == null ? "" : dgvBidInfo.Rows[i].Cells[3].Value.ToString();
                        tmp.SenderName = dgvBidInfo.Rows[i].Cells[4].Value == null ? "" : dgvBidInfo.Rows[i].Cells[4].Value.ToString();
                        tmp.SenderAddress = dgvBidInfo.Rows[i].Cells[5].Value == null ? "" : dgvBidInfo.Rows[i].Cells[5].Value.ToString();
                        tmp.SenderPhone = dgvBidInfo.Rows[i].Cells[6].Value == null ? "" : dgvBidInfo.Rows[i].Cells[6].Value.ToString();
                        tmp.SignPactPrice = dgvBidInfo.Rows[i].Cells[7].Value == null ? "" : dgvBidInfo.Rows[i].Cells[7].Value.ToString();
                        tmp.BeginDate = dgvBidInfo.Rows[i].Cells[8].Value == null ? "" : dgvBidInfo.Rows[i].Cells[8].Value.ToString();
                        tmp.CompleteDate = dgvBidInfo.Rows[i].Cells[9].Value == null ? "" : dgvBidInfo.Rows[i].Cells[9].Value.ToString();
                        tmp.BearJob = dgvBidInfo.Rows[i].Cells[10].Value == null ? "" : dgvBidInfo.Rows[i].Cells[10].Value.ToString();
                        tmp.ProjQuailty = dgvBidInfo.Rows[i].Cells[11].Value == null ? "" : dgvBidInfo.Rows[i].Cells[11].Value.ToString();
                        tmp.ProjManager = dgvBidInfo.Rows[i].Cells[12].Value == null ? "" : dgvBidInfo.Rows[i].Cells[12].Value.ToString();
                        bool isSelect = true;
                        // IDs are compared after trimming both sides, and one match is enough to
                        // skip the row.
                        foreach (ProjectInfo projectInfo in lstExist)
                        {
                            if (projectInfo.ID.Trim().Equals(tmp.ID.Trim()))
                            {
                                isSelect = false;
                            }
                        }

                        // The non-short-circuit | evaluates both sides. With an empty lstExist,
                        // isSelect is already true, so the row is kept either way.
                        if (lstExist.Count == 0 | isSelect)
                        {
                            save.Add(tmp);
                        }
                        }
                        else {
                            ProjectInfo tmp = new ProjectInfo();
                            tmp.ID = dgvBidInfo.Rows[i].Cells[1].Value == null ? "" : dgvBidInfo.Rows[i].Cells[1].Value.ToString();
                            tmp.PactName = dgvBidInfo.Rows[i].Cells[2].Value == null ? "" : dgvBidInfo.Rows[i].Cells[2].Value.ToString();
                            tmp.PactProjPlace = dgvBidInfo.Rows[i].Cells[3].Value == null ? "" : dgvBidInfo.Rows[i].Cells[3].Value.ToString();
                            tmp.SenderName = dgvBidInfo.Rows[i].Cells[4].Value == null ? "" : dgvBidInfo.Rows[i].Cells[4].Value.ToString();
                            tmp.SenderAddress = dgvBidInfo.Rows[i].Cells[5].Value == null ? "" : dgvBidInfo.Rows[i].Cells[5].Value.ToString();
                            tmp.SenderPhone = dgvBidInfo.Rows[i].Cells[6].Value == null ? "" : dgvBidInfo.Rows[i].Cells[6].Value.ToString();
                            tmp.SignPactPrice = dgvBidInfo.Rows[i].Cells[7].Value == null ? "" : dgvBidInfo.Rows[i].Cells[7].Value.ToString();
                            tmp.BeginDate = dgvBidInfo.Rows[i].Cells[8].Value == null ? "" : dgvBidInfo.Rows[i].Cells[8].Value.ToString();
                            tmp.CompleteDate = dgvBidInfo.Rows[i].Cells[9].Value == null ? "" : dgvBidInfo.Rows[i].Cells[9].Value.ToString();
                            tmp.BearJob = dgvBidInfo.Rows[i].Cells[10].Value == null ? "" : dgvBidInfo.Rows[i].Cells[10].Value.ToString();
                            tmp.ProjQuailty = dgvBidInfo.Rows[i].Cells[11].Value == null ? "" : dgvBidInfo.Rows[i].Cells[11].Value.ToString();
                            tmp.ProjManager = dgvBidInfo.Rows[i].Cells[12].Value == null ? "" : dgvBidInfo.Rows[i].Cells[12].Value.ToString();
                            // Only this wider layout fills TechPrincip, MonitorPhone and
                            // PactProjRemark; in the 13-column case they stay unset.
                            tmp.TechPrincip = dgvBidInfo.Rows[i].Cells[13].Value == null ? "" : dgvBidInfo.Rows[i].Cells[13].Value.ToString();
                            tmp.MonitorPhone = dgvBidInfo.Rows[i].Cells[14].Value == null ? "" : dgvBidInfo.Rows[i].Cells[14].Value.ToString();
                            tmp.PactProjRemark = dgvBidInfo.Rows[i].Cells[15].Value == null ? "" : dgvBidInfo.Rows[i].Cells[15].Value.ToString();
                            bool isSelect = true;
                            foreach (ProjectInfo projectInfo in lstExist)
                            {
                                if (projectInfo.ID.Trim().Equals(tmp.ID.Trim()))
                                {
                                    isSelect = false;
                                }
                            }

                            if (lstExist.Count == 0 | isSelect)
                            {
                                save.Add(tmp);
                            }

                        }
                    }
                }
            }

            path = getFilePath("File\\Xml\\CompletePro.xml");
            // The cast throws unless Owner is a CompanyProject, and that happens before anything
            // is written.
            CompanyProject cmp = (CompanyProject)this.Owner;
            // New picks come first, followed by every earlier entry.
            save.AddRange(lstExist);
            // The owner's grid and the XML file below both get the same combined list.
            cmp.rebind(save);
            xmlBLL.CreateXmlNode(path, "//infos", save);
            this.Close();

        }
    }
}
