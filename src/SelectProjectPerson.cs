/*
 * Lets the user search people by name through a remote service, tick some of them in a grid and
 * send the ticked ones back to the form that opened this one. BindGrid runs on load and again on
 * each search: it sends a GET request for the current company and the typed name, turns the JSON
 * reply into a DataTable and binds it. btnAdd_Click builds ProjectPerson entities from the ticked
 * rows. When Owner is a ProjectPerson form, it also merges them with the list given to the
 * constructor, keeps one entry per Id, passes the result to that form and writes it to an XML file
 * before closing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;


namespace TenderApp.ClientForm
{
    public partial class SelectProjectPerson : BaseForm
    {
        /// <summary>
        /// People already on the caller's list. Only the list-taking constructor sets it, and
        /// btnAdd_Click appends it after the newly ticked people when merging.
        /// </summary>
        private List<BiddingApp.Entity.ProjectPerson> lstExist;

        /// <summary>
        /// 初始化DataTable
        /// </summary>
        DataTable DT = null;

        XmlBLL xmlBLL = new XmlBLL();

        public SelectProjectPerson()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list passed here is merged in btnAdd_Click when Owner is a ProjectPerson form.
        /// </summary>
        public SelectProjectPerson(List<BiddingApp.Entity.ProjectPerson> lsts)
        {
            InitializeComponent();
            this.lstExist = lsts;
        }

        /// <summary>
        /// 打开本窗体的子窗体（主窗体中显示的人员界面）。mono的ShowDialog会把Form.Owner换成当前激活的顶层窗体（主窗体），所以调用方设置的Owner另存在这里
        /// </summary>
        public new Form Owner { get; set; }

        private void SelectProjectPerson_Load(object sender, EventArgs e)
        {
            // The grid is filled as soon as the form loads, with whatever txtName holds at that
            // moment.
            BindGrid();
        }

        /// <summary>
        /// 绑定 从外网 下载公司相关信息
        /// </summary>
        private void BindGrid()
        {
            try
            {
                // This overrides the designer setting of false, so columns can be resized once
                // data is bound.
                dgvSelectPeople.AllowUserToResizeColumns = true;
                // With auto-generation off, only the designer's columns are shown, matched by
                // DataPropertyName. JSON fields with other names stay in DT but do not appear in
                // the grid.
                dgvSelectPeople.AutoGenerateColumns = false;

                string name = txtName.Text.Trim();

                #region 外网 查询
                // Only the name is escaped. For example, "a b" becomes "a%20b". paraId is always
                // sent empty.
                string url = BiddingApp.BLL.Common.GetBackupUrlPath() + "tendercompany/GetPersonQuaInfo?" +
                    "companyId=" + this.departId() +
                    "&name=" + Uri.EscapeDataString(name) + "&paraId=";

                string str = BiddingApp.BLL.Common.GetResponseByGet(url);

                // An empty reply only raises the alert. The code still goes on to convert and bind
                // the reply below.
                if (str.Length == 0)
                {
                    AlertForm("当前未获取到人员的相关信息，请确保人员信息已经存在，或重新操作。");
                }

                #endregion

                DT = BiddingApp.BLL.JSONHelper.ToDataTable(str);
                this.dgvSelectPeople.DataSource = DT;
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message); }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// datagridview中选项选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                #region 判断是否有勾选项，没有则提示
                int len = 0;
                for (int i = 0; i < dgvSelectPeople.RowCount; i++)
                {
                    // EditedFormattedValue reads the box as it is shown, so a tick the user has
                    // just made but not yet committed still counts. This matters because
                    // EditOnEnter keeps the cell in edit mode.
                    bool isCheck = (Boolean)dgvSelectPeople.Rows[i].Cells[0].EditedFormattedValue;
                    if (isCheck)
                        len++;
                }
                #endregion
                if (len >= 1)
                {
                    // 人员xml路径
                    string xmlPath = Application.StartupPath + "\\File\\Xml\\ProjectManagerOrgTable.xml";

                    // 人员临时保存集合
                    List<BiddingApp.Entity.ProjectPerson> lstPer = new List<BiddingApp.Entity.ProjectPerson>();

                    // 保存的同时，增加数据
                    if (this.dgvSelectPeople.Rows.Count > 0)
                    {
                        for (int i = 0; i < dgvSelectPeople.Rows.Count; i++)
                        {
                            #region 循环执行
                            // Boolean.ToString gives "True", so this test picks the same rows as
                            // the count above.
                            string checkValue = dgvSelectPeople.Rows[i].Cells[0].EditedFormattedValue.ToString();
                           
                            if (checkValue == "True")
                            {
                                // 人员基本数据
                                BiddingApp.Entity.ProjectPerson member = new BiddingApp.Entity.ProjectPerson();
                                // Cell indexes follow the column order in the designer's AddRange
                                // list: 1 id, 2 postname, 3 name, 4 funcname, 5 AptitudeName, 6
                                // Aptitudedes, 7 cardid, 8 professionalname, 9 insuranceno.
                                // Reordering those columns changes which field each property gets.
                                member.Id = this.dgvSelectPeople.Rows[i].Cells[1].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[1].Value.ToString();
                                member.Duty = this.dgvSelectPeople.Rows[i].Cells[2].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[2].Value.ToString();
                                member.Name = this.dgvSelectPeople.Rows[i].Cells[3].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[3].Value.ToString();
                                member.Honor = this.dgvSelectPeople.Rows[i].Cells[4].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[4].Value.ToString();
                                member.AttestorNO = this.dgvSelectPeople.Rows[i].Cells[5].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[5].Value.ToString();
                                member.Level = this.dgvSelectPeople.Rows[i].Cells[6].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[6].Value.ToString();
                                member.ApproveNo = this.dgvSelectPeople.Rows[i].Cells[7].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[7].Value.ToString();
                                member.Speciality = this.dgvSelectPeople.Rows[i].Cells[8].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[8].Value.ToString();
                                member.EndowmentInsurance = this.dgvSelectPeople.Rows[i].Cells[9].Value == null ? "" : this.dgvSelectPeople.Rows[i].Cells[9].Value.ToString();
                                // 暂存集合
                                lstPer.Add(member);
                                
                            }
                            #endregion
                        }
                    }
                    // 如果是人员界面
                    if (this.Owner is ProjectPerson frmPerson)
                    {
                        // 添加新勾选的 和 已经存在的数据
                        lstPer.AddRange(lstExist);
                        // 去除重复数据
                        List<BiddingApp.Entity.ProjectPerson> lstN = new List<BiddingApp.Entity.ProjectPerson>();
                        foreach (var item in lstPer)
                        {
                            // The first entry with a given Id wins. Newly ticked people come
                            // before lstExist, so a ticked Id "7" replaces an existing Id "7".
                            // Entries whose Id is empty also collapse to the first one.
                            if (lstN.FindIndex((BiddingApp.Entity.ProjectPerson t) => t.Id == item.Id) != -1)
                                continue;
                            lstN.Add(item);
                        }
                        // The owner form receives the merged list before the same list is saved to
                        // ProjectManagerOrgTable.xml.
                        frmPerson.proData(lstN);
                        xmlBLL.CreateProjectPerson(xmlPath, lstN);
                    } 
                    // The dialog closes once something was ticked, whether or not the owner was a
                    // ProjectPerson form.
                    Close();
                }
                else
                {
                    // If the grid has rows but none is ticked, nothing happens and the dialog
                    // stays open.
                    if (dgvSelectPeople.Rows.Count <= 0)
                    {
                        AlertForm("数据不存在，无法进行操作！");
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the user sees only a general message. The dialog
                // stays open.
                WriteLog(ex);
                AlertForm("程序出错，请稍后再试！"); 
            }
        }
    }
}
