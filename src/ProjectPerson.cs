/*
 * Keeps a list of project staff in an XML file, shows it in a grid and writes it into an HTML
 * table. Loading reads the XML through XmlBLL into the grid and into lstExist, which is handed to
 * the add dialog. proData and rebind let a caller replace what the grid shows. Delete removes the
 * checked rows' ids from the XML and reloads. Save rebuilds the HTML template's table body from
 * the XML, and GeneratePdf converts a menu entry's HTML file to PDF. Every read and write goes
 * through the one XML path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using BiddingApp.Entity;
using BiddingApp.BLL;

namespace TenderApp.ClientForm
{
    public partial class ProjectPerson : TenderApp.ClientForm.BaseForm
    {
        private bool _selectAll = false;
         BiddingApp.BLL.XmlBLL xmlBLL = new BiddingApp.BLL.XmlBLL();
         /// <summary>
         /// Rows now shown in the grid; after DataBind it is the very list object the grid is bound
         /// to, and it is what the add dialog receives.
         /// </summary>
         private List<BiddingApp.Entity.ProjectPerson> lstExist = new List<BiddingApp.Entity.ProjectPerson>();
        string path = Application.StartupPath + "\\File\\Xml\\ProjectManagerOrgTable.xml";

        public ProjectPerson()
        {
            InitializeComponent();
        }

        private void ProjectPerson_Load(object sender, EventArgs e)
        {
            bindData();
        }
        private void bindData() {
            // Reset before binding so later delete and save calls use the same file the grid was
            // filled from.
            path = Application.StartupPath + "\\File\\Xml\\ProjectManagerOrgTable.xml";
            DataBind();
            // Runs after DataBind. It widens the check column from the designer's 40 to 60 and
            // keeps the id column hidden, because its value is only needed as the delete key.
            dgvManager.Columns[0].Width = 60;
            dgvManager.Columns[1].Visible = false;
            dgvManager.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        }

        private void imgbtn_CheckedChanged(object send, EventArgs e)
        {
            for (int i = 0; i < dgv.RowCount; i++)
            {
                bool isCheck = Convert.ToBoolean(dgv.Rows[i].Cells[0].EditedFormattedValue);
                if (isCheck)
                {
                    dgv.Rows[i].Cells[0].Value = false;
                }
                else
                {
                    dgv.Rows[i].Cells[0].Value = true;
                }
            }
        }


        private void btnSelected_Click(object sender, EventArgs e)
        {
           // The dialog gets the current rows, and ShowDialog blocks here until it closes; Owner
           // points back at this form.
           SelectProjectPerson select = new SelectProjectPerson(lstExist);
           select.Owner = this;
            select.ShowDialog();
        }
        public void DataBind()
        {
            IList<BiddingApp.Entity.ProjectPerson> list = xmlBLL.GetProjectPerson(path);
            // Turned off so only the designer's columns appear, each filled by its
            // DataPropertyName; the cast below keeps the same list object rather than a copy.
            dgvManager.AutoGenerateColumns = false;
            dgvManager.DataSource = list;
            lstExist =  (List<BiddingApp.Entity.ProjectPerson>)list;
        }

 

        public void proData(List<BiddingApp.Entity.ProjectPerson> list)
        {
            try
            {
                // The new list becomes both the shown rows and the list later given to the add
                // dialog.
                lstExist = list;
                rebind(list);
            }
            catch (Exception ex)
            {
                WriteLog(ex);
                AlertForm("程序出错，请稍后再试！");
            }
        }

        public void rebind(List<BiddingApp.Entity.ProjectPerson> list)
        {
            // Clearing first forces the grid to reset, since assigning the same list object again
            // would leave it showing stale rows.
            dgvManager.DataSource = null;
            dgvManager.AutoGenerateColumns = false;
            dgvManager.DataSource = list;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int num = 0;

            for (int i = 0; i < dgvManager.RowCount; i++)
            {
                // EditedFormattedValue also counts a box that was just clicked but not yet
                // committed, which Value would miss.
                bool isCheck = Convert.ToBoolean(dgvManager.Rows[i].Cells[0].EditedFormattedValue);
                if (isCheck)
                {
                    num++;
                }
            }
            if (num >= 1)
            {

                if (ConfirmForm("是否确认删除？"))
                {
                    delete();
                }
            }
            else
            {
                AlertForm("请选中一行进行操作！");
            }

        }

        public void delete()
        {
            try
            {   
                dgvManager.AllowUserToDeleteRows = true;
                List<BiddingApp.Entity.ProjectPerson> list = new List<BiddingApp.Entity.ProjectPerson>();
                if (dgvManager.Rows.Count > 0)
                {
                    for (int i = 0; i < dgvManager.Rows.Count; i++)
                    {
                        // A boolean cell's text is "True" or "False", so a string comparison picks
                        // the checked rows.
                        string checkValue = dgvManager.Rows[i].Cells[0].EditedFormattedValue.ToString();
                        if (checkValue == "True")
                        {
                            // Cell 1 is the hidden id column. Each checked row is removed from the
                            // XML file, not from the grid, so row indexes do not shift during the
                            // loop.
                            xmlBLL.DeleteProjectPerson(path, dgvManager.Rows[i].Cells[1].Value.ToString());
                        }
                    }
                }
                // Reloading from the file makes the grid and lstExist match what is left on disk.
                DataBind();
            }
            catch (Exception ex)
            {
                WriteLog(ex);

                AlertForm("程序出错，请稍后再试！");
            }
        }

        /// <summary>
        /// Success needs pdfhtml to succeed and the htm file to exist afterwards; pdfhtml reports
        /// its own errors.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // && short-circuits, so the file check runs only after pdfhtml returned true. A
            // pdfhtml failure shows its own error and then this failure message too.
            if (pdfhtml() && File.Exists(getFilePath("File\\Html\\ProjectManagerOrgTable.htm")))
            {
                SuccessForm("保存成功！");
            }
            else
            {
                AlertForm("保存失败！");
            }
        }
        /// <summary>
        /// Where the line scan is: before a tbody (Normal), inside the old tbody whose lines are
        /// dropped (Start), or after its closing tag (End).
        /// </summary>
        enum isFind
        {
            Normal = 0,
            Start = 1,
            End = 2
        }
        private bool pdfhtml()
        {
            try
            {

                // Rows come from the XML file, not from the grid.
                IList<BiddingApp.Entity.ProjectPerson> list = xmlBLL.GetProjectPerson(path);
                string sourceFile = getFilePath("File\\Html\\ProjectManagerOrgTable.htm");
                StreamReader sr = new StreamReader(sourceFile, Encoding.UTF8);
                isFind isbegin = isFind.Normal;
                IList<string> strHtml = new List<string>();
                string str = "";
                while ((str = sr.ReadLine()) != null)
                {
                    // The line holding </html> is kept and ends the scan, so anything after it is
                    // discarded.
                    if (!string.IsNullOrEmpty(str) && str.IndexOf("</html>") != -1)
                    {
                        strHtml.Add(str);
                        break;
                    }
                    // Empty lines are dropped in every state. Inside the old body every line is
                    // dropped until the one with </tbody>, which is kept and ends the skip.
                    if (isbegin == isFind.Start || string.IsNullOrEmpty(str))
                    {
                        if (!string.IsNullOrEmpty(str) && str.IndexOf("</tbody>") != -1)
                        {
                            strHtml.Add(str);
                            isbegin = isFind.End;
                        }
                        continue;
                    }
                    if (!string.IsNullOrEmpty(str) && str.IndexOf("<table") != -1)
                    {
                        // Any line containing <table is replaced whole, for example '<table
                        // border="1">' becomes '<table width="100%" >'.
                        str = "<table width=\"100%\" >";
                    }
                    // The <tbody> line is kept and the generated rows follow it. A later <tbody>
                    // would receive the same rows again, because End does not block this branch.
                    if (!string.IsNullOrEmpty(str) && str.IndexOf("<tbody>") != -1)
                    {
                        strHtml.Add(str);
                        isbegin = isFind.Start;
                        StringBuilder stHtml = null;
                        foreach (BiddingApp.Entity.ProjectPerson person in list)
                        {
                            // One <tr> per person with eight cells; EndowmentInsurance comes
                            // before Speciality here, the reverse of the grid's column order.
                            stHtml = new StringBuilder("<tr>");

                            stHtml.Append("<td>" + person.Duty + "</td>");
                            stHtml.Append("<td>" + person.Name + "</td>");
                            stHtml.Append("<td>" + person.Honor + "</td>");
                            stHtml.Append("<td>" + person.AttestorNO + "</td>");
                            stHtml.Append("<td>" + person.Level + "</td>");
                            stHtml.Append("<td>" + person.ApproveNo + "</td>");
                            stHtml.Append("<td>" + person.EndowmentInsurance + "</td>");
                            stHtml.Append("<td>" + person.Speciality + "</td>");
                            stHtml.Append("</tr>");
                            strHtml.Add(stHtml.ToString());
                        }
                    }
                    else
                    {
                        strHtml.Add(str);
                    }
                }
                // Closed before the delete below so the file is no longer held open.
                sr.Close();
                if (File.Exists(sourceFile))
                {
                    // Deleted first because FileInfo.OpenWrite does not truncate, so shorter
                    // content written into the old file would leave the old tail behind it.
                    File.Delete(sourceFile);
                }

                System.IO.FileInfo fi = new FileInfo(sourceFile);
                using (System.IO.FileStream fs = fi.OpenWrite())
                {
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.GetEncoding("utf-8"));
                    foreach (string s in strHtml)
                    {
                        sw.WriteLine(s);
                    }
                    sw.Flush();
                    sw.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteLog(ex);

                AlertForm("程序出错，请稍后再试！");
                // Any read or write error is logged, shown, and reported to btnSave_Click as
                // false.
                return false;
            }
        }

        public override bool GeneratePdf(SysMenu sysMenu)
        {
            try
            {
                // An empty File converts nothing but still returns true.
                if (sysMenu.File.Length > 0)
                {
                    string htmlSourceFile = GetPath("File/Html/" + sysMenu.File);
                    string pdfDestination = string.Empty;
                    if (string.IsNullOrEmpty(sysMenu.PdfFile))
                    {
                        // The pdf name comes from cutting at ".htm", for example
                        // "ProjectManagerOrgTable.htm" gives "ProjectManagerOrgTable.pdf". A name
                        // without ".htm" makes Substring throw, which is logged and returns false.
                        pdfDestination = GetPath("File/AllPdf/" + sysMenu.File.Substring(0, sysMenu.File.IndexOf(".htm")) + ".pdf");
                    }
                    else
                    {
                        pdfDestination = GetPath("File/AllPdf/" + sysMenu.PdfFile);
                    }
                    // Created when absent so the conversion has a folder to write into.
                    if (!Directory.Exists("File/AllPdf"))
                    {
                        Directory.CreateDirectory("File/AllPdf");
                    }
                    ConvertHtml2PDF(htmlSourceFile, pdfDestination);
                    // Lets pending window messages run so the form repaints after the conversion.
                    Application.DoEvents();
                }

            }
            catch (Exception ioe)
            {
                WriteLog(ioe);
                // Only logged here; unlike pdfhtml, no message is shown.
                return false;
            }
            return true;
        }

     

    }
}
