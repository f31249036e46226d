/*
 * Main workspace. The menus list loaded from File\Menu.xml drives both the tree, which picks a
 * sub-form to show, and the generate button, which validates every configured sub-form and then
 * produces PDFs. The tree hides entries without a form and unselected children; generation
 * considers them all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BiddingApp.BLL;
using BiddingApp.Entity;
using Newtonsoft.Json.Linq;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 主窗体：左侧为File\Menu.xml的菜单，右侧显示所选菜单的窗体
    /// </summary>
    public class frmMain : BaseForm
    {
        private Panel pnlTop;
        private Button btnGenerate;
        private TreeView tvMenu;
        private Panel pnlBody;
        private IList<SysMenu> menus;

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Text = "投标客户端 - " + CurrentCompanyName;
            menus = SysMenuBLL.GetMenus(GetPath("File\\Menu.xml"));
            foreach (SysMenu m in menus)
            {
                // 没有窗体的菜单（招标文件的章节）只在生成招标文件中列出
                if (string.IsNullOrEmpty(m.ClassName))
                {
                    continue;
                }
                TreeNode tn = tvMenu.Nodes.Add(m.Name);
                tn.Tag = m;
                // Children is enumerated without a null check, so every menu entry that has a
                // ClassName needs a list, even an empty one.
                foreach (SysMenu child in m.Children)
                {
                    if (child.IsSelect)
                    {
                        tn.Nodes.Add(child.Name).Tag = child;
                    }
                }
            }
            tvMenu.ExpandAll();
        }

        private void tvMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SysMenu menu = e.Node.Tag as SysMenu;
            if (menu.ClassName == "frmSelectCopyFile")
            {
                // This form opens as a modal dialog instead of being embedded, with Type fixed to
                // "1" and the menu name passed as TypeName.
                frmSelectCopyFile copy = new frmSelectCopyFile();
                copy.TypeName = menu.Name;
                copy.Type = "1";
                copy.ShowDialog(this);
            }
            else if (menu.ClassName == "frmYuCleanTender")
            {
                // 清标项来自File\info.json的CleanTender
                frmYuCleanTender frm = new frmYuCleanTender();
                // File\info.json is read again on every selection; a missing file or a missing
                // CleanTender key throws here.
                frm.ctiList = JObject.Parse(File.ReadAllText(GetPath("File\\info.json")))["CleanTender"].ToObject<List<CleanTenderInfo>>();
                frm.Tag = menu;
                frm.TopLevel = false;
                frm.FormBorderStyle = FormBorderStyle.None;
                frm.Dock = DockStyle.Fill;
                // The controls are copied to an array first, so the loop does not walk a
                // collection that can change while its members are disposed.
                foreach (Control old in pnlBody.Controls.Cast<Control>().ToArray())
                {
                    old.Dispose();
                }
                pnlBody.Controls.Clear();
                pnlBody.Controls.Add(frm);
                frm.Show();
            }
            else
            {
                ShowForm(menu, pnlBody);
            }
        }

        /// <summary>
        /// 生成投标文件：先检查各部分，全部通过后生成各部分的PDF
        /// </summary>
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            List<KeyValuePair<SysMenu, BaseForm>> forms = new List<KeyValuePair<SysMenu, BaseForm>>();
            foreach (SysMenu m in menus)
            {
                // The parent comes first, then its children in their stored order: a parent A with
                // children B and C gives A, B, C. IsSelect is not checked, and entries with no
                // ClassName or no instance from CreateInstance are skipped.
                List<SysMenu> items = new List<SysMenu>(m.Children);
                items.Insert(0, m);
                foreach (SysMenu item in items)
                {
                    BaseForm form = string.IsNullOrEmpty(item.ClassName) ? null : CreateInstance<BaseForm>(item.NamespaceName, item.ClassName);
                    if (form != null)
                    {
                        forms.Add(new KeyValuePair<SysMenu, BaseForm>(item, form));
                    }
                }
            }
            StringBuilder errors = new StringBuilder();
            // Every form is validated before any PDF is produced. A single error stops generation,
            // and all problems are shown together, one line each in the form path：name error.
            foreach (var f in forms)
            {
                foreach (CheckEntity c in f.Value.ValidateFile(f.Key))
                {
                    errors.AppendLine(c.Path + "：" + c.Name + " " + c.Error);
                }
            }
            if (errors.Length > 0)
            {
                AlertForm(errors.ToString());
                return;
            }
            StringBuilder pdfs = new StringBuilder();
            foreach (var f in forms)
            {
                // A part is listed only if GeneratePdf returns true and its PdfFile exists under
                // File\AllPdf; other parts are left out without a message.
                if (f.Value.GeneratePdf(f.Key) && File.Exists(GetPath("File\\AllPdf\\" + f.Key.PdfFile)))
                {
                    pdfs.AppendLine(f.Key.PdfFile);
                }
            }
            SuccessForm("已生成：\r\n" + pdfs);
        }

        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.tvMenu = new System.Windows.Forms.TreeView();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnGenerate);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1100, 44);
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new System.Drawing.Point(10, 8);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(120, 28);
            this.btnGenerate.Text = "生成投标文件";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // tvMenu
            // 
            this.tvMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvMenu.Name = "tvMenu";
            this.tvMenu.Size = new System.Drawing.Size(200, 656);
            this.tvMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMenu_AfterSelect);
            // 
            // pnlBody
            // 
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Name = "pnlBody";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 700);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.tvMenu);
            this.Controls.Add(this.pnlTop);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Name = "frmMain";
            this.Text = "投标客户端";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
