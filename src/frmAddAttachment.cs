/*
 * Copies a file picked by the user into the application's File folder under a name built from the
 * material type and the file's extension, and records it in ZtbAttachment.xml. Load offers the
 * types, btnUpLoad_Click picks the file, and btnOK_Click does the copy. When a stored file already
 * carries the same type prefix, confirming replaces it and updates the matching XML entries.
 * Otherwise the file is copied fresh and a new entry with a new GUID is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BiddingApp.BLL;
using System.IO;
using BiddingApp.Entity;
namespace TenderApp.ClientForm
{
    public class frmAddAttachment : BaseForm
    {
        public frmAddAttachment()
        {
            InitializeComponent();
        }
        /// <summary>
        /// XML helper for reading, updating and saving attachment entries.
        /// </summary>
        private XmlBLL xmlBLL = new XmlBLL();

        private void frmAddAttachment_Load(object sender, EventArgs e)
        {
            //加载材料类型
            DataTable dt = new DataTable();
            DataColumn dc = dt.Columns.Add("id", System.Type.GetType("System.String"));
            dc = dt.Columns.Add("name", System.Type.GetType("System.String"));
            // Only "图纸" is offered, and the combo box is a drop-down list, so the "清单" branches in
            // btnOK_Click cannot be chosen from this list.
            DataRow dr = dt.NewRow();
            dr["id"] = "1";
            dr["name"] = "图纸";
            dt.Rows.Add(dr);
            cmbFileType.DataSource = dt;

            cmbFileType.DisplayMember = "name";
            cmbFileType.ValueMember = "id";
            // Read-only so the path can only come from the file dialog.
            txtFileName.ReadOnly = true;
        }

        private void btnUpLoad_Click(object sender, EventArgs e)
        {
            myFileDialog.Filter = "物理文件(*.*)|*.*";
            if (System.Windows.Forms.DialogResult.OK == myFileDialog.ShowDialog())
            {
                // btnOK_Click copies from myFileDialog.FileName, which matches this text after a
                // successful pick.
                txtFileName.Text = myFileDialog.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //获取xml文件的路径
            string path = Application.StartupPath + "\\\\File\\\\Xml\\\\ZtbAttachment.xml";
            //获取xml文件的所有节点
            IList<Data> lstData = xmlBLL.GetZtbAttachment(path, "field");
            string targetPath = string.Empty;
            string namePrefix = string.Empty;
            // For "C:\docs\plan.v2.pdf", FullFileName is "plan.v2.pdf" and FileType ".pdf", cut at
            // the last dot; a name with no dot gives an empty FileType.
            string FullFileName = txtFileName.Text.Substring(txtFileName.Text.LastIndexOf("\\") + 1);
            string FileType = FullFileName.LastIndexOf(".") < 0 ? string.Empty : FullFileName.Substring(FullFileName.LastIndexOf("."), FullFileName.Length - FullFileName.LastIndexOf("."));
            string Type = string.Empty;
            if (string.IsNullOrEmpty(txtFileName.Text))
            {
                System.Windows.Forms.MessageBox.Show("请选择文件！");
                txtFileName.Focus();
            }
            else
            {
                // If the text matches neither type, Type and targetPath stay empty and the copy
                // below fails, reported by its catch.
                if (cmbFileType.Text == "清单")
                {
                    Type = "清单—TB";
                    targetPath = getFilePath(@"File\") + Type + FileType;
                }
                else if (cmbFileType.Text == "图纸")
                {
                    // For "图纸" with ".pdf" the target is the File folder plus "图纸—TB.pdf", so
                    // every upload of this type lands on the same name.
                    Type = "图纸—TB";
                    targetPath = getFilePath(@"File\") + Type + FileType;
                }
                DirectoryInfo di = new DirectoryInfo(getFilePath(@"\File"));
                if (!Directory.Exists(getFilePath(@"\File")))
                {
                    Directory.CreateDirectory(getFilePath(@"\File"));
                }
                // Only the top level of the folder is searched.
                FileInfo[] files = di.GetFiles();
                if (cmbFileType.Text == "清单")
                {
                    namePrefix = "清单—TB";
                }
                else if (cmbFileType.Text == "图纸")
                {
                    namePrefix = "图纸—TB";
                }
                // A stored file matches by type prefix whatever its extension, so "图纸—TB.pdf" is
                // replaced by a new ".dwg". Confirming deletes it, updates that type's XML entry
                // and copies the file. Declining closes without copying. On success, failure or
                // decline the first match ends the handler.
                foreach (FileInfo file in files)
                {
                    if (file.Name.Contains(namePrefix))
                    {
                        if (ConfirmForm("文件已存在，是否覆盖！"))
                        {
                            try
                            {
                                // Clears the read-only flag so Delete does not fail on a protected
                                // file.
                                file.IsReadOnly = false;
                                file.Delete();
                                foreach (Data obj in lstData)
                                {
                                    // Every XML entry named after this type is rewritten with its
                                    // own ID and the new file name.
                                    if (obj.Name == Type)
                                    {
                                        Data dataInfo = new Data();
                                        dataInfo.ID = obj.ID;
                                        dataInfo.Name = Type;
                                        dataInfo.message = "非必需";
                                        dataInfo.file = Type + FileType;
                                        xmlBLL.updateZtbAttachment(dataInfo);
                                    }
                                }
                                File.Copy(myFileDialog.FileName, targetPath, true);
                                this.Close();
                                return;
                            }
                            catch (Exception ex)
                            {
                                // If the copy fails here, the old file has already been deleted.
                                System.Windows.Forms.MessageBox.Show(ex.ToString());
                                return;
                            }
                        }
                        else
                        {
                            this.Close();
                            return;
                        }
                    }
                }
                try
                {
                    // A copy failure is shown but does not stop the method; the File.Exists check
                    // below then decides between saving the entry and the failure alert.
                    File.Copy(myFileDialog.FileName, targetPath, true);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }

                if (File.Exists(targetPath))
                {
                    try
                    {

                        Data dataInfo = new Data();
                        // A new entry gets a fresh GUID, while the replace path above keeps the
                        // existing ID.
                        dataInfo.Value = Guid.NewGuid().ToString();
                        dataInfo.Name = Type;
                        dataInfo.message = "非必需";
                        dataInfo.file = Type + FileType;
                        xmlBLL.SaveZtbAttachment(path, dataInfo);
                        SuccessForm("文件上传成功");
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.ToString());
                    }
                }
                else
                {
                    AlertForm("文件上传失败！");
                }
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbFileType;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnUpLoad;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog myFileDialog;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFileType = new System.Windows.Forms.ComboBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnUpLoad = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.myFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(76, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "材料类型：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(76, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "文件上传：";
            // 
            // cmbFileType
            // 
            this.cmbFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileType.FormattingEnabled = true;
            this.cmbFileType.Location = new System.Drawing.Point(147, 58);
            this.cmbFileType.Name = "cmbFileType";
            this.cmbFileType.Size = new System.Drawing.Size(121, 20);
            this.cmbFileType.TabIndex = 2;
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(147, 116);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new System.Drawing.Size(121, 21);
            this.txtFileName.TabIndex = 3;
            // 
            // btnUpLoad
            // 
            this.btnUpLoad.Location = new System.Drawing.Point(274, 116);
            this.btnUpLoad.Name = "btnUpLoad";
            this.btnUpLoad.Size = new System.Drawing.Size(75, 23);
            this.btnUpLoad.TabIndex = 4;
            this.btnUpLoad.Text = "上 传";
            this.btnUpLoad.UseVisualStyleBackColor = true;
            this.btnUpLoad.Click += new System.EventHandler(this.btnUpLoad_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(95, 199);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确 定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(233, 199);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取 消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // myFileDialog
            // 
            this.myFileDialog.FileName = "openFileDialog1";
            // 
            // frmAddAttachment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 284);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnUpLoad);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.cmbFileType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "frmAddAttachment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "投标材料附件上传";
            this.Load += new System.EventHandler(this.frmAddAttachment_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
