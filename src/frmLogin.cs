/*
 * Login window. It reads the CA certificate data and saves its userid to logininfo.json. Only if
 * departId() then returns a non-empty value does the main window open while this form hides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 登录：读取CA证书，获取单位后打开主窗体
    /// </summary>
    public class frmLogin : BaseForm
    {
        private Label lblTitle;
        private Button btnLogin;

        public frmLogin()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            DataTable ca = GetCAInfoNew();
            // If no CA data is found, the user stays on this form and this handler shows no
            // message.
            if (ca == null || ca.Rows.Count == 0)
            {
                return;
            }
            Dictionary<string, string> info = new Dictionary<string, string>();
            // Only the first row is used, and the file is overwritten on every login attempt.
            info["orgCode"] = ca.Rows[0]["userid"].ToString();
            File.WriteAllText(GetPath("logininfo.json"), JsonConvert.SerializeObject(info));
            if (string.IsNullOrEmpty(departId()))
            {
                return;
            }
            frmMain main = new frmMain();
            // Closing the main window also closes this hidden login form.
            main.FormClosed += (s, args) => this.Close();
            this.Hide();
            main.Show();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnLogin = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(20, 30);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(360, 40);
            this.lblTitle.Text = "请插入CA证书后登录";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(140, 100);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(120, 36);
            this.btnLogin.TabIndex = 0;
            this.btnLogin.Text = "登录";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 180);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Name = "frmLogin";
            this.Text = "投标客户端登录";
            this.ResumeLayout(false);
        }
    }
}
