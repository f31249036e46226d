/*
 * Shows one section of a tender document as a tree of its selected child entries, with the chosen
 * entry's form hosted in the right-hand panel. The load handler builds the tree and selects its
 * first child, which fires AfterSelect and displays that form. ValidateFile works separately: it
 * scans each child's HTML file for required input fields left empty and returns one CheckEntity
 * per gap.
 */
using BiddingApp.Entity;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TenderApp.ClientForm
{
    public class frmSubMain : BaseForm
    {
        private Panel panel1;
        private TreeView tvMenu;
        private Panel pnlBody;
        private System.ComponentModel.IContainer components = null;

        public frmSubMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns only failures. For example, an input with title="A" and alt="must" but no value
        /// is added with Value "X"; the same input with value="1" is not added.
        /// </summary>
        public override IList<CheckEntity> ValidateFile(SysMenu menu)
        {
            IList<CheckEntity> list = new List<CheckEntity>();
            foreach (var m1 in menu.Children)
            {
                // The comparison is case-sensitive, so a file ending in ".HTM" is skipped.
                if (Path.GetExtension(m1.File) == ".htm" || Path.GetExtension(m1.File) == ".html")
                {
                    string path = GetPath("File/Html/" + m1.File);
                    StreamReader sr = new StreamReader(path, System.Text.Encoding.UTF8);//读取网页
                    string line = "";
                    string content = "";
                    while ((line = sr.ReadLine()) != null)//读一行到line；不等于null
                    {
                        // Lines are joined without separators, so a tag split across lines becomes
                        // one string for the regex.
                        content += line;//累加
                    }
                    sr.Close();//关闭
                    sr.Dispose();

                    // The lazy match stops at the first '>' after "<input ", taking one tag at a
                    // time.
                    Regex reg = new Regex("<input [^~]*?>");
                    CheckEntity entity = null;
                    foreach (Match match in reg.Matches(content, 0))
                    {
                        XmlDocument document = new XmlDocument();
                        // Each matched tag is parsed on its own as an XML fragment so its
                        // attributes can be read by XPath.
                        document.LoadXml(match.Value);
                        entity = new CheckEntity();
                        entity.Must = false;
                        entity.Path = m1.Name;
                        if (document.SelectSingleNode("//input[@title]") != null)
                        {
                            entity.Name = document.SelectSingleNode("//input").Attributes["title"].Value;
                        }
                        if (document.SelectSingleNode("//input[@value]") != null)
                        {
                            entity.Value = document.SelectSingleNode("//input").Attributes["value"].Value;
                        }
                        if (document.SelectSingleNode("//input[@alt]") != null)
                        {
                            if (document.SelectSingleNode("//input").Attributes["alt"].Value == "must")
                            {
                                entity.Must = true;
                            }
                        }
                        // Inputs with no title and the one fixed title named here are never
                        // reported, even if they are required.
                        if (entity.Must && string.IsNullOrEmpty(entity.Value) && !string.IsNullOrEmpty(entity.Name) && entity.Name != "投标报价（大写）")
                        {
                            entity.Value = "X";
                            // The error text depends on whether the section's name equals this one
                            // fixed name.
                            if (m1.Name == "投标函" )
                                entity.Error = "没有对应信息请填写“\\”或“无”";
                            else
                                entity.Error = "没有填写数据";
                            list.Add(entity);
                        }
                    }
                }
                // Lets the UI process pending messages between files during a long scan.
                Application.DoEvents();

            }
            return list;
        }

        private void frmSubMain_Load(object sender, EventArgs e)
        {
            // Expects the caller to have put the section's SysMenu in Tag before the form loads.
            SysMenu menu = this.Tag as SysMenu;
            tvMenu.Nodes.Add(menu.Name);
            TreeNode node = null;
            foreach (SysMenu item in menu.Children)
            {
                // Only children marked IsSelect become tree nodes, so at least one must be
                // selected for the next selection to work.
                if (item.IsSelect)
                {
                    node = new TreeNode();
                    node.Text = item.Name;
                    node.Tag = item;
                    tvMenu.Nodes[0].Nodes.Add(node);
                }
            }
            tvMenu.ExpandAll();
            // Selecting a child here raises AfterSelect, so the first entry's form is shown on
            // load.
            tvMenu.SelectedNode = tvMenu.Nodes[0].Nodes[0];
        }

        private void tvMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            frmWaitingBox box = new frmWaitingBox();
            box.StartPosition = FormStartPosition.CenterScreen;
            // The waiting box stays open while the form is built and is closed in finally, even if
            // ShowForm throws.
            box.Show();
            try
            {
                SysMenu menu = e.Node.Tag as SysMenu;
                if (menu != null && menu.File.IndexOf(".doc") != -1)
                {
                    this.pnlBody.Controls.Clear();
                    this.ShowForm(menu, pnlBody);

                }
                else
                {
                    this.pnlBody.Controls.Clear();
                    this.ShowForm(menu, this.pnlBody);
                }
            }
            catch (Exception ex)
            {
                AlertForm(ex.Message);
            }
            finally
            {
                box.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The pnlBody panel is added before panel1, so panel1 is docked left first and pnlBody
        /// fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tvMenu = new System.Windows.Forms.TreeView();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tvMenu);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(184, 515);
            this.panel1.TabIndex = 0;
            // 
            // tvMenu
            // 
            this.tvMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvMenu.Location = new System.Drawing.Point(0, 0);
            this.tvMenu.Name = "tvMenu";
            this.tvMenu.Size = new System.Drawing.Size(184, 515);
            this.tvMenu.TabIndex = 0;
            this.tvMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMenu_AfterSelect);
            // 
            // pnlBody
            // 
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(184, 0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(702, 515);
            this.pnlBody.TabIndex = 0;
            // 
            // frmSubMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 515);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.panel1);
            this.Name = "frmSubMain";
            this.Text = "frmSubMain";
            this.Load += new System.EventHandler(this.frmSubMain_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
