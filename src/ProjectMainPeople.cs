/*
 * Lets the user maintain a list of project staff kept in File\Xml\Appoint.xml under the startup
 * folder, and rebuilds an HTML staff table from that list. On load, a hidden drop-down is filled
 * with fixed role names and parented to the grid, and the grid is bound to the people read from
 * the XML. When the current cell is in the career column, the drop-down is laid over that cell and
 * the chosen text is written back into it. Delete removes ticked rows from the XML by id and
 * reloads. Save rebuilds every row from the grid cells, rewrites the XML, then rewrites
 * File\Html\Appoint.htm with one table row per person; GeneratePdf separately converts an HTML
 * file named by a menu entry into a PDF.
 */
using BiddingApp.BLL;
using BiddingApp.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// Helpers called here but not declared in this class, such as GetPath, getFilePath, WriteLog,
    /// ConvertHtml2PDF, AlertForm, ConfirmForm and SuccessForm, come from BaseForm.
    /// </summary>
    public class ProjectMainPeople : BaseForm
    {
        private Panel panel1;
        private DataGridView dataGridView1;
        private Button btnSelected;
        private Button btnDelete;
        private Button btnSave;
        /// <summary>
        /// This is column 0 of the grid. btnDelete reads the tick state from Cells[0], and save
        /// starts its column loop at 1 to skip it, so it must stay first in the AddRange list.
        /// </summary>
        private DataGridViewCheckBoxColumn check;
        /// <summary>
        /// The code finds columns by HeaderText, not through these fields. Changing a header string
        /// in InitializeComponent therefore stops save, delete and the drop-down overlay from
        /// recognising that column.
        /// </summary>
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn age;
        private DataGridViewTextBoxColumn career;
        private DataGridViewTextBoxColumn empfunction;
        private DataGridViewTextBoxColumn time;
        private DataGridViewTextBoxColumn filepath;
        private DataGridViewTextBoxColumn sex;
        private DataGridViewTextBoxColumn shool;
        private DataGridViewTextBoxColumn zhuanye;
        private DataGridViewTextBoxColumn zhenshuno;
        private DataGridViewTextBoxColumn zhuceno;
        private DataGridViewTextBoxColumn jinchangdata;

        #region 打印
        public override bool GeneratePdf(SysMenu sysMenu)
        {
            try
            {
                // If File is null, the Length access throws and the method returns false. If File
                // is empty, nothing is converted and the method still returns true.
                if (sysMenu.File.Length > 0)
                {
                    string url = GetPath("File/Html/" + sysMenu.File);
                    string pdf = string.Empty;
                    // The PDF name defaults to the HTML name with its extension swapped, e.g.
                    // "Appoint.htm" gives "Appoint.pdf". If File has no ".htm", IndexOf returns
                    // -1, Substring throws, and the method returns false.
                    if (string.IsNullOrEmpty(sysMenu.PdfFile))
                        pdf = GetPath("File/AllPdf/" + sysMenu.File.Substring(0, sysMenu.File.IndexOf(".htm")) + ".pdf");
                    else
                        pdf = GetPath("File/AllPdf/" + sysMenu.PdfFile);

                    // This folder check uses a path relative to the process's current directory.
                    // It runs before the conversion so the output folder exists.
                    if (!Directory.Exists("File/AllPdf"))
                    {
                        Directory.CreateDirectory("File/AllPdf");
                    }
                    ConvertHtml2PDF(url, pdf);
                    // Lets the UI process pending window messages after the conversion call
                    // returns.
                    Application.DoEvents();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure along the way is logged, and the caller gets false instead of an
                // exception.
                WriteLog(ex);
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// A single XmlBLL instance does all reads, writes and deletes against the staff XML for
        /// this form.
        /// </summary>
        private XmlBLL xmlBLL = new XmlBLL();
        /// <summary>
        /// Holds the list most recently bound by DataBind or proData. btnSelected hands it to the
        /// selection dialog.
        /// </summary>
        List<People> lstPeople = new List<People>();
        /// <summary>
        /// One drop-down is reused for every career cell. It is moved over whichever cell is
        /// current, not placed in each cell.
        /// </summary>
        private ComboBox cmb_Temp = new ComboBox();
        private System.ComponentModel.IContainer components = null;

        public ProjectMainPeople()
        {
            InitializeComponent();
        }

        private void ProjectMainPeople_Load(object sender, System.EventArgs e)
        {
            // The drop-down is filled before the grid is bound, so it already has its items the
            // first time a career cell becomes current.
            dataBox();
            cmb_Temp.Visible = false;
            cmb_Temp.SelectedIndexChanged += new System.EventHandler(cmb_Temp_SelectedIndexChanged);
            // Adding the drop-down as a child of the grid puts it in grid-relative coordinates,
            // the same ones GetCellDisplayRectangle returns in dataGridView1_CurrentCellChanged.
            dataGridView1.Controls.Add(cmb_Temp);
            DataBind();
        }

        private void DataBind()
        {
            string importPath = Application.StartupPath + "\\File\\Xml\\Appoint.xml";
            // Rows come straight from the XML file, so the grid shows the saved state and drops
            // any unsaved edits.
            List<People> lstP = xmlBLL.GetPeople(importPath);
            dataGridView1.DataSource = lstP;
            if (lstP.Count > 0)
            {
                for (int i = 0; i < lstP.Count; i++)
                {
                    for (int j = 0; j < dataGridView1.ColumnCount; j++)
                    {
                        // The career cell in each row is made editable explicitly. The nested loop
                        // checks every column of every row, so its cost grows with rows times
                        // columns.
                        if (dataGridView1.Columns[j].HeaderText == "拟在本项目中担任的职务")
                        {
                            dataGridView1.Rows[i].Cells[j].ReadOnly = false;

                        }
                    }
                }
            }
            dataGridView1.AutoGenerateColumns = false;
            // Keeps lstPeople on the freshly loaded list, so the next selection dialog receives
            // what the grid shows.
            lstPeople = lstP;
        }

        public void dataBox()
        {
            DataTable ZhiWu = zhiWu();
            for (int i = 0; i < ZhiWu.Rows.Count; i++)
            {
                // Names are inserted at index i in table order, so drop-down order follows the row
                // order in zhiWu. The id column is not used.
                cmb_Temp.Items.Insert(i, ZhiWu.Rows[i]["name"].ToString());

            }
            // DropDownList allows only a listed name to be chosen, never free text.
            cmb_Temp.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        // combox获取值
        public void cmb_Temp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The combo's text goes into both Value and Tag. This matches how
                // dataGridView1_DataBindingComplete fills Tag at bind time.
                this.dataGridView1.CurrentCell.Value = ((ComboBox)sender).Text;
                this.dataGridView1.CurrentCell.Tag = ((ComboBox)sender).Text;

            }
            catch (System.Exception ex)
            {
                // With no current cell, the property access throws, and the error text is shown in
                // a message box instead of being logged.
                MessageBox.Show(ex.ToString());
            }
        }


        /// <summary>
        /// Builds an in-memory table of 51 roles with string ids "1" to "51" and a name column.
        /// Only the name column feeds the drop-down, so a new role is added by appending another
        /// row here.
        /// </summary>
        public DataTable zhiWu()
        {
            DataTable Zhiwu = new DataTable();
            DataColumn dc; // DataCloumn对象
            dc = Zhiwu.Columns.Add("id", Type.GetType("System.String"));
            dc = Zhiwu.Columns.Add("name", Type.GetType("System.String"));

            DataRow dr;

            dr = Zhiwu.NewRow();
            dr["id"] = "1";
            dr["name"] = "监理员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "2";
            dr["name"] = "项目经理";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "3";
            dr["name"] = "项目负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "4";
            dr["name"] = "项目总工";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "5";
            dr["name"] = "技术负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "6";
            dr["name"] = "总监理工程师";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "7";
            dr["name"] = "安全员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "8";
            dr["name"] = "质检员";
            Zhiwu.Rows.Add(dr);


            dr = Zhiwu.NewRow();
            dr["id"] = "9";
            dr["name"] = "专职安全员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "10";
            dr["name"] = "施工员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "11";
            dr["name"] = "项目副经理";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "12";
            dr["name"] = "材料员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "13";
            dr["name"] = "资料员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "14";
            dr["name"] = "财务负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "15";
            dr["name"] = "桥梁专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "16";
            dr["name"] = "运量预测专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "17";
            dr["name"] = "试验员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "18";
            dr["name"] = "副总监理工程师";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "19";
            dr["name"] = "专业监理工程师";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "20";
            dr["name"] = "水工专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "21";
            dr["name"] = "电气专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "22";
            dr["name"] = "金属结构专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "23";
            dr["name"] = "环保专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "24";
            dr["name"] = "水保专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "25";
            dr["name"] = "移民专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "26";
            dr["name"] = "造价专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "27";
            dr["name"] = "设计专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "28";
            dr["name"] = "规划专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "29";
            dr["name"] = "勘探负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "30";
            dr["name"] = "测量负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "31";
            dr["name"] = "勘探技术人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "32";
            dr["name"] = "测量技术人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "33";
            dr["name"] = "土工试验员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "34";
            dr["name"] = "土工试验负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "35";
            dr["name"] = "水文水资源专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "36";
            dr["name"] = "河道专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "37";
            dr["name"] = "规划专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "38";
            dr["name"] = "水工专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "39";
            dr["name"] = "电气专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "40";
            dr["name"] = "金属结构专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "41";
            dr["name"] = "水机专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "42";
            dr["name"] = "房建专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "43";
            dr["name"] = "造价专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "44";
            dr["name"] = "水保专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "45";
            dr["name"] = "移民专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "46";
            dr["name"] = "环境专业负责人";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "47";
            dr["name"] = "水文水资源专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "48";
            dr["name"] = "河道专业人员";
            Zhiwu.Rows.Add(dr);


            dr = Zhiwu.NewRow();
            dr["id"] = "49";
            dr["name"] = "水机专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "50";
            dr["name"] = "房建专业人员";
            Zhiwu.Rows.Add(dr);

            dr = Zhiwu.NewRow();
            dr["id"] = "51";
            dr["name"] = "环境专业人员";
            Zhiwu.Rows.Add(dr);

            return Zhiwu;

        }

        private void btnSelected_Click(object sender, System.EventArgs e)
        {
            // Passes lstPeople, the list last bound by DataBind or proData. ShowDialog blocks
            // until the dialog closes, and nothing here rebinds the grid afterwards.
            SelectMainPeople selectMainPeople = new SelectMainPeople(lstPeople);
            selectMainPeople.Owner = this;
            selectMainPeople.ShowDialog();
        }

        /// <summary>
        /// Replaces the grid's rows with the given list and makes lst the form's current list. As
        /// in DataBind, the career cells are unlocked for editing.
        /// </summary>
        public void proData(List<People> lst)
        {
            // Clearing DataSource first drops the old binding before the new list is attached.
            dataGridView1.DataSource = null;
            dataGridView1.AutoGenerateColumns = false;
            //大数据量会很慢
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView1.DataSource = lst;
            lstPeople = lst;
            if (lst.Count > 0)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    for (int j = 0; j < dataGridView1.Columns.Count; j++)
                    {
                        if (dataGridView1.Columns[j].HeaderText == "拟在本项目中担任的职务")
                        {
                            dataGridView1.Rows[i].Cells[j].ReadOnly = false;

                        }
                    }

                }
            }
        }


        private void dataGridView1_CurrentCellChanged(object sender, System.EventArgs e)
        {
            try
            {
                //问题列索引大于0
                if (dataGridView1.CurrentCellAddress.X > 0)
                {
                    // For a career cell, the drop-down takes the cell's full display rectangle.
                    // Passing false for cutOverflow keeps the full size even when the cell is
                    // partly scrolled out of view. When the current column is 0, the drop-down's
                    // visibility is left as it was.
                    if (dataGridView1.Columns[dataGridView1.CurrentCellAddress.X].HeaderText == "拟在本项目中担任的职务")
                    {
                        Rectangle oRectangle = this.dataGridView1.GetCellDisplayRectangle(this.dataGridView1.CurrentCell.ColumnIndex, this.dataGridView1.CurrentCell.RowIndex, false);
                        this.cmb_Temp.Left = oRectangle.Left;
                        this.cmb_Temp.Top = oRectangle.Top;
                        this.cmb_Temp.Width = oRectangle.Width;
                        this.cmb_Temp.Height = oRectangle.Height;
                        cmb_Temp.Visible = true;
                    }
                    else
                    {
                        cmb_Temp.Visible = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures here are only logged; the user sees nothing.
                WriteLog(ex);
            }
        }

        /// <summary>
        /// Runs after each binding and copies each career cell's value into its Tag as a string.
        /// This keeps Tag in step with Value the same way the drop-down handler does.
        /// </summary>
        private void dataGridView1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            for (int j = 0; j < dataGridView1.Rows.Count; j++)
            {
                for (int i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    if (dataGridView1.Columns[i].HeaderText == "拟在本项目中担任的职务")
                    {

                        // Cells with no value keep whatever Tag they already had.
                        if (dataGridView1.Rows[j].Cells[i].Value != null)
                        {
                            dataGridView1.Rows[j].Cells[i].Tag = dataGridView1.Rows[j].Cells[i].Value.ToString();

                        }

                    }
                }
            }
        }

        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        {
            // The overlay's position was computed for the cell before scrolling, so it is hidden
            // instead of being left over the wrong cell.
            cmb_Temp.Visible = false;
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // Collects the ids of ticked rows first, then asks once for confirmation, then deletes
            // all of them.
            string path = getFilePath("File\\Xml\\Appoint.xml");
            dataGridView1.AllowUserToDeleteRows = true;
            List<string> listId = new List<string>();
            if (dataGridView1.Rows.Count > 0)
            {

                for (int j = 0; j < dataGridView1.Rows.Count; j++)
                {
                    // EditedFormattedValue includes a tick still being edited and not yet
                    // committed. A ticked box formats as "True", the same string true.ToString()
                    // gives.
                    string checkValue = dataGridView1.Rows[j].Cells[0].EditedFormattedValue.ToString();
                    if (checkValue == true.ToString())
                    {
                        for (int i = 0; i < dataGridView1.Columns.Count; i++)
                        {
                            if (dataGridView1.Columns[i].HeaderText == "序号")
                            {
                                // The id is read from the hidden id column, found by its header
                                // text.
                                listId.Add(dataGridView1.Rows[j].Cells[i].Value.ToString());
                            }

                        }
                    }

                }

            }
            if (listId.Count > 0)
            {
                if (ConfirmForm("是否删除?"))
                {
                    foreach (string item in listId)
                    {
                        // Each id is deleted by a separate call. DataBind then reloads from the
                        // XML so the grid matches the file.
                        xmlBLL.DeleteAppoint(path, "id", item);
                    }
                    DataBind();
                }
            }
            else
            {
                // Nothing ticked means no confirmation is asked and nothing is deleted.
                AlertForm("请选择要删除的数据");
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Success needs both the XML write and the HTML rewrite in save to succeed.
            if (save())
            {
                SuccessForm("保存成功！");
            }
            else
            {
                MessageBox.Show("保存失败！");
            }
        }


        /// <summary>
        /// Rebuilds the whole staff list from the grid, whether or not a row changed, and
        /// overwrites the XML with it.
        /// </summary>
        public bool save()
        {
            try
            {
                string path = Application.StartupPath + "\\File\\Xml\\Appoint.xml";
                List<People> lstP = new List<People>();
                if (dataGridView1.Rows.Count > 0)
                {
                    for (int j = 0; j < dataGridView1.Rows.Count; j++)
                    {
                        People p = new People();
                        // Each row gets a new name on every save: the 32 hex digits of a new GUID
                        // with hyphens removed, plus ".htm". Any earlier filepath value is
                        // therefore replaced.
                        p.filepath = Guid.NewGuid().ToString().Replace("-", "") + ".htm";
                        // Starts at 1 to skip the tick column. Each field is then filled by
                        // matching the column's header text.
                        for (int i = 1; i < dataGridView1.Columns.Count; i++)
                        {
                            if (dataGridView1.Columns[i].HeaderText == "序号")
                            {
                                // Empty cells become "" instead of null for every field read
                                // below.
                                p.id = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                    : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "姓名")
                            {
                                p.name = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                    : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "年龄")
                            {
                                p.age = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                    : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "拟在本项目中担任的职务")
                            {
                                p.career = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                    : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "技术职称")
                            {
                                p.empfunction = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                    : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "资历(年)")
                            {
                                p.time = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                    : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "性别")
                            {
                                p.sex = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                   : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "学历")
                            {
                                p.shool = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "专业")
                            {
                                p.zhuanye = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                                : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "总监理工程师岗位证书编号")
                            {
                                p.zhenshuno = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                               : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "监理工程师注册证书编号")
                            {
                                p.zhuceno = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                               : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                            if (dataGridView1.Columns[i].HeaderText == "拟进场时间")
                            {
                                p.jinchangdata = dataGridView1.Rows[j].Cells[i].Value == null ? ""
                               : dataGridView1.Rows[j].Cells[i].Value.ToString();
                            }
                        }
                        lstP.Add(p);
                    }

                }

                // Called even when the grid has no rows, in which case an empty list is written.
                xmlBLL.CreateAppoint(path, lstP, true);
                // pdfhtml logs and alerts on its own errors; save fails with it.
                return pdfhtml();
            }
            catch (System.Exception)
            {
                // Errors from reading cells or writing the XML yield false, and btnSave_Click then
                // reports failure. Nothing is logged here.
                return false;
            }
        }
        /// <summary>
        /// States for the line scan in pdfhtml: Normal copies template lines; Start skips old table
        /// rows after the injected ones; End follows the closing tbody, after which lines are
        /// copied again.
        /// </summary>
        private enum isFind
        {
            Normal,
            Start,
            End
        }
        /// <summary>
        /// Rewrites Appoint.htm in place, using the file itself as the template. It reloads the
        /// people from the XML, not from the grid, so it reflects what save just wrote.
        /// </summary>
        public bool pdfhtml()
        {
            try
            {
                string path = Application.StartupPath + "\\File\\Xml\\Appoint.xml";
                List<People> lstP = xmlBLL.GetPeople(path);
                string _fileName = Application.StartupPath + "\\File\\Html\\Appoint.htm";
                StreamReader sr = new StreamReader(_fileName, Encoding.UTF8);
                isFind isfind = isFind.Normal;
                IList<string> lst = new List<string>();
                string strPO = "";
                while ((strPO = sr.ReadLine()) != null)
                {
                    // The first line containing </html> is kept and ends the scan. Any lines after
                    // it are dropped from the rewritten file.
                    if (!string.IsNullOrEmpty(strPO) && strPO.IndexOf("</html>") != -1)
                    {
                        lst.Add(strPO);
                        break;
                    }
                    // Empty lines take this branch in every state and are never added, so blank
                    // lines vanish from the output. In Start, every line before the one containing
                    // </tbody> is discarded as an old row.
                    if (isfind == isFind.Start || string.IsNullOrEmpty(strPO))
                    {
                        if (!string.IsNullOrEmpty(strPO) && strPO.IndexOf("</tbody>") != -1)
                        {
                            lst.Add(strPO);
                            isfind = isFind.End;
                        }
                    }
                    else
                    {
                        // Any line containing "<table" is replaced entirely by a fixed full-width
                        // table tag, and any attributes it had are lost.
                        if (!string.IsNullOrEmpty(strPO) && strPO.IndexOf("<table") != -1)
                        {
                            strPO = "<table width=\"100%\" >";
                        }
                        // At the tbody opening, the tag is kept and one row per person is added
                        // right after it. The Start state then drops the rows that were already in
                        // the file.
                        if (!string.IsNullOrEmpty(strPO) && strPO.IndexOf("<tbody>") != -1)
                        {
                            lst.Add(strPO);
                            isfind = isFind.Start;
                            StringBuilder sb = null;
                            foreach (People item in lstP)
                            {
                                sb = new StringBuilder("<tr>");
                                // Each row has five cells in this order: name, age, career,
                                // empfunction, time. The other People fields are not written to
                                // the HTML.
                                sb.Append("<td>" + item.name + "</td>");
                                sb.Append("<td>" + item.age + "</td>");
                                sb.Append("<td>" + item.career + "</td>");
                                sb.Append("<td>" + item.empfunction + "</td>");
                                sb.Append("<td>" + item.time + "</td>");
                                sb.Append("</tr>");
                                lst.Add(sb.ToString());
                            }
                        }
                        else
                        {
                            lst.Add(strPO);
                        }
                    }

                }
                // The reader is closed before the delete, so the file is no longer held open when
                // it is removed and recreated.
                sr.Close();
                if (File.Exists(_fileName))
                {
                    File.Delete(_fileName);
                }
                FileInfo f = new FileInfo(_fileName);
                // After the delete, OpenWrite creates a new file. The writer is flushed and closed
                // inside the using block, so everything is written before the stream is released.
                using (FileStream fs = f.OpenWrite())
                {
                    //写入HTML流  
                    StreamWriter fileWriter = new StreamWriter(fs, Encoding.GetEncoding("utf-8"));
                    foreach (string source in lst)
                    {
                        fileWriter.WriteLine(source);
                    }
                    fileWriter.Flush();
                    fileWriter.Close();
                }
                return true;
            }
            catch (System.Exception ex)
            {
                // The error is logged and the user is alerted, and save returns the resulting
                // false.
                WriteLog(ex);
                AlertForm("程序出错，请稍后再试！");
                return false;
            }
        }

        /// <summary>
        /// Disposes designer components when disposing, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order set here matters: check must be at index 0, and the header texts are the
        /// keys that save, delete and the overlay search for.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.btnSave = new Button();
            this.btnDelete = new Button();
            this.btnSelected = new Button();
            this.dataGridView1 = new DataGridView();
            this.check = new DataGridViewCheckBoxColumn();
            this.id = new DataGridViewTextBoxColumn();
            this.name = new DataGridViewTextBoxColumn();
            this.age = new DataGridViewTextBoxColumn();
            this.career = new DataGridViewTextBoxColumn();
            this.empfunction = new DataGridViewTextBoxColumn();
            this.time = new DataGridViewTextBoxColumn();
            this.filepath = new DataGridViewTextBoxColumn();
            this.sex = new DataGridViewTextBoxColumn();
            this.shool = new DataGridViewTextBoxColumn();
            this.zhuanye = new DataGridViewTextBoxColumn();
            this.zhenshuno = new DataGridViewTextBoxColumn();
            this.zhuceno = new DataGridViewTextBoxColumn();
            this.jinchangdata = new DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnSelected);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(608, 39);
            this.panel1.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.Transparent;
            this.btnSave.BackgroundImage = ImgResource.save;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.ForeColor = Color.Transparent;
            this.btnSave.Location = new Point(155, 9);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(57, 22);
            this.btnSave.TabIndex = 3;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = Color.Transparent;
            this.btnDelete.BackgroundImage = ImgResource.btndel;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = FlatStyle.Flat;
            this.btnDelete.ForeColor = Color.Transparent;
            this.btnDelete.Location = new Point(76, 9);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(61, 22);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSelected
            // 
            this.btnSelected.BackColor = Color.Transparent;
            this.btnSelected.BackgroundImage = ImgResource.btnadd;
            this.btnSelected.FlatAppearance.BorderSize = 0;
            this.btnSelected.FlatStyle = FlatStyle.Flat;
            this.btnSelected.Location = new Point(3, 9);
            this.btnSelected.Name = "btnSelected";
            this.btnSelected.Size = new Size(58, 22);
            this.btnSelected.TabIndex = 1;
            this.btnSelected.UseVisualStyleBackColor = false;
            this.btnSelected.Click += new System.EventHandler(this.btnSelected_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = Color.White;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.check,
            this.id,
            this.name,
            this.age,
            this.career,
            this.empfunction,
            this.time,
            this.filepath,
            this.sex,
            this.shool,
            this.zhuanye,
            this.zhenshuno,
            this.zhuceno,
            this.jinchangdata});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 39);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new Size(608, 323);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CurrentCellChanged += new System.EventHandler(this.dataGridView1_CurrentCellChanged);
            this.dataGridView1.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridView1_DataBindingComplete);
            this.dataGridView1.Scroll += new ScrollEventHandler(this.dataGridView1_Scroll);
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
            this.career.Resizable = DataGridViewTriState.True;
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
            // filepath
            // 
            this.filepath.DataPropertyName = "filepath";
            this.filepath.HeaderText = "filepath";
            this.filepath.Name = "filepath";
            this.filepath.Visible = false;
            // 
            // sex
            // 
            this.sex.DataPropertyName = "sex";
            this.sex.HeaderText = "性别";
            this.sex.Name = "sex";
            this.sex.Visible = false;
            // 
            // shool
            // 
            this.shool.DataPropertyName = "shool";
            this.shool.HeaderText = "学历";
            this.shool.Name = "shool";
            this.shool.Visible = false;
            // 
            // zhuanye
            // 
            this.zhuanye.DataPropertyName = "zhuanye";
            this.zhuanye.HeaderText = "专业";
            this.zhuanye.Name = "zhuanye";
            this.zhuanye.Visible = false;
            // 
            // zhenshuno
            // 
            this.zhenshuno.DataPropertyName = "zhenshuno";
            this.zhenshuno.HeaderText = "总监理工程师岗位证书编号";
            this.zhenshuno.Name = "zhenshuno";
            this.zhenshuno.Visible = false;
            // 
            // zhuceno
            // 
            this.zhuceno.DataPropertyName = "zhuceno";
            this.zhuceno.HeaderText = "监理工程师注册证书编号";
            this.zhuceno.Name = "zhuceno";
            this.zhuceno.Visible = false;
            // 
            // jinchangdata
            // 
            this.jinchangdata.DataPropertyName = "jinchangdata";
            this.jinchangdata.HeaderText = "拟进场时间";
            this.jinchangdata.Name = "jinchangdata";
            this.jinchangdata.Visible = false;
            // 
            // ProjectMainPeople
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(608, 362);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Name = "ProjectMainPeople";
            this.Text = "ProjectMainPeople";
            this.Load += new System.EventHandler(this.ProjectMainPeople_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
