/*
 * Checks the client's startup path: the private update check, the login form and the menu loader.
 * Each test first resets the data folder through TestEnv, and the first two also start the update
 * server if it does not answer. The static BaseForm.CompanyID is shared between tests, so the
 * login test clears it first.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;
using Newtonsoft.Json.Linq;
using TenderApp.ClientForm;
using Xunit;

namespace TenderApp.Tests
{
    public class StartTests
    {
        static bool Upgrade()
        {
            // Upgrade is private and static on Program, so it is found by reflection and invoked
            // with a null target.
            MethodInfo m = typeof(frmLogin).Assembly.GetType("TenderApp.ClientForm.Program").GetMethod("Upgrade", BindingFlags.NonPublic | BindingFlags.Static);
            return (bool)m.Invoke(null, null);
        }

        [Fact]
        public void UpgradeComparesLocalVersionWithServer()
        {
            TestEnv.ResetData();
            TestEnv.EnsureServer();
            string local = Path.Combine(TestEnv.BaseDir, "localFiles.xml");
            string shipped = File.ReadAllText(local);
            try
            {
                // The shipped version list gives false; an older 0.9.0 entry must then give true.
                Assert.False(Upgrade());
                File.WriteAllText(local, "<files><file>0.9.0</file></files>");
                Assert.True(Upgrade());
            }
            finally
            {
                // Restores the shipped file even after a failed assertion, so later tests see it
                // unchanged.
                File.WriteAllText(local, shipped);
            }
        }

        [Fact]
        public void LoginWritesOrgCodeAndOpensMainWindowOfCompany()
        {
            TestEnv.ResetData();
            TestEnv.EnsureServer();
            // Cleared so the assertion below proves the login set it.
            BaseForm.CompanyID = null;
            using (frmLogin login = new frmLogin())
            {
                login.Show();
                TestEnv.Click(login, "btnLogin_Click");
                Assert.Equal("914501007083123456", (string)JObject.Parse(File.ReadAllText(Path.Combine(TestEnv.BaseDir, "logininfo.json")))["orgCode"]);
                Assert.Equal("1001", BaseForm.CompanyID);
                frmMain main = Application.OpenForms.OfType<frmMain>().Single();
                Assert.Contains("广西测试建设工程有限公司", main.Text);
                Assert.False(login.Visible);
                main.Close();
            }
        }

        [Fact]
        public void GetMenusReadsMenusWithTheirChildren()
        {
            TestEnv.ResetData();
            var menus = SysMenuBLL.GetMenus(Path.Combine(TestEnv.BaseDir, "File/Menu.xml"));
            SysMenu group = menus.First(m => m.Children.Count > 0);
            Assert.Equal("frmSubMain", group.ClassName);
            // Together with First, this means exactly one menu has children.
            Assert.All(menus.Where(m => m != group), m => Assert.Empty(m.Children));
            Assert.Contains(group.Children, c => c.ClassName == "ProjectMainPeople" && c.IsSelect && c.NamespaceName == "TenderApp.ClientForm");
            // Splitting on "<menu " gives one piece more than its occurrences, so the loaded count
            // must equal that number.
            Assert.Equal(menus.Count, File.ReadAllText(Path.Combine(TestEnv.BaseDir, "File/Menu.xml")).Split(new[] { "<menu " }, System.StringSplitOptions.None).Length - 1);
        }
    }
}
