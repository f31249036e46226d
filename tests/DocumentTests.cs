/*
 * Drives the client's document forms and their XML records. This covers the tender file tree and
 * its merged export, the download of tender attachments, the upload, viewing and deletion of bid
 * attachments, and the merging of checked certificate scans. File dialogs are answered by filling
 * in the controls of mono's own dialog form. Grid buttons are pressed by making the grid raise its
 * click event, and the texts collected by TestEnv.Run are compared as lists. Five tests log in and
 * open frmMain. The others work directly on XmlBLL, frmFile and frmSelectCopyFile members,
 * checking the files left under File/Xml, File/Pdf and File/Attachment.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AxXSPDFComSDKEpLib;
using BiddingApp.BLL;
using BiddingApp.Entity;
using iTextSharp.text.pdf;
using TenderApp.ClientForm;
using Xunit;

namespace TenderApp.Tests
{
    /// <summary>
    /// 招标文件、招标文件附件、投标文件附件、证件扫描件
    /// </summary>
    public class DocumentTests
    {
        /// <summary>
        /// Paths resolve under BaseDir/File, whose Pdf, Xml, OtherDoc, Other and Attachment
        /// subfolders the tests read and check.
        /// </summary>
        static string Files(string name)
        {
            return Path.Combine(TestEnv.BaseDir, "File", name);
        }

        /// <summary>
        /// Answers mono's open/save file dialog with path, as typing the name and clicking its button does
        /// (its own question on overwriting an existing file is answered OK).
        /// </summary>
        static void Answer(Form dialog, string path)
        {
            // The dialog form's private owner field leads to the object holding the private
            // fileNameComboBox and openSaveButton. These tests therefore depend on those internal
            // names of mono's dialog.
            object fileDialog = TestEnv.Field(dialog, "owner");
            TestEnv.Field<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
            TestEnv.Run(() => TestEnv.Field<Button>(fileDialog, "openSaveButton").PerformClick());
        }

        /// <summary>
        /// A click on the button cell (column, row), raised by the grid as a click does, with dialogs answered by onForm.
        /// </summary>
        static List<string> ClickCell(Form form, int column, int row, System.Action<Form> onForm)
        {
            DataGridView grid = TestEnv.Field<DataGridView>(form, "dvList");
            // OnCellContentClick is protected, so it is called by reflection, and the grid then
            // raises CellContentClick to the form's handlers.
            return TestEnv.Run(() => TestEnv.Call(grid, "OnCellContentClick", new DataGridViewCellEventArgs(column, row)), DialogResult.OK, onForm);
        }

        static List<string> Names(Form form)
        {
            // Column 1 of dvList holds each row's display name. The cast throws if a cell holds
            // something other than a string or null.
            return TestEnv.Field<DataGridView>(form, "dvList").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToList();
        }

        /// <summary>
        /// The page texts of a PDF, each holding the name of the section PDF it came from.
        /// </summary>
        static List<string> Pages(string pdf)
        {
            PdfReader reader = new PdfReader(pdf);
            // iTextSharp numbers pages from 1, hence Range(1, NumberOfPages). The merge checks use
            // this list's count as the page total.
            List<string> pages = Enumerable.Range(1, reader.NumberOfPages).Select(i => Encoding.ASCII.GetString(reader.GetPageContent(i))).ToList();
            reader.Close();
            return pages;
        }

        static List<XmlElement> Fields(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Files("Xml/" + xml));
            // //field picks field elements at any depth in document order, which the tests rely on
            // when they index fields[1].
            return doc.SelectNodes("//field").Cast<XmlElement>().ToList();
        }

        [Fact]
        public void FileShowsSectionPdfAndExportsThemMerged()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form form = TestEnv.OpenSection(main, "生成招标文件");
            TreeNode root = TestEnv.Field<TreeView>(form, "tvMenu").Nodes[0];
            List<string> sections = root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
            // Only the first four sections are fixed. More nodes may follow, but neither the
            // export item itself nor 证件扫描件 may be among them.
            Assert.Equal(new[] { "招标公告", "投标人须知", "评标办法", "招标文件附件" }, sections.Take(4));
            Assert.DoesNotContain("生成招标文件", sections);
            Assert.DoesNotContain("证件扫描件", sections);

            // Selecting the root first makes the selection of node 1 a real change. The tree then
            // raises its selection events even if node 1 was already selected.
            root.TreeView.SelectedNode = root;
            root.TreeView.SelectedNode = root.Nodes[1];
            AxActiveX viewer = TestEnv.Field<AxActiveX>(form, "axActiveX1");
            Assert.EndsWith("tbrxz.pdf", viewer.OpenedFile);
            Assert.Equal(2, viewer.PageCount);

            string target = Files("招标文件.pdf");
            Assert.Equal(new[] { "投标文件保存成功！" }, TestEnv.Run(() => TestEnv.Click(form, "btnExport_Click"), DialogResult.OK, f => Answer(f, target)));
            // The expected page sources are zbgg's single page, tbrxz's two pages and pbbf's page,
            // four in all. The 招标文件附件 section adds no page.
            string[] order = { "zbgg", "tbrxz", "tbrxz", "pbbf" };
            List<string> pages = Pages(target);
            Assert.Equal(order.Length, pages.Count);
            // Zip pairs each expected name with the page in the same place, so pages out of order
            // fail even when the count matches.
            Assert.All(order.Zip(pages, (o, p) => p.Contains(o + ".pdf")), Assert.True);

            // A second export to the same path must be refused. Contains allows other messages
            // alongside the refusal.
            Assert.Contains("存在同名文件，请重新命名！", TestEnv.Run(() => TestEnv.Click(form, "btnExport_Click"), DialogResult.OK, f => Answer(f, target)));
            main.Close();
        }

        [Fact]
        public void ZbAttachmentDownloadsMatchingOtherDocFile()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form form = TestEnv.OpenSection(main, "招标文件附件");
            Assert.Equal(new[] { "工程量清单", "图纸文件", "清单—TB" }, Names(form));

            string target = Files("工程量清单.pdf");
            Assert.Equal(new[] { "下载成功！" }, ClickCell(form, 3, 0, f => Answer(f, target)));
            // The file downloaded for row 0 is a byte copy of OtherDoc/清单列表-ZB.pdf, not a file
            // named after the row.
            Assert.Equal(File.ReadAllBytes(Files("OtherDoc/清单列表-ZB.pdf")), File.ReadAllBytes(target));

            // Row 2, 清单—TB, has no file, so only the warning is expected and no dialog handler is
            // given.
            Assert.Equal(new[] { "文件不存在！" }, ClickCell(form, 3, 2, null));
            main.Close();
        }

        /// <summary>
        /// frmTbAttachment's 添加 with the file dialog answered by source, then frmAddAttachment's 确定.
        /// </summary>
        static List<string> AddAttachment(Form tb, string source)
        {
            // messages is replaced inside the callback, so the result is what 确定 reported, not
            // what 添加 showed.
            List<string> messages = new List<string>();
            TestEnv.Run(() => TestEnv.Click(tb, "btnAdd_Click"), DialogResult.OK, add =>
            {
                // With no source, the file dialog is skipped and 确定 is pressed with nothing
                // chosen. The form is then closed here.
                if (source == null)
                {
                    messages = TestEnv.Run(() => TestEnv.Click(add, "btnOK_Click"));
                    add.Close();
                    return;
                }
                TestEnv.Run(() => TestEnv.Click(add, "btnUpLoad_Click"), DialogResult.OK, f => Answer(f, source));
                messages = TestEnv.Run(() => TestEnv.Click(add, "btnOK_Click"));
            });
            return messages;
        }

        [Fact]
        public void AddAttachmentCopiesFileAndAsksBeforeOverwrite()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form tb = TestEnv.OpenSection(main, "投标文件附件");
            // Pressing 确定 with no file must warn and copy nothing.
            Assert.Equal(new[] { "请选择文件！" }, AddAttachment(tb, null));

            // The copy is named 图纸—TB.pdf and holds zbgg.pdf's bytes, and the grid then lists
            // 图纸—TB.
            Assert.Equal(new[] { "文件上传成功" }, AddAttachment(tb, Files("Pdf/zbgg.pdf")));
            Assert.Equal(File.ReadAllBytes(Files("Pdf/zbgg.pdf")), File.ReadAllBytes(Files("图纸—TB.pdf")));
            Assert.Contains("图纸—TB", Names(tb));

            // Adding under the same name again brings the overwrite question. Once it is answered,
            // the file holds pbbf.pdf's bytes and ZtbAttachment.xml still has exactly one record
            // for the name.
            Assert.Equal(new[] { "文件已存在，是否覆盖！" }, AddAttachment(tb, Files("Pdf/pbbf.pdf")));
            Assert.Equal(File.ReadAllBytes(Files("Pdf/pbbf.pdf")), File.ReadAllBytes(Files("图纸—TB.pdf")));
            Assert.Single(Fields("ZtbAttachment.xml"), f => f.GetAttribute("name") == "图纸—TB" && f.GetAttribute("file") == "图纸—TB.pdf");
            main.Close();
        }

        [Fact]
        public void TbAttachmentUploadsViewsAndDeletes()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            Form tb = TestEnv.OpenSection(main, "投标文件附件");
            Assert.Equal(new[] { "工程量清单", "图纸文件" }, Names(tb));
            DataGridView grid = TestEnv.Field<DataGridView>(tb, "dvList");
            Assert.True(grid.Columns["upload"].Visible && grid.Columns["view"].Visible);

            string doc = Files("技术标.doc");
            // The .doc files only need to exist, so each holds three bytes of text.
            File.WriteAllText(doc, "doc");
            Assert.Equal(new[] { "文件上传成功！" }, ClickCell(tb, 3, 0, f => Answer(f, doc)));
            string drawing = Files("图纸.doc");
            File.WriteAllText(drawing, "doc");
            Assert.Equal(new[] { "文件上传成功！" }, ClickCell(tb, 3, 1, f => Answer(f, drawing)));
            // Uploads land in File/Other under their own names. Row 0's record, id 1, stores the
            // uploaded name in tbrFile.
            Assert.True(File.Exists(Files("Other/技术标.doc")) && File.Exists(Files("Other/图纸.doc")));
            Assert.Equal("技术标.doc", Fields("ZtbAttachment.xml").Single(f => f.GetAttribute("id") == "1").GetAttribute("tbrFile"));

            AxActiveX viewer = null;
            // Column 4 opens a viewer form. Its viewer control is kept for the checks made after
            // the form is closed.
            ClickCell(tb, 4, 0, view =>
            {
                viewer = TestEnv.Field<AxActiveX>(view, "axActiveX1");
                view.Close();
            });
            // The viewer opens a one-page .pdf with the base name of the uploaded .doc.
            Assert.EndsWith("技术标.pdf", viewer.OpenedFile);
            Assert.Equal(1, viewer.PageCount);

            grid = TestEnv.Field<DataGridView>(tb, "dvList");
            grid.ClearSelection();
            grid.Rows[1].Selected = true;
            // Deletion acts on the selected row, here row 1, and must remove it from both the grid
            // and ZtbAttachment.xml.
            Assert.Equal(new[] { "删除成功！" }, TestEnv.Run(() => TestEnv.Click(tb, "btnDelete_Click")));
            Assert.Equal(new[] { "工程量清单" }, Names(tb));
            Assert.DoesNotContain(Fields("ZtbAttachment.xml"), f => f.GetAttribute("name") == "图纸文件");
            main.Close();
        }

        [Fact]
        public void SelectCopyFileViewsAndMergesCheckedAttachments()
        {
            TestEnv.LoggedIn();
            frmMain main = TestEnv.OpenMain();
            List<string> messages = null;
            // Opened with nothing checked, the form must refuse to save. The form is handled in
            // Run's callback as it opens.
            TestEnv.Run(() => TestEnv.OpenSection(main, "证件扫描件"), DialogResult.OK, copy =>
            {
                messages = TestEnv.Run(() => TestEnv.Click(copy, "btnSave_Click"));
                copy.Close();
            });
            Assert.Equal(new[] { "请至少选择一条记录。" }, messages);

            TestEnv.OpenSection(main, "招标文件附件");
            AxActiveX viewer = null;
            List<string> types = null;
            TestEnv.Run(() => TestEnv.OpenSection(main, "证件扫描件"), DialogResult.OK, copy =>
            {
                types = TestEnv.Field<ComboBox>(copy, "cmbType").Items.Cast<string>().ToList();
                DataGridView grid = TestEnv.Field<DataGridView>(copy, "dvList");
                Assert.Equal(new[] { "1", " ", " ", "2", " " }, grid.Rows.Cast<DataGridViewRow>().Take(5).Select(r => (string)r.Cells["no"].Value));
                Assert.Equal("营业执照.pdf", grid.Rows[1].Cells["name"].Value);
                ClickCell(copy, 5, 1, view =>
                {
                    viewer = TestEnv.Field<AxActiveX>(view, "axActiveXpdf");
                    view.Close();
                });
                grid.Rows[1].Cells["check"].Value = true;
                grid.Rows[4].Cells["check"].Value = true;
                TestEnv.Run(() => TestEnv.Click(copy, "btnSave_Click"));
            });
            Assert.Equal(types.Distinct(), types); // combo position n is RecID n+1: each category once
            Assert.EndsWith("营业执照.pdf", viewer.OpenedFile);
            Assert.Equal(1, viewer.PageCount);

            XmlElement field = Fields("CopyFile.xml").Single();
            Assert.Equal("证件扫描件", field.GetAttribute("name"));
            // names is joined without a trailing comma and newnames with one. The element text
            // names the merged file, which must be the only file in File/Attachment.
            Assert.Equal("营业执照.pdf,建筑业企业资质证书.pdf", field.GetAttribute("names"));
            Assert.Equal("a1b2c3d4e5f60001.pdf,a1b2c3d4e5f60003.pdf,", field.GetAttribute("newnames"));
            Assert.Equal(new[] { field.InnerText }, Directory.GetFiles(Files("Attachment")).Select(Path.GetFileName));
            Assert.Equal(2, Pages(Files("Attachment/" + field.InnerText)).Count);
            main.Close();
        }

        [Fact]
        public void CreateXmlListsExistingSectionPdfsInMenuOrderWithContiguousIds()
        {
            TestEnv.ResetData();
            // Removing tbrxz.pdf and adding Appoint.pdf checks two things: missing sections are
            // left out, and the ids stay 0, 1, 2 with no gap.
            File.Delete(Files("Pdf/tbrxz.pdf"));
            File.Copy(Files("Pdf/zbgg.pdf"), Files("Pdf/Appoint.pdf"));
            // CreateXml is private, so it is called by reflection; it returns the path of the list
            // it writes.
            string list = (string)TestEnv.Call(new frmFile(), "CreateXml");
            XmlDocument doc = new XmlDocument();
            doc.Load(list);
            List<XmlElement> files = doc.SelectNodes("/files/file").Cast<XmlElement>().ToList();
            Assert.Equal(new[] { "0", "1", "2" }, files.Select(f => f.GetAttribute("id")));
            Assert.Equal(new[] { "招标公告", "评标办法", "主要人员" }, files.Select(f => f.GetAttribute("bname")));
            Assert.EndsWith("Appoint.pdf", files[2].InnerText);
        }

        [Fact]
        public void ZtbAttachmentIsAddedUpdatedByIdAndDeletedByName()
        {
            TestEnv.ResetData();
            XmlBLL bll = new XmlBLL();
            string path = Files("Xml/ZtbAttachment.xml");
            // The new record goes at the end, with Value as its ID.
            bll.SaveZtbAttachment(path, new Data { Value = "g1", Name = "图纸—TB", message = "非必需", file = "图纸—TB.dwg" });
            Data added = bll.GetZtbAttachment(path, "field").Last();
            Assert.Equal(new[] { "g1", "图纸—TB", "非必需", "图纸—TB.dwg" }, new[] { added.ID, added.Name, added.message, added.file });

            // Update finds the record by ID and changes only tbrFile, so id 2 keeps its name 图纸文件.
            // The fourth tbrFile belongs to the record added above.
            bll.updateZtbAttachment(new Data { ID = "2", tbrFile = "图纸.doc" });
            Assert.Equal(new[] { "", "图纸.doc", "", "" }, bll.GetZtbAttachment(path, "field").Select(d => d.tbrFile));
            Assert.Equal("图纸文件", bll.GetZtbAttachment(path, "field")[1].Name);

            // Delete matches by Name, which leaves only the three seeded ids.
            bll.delData(path, "图纸—TB");
            Assert.Equal(new[] { "1", "2", "3" }, bll.GetZtbAttachment(path, "field").Select(d => d.ID));
        }

        [Fact]
        public void SaveCopyFileDataReplacesTheRecordOfItsType()
        {
            TestEnv.ResetData();
            XmlBLL bll = new XmlBLL();
            string path = Files("Xml/CopyFile.xml");
            // The third save replaces the first 证件扫描件 record, so the replacement comes after 其他.
            // The merged name m3.pdf becomes the element text.
            bll.saveCopyFileData(path, "证件扫描件", "a.pdf,b.pdf", "m1.pdf", "n1.pdf,n2.pdf,");
            bll.saveCopyFileData(path, "其他", "c.pdf", "m2.pdf", "n3.pdf,");
            bll.saveCopyFileData(path, "证件扫描件", "d.pdf", "m3.pdf", "n4.pdf,");
            List<XmlElement> fields = Fields("CopyFile.xml");
            Assert.Equal(new[] { "其他", "证件扫描件" }, fields.Select(f => f.GetAttribute("name")));
            Assert.Equal(new[] { "d.pdf", "m3.pdf", "n4.pdf," }, new[] { fields[1].GetAttribute("names"), fields[1].InnerText, fields[1].GetAttribute("newnames") });
        }

        [Fact]
        public void GetAttachmentPathRefusesNamesOutsideItsFolder()
        {
            // GetAttachmentPath is private and static, so it is reached by reflection and invoked
            // with a null target.
            MethodInfo m = typeof(frmSelectCopyFile).GetMethod("GetAttachmentPath", BindingFlags.NonPublic | BindingFlags.Static);
            string folder = Path.Combine(TestEnv.BaseDir, "File", "Attachment");
            Assert.Equal(Path.Combine(folder, "营业执照.pdf"), m.Invoke(null, new object[] { folder, "营业执照.pdf" }));
            Assert.Null(m.Invoke(null, new object[] { folder, "../x.pdf" }));
            // This case checks a sibling folder whose path begins with the same characters as
            // Attachment. A plain prefix test on the combined path would let it through.
            Assert.Null(m.Invoke(null, new object[] { folder, "../Attachment2/x.pdf" }));
            // "." resolves to the folder itself, which is not a file inside it.
            Assert.Null(m.Invoke(null, new object[] { folder, "." }));
        }

        [Fact]
        public void MergePDFFilesJoinsAllPages()
        {
            TestEnv.ResetData();
            string merged = Files("merged.pdf");
            // tbrxz.pdf has two pages and zbgg.pdf has one, so the merge holds three.
            new frmSelectCopyFile().MergePDFFiles(new[] { Files("Pdf/tbrxz.pdf"), Files("Pdf/zbgg.pdf") }, merged);
            Assert.Equal(3, Pages(merged).Count);
            // a missing source or an empty list is a failed merge, not a quiet one
            Assert.ThrowsAny<System.Exception>(() => new frmSelectCopyFile().MergePDFFiles(new[] { Files("Pdf/tbrxz.pdf"), Files("Pdf/none.pdf") }, merged));
            Assert.ThrowsAny<System.Exception>(() => new frmSelectCopyFile().MergePDFFiles(new string[0], merged));
        }
    }
}
