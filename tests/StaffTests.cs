/*
 * Tests the staff sections: 主要人员 with Appoint.xml and Appoint.htm, 人员信息 with its per-person pages
 * and Information.pdf, and 项目管理机构 with ProjectManagerOrgTable.xml and .htm. The UI tests drive the
 * pickers inside TestEnv.Run's callback, tick rows with Check, save and delete, then read the XML
 * through XmlBLL and the HTML through Html. PagesLoaded keeps the per-person browser pages
 * reported as loaded for the 人员信息 test and must be disposed afterwards. The later tests call
 * XmlBLL and pdfhtml directly on reset data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;
using TenderApp.ClientForm;
using Xunit;

namespace TenderApp.Tests
{
    public class StaffTests
    {
        static string Xml(string name)
        {
            // Full path of a file under File/Xml.
            return Path.Combine(TestEnv.BaseDir, "File/Xml/" + name);
        }

        static string Html(string name)
        {
            // Decodes HTML entities before the page text is compared.
            return WebUtility.HtmlDecode(File.ReadAllText(Path.Combine(TestEnv.BaseDir, "File/Html/" + name)));
        }

        /// <summary>
        /// Checks the rows as clicks do; the current cell leaves the check column first (an
        /// EditOnEnter grid keeps its current check box in edit, unmoved by Value).
        /// </summary>
        static void Check(DataGridView grid, params int[] rows)
        {
            grid.CurrentCell = null;
            foreach (int i in rows)
            {
                // Column 0 is the check box column in every grid this is used on.
                grid.Rows[i].Cells[0].Value = true;
            }
        }

        /// <summary>
        /// WebBrowser has no engine under mono, so DocumentReady would wait out its 100 s: while the
        /// timer runs, every page of the main window's body counts as loaded.
        /// </summary>
        static Timer PagesLoaded(frmMain main)
        {
            // The private readyState field is set through reflection because ReadyState has no
            // setter.
            FieldInfo state = typeof(WebBrowser).GetField("readyState", BindingFlags.Instance | BindingFlags.NonPublic);
            // Ticks every 50 ms on the UI thread, so forms added to the body later are covered
            // too.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Each tick rescans pnlBody and touches only its Infomations forms.
                foreach (Infomations f in TestEnv.Field<Panel>(main, "pnlBody").Controls.OfType<Infomations>())
                {
                    state.SetValue(TestEnv.Field<WebBrowser>(f, "webBrowser1"), WebBrowserReadyState.Complete);
                }
            };
            // The caller disposes the timer to stop it.
            timer.Start();
            return timer;
        }

        static int InformationPages()
        {
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(Path.Combine(TestEnv.BaseDir, "File/AllPdf/Information.pdf"));
            int pages = reader.NumberOfPages;
            // Closes the reader before the next GeneratePdf writes the file again.
            reader.Close();
            return pages;
        }

        [Fact]
        public void MainPeopleSelectsRoleSavesAndDeletes()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form form = TestEnv.OpenSection(main, "主要人员");
            DataGridView grid = TestEnv.Field<DataGridView>(form, "dataGridView1");
            // Delete with nothing ticked only shows a prompt.
            Assert.Equal(new[] { "请选择要删除的数据" }, TestEnv.Run(() => TestEnv.Click(form, "btnDelete_Click")));
            int listed = 0, found = 0;
            TestEnv.Run(() => TestEnv.Click(form, "btnSelected_Click"), DialogResult.OK, picker =>
            {
                DataGridView people = TestEnv.Field<DataGridView>(picker, "dgvSelectManager");
                // Full list count first, then the count after a surname search; clearing the box
                // and searching again restores the full list before rows 0 and 1 are ticked.
                listed = people.Rows.Count;
                TestEnv.Field<TextBox>(picker, "txtPrjManagerName").Text = "王";
                TestEnv.Click(picker, "btnSelect_Click");
                found = people.Rows.Count;
                TestEnv.Field<TextBox>(picker, "txtPrjManagerName").Text = "";
                TestEnv.Click(picker, "btnSelect_Click");
                Check(people, 0, 1);
                TestEnv.Click(picker, "btnAdd_Click");
            });
            // Seven people are listed and one matches the search.
            Assert.Equal(new[] { 7, 1 }, new[] { listed, found });
            // The two picked people are written to Appoint.xml in grid order.
            Assert.Equal(new[] { "王建华", "李明" }, new XmlBLL().GetPeople(Xml("Appoint.xml")).Select(p => p.name));
            Assert.Equal(2, grid.Rows.Count);

            // Making a career cell current shows the role combo box over it.
            grid.CurrentCell = grid.Rows[1].Cells["career"];
            ComboBox roles = TestEnv.Field<ComboBox>(form, "cmb_Temp");
            Assert.True(roles.Visible);
            roles.SelectedItem = "项目总工";
            // The role and sex are both expected in the second saved row.
            grid.Rows[1].Cells["sex"].Value = "男";
            Assert.Equal(new[] { "保存成功！" }, TestEnv.Run(() => TestEnv.Click(form, "btnSave_Click")));
            People saved = new XmlBLL().GetPeople(Xml("Appoint.xml"))[1];
            Assert.Equal(new[] { "项目总工", "男" }, new[] { saved.career, saved.sex });
            // The saved page row holds name, age, role, title and years in that order.
            Assert.Contains("<tr><td>李明</td><td>38</td><td>项目总工</td><td>工程师</td><td>14年</td></tr>", Html("Appoint.htm"));

            // Ticks the first row; after the confirmation only the second person remains.
            Check(grid, 0);
            Assert.Equal(new[] { "是否删除?" }, TestEnv.Run(() => TestEnv.Click(form, "btnDelete_Click")));
            Assert.Equal(new[] { "李明" }, new XmlBLL().GetPeople(Xml("Appoint.xml")).Select(p => p.name));
            Assert.Equal(1, grid.Rows.Count);
            main.Close();
        }

        [Fact]
        public void InformationGroupsStaffWritesSheetsAndPdf()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Timer loaded = PagesLoaded(main);
            // With no main staff saved, opening 人员信息 only shows a prompt to fill the summary table
            // first.
            Assert.Equal(new[] { "请先对 \"主要人员汇总表\" 进行操作！" }, TestEnv.Run(() => TestEnv.OpenSection(main, "人员信息")));
            new XmlBLL().CreateAppoint(Xml("Appoint.xml"), new List<People>
            {
                new People { id = "201", name = "王建华", career = "项目经理", filepath = "a201.htm" },
                new People { id = "202", name = "李明", career = "技术负责人", filepath = "a202.htm" },
                new People { id = "207", name = "赵国平", career = "项目经理", filepath = "a207.htm" },
                new People { id = "299", name = "周敏", career = "技术负责人", filepath = "a299.htm" } // not on the server
            }, true);
            // A different menu is opened first, so 人员信息 is selected anew and reloads.
            TestEnv.OpenSection(main, "主要人员"); // another menu first, so that 人员信息 is selected anew
            Form form = TestEnv.OpenSection(main, "人员信息");
            TreeView tree = TestEnv.Field<TreeView>(form, "tvview");
            // The tree groups people under their career, careers in order of first appearance and
            // people in file order.
            Assert.Equal("项目经理(王建华,赵国平) 技术负责人(李明,周敏)", string.Join(" ", tree.Nodes[0].Nodes.Cast<TreeNode>()
                .Select(n => n.Text + "(" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text)) + ")")));

            // Selecting a person writes that person's page file with data from the server.
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[0];
            Assert.Contains("value='王建华'", Html("a201.htm"));
            Assert.Contains("value='桂林理工大学'", Html("a202.htm"));
            // lstExist then holds the projects of the person selected last.
            Assert.Equal(new[] { "柳州市柳北区保障性住房二期工程", "南宁市五象新区综合管廊工程" }, ((Infomations)form).lstExist.Select(x => x.prjname));
            TestEnv.Click(form, "btnSelected_Click");
            Form picker = Application.OpenForms.OfType<SelectPersonProject>().Single();
            // The picker lists begin times with the time of day included.
            Assert.Equal(new[] { "2021-04-10 00:00:00", "2023-02-20 00:00:00" }, TestEnv.Field<DataGridView>(picker, "dgvpro").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["begintime"].Value));
            picker.Close();
            // The person not on the server gets the error message instead of a page.
            Assert.Equal(new[] { "获取数据异常，请重新点击节点获取数据。" }, TestEnv.Run(() => tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[1]));
            // Stops the ready-state timer before PDF generation.
            loaded.Dispose();

            // The 人员信息 menu entry, taken from the children of Menu.xml's menus.
            SysMenu menu = SysMenuBLL.GetMenus(Path.Combine(TestEnv.BaseDir, "File/Menu.xml")).SelectMany(m => m.Children).Single(m => m.Name == "人员信息");
            ((BaseForm)form).GeneratePdf(menu);
            // Two person pages exist, so the PDF has two pages.
            Assert.Equal(2, InformationPages());
            File.Delete(Path.Combine(TestEnv.BaseDir, "File/Html/a202.htm"));
            ((BaseForm)form).GeneratePdf(menu);
            // With one page file deleted the PDF drops to one page.
            Assert.Equal(1, InformationPages());
            File.Delete(Path.Combine(TestEnv.BaseDir, "File/Html/a201.htm"));
            // With no page file left, GeneratePdf returns false.
            Assert.False(((BaseForm)form).GeneratePdf(menu));
            main.Close();
        }

        [Fact]
        public void ProjectPersonAddsMergesDeletesAndSaves()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form form = TestEnv.OpenSection(main, "项目管理机构");
            DataGridView grid = TestEnv.Field<DataGridView>(form, "dgvManager");
            // Delete with no row selected only shows a prompt.
            Assert.Equal(new[] { "请选中一行进行操作！" }, TestEnv.Run(() => TestEnv.Click(form, "btnDelete_Click")));
            int listed = 0;
            TestEnv.Run(() => TestEnv.Click(form, "btnSelected_Click"), DialogResult.OK, picker =>
            {
                DataGridView people = TestEnv.Field<DataGridView>(picker, "dgvSelectPeople");
                // Eight people are listed before the name search.
                listed = people.Rows.Count;
                TestEnv.Field<TextBox>(picker, "txtName").Text = "赵";
                TestEnv.Click(picker, "btnSearch_Click");
                // Ticks the first two search results.
                Check(people, 0, 1);
                TestEnv.Click(picker, "btnAdd_Click");
            });
            TestEnv.Run(() => TestEnv.Click(form, "btnSelected_Click"), DialogResult.OK, picker =>
            {
                // The second pick ticks rows 0 and 6 of the full list.
                Check(TestEnv.Field<DataGridView>(picker, "dgvSelectPeople"), 0, 6);
                TestEnv.Click(picker, "btnAdd_Click");
            });
            Assert.Equal(8, listed);
            // Four ticks give three distinct ids, so a person picked twice is stored once; ids are
            // sorted because their order is not checked.
            Assert.Equal(new[] { "5001", "5007", "5008" }, new XmlBLL().GetProjectPerson(Xml("ProjectManagerOrgTable.xml")).Select(p => p.Id).OrderBy(x => x));
            Assert.Equal(3, grid.Rows.Count);

            Check(grid, 0);
            // This section's delete asks a differently worded confirmation.
            Assert.Equal(new[] { "是否确认删除？" }, TestEnv.Run(() => TestEnv.Click(form, "btnDelete_Click")));
            Assert.Equal(new[] { "5007", "5008" }, new XmlBLL().GetProjectPerson(Xml("ProjectManagerOrgTable.xml")).Select(p => p.Id).OrderBy(x => x));
            Assert.Equal(new[] { "保存成功！" }, TestEnv.Run(() => TestEnv.Click(form, "btnSave_Click")));
            // The saved page row holds duty, name, title and certificate.
            Assert.Contains("<tr><td>项目经理</td><td>赵国平</td><td>高级工程师</td><td>安全生产考核合格证书(B证)</td>", Html("ProjectManagerOrgTable.htm"));
            main.Close();
        }

        [Fact]
        public void AppointRowsTellStaffGroupByCareerAndDeleteById()
        {
            TestEnv.ResetData();
            XmlBLL bll = new XmlBLL();
            string path = Xml("Appoint.xml");
            // getAppoint_datas returns the text False both for the reset file and for a file that
            // does not exist.
            Assert.Equal(new[] { "False", "False" }, new[] { bll.getAppoint_datas(path), bll.getAppoint_datas(Xml("none.xml")) });
            bll.CreateAppoint(path, new List<People>
            {
                new People { id = "1", name = "甲", career = "项目经理", filepath = "1.htm", jinchangdata = "2027-01-05" },
                new People { id = "2", name = "乙", career = "" },
                new People { id = "3", name = "丙", career = "安全员" },
                new People { id = "4", name = "丁", career = "项目经理" },
                new People { id = "", name = "无号", career = "资料员" }
            }, false);
            // With rows written, it returns True.
            Assert.Equal("True", bll.getAppoint_datas(path));
            // People without a career come before the groups.
            Assert.Equal(new[] { "2 乙", " 项目经理", " 安全员" }, bll.getFileByXml(path, "").Select(i => i.id + " " + (i.id == "" ? i.parent : i.title)));
            // Given a career, the people of that career are returned in file order.
            Assert.Equal(new[] { "1 甲", "4 丁" }, bll.getFileByXml(path, "项目经理").Select(i => i.id + " " + i.name));

            // Deletes the row whose id attribute is 3.
            bll.DeleteAppoint(path, "id", "3");
            // The other rows keep their order, the empty id included.
            Assert.Equal(new[] { "1", "2", "4", "" }, bll.GetPeople(path).Select(p => p.id));
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(path);
            // filepath is stored as an attribute, and jinchangdata reads back as written.
            Assert.Equal("1.htm 2027-01-05", doc.SelectSingleNode("//data[@id='1']/@filepath").Value + " " + bll.GetPeople(path)[0].jinchangdata);
        }

        [Fact]
        public void ProjectPersonRowsAreWrittenReadAndDeletedById()
        {
            TestEnv.ResetData();
            XmlBLL bll = new XmlBLL();
            string path = Xml("ProjectManagerOrgTable.xml");
            bll.CreateProjectPerson(path, new List<BiddingApp.Entity.ProjectPerson>
            {
                new BiddingApp.Entity.ProjectPerson { Id = "5001", Duty = "项目经理", EndowmentInsurance = "450100" },
                new BiddingApp.Entity.ProjectPerson { Id = "5002", Duty = "安全员" }
            });
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(path);
            // Properties are stored as lower-camel attributes, so EndowmentInsurance becomes
            // endowmentInsurance.
            Assert.Equal("450100", doc.SelectSingleNode("/datas/data[@id='5001']/@endowmentInsurance").Value);
            bll.DeleteProjectPerson(path, "5001");
            // GetProjectPerson is expected to return a List.
            List<BiddingApp.Entity.ProjectPerson> rest = Assert.IsType<List<BiddingApp.Entity.ProjectPerson>>(bll.GetProjectPerson(path));
            Assert.Equal(new[] { "5002 安全员" }, rest.Select(p => p.Id + " " + p.Duty));
        }

        [Fact]
        public void PdfhtmlReplacesOnlyTheRowsOfTbody()
        {
            TestEnv.ResetData();
            XmlBLL bll = new XmlBLL();
            ProjectMainPeople form = new ProjectMainPeople();
            bll.CreateAppoint(Xml("Appoint.xml"), new List<People> { new People { id = "1", name = "甲" }, new People { id = "2", name = "乙" } }, true);
            // Renders with two people, then overwrites the file with one person and renders again.
            form.pdfhtml();
            bll.CreateAppoint(Xml("Appoint.xml"), new List<People> { new People { id = "3", name = "丙", age = "40" } }, true);
            form.pdfhtml();
            string html = Html("Appoint.htm");
            // The second render replaces the old body rows, and the fields that were not set give
            // empty cells.
            Assert.Contains("<tbody>\n<tr><td>丙</td><td>40</td><td></td><td></td><td></td></tr>\n</tbody>", html.Replace("\r", ""));
            Assert.DoesNotContain("甲", html);
            // The title, the header row and the closing html tag stay the same.
            Assert.Contains("<title>拟投入本项目的主要人员汇总表</title>", html);
            Assert.Contains("<thead>\n<tr><td>姓名</td>", html.Replace("\r", ""));
            Assert.EndsWith("</html>", html.TrimEnd());
        }
    }
}
