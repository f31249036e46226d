using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using TenderApp.ClientForm;
using Xunit;

namespace TenderApp.Tests
{
    public class CheckTests
    {
        [Fact]
        public void BidFileCheckUnpacksThenStopsAtTheCaToolLicence()
        {
            TestEnv.LoggedIn();
            string package = Path.Combine(TestEnv.BaseDir, "test.MTBWJ");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(package)))
            {
                zip.PutNextEntry(new ZipEntry("CA.TBWJ"));
                zip.Write(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 0, 8);
            }
            frmMain main = TestEnv.OpenMain();
            Form form = TestEnv.OpenSection(main, "投标文件检测");
            // 选择 (button5) puts the chosen file's name here.
            TestEnv.Field<TextBox>(form, "textBox2").Text = package;
            List<Form> opened = new List<Form>();
            // 检测 (button6) runs NewMethod on a thread of its own; here it runs on the test's thread.
            List<string> messages = TestEnv.Run(() => TestEnv.Call(form, "NewMethod"), DialogResult.OK, f => { opened.Add(f); f.Close(); });
            List<string> lines = TestEnv.Field<ListBox>(form, "lbShuchu").Items.Cast<string>().ToList();
            main.Close();

            Assert.True(File.Exists(Path.Combine(TestEnv.BaseDir, "c:/jiemi/CA.TBWJ")));
            Assert.Contains("投标文件解密失败！", lines);
            Assert.Equal(new[] { "检查公司信息失败，请从新生成投标文件." }, messages);
            Assert.Empty(opened);
        }

        [Fact]
        public void PreClearingItemShowsItsTableWithTheHiddenColumnsHidden()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form form = TestEnv.OpenSection(main, "预清标");
            DataGridView items = TestEnv.Field<DataGridView>(form, "dgvYuCleanTender");
            Assert.Equal(9, items.Rows.Count);
            DataGridViewRow row = items.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "企业业绩");
            items.ClearSelection();
            row.Selected = true;
            TestEnv.Call(form, "dgvYuCleanTender_CellClick", items, new DataGridViewCellEventArgs(1, row.Index));
            DataGridView data = TestEnv.Field<DataGridView>(form, "dgvData");
            DataTable table = (DataTable)data.DataSource;
            int[] hidden = data.Columns.Cast<DataGridViewColumn>().Where(c => !c.Visible).Select(c => c.Index).ToArray();
            main.Close();

            Assert.Equal(19, table.Columns.Count);
            Assert.Equal(3, table.Rows.Count);
            Assert.All(table.Rows.Cast<DataRow>(), r => Assert.Equal("PCIMS2026001", r["PCIMS"]));
            Assert.Equal(new[] { 13, 14, 18 }, hidden);
        }

        [Fact]
        public void SoapQueryReturnsTheTableFilteredByBothArgumentsOnTheWindowThread()
        {
            TestEnv.LoggedIn();
            // A form on this thread gives it the window thread's SynchronizationContext, as in the program;
            // a reply lost to it shows only now and then, hence the repeats.
            using (frmSign sign = new frmSign())
            {
                for (int i = 0; i < 10; i++)
                {
                    DataTable first = sign.YuCompanyCaiWuScore("PCIMS2026001", "GXZB-2026-0001");
                    DataTable second = sign.YuCompanyCaiWuScore("PCIMS2026002", "GXZB-2026-0001");

                    Assert.Equal("财务得分", first.Columns[7].ColumnName);
                    Assert.Equal(2, first.Rows.Count);
                    Assert.All(first.Rows.Cast<DataRow>(), r => Assert.Equal("GXZB-2026-0001", r["标段编号"]));
                    Assert.Equal("南宁示例路桥有限公司", second.Rows.Cast<DataRow>().Single()["企业名称"]);
                }
            }
        }
    }
}
