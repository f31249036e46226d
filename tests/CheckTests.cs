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
        /// <summary>
        /// Each of the three package extensions goes through the same check and must give the same
        /// lines.
        /// </summary>
        [Theory]
        [InlineData("test.MTBWJ")]
        [InlineData("test.TBWJ")]
        [InlineData("test.SWWJ")]
        public void BidFileCheckUnpacksThenStopsAtTheCaToolLicence(string name)
        {
            TestEnv.LoggedIn();
            string package = Path.Combine(TestEnv.BaseDir, name);
            // The package is a zip whose only entry, CA.TBWJ, holds eight bytes. The test expects
            // unpacking to start and decryption to fail, not an error on the zip itself.
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(package)))
            {
                zip.PutNextEntry(new ZipEntry("CA.TBWJ"));
                zip.Write(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 0, 8);
            }
            frmMain main = TestEnv.OpenMain();
            Form form = TestEnv.OpenSection(main, "投标文件检测");
            // 选择 (button5) puts the chosen file's name here.
            TestEnv.Field<TextBox>(form, "textBox2").Text = package;
            ListBox list = TestEnv.Field<ListBox>(form, "lbShuchu");
            List<Form> opened = new List<Form>();
            // 检测 (button6) runs CheckTenderFile on a thread of its own, here with the framework's cross-thread check on.
            bool check = Control.CheckForIllegalCrossThreadCalls;
            // With the flag on, touching a control's handle from the worker thread throws
            // InvalidOperationException. The lines checked below can then only reach lbShuchu by
            // way of the window thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            List<string> messages;
            try
            {
                // Any form opened during the check goes to the handler, which records and closes
                // it. Both messages and opened must end empty.
                messages = TestEnv.Run(() =>
                {
                    TestEnv.Click(form, "button6_Click");
                    // The loop polls at most 500 times with a 10 ms sleep, so it waits about five
                    // seconds or more. It pumps the message queue so that work handed to the
                    // window thread can run, and it stops early once the four expected lines are
                    // in.
                    for (int i = 0; i < 500 && list.Items.Count < 4; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                }, DialogResult.OK, f => { opened.Add(f); f.Close(); });
            }
            finally
            {
                // The flag is restored in finally, so a failed check still leaves this global
                // setting as the other tests expect.
                Control.CheckForIllegalCrossThreadCalls = check;
            }
            List<string> lines = list.Items.Cast<string>().ToList();
            main.Close();

            // No CA.zip without the licence: the unpacking of the decrypted file fails and the check stops.
            Assert.Equal(new[] { "-------------------------------------------------开始---------------------------------------------------", "解压投标文件中......", "投标文件解密失败！", "投标文件解压失败，请重新检测." }, lines);
            // On Windows, Path.Combine returns the rooted c:/jiemi itself. Under mono on Unix that
            // name is not rooted, so the path lands beneath BaseDir. Either way, the folder must
            // not be created.
            Assert.False(Directory.Exists(Path.Combine(TestEnv.BaseDir, "c:/jiemi")));
            Assert.Empty(messages);
            Assert.Empty(opened);
        }

        [Fact]
        public void PreClearingItemShowsItsTableWithTheHiddenColumnsHidden()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form form = TestEnv.OpenSection(main, "预清标");
            DataGridView items = TestEnv.Field<DataGridView>(form, "dgvYuCleanTender");
            // Nine pre-clearing items are listed, and 企业业绩 is found by the text in column 1.
            Assert.Equal(9, items.Rows.Count);
            DataGridViewRow row = items.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "企业业绩");
            items.ClearSelection();
            row.Selected = true;
            // The handler is called directly, with the row already selected as a real click would
            // leave it.
            TestEnv.Call(form, "dgvYuCleanTender_CellClick", items, new DataGridViewCellEventArgs(1, row.Index));
            DataGridView data = TestEnv.Field<DataGridView>(form, "dgvData");
            DataTable table = (DataTable)data.DataSource;
            int[] hidden = data.Columns.Cast<DataGridViewColumn>().Where(c => !c.Visible).Select(c => c.Index).ToArray();
            main.Close();

            Assert.Equal(19, table.Columns.Count);
            Assert.Equal(3, table.Rows.Count);
            Assert.All(table.Rows.Cast<DataRow>(), r => Assert.Equal("PCIMS2026001", r["PCIMS"]));
            // Exactly columns 13, 14 and 18 of the 19 are hidden, and no others.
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

                    // Column 7 must be 财务得分, so the column order of the reply is kept in the
                    // DataTable.
                    Assert.Equal("财务得分", first.Columns[7].ColumnName);
                    Assert.Equal(2, first.Rows.Count);
                    Assert.All(first.Rows.Cast<DataRow>(), r => Assert.Equal("GXZB-2026-0001", r["标段编号"]));
                    Assert.Equal("南宁示例路桥有限公司", second.Rows.Cast<DataRow>().Single()["企业名称"]);
                }
            }
        }
    }
}
