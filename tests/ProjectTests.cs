/*
 * Covers the two project sections: projects under construction, loaded from the server and kept in
 * SelectLastFiveYearProjInfo.xml, and completed similar projects picked in SelectCompanyProject
 * and kept in CompletePro.xml. The UI tests compare grid ID columns with what the backup server
 * returns for the same query, so the expected lists follow the server's data and the current date
 * rather than fixed values. They save, reopen, delete and filter through private handlers invoked
 * by name, then read the XML back. The other tests call XmlBLL directly on reset data to check
 * node creation, replacement, deletion and the column titles.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BiddingApp.BLL;
using BiddingApp.Entity;
using TenderApp.ClientForm;
using Xunit;

namespace TenderApp.Tests
{
    /// <summary>
    /// 近年在建项目（CompanyProjectIng、AddProjectIng）与近年完成的类似项目（CompanyProject、SelectCompanyProject）
    /// </summary>
    public class ProjectTests
    {
        /// <summary>
        /// In-progress rows saved by the 近年在建项目 section.
        /// </summary>
        static readonly string IngXml = Path.Combine(TestEnv.BaseDir, "File/Xml/SelectLastFiveYearProjInfo.xml");
        /// <summary>
        /// Page rendered from those rows on save.
        /// </summary>
        static readonly string IngHtm = Path.Combine(TestEnv.BaseDir, "File/Html/SelectedLastFiveYearProjInfo.htm");
        /// <summary>
        /// Completed projects chosen in the picker.
        /// </summary>
        static readonly string CompletePro = Path.Combine(TestEnv.BaseDir, "File/Xml/CompletePro.xml");

        /// <summary>
        /// Reads one column as strings in display order; the ID sits in column 1 of the in-progress
        /// and picker grids and in column 0 of dgvProject.
        /// </summary>
        static string[] Ids(DataGridView grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[column].Value).ToArray();
        }

        /// <summary>
        /// 服务器上公司1001近五年的项目（GetCurrentInfoByYear在建、GetInfoByYear已完成），随当前日期而定
        /// </summary>
        static string[] ServerIds(string method)
        {
            // GET query on the backup server path for company 1001 over five years; method picks
            // in-progress or completed projects.
            string url = Common.GetBackupUrlPath() + "TenderProject/" + method + "?companyId=1001&years=5";
            // Deserializes the JSON list and keeps the IDs in server order.
            return Common.GetObject<List<TenderProjectInfo>>(Common.GetResponseByGet(url)).Select(p => p.ID).ToArray();
        }

        static string[] CompleteProIds()
        {
            // IDs of the data elements in document order.
            return XDocument.Load(CompletePro).Descendants("data").Select(d => (string)d.Attribute("ID")).ToArray();
        }

        [Fact]
        public void CompanyProjectIngLoadsFromServerSavesReopensFromXmlAndDeletes()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form ing = TestEnv.OpenSection(main, "近年在建项目");
            DataGridView grid = TestEnv.Field<DataGridView>(ing, "dgvSelectPact");
            string[] current = ServerIds("GetCurrentInfoByYear");
            // At least two projects are needed, since the delete step compares the list without
            // its first entry.
            Assert.True(current.Length > 1);
            // The grid starts with the server list in the same order.
            Assert.Equal(current, Ids(grid, 1));
            // Column 12 is edited so that reopening can show whether the save kept it.
            grid.Rows[0].Cells[12].Value = "张三";
            Assert.Equal(new[] { "保存成功！" }, TestEnv.Run(() => TestEnv.Click(ing, "btnSave_Click")));
            // The first body row of the saved page starts with column 2's value; carriage returns
            // are removed so either line ending matches.
            Assert.Contains("<tbody>\n<tr><td>" + grid.Rows[0].Cells[2].Value + "</td>", File.ReadAllText(IngHtm).Replace("\r", ""));

            // Opening another section first makes the next open a fresh selection that reloads
            // from the saved XML.
            TestEnv.OpenSection(main, "近年完成的类似项目");
            ing = TestEnv.OpenSection(main, "近年在建项目");
            grid = TestEnv.Field<DataGridView>(ing, "dgvSelectPact");
            Assert.Equal("张三", grid.Rows[0].Cells[12].Value);
            grid.Rows[0].Cells[0].Value = true;
            // Delete asks for confirmation, then removes the ticked first row from both grid and
            // XML.
            Assert.Equal(new[] { "是否删除?" }, TestEnv.Run(() => TestEnv.Click(ing, "btnDelete_Click")));
            Assert.Equal(current.Skip(1), Ids(grid, 1));
            Assert.Equal(current.Skip(1), new XmlBLL().getProjectNodesOfProjectIng(IngXml, "//data").Select(r => r.ID));
            main.Close();
        }

        [Fact]
        public void CompanyProjectIngSaveWithEmptyOrNonNumericPriceShowsErrorAndChangesNothing()
        {
            TestEnv.LoggedIn();
            string xml = File.ReadAllText(IngXml), htm = File.ReadAllText(IngHtm);
            frmMain main = TestEnv.OpenMain();
            Form ing = TestEnv.OpenSection(main, "近年在建项目");
            DataGridView grid = TestEnv.Field<DataGridView>(ing, "dgvSelectPact");
            // Empties the price cell through a real edit so the grid commits an empty value.
            grid.CurrentCell = grid.Rows[0].Cells[7];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "";
            grid.EndEdit();
            // The save fails with the general error, and both files keep their earlier text.
            Assert.Equal(new[] { "程序出错，请稍后再试！" }, TestEnv.Run(() => TestEnv.Click(ing, "btnSave_Click")));
            Assert.Equal(xml, File.ReadAllText(IngXml));
            Assert.Equal(htm, File.ReadAllText(IngHtm));

            // 已保存的行中合同价格不是数字
            xml = xml.Replace("<infos />", "<infos><data ID=\"1\" contractno=\"A\" contractprice=\"abc\" /></infos>");
            File.WriteAllText(IngXml, xml);
            TestEnv.OpenSection(main, "近年完成的类似项目");
            ing = TestEnv.OpenSection(main, "近年在建项目");
            // Reopening with that row and saving gives the same error and leaves both files as
            // they were.
            Assert.Equal(new[] { "程序出错，请稍后再试！" }, TestEnv.Run(() => TestEnv.Click(ing, "btnSave_Click")));
            Assert.Equal(xml, File.ReadAllText(IngXml));
            Assert.Equal(htm, File.ReadAllText(IngHtm));
            main.Close();
        }

        [Fact]
        public void CompanyProjectAddsTheCheckedServerProjects()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form cp = TestEnv.OpenSection(main, "近年完成的类似项目");
            // The select button opens SelectCompanyProject as its own form, found through
            // Application.OpenForms.
            TestEnv.Click(cp, "btnSelect_Click");
            SelectCompanyProject select = Application.OpenForms.OfType<SelectCompanyProject>().Single();
            DataGridView grid = TestEnv.Field<DataGridView>(select, "dgvBidInfo");
            string[] completed = ServerIds("GetInfoByYear");
            // More than two are needed because rows 0 and 2 are ticked later.
            Assert.True(completed.Length > 2);
            Assert.Equal(completed, Ids(grid, 1));
            // Each query holds project name text, manager text and the expected IDs joined by
            // spaces: one match, no match, and empty boxes giving back the full list.
            foreach (var query in new[] { new[] { "YLYY", "王建华", "8005" }, new[] { "YLYY", "赵", "" }, new[] { "", "", string.Join(" ", completed) } })
            {
                TestEnv.Field<TextBox>(select, "txtProjectName").Text = query[0];
                TestEnv.Field<TextBox>(select, "txtManager").Text = query[1];
                TestEnv.Click(select, "btnQuery_Click");
                Assert.Equal(query[2], string.Join(" ", Ids(grid, 1)));
            }
            string name = (string)grid.Rows[0].Cells[2].Value;
            grid.Rows[0].Cells[0].Value = true;
            grid.Rows[2].Cells[0].Value = true;
            TestEnv.Click(select, "btnSave_Click");
            // Save writes the ticked rows in grid order, and the section's grid shows them with
            // the ID in column 0.
            Assert.Equal(new[] { completed[0], completed[2] }, CompleteProIds());
            Assert.Equal(new[] { completed[0], completed[2] }, Ids(TestEnv.Field<DataGridView>(cp, "dgvProject"), 0));
            // PactName is taken from column 2 of the picker row.
            Assert.Equal(name, (string)XDocument.Load(CompletePro).Descendants("data").First().Attribute("PactName"));
            main.Close();
        }

        [Fact]
        public void AddProjectIngHandsTheMergedRowsToBadin()
        {
            TestEnv.LoggedIn();
            string[] current = ServerIds("GetCurrentInfoByYear");
            // Pre-saves only the first current project, so the section opens with one row and the
            // rest are left to add.
            new XmlBLL().CreateXmlNodeOfProjectIng(IngXml, "//infos", new List<TenderProjectInfo> { new TenderProjectInfo { ID = current[0] } });
            frmMain main = TestEnv.OpenMain();
            Form ing = TestEnv.OpenSection(main, "近年在建项目");
            // The add button is hidden here, so the handler is called directly.
            Assert.False(TestEnv.Field<Button>(ing, "btnAdd").Visible);
            TestEnv.Click(ing, "btnAdd_Click");
            AddProjectIng add = Application.OpenForms.OfType<AddProjectIng>().Single();
            foreach (DataGridViewRow row in TestEnv.Field<DataGridView>(add, "dgvProject").Rows)
            {
                row.Cells[0].Value = true;
            }
            // After OK the grid holds the full server list again in server order, the saved row
            // merged with the added ones.
            TestEnv.Click(add, "btnOK_Click");
            Assert.True(current.Length > 1);
            Assert.Equal(current, Ids(TestEnv.Field<DataGridView>(ing, "dgvSelectPact"), 1));
            main.Close();
        }

        [Fact]
        public void GetTitleGivesTheColumnsInTenderProjectInfoOrder()
        {
            TestEnv.ResetData();
            // Property names in the order reflection returns them.
            string[] properties = typeof(TenderProjectInfo).GetProperties().Select(p => p.Name).ToArray();
            foreach (string file in new[] { IngXml, Path.Combine(TestEnv.BaseDir, "File/Xml/ProjectInfo.xml") })
            {
                IList<Data> titles = new XmlBLL().getTitle(file, "field");
                // Both files give one title per property, in the same order.
                Assert.Equal(properties, titles.Select(t => t.Name));
                Assert.Equal("项目名称", titles[1].Value);
                Assert.True(titles[0].ReadOnly);
            }
        }

        [Fact]
        public void ProjectIngRowsRoundTripThroughTheXml()
        {
            TestEnv.ResetData();
            XmlBLL xmlBLL = new XmlBLL();
            List<TenderProjectInfo> rows = new List<TenderProjectInfo>
            {
                new TenderProjectInfo { ID = "1", contractno = "A", contractprice = 12.5m },
                new TenderProjectInfo { ID = "2", contractno = "B" }
            };
            // Writing the same two rows twice still leaves two rows, so creation replaces the rows
            // instead of adding to them.
            xmlBLL.CreateXmlNodeOfProjectIng(IngXml, "//infos", rows);
            xmlBLL.CreateXmlNodeOfProjectIng(IngXml, "//infos", rows);
            List<TenderProjectInfo> read = xmlBLL.getProjectNodesOfProjectIng(IngXml, "//data");
            Assert.Equal(new[] { "A", "B" }, read.Select(r => r.contractno));
            // A row without a price reads back as null, not zero.
            Assert.Equal(new decimal?[] { 12.5m, null }, read.Select(r => r.contractprice));
            xmlBLL.DeleteXmlNode(IngXml, "1");
            Assert.Equal("2", xmlBLL.getProjectNodesOfProjectIng(IngXml, "//data").Single().ID);
            // Deleting data rows leaves the 15 field titles in place.
            Assert.Equal(15, xmlBLL.getTitle(IngXml, "field").Count);
        }

        [Fact]
        public void CreateXmlNodeReplacesTheCompletedProjects()
        {
            TestEnv.ResetData();
            XmlBLL xmlBLL = new XmlBLL();
            xmlBLL.CreateXmlNode(CompletePro, "//infos", new List<ProjectInfo> { new ProjectInfo { ID = "1" }, new ProjectInfo { ID = "2" } });
            // The second call replaces the first two rows, leaving one.
            xmlBLL.CreateXmlNode(CompletePro, "//infos", new List<ProjectInfo> { new ProjectInfo { ID = "3", PactName = "C" } });
            XElement data = XDocument.Load(CompletePro).Root.Elements("data").Single();
            Assert.Equal("3", (string)data.Attribute("ID"));
            Assert.Equal("C", (string)data.Attribute("PactName"));
        }

        [Fact]
        public void SelectCompanyProjectLeavesOutARowAlreadyListed()
        {
            TestEnv.LoggedIn();
            string[] completed = ServerIds("GetInfoByYear");
            // Pre-saves the first server project so the picker meets it as already listed.
            new XmlBLL().CreateXmlNode(CompletePro, "//infos", new List<ProjectInfo> { new ProjectInfo { ID = completed[0] } });
            frmMain main = TestEnv.OpenMain();
            Form cp = TestEnv.OpenSection(main, "近年完成的类似项目");
            TestEnv.Click(cp, "btnSelect_Click");
            SelectCompanyProject select = Application.OpenForms.OfType<SelectCompanyProject>().Single();
            DataGridView grid = TestEnv.Field<DataGridView>(select, "dgvBidInfo");
            grid.Rows[0].Cells[0].Value = true;
            grid.Rows[1].Cells[0].Value = true;
            TestEnv.Click(select, "btnSave_Click");
            // With rows 0 and 1 ticked, the file holds completed[1] and then completed[0], each
            // once.
            Assert.Equal(new[] { completed[1], completed[0] }, CompleteProIds());
            main.Close();
        }
    }
}
