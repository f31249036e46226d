using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BiddingApp.BLL;
using TenderApp.ClientForm;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TenderApp.Tests
{
    /// <summary>
    /// The program's folder, the server stand-in and the answering of its dialogs, for the tests.
    /// </summary>
    public static class TestEnv
    {
        public static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        static readonly string SourceFiles = Path.GetFullPath(Path.Combine(BaseDir, "../../../../src/File"));
        static Process server;

        /// <summary>
        /// The program reads its files beside Application.StartupPath, which under the test host is
        /// the host's own folder: link the program's files there. Then a fresh copy of src/File.
        /// </summary>
        public static void ResetData()
        {
            string startup = Application.StartupPath;
            if (startup != BaseDir)
            {
                foreach (string name in new[] { "File", "localFiles.xml", "logininfo.json" })
                {
                    Process.Start("ln", "-sfn \"" + Path.Combine(BaseDir, name) + "\" \"" + Path.Combine(startup, name) + "\"").WaitForExit();
                }
            }
            // mono's file dialog cannot save while the folder it last used (kept here) is gone
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mono/mwf_config"));
            string files = Path.Combine(BaseDir, "File");
            if (Directory.Exists(files))
            {
                Directory.Delete(files, true);
            }
            foreach (string file in Directory.GetFiles(SourceFiles, "*", SearchOption.AllDirectories))
            {
                string target = files + file.Substring(SourceFiles.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Directory.SetCurrentDirectory(BaseDir);
        }

        /// <summary>
        /// Starts the server stand-in unless it already answers.
        /// </summary>
        public static void EnsureServer()
        {
            if (Common.GetResponseByGet(System.Configuration.ConfigurationManager.AppSettings["UpdateUrl"]).Length > 0)
            {
                return;
            }
            server = Process.Start(new ProcessStartInfo("mono", "TenderServer.exe")
            {
                WorkingDirectory = BaseDir,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            server.StandardOutput.ReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        }

        /// <summary>
        /// Fresh data, the server, and the test company logged in (as frmLogin leaves it).
        /// </summary>
        public static void LoggedIn()
        {
            ResetData();
            EnsureServer();
            File.WriteAllText(Path.Combine(BaseDir, "logininfo.json"), "{\"orgCode\":\"914501007083123456\"}");
            BaseForm.CompanyID = "1001";
            BaseForm.CurrentCompanyName = "广西测试建设工程有限公司";
        }

        /// <summary>
        /// Runs action; every MessageBox it opens is recorded and answered with answer, and every
        /// other form that opens is handed to onForm (which closes it when done).
        /// </summary>
        public static List<string> Run(Action action, DialogResult answer = DialogResult.OK, Action<Form> onForm = null)
        {
            List<string> messages = new List<string>();
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)Field(f, "msgbox_text"));
                        f.DialogResult = answer;
                        f.Close();
                    }
                    else if (f.Visible && known.Add(f) && onForm != null)
                    {
                        onForm(f);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>
        /// Calls a private handler or method, as the form's wiring would.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Calls an event handler with (null, EventArgs.Empty).
        /// </summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// A private field, such as a control of the designer.
        /// </summary>
        public static object Field(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    return f.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)Field(target, name);
        }

        /// <summary>
        /// Opens the main window, as frmLogin does after the login.
        /// </summary>
        public static frmMain OpenMain()
        {
            frmMain main = new frmMain();
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// Selects the menu named name in the main window's tree, as a click does; returns the
        /// section's form shown in its pnlBody (null for a menu that opens a dialog).
        /// </summary>
        public static Form OpenSection(frmMain main, string name)
        {
            TreeView tree = Field<TreeView>(main, "tvMenu");
            TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == name);
            tree.SelectedNode = node;
            Application.DoEvents();
            Panel body = Field<Panel>(main, "pnlBody");
            return body.Controls.OfType<Form>().FirstOrDefault();
        }
    }
}
