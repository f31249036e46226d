/*
 * Shows the clean-tender items in ctiList in the upper grid and, when a row is clicked, fills the
 * lower grid with the matching check data. ctiList must be set before the form loads, because the
 * Load handler reads it to build the rows. On each click the handler reads the PCIMS value from
 * info.json and the bidCode field from TenderInfo.xml. It then finds the row that was clicked, or
 * the selected row after a header click, and picks a frmSign query by that row's item name. Some
 * queries also hide columns of the result by position.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using BiddingApp.BLL;
using BiddingApp.Entity;

namespace TenderApp.ClientForm
{
    public partial class frmYuCleanTender : BaseForm
    {
        XmlBLL xmlBLL = new XmlBLL();

        /// <summary>
        /// Must be assigned before Show, since LoadXmlData reads its Count during Load.
        /// </summary>
        public List<CleanTenderInfo> ctiList { get; set; }

        public frmYuCleanTender()
        {
            InitializeComponent();
        }

        private void frmYuCleanTender_Load(object sender, EventArgs e)
        {
            LoadXmlData();
            LoadData();
        }

        /// <summary>
        /// 加载清标项数据
        /// </summary>
        private void LoadXmlData()
        {
            // The designer gives this grid no columns, so on first load it is empty and the three
            // columns are added here before any row.
            if (dgvYuCleanTender.Rows.Count <= 0)
            {
                this.dgvYuCleanTender.Columns.Add("no", "序号");
                this.dgvYuCleanTender.Columns.Add("name", "清标项名称");
                this.dgvYuCleanTender.Columns.Add("value", "配置值");
            }
            #region 获取清标项
            if (ctiList.Count > 0)
            {
                DataGridViewRow row;
                DataGridViewCell cell;

                // Numbering starts at 1, so three items are shown as 1, 2 and 3.
                int no = 0;
                foreach (var item in ctiList)
                {
                    no++;

                    row = new DataGridViewRow();

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = no;
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item.name;
                    row.Cells.Add(cell);
                    cell = new DataGridViewTextBoxCell();
                    // The third column, headed as the configured value, shows the item's
                    // instructions.
                    cell.Value = item.instructions;
                    row.Cells.Add(cell);

                    dgvYuCleanTender.Rows.Add(row);
                } 
            }
            #endregion
            this.dgvYuCleanTender.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvYuCleanTender.RowHeadersVisible = false;
            this.dgvYuCleanTender.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvYuCleanTender.ScrollBars = ScrollBars.None;
            // In Fill mode, widths are split by weight. Here the weights are 3:10:40 out of 53, so
            // a grid about 982 px wide gives the columns roughly 56, 185 and 741 px.
            this.dgvYuCleanTender.Columns[0].FillWeight = 3;
            this.dgvYuCleanTender.Columns[1].FillWeight = 10;
            this.dgvYuCleanTender.Columns[2].FillWeight = 40;
        }

        private void LoadData()
        {
            // dgvData is already inside the panel by design. Docking it to Fill makes it track the
            // panel's size.
            this.dgvData.Parent = this.pnlYuCleanTender;
            this.dgvData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvData.RowHeadersVisible = false;
            this.dgvData.Dock = DockStyle.Fill;
            this.dgvData.AllowUserToAddRows = false;
        }

        private string ReadJson(string key)
        {
            // getFilePath resolves the relative path. The file is opened and parsed again on every
            // call.
            string filePath = getFilePath("File\\info.json");
            using (StreamReader sr = File.OpenText(filePath))
            {
                using (JsonTextReader reader = new JsonTextReader(sr))
                {
                    JObject o = (JObject)JToken.ReadFrom(reader);
                    // A missing key makes o[key] null, so ToString throws. Every double quote in
                    // the value is then removed, including quotes inside a value that is an object
                    // or array.
                    string value = o[key].ToString();
                    return value.Replace("\"", "");
                }
            }
        }

        private void dgvYuCleanTender_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The PCIMS id is read fresh on every click, so changes to info.json take effect
            // without reopening the form.
            string sPcId = ReadJson("PCIMS");
            string sJyId = "";

            string bidPath = Application.StartupPath + "\\File\\Xml\\TenderInfo.xml";
            IList<Data> tList = xmlBLL.getTenderInfoNodes(bidPath, "field");
            frmSign cleanTender = new frmSign();

            // All nodes are scanned, so the last bidCode field wins. If there is none, sJyId stays
            // empty for the queries that take it.
            foreach (var bNode in tList)
            {
                if (bNode.key == "bidCode")
                {
                    sJyId = bNode.Value;
                }
            }

            // The clicked row is used. A header click takes the selected rows, so it also rebinds; if
            // several rows are selected, the last matching one is shown.
            foreach (DataGridViewRow row in dgvYuCleanTender.Rows)
            {
                if (e.RowIndex >= 0 ? row.Index == e.RowIndex : row.Selected)
                {
                    // Column 1 holds the item name. Only the exact names below load data; any
                    // other name leaves dgvData showing its previous contents.
                    string itemName = row.Cells[1].Value.ToString();
                    switch (itemName)
                    {
                        case "企业资质":
                            dgvData.DataSource = cleanTender.YuCompanyZiZhi(sPcId);
                            
                            break;

                        case "企业业绩":
                            dgvData.DataSource = cleanTender.YuCompanyProject(sPcId);
                            // Assigning DataSource regenerates the columns, which clears earlier
                            // hiding. These indexes then refer to the positions of the columns
                            // this query returns.
                            dgvData.Columns[13].Visible = false;
                            dgvData.Columns[14].Visible = false;
                            dgvData.Columns[18].Visible = false;
                            break;

                        case "企业财务分":
                            dgvData.DataSource = cleanTender.YuCompanyCaiWuScore(sPcId, sJyId);
                            break;

                        case "企业信誉":
                            dgvData.DataSource = cleanTender.YuCompanyXinYu(sPcId);
                            break;

                        case "企业营业执照":
                            dgvData.DataSource = cleanTender.YuYingYeZhiZhao(sPcId, sJyId);
                            break;

                        case "项目负责人资质":
                            dgvData.DataSource = cleanTender.YuMangerZiZhi(sPcId);
                            // The manager-qualification and safety-officer results hide the same
                            // positions: 0–3, 7 and 8.
                            dgvData.Columns[0].Visible = false;
                            dgvData.Columns[1].Visible = false;
                            dgvData.Columns[2].Visible = false;
                            dgvData.Columns[3].Visible = false;
                            dgvData.Columns[7].Visible = false;
                            dgvData.Columns[8].Visible = false;
                            break;

                        case "项目负责人业绩":
                            dgvData.DataSource = cleanTender.YuMangerProject(sPcId);
                            dgvData.Columns[0].Visible = false;
                            dgvData.Columns[1].Visible = false;
                            dgvData.Columns[2].Visible = false;
                            dgvData.Columns[3].Visible = false;
                            dgvData.Columns[4].Visible = false;
                            break;

                        case "项目负责人在岗":
                            dgvData.DataSource = cleanTender.YuMangerIsHaveBuilding(sPcId);
                            break;

                        case "专职安全员":
                            dgvData.DataSource = cleanTender.YuSafePerson(sPcId);
                            dgvData.Columns[0].Visible = false;
                            dgvData.Columns[1].Visible = false;
                            dgvData.Columns[2].Visible = false;
                            dgvData.Columns[3].Visible = false;
                            dgvData.Columns[7].Visible = false;
                            dgvData.Columns[8].Visible = false;
                            break;
                    }
                }
            }
        }
    }
}
