/*
 * Drives the 投标信息 form through frmMain and checks what it writes to TenderInfo.xml, the HTML page
 * and the PDFs. It also covers the amount-to-capital conversion, the project-manager picker, the
 * generate step's required-value report and the XmlBLL round trip of tender fields. The UI tests
 * start from TestEnv.LoggedIn, open the main window and reach a section form and its private grid
 * through TestEnv.Field. They invoke private handlers by name through TestEnv.Click or
 * TestEnv.Call and compare the message texts that TestEnv.Run returns. Grid rows and saved XML
 * fields are both matched by the same key, so one test can assert both sides of a save.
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
    /// 投标信息 (frmInfo), the project-manager picker and 生成投标文件.
    /// </summary>
    public class InfoTests
    {
        /// <summary>
        /// Path of the tender-field file the form loads and saves; Value reads it back after a
        /// save.
        /// </summary>
        static readonly string TenderXml = Path.Combine(TestEnv.BaseDir, "File/Xml/TenderInfo.xml");

        /// <summary>
        /// Finds the one row whose hidden column 2 holds the key; Single throws when the key is
        /// absent or repeated, so a changed field list fails at once.
        /// </summary>
        static DataGridViewRow Row(DataGridView grid, string key)
        {
            return grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[2].Value == key);
        }

        /// <summary>
        /// Reads a saved field straight from the XML by key, apart from the grid, so a test sees
        /// what was written rather than what is shown.
        /// </summary>
        static string Value(string path, string key)
        {
            return new XmlBLL().getTenderInfoNodes(path, "field").Single(d => d.key == key).Value;
        }

        [Fact]
        public void InfoShowsTenderInfoWithKeyHiddenAndReadOnlyRowsLocked()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            DataGridView grid = TestEnv.Field<DataGridView>(TestEnv.OpenSection(main, "投标信息"), "dvList");
            // The grid lists the fields in file order with their names in column 0, so any
            // reordered or extra row breaks this comparison.
            Assert.Equal(new XmlBLL().getTenderInfoNodes(TenderXml, "field").Select(d => d.Name), grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            // Column 2 carries the key used by Row and must stay hidden from the user.
            Assert.False(grid.Columns[2].Visible);
            Assert.Equal("示例工程施工项目", Row(grid, "projectName").Cells[1].Value);
            // The project name and the capital-amount row are read-only, while the amount and
            // manager rows below stay editable.
            Assert.True(Row(grid, "projectName").Cells[1].ReadOnly);
            Assert.True(Row(grid, "tenderPriceBig").Cells[1].ReadOnly);
            Assert.False(Row(grid, "tenderPrice").Cells[1].ReadOnly);
            Assert.False(Row(grid, "manager").Cells[1].ReadOnly);
            // The manager id row is hidden; only the picker writes it.
            Assert.False(Row(grid, "managerID").Visible);
            main.Close();
        }

        [Fact]
        public void AmountFillsCapitalRowAndRejectsNegativeOrText()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form info = TestEnv.OpenSection(main, "投标信息");
            DataGridView grid = TestEnv.Field<DataGridView>(info, "dvList");
            DataGridViewRow amount = Row(grid, "tenderPrice");
            List<string> shown = new List<string>();
            // Three inputs in order: a valid amount, a negative one and text; only the two bad
            // ones show a message, so shown ends with exactly two texts.
            foreach (string typed in new[] { "1200.50", "-5", "abc" })
            {
                amount.Cells[1].Value = typed;
                // Calls the end-edit handler directly, as if the user had left column 1 of the
                // amount row.
                shown.AddRange(TestEnv.Run(() => TestEnv.Call(info, "dvList_CellEndEdit", grid, new DataGridViewCellEventArgs(1, amount.Index))));
                if (typed == "1200.50")
                {
                    // 1200.50 reads as 壹仟贰佰元 for the integer part, 零 for the empty units place
                    // before 伍角, and 整 closes it since there are no fen.
                    Assert.Equal("壹仟贰佰元零伍角整", Row(grid, "tenderPriceBig").Cells[1].Value);
                }
            }
            Assert.Equal(new[] { "金额大于零！", "单位是（元）,请填写正确的数字。" }, shown);
            // After the text input the amount cell is cleared to an empty string.
            Assert.Equal("", amount.Cells[1].Value);
            // the emptied amount leaves an empty capital row, which saves
            Assert.Equal(new[] { "保存成功！" }, TestEnv.Run(() => TestEnv.Click(info, "btnSave_Click")));
            // The empty capital value is written to the file as well.
            Assert.Equal("", Value(TenderXml, "tenderPriceBig"));
            main.Close();
        }

        [Fact]
        public void PickerFiltersPeopleAndWritesManagerIntoXmlAndGrid()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form info = TestEnv.OpenSection(main, "投标信息");
            // Filled inside the picker callback and asserted after Run returns.
            List<string> names = null;
            // Posted, so that the picker's own message box is answered outside this callback.
            List<string> shown = TestEnv.Run(() => TestEnv.Click(info, "btnSelect_Click"), DialogResult.OK, f => f.BeginInvoke((MethodInvoker)(() =>
            {
                // The picker has its own dvList, separate from the info form's grid.
                DataGridView people = TestEnv.Field<DataGridView>(f, "dvList");
                // Searching with an empty name box gives the prompt, the first text in shown.
                TestEnv.Click(f, "btnSelect_Click");
                TestEnv.Field<TextBox>(f, "txtPrjManagerName").Text = "李";
                TestEnv.Click(f, "btnSelect_Click");
                names = people.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Name"].Value).ToList();
                // Ticking the first filtered row and adding it saves, which gives the second
                // message.
                people.Rows[0].Cells["check"].Value = true;
                TestEnv.Click(f, "btnAdd_Click");
            })));
            Assert.Equal(new[] { "李明" }, names);
            Assert.Equal(new[] { "请输入需查询的名称。", "保存成功！" }, shown);
            Assert.Equal("李明", Value(TenderXml, "manager"));
            // The picked person's id goes into the hidden managerID field next to the name.
            Assert.Equal("202", Value(TenderXml, "managerID"));
            DataGridView grid = TestEnv.Field<DataGridView>(info, "dvList");
            // The info form's grid is updated in place without reopening the section.
            Assert.Equal("李明", Row(grid, "manager").Cells[1].Value);
            Assert.False(Row(grid, "managerID").Visible);
            main.Close();
        }

        [Fact]
        public void SaveWritesXmlHostInfoHtmlAndPdf()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form info = TestEnv.OpenSection(main, "投标信息");
            DataGridView grid = TestEnv.Field<DataGridView>(info, "dvList");
            // Values are set straight on the cells; the save reads them from the grid.
            Row(grid, "tenderPrice").Cells[1].Value = "1200.50";
            Row(grid, "quality").Cells[1].Value = "合格";
            Assert.Equal(new[] { "保存成功！" }, TestEnv.Run(() => TestEnv.Click(info, "btnSave_Click")));
            Assert.Equal("1200.50", Value(TenderXml, "tenderPrice"));
            // only the rows marked required stay required
            Assert.Equal(new[] { "tenderPrice", "margin", "date", "quality", "manager" }, new XmlBLL().getTenderInfoNodes(TenderXml, "field").Where(d => d.Custom).Select(d => d.key));
            // The save also writes the host details file with these five fields in this order.
            Assert.Equal(new[] { "localIP", "webIP", "MAC", "SYS", "CPU" }, new XmlBLL().getTenderInfoNodes(Path.Combine(TestEnv.BaseDir, "File/Xml/HostInfo.xml"), "field").Select(d => d.key));
            // The HTML page puts each value in its own table cell.
            string html = File.ReadAllText(Path.Combine(TestEnv.BaseDir, "File/Html/NewTenderInfo.htm"));
            Assert.Contains("<td>示例工程施工项目</td>", html);
            Assert.Contains("<td>1200.50</td>", html);
            Assert.Contains("<td>合格</td>", html);
            // PdfReader opening the PDF with at least one page shows that the save generated it.
            Assert.True(new iTextSharp.text.pdf.PdfReader(Path.Combine(TestEnv.BaseDir, "File/AllPdf/TenderInfo.pdf")).NumberOfPages > 0);
            main.Close();
        }

        [Fact]
        public void GenerateListsEmptyRequiredValuesElseWritesPdfs()
        {
            TestEnv.LoggedIn();
            // A section page with a required input left empty, as frmSubMain.ValidateFile reads it.
            string page = Path.Combine(TestEnv.BaseDir, "File/Html/Appoint.htm");
            string shipped = File.ReadAllText(page);
            // Puts an empty required input right after body; its title is the name the report
            // uses.
            File.WriteAllText(page, shipped.Replace("<body>", "<body><input title=\"投标报价\" alt=\"must\" value=\"\" />"));
            frmMain main = TestEnv.OpenMain();
            // Generate shows a single message that lists each empty required value as section and
            // field name.
            string shown = TestEnv.Run(() => TestEnv.Click(main, "btnGenerate_Click")).Single();
            Assert.Contains("投标信息：投标报价（元） 没有填写数据", shown);
            Assert.Contains("主要人员：投标报价 没有填写数据", shown);

            // Fills each required tender field with 1 and restores the page, so the second
            // generate finds nothing empty.
            foreach (string key in new[] { "tenderPrice", "margin", "date", "quality", "manager" })
            {
                new XmlBLL().updateTenderInfoData(TenderXml, key, "1", "True");
            }
            File.WriteAllText(page, shipped);
            shown = TestEnv.Run(() => TestEnv.Click(main, "btnGenerate_Click")).Single();
            // With nothing empty, the message reports the generated files, TenderInfo.pdf among
            // them.
            Assert.StartsWith("已生成", shown);
            Assert.Contains("TenderInfo.pdf", shown);
            Assert.True(File.Exists(Path.Combine(TestEnv.BaseDir, "File/AllPdf/TenderInfo.pdf")));
            main.Close();
        }

        [Fact]
        public void ChangeNumToWordReadsZerosSectionsAndOverflow()
        {
            using (frmInfo frm = new frmInfo())
            {
                // 10203.04: the empty thousands place and the empty tens place each read as one 零,
                // and the zero jiao before 4 fen gives another 零.
                Assert.Equal("壹万零贰佰零叁元零肆分", frm.changeNumToWord("10203.04"));
                Assert.Equal("壹拾万零壹佰元整", frm.changeNumToWord("100100"));
                // 105000000.07: 壹亿, then 零 for the empty ten-million place, 伍佰万, the all-zero
                // units group adds only 元, then 零柒分.
                Assert.Equal("壹亿零伍佰万元零柒分", frm.changeNumToWord("105000000.07"));
                // 100000100000: the 亿 group 1000 gives 壹仟亿, the 万 group 0010 gives 零壹拾万, and the
                // zero units group gives 元整.
                Assert.Equal("壹仟亿零壹拾万元整", frm.changeNumToWord("100000100000"));
                Assert.Equal("贰拾亿零壹万元整", frm.changeNumToWord("2000010000"));
                // Thirteen integer digits are the most accepted; the top group reads 玖万 above 亿.
                Assert.Equal("玖万玖仟玖佰玖拾玖亿玖仟玖佰玖拾玖万玖仟玖佰玖拾玖元玖角玖分", frm.changeNumToWord("9999999999999.99"));
                // Fourteen integer digits return 溢出 instead of words.
                Assert.Equal("溢出", frm.changeNumToWord("10000000000000"));
            }
        }

        [Fact]
        public void SubMainValidateReportsEmptyRequiredTitledInputs()
        {
            TestEnv.ResetData();
            // Five inputs: two titled, required and empty; one untitled; one titled but not
            // required; one required that has a value.
            File.WriteAllText(Path.Combine(TestEnv.BaseDir, "File/Html/check.htm"),
                "<p><input title=\"投标报价\" alt=\"must\" value=\"\" /><input title=\"投标报价（大写）\" alt=\"must\" value=\"\" />\n" +
                "<input alt=\"must\" value=\"\" /><input title=\"工期\" value=\"\" /><input title=\"质量标准\" alt=\"must\" value=\"合格\" /></p>");
            // Two menu entries point at the same page and one at a .doc file.
            SysMenu menu = new SysMenu
            {
                Children = new List<SysMenu>
                {
                    new SysMenu { Name = "投标函", File = "check.htm" },
                    new SysMenu { Name = "封面", File = "check.htm" },
                    new SysMenu { Name = "其他", File = "check.doc" }
                }
            };
            using (frmSubMain sub = new frmSubMain())
            {
                // Each htm page yields one entry, for 投标报价, and the error text differs: the 投标函
                // entry asks for \ or 无, the 封面 entry reports no data; the .doc entry adds
                // nothing.
                Assert.Equal(new[] { "投标函 投标报价 X 没有对应信息请填写“\\”或“无”", "封面 投标报价 X 没有填写数据" },
                    sub.ValidateFile(menu).Select(c => c.Path + " " + c.Name + " " + c.Value + " " + c.Error));
            }
        }

        [Fact]
        public void TenderInfoXmlReadSaveUpdateRoundTrip()
        {
            TestEnv.ResetData();
            XmlBLL xml = new XmlBLL();
            IList<Data> fields = xml.getTenderInfoNodes(TenderXml, "field");
            // manager and managerID are the last two fields of the file.
            Assert.Equal(new[] { "manager", "managerID" }, fields.Skip(fields.Count - 2).Select(d => d.key));
            // Each amount field in yuan is followed right away by its capital-form field.
            Assert.All(fields.Where(d => d.Name.Contains("（元）")), d => Assert.Contains("（大写）", fields[fields.IndexOf(d) + 1].Name));

            string copy = Path.Combine(TestEnv.BaseDir, "File/Xml/Copy.xml");
            fields.Single(d => d.key == "tenderPrice").Value = "1200.50";
            // Saves the edited list to a new file, then sets date to 365 with its required flag
            // True.
            xml.saveTenderInfoData(copy, fields);
            xml.updateTenderInfoData(copy, "date", "365", "True");
            IList<Data> back = xml.getTenderInfoNodes(copy, "field");
            // Every field comes back with key, name, read-only and required flags unchanged; only
            // date carries the update.
            Assert.Equal(fields.Select(d => d.key + d.Name + d.ReadOnly + d.Custom + (d.key == "date" ? "365" : d.Value)), back.Select(d => d.key + d.Name + d.ReadOnly + d.Custom + d.Value));
            // The required flag is stored as text in the isvalid attribute of each element.
            Assert.Equal(new[] { "True", "True", "False" }, new[] { "tenderPrice", "date", "margin" }.Select(k => XDocument.Load(copy).Root.Elements().Single(e => (string)e.Attribute("key") == k).Attribute("isvalid").Value));
            // GetTenderInfo maps the fields onto an entity, with date arriving as CompleteDays.
            TenderInfoEntity info = xml.GetTenderInfo(copy);
            Assert.Equal("1200.50 365", info.TenderPrice + " " + info.CompleteDays);
        }
    }
}
