/*
 * Reads and writes the bid-document XML files. The public methods are thin wrappers, one group per
 * file, over private helpers. Load opens a file or starts a document with a given root. Save
 * writes indented UTF-8 without a BOM and creates the directory. Attr looks up attributes
 * case-insensitively. ReadFields and CreateField handle "field" elements. ReadRows and WriteRows
 * map entity properties to attributes by reflection. Every write loads the whole document, edits
 * it in memory and rewrites the whole file. The "replace" saves clear the target node first. The
 * class keeps no instance state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using BiddingApp.Entity;

namespace BiddingApp.BLL
{
    /// <summary>
    /// 标书XML文件读写（File\Xml下）
    /// </summary>
    public class XmlBLL
    {
        #region 项目信息、投标信息

        /// <summary>
        /// 读取项目信息（ProMenu.xml：field的key为projectName、paraName、paraNo、constructerName）
        /// </summary>
        public ProjectEntity GetProjectInfo(string path)
        {
            // Fields with unknown keys are ignored; properties whose key never appears stay null.
            ProjectEntity project = new ProjectEntity();
            foreach (Data data in ReadFields(path, "field"))
            {
                // Keys are compared exactly and case-sensitively, although the attribute name
                // "key" is found case-insensitively.
                switch (data.key)
                {
                    case "projectName": project.ProjectName = data.Value; break;
                    case "paraName": project.ParaName = data.Value; break;
                    case "paraNo": project.ParaNo = data.Value; break;
                    case "constructerName": project.ConstructerName = data.Value; break;
                }
            }
            return project;
        }

        /// <summary>
        /// 读取投标信息（TenderInfo.xml，按key取值）
        /// </summary>
        public TenderInfoEntity GetTenderInfo(string path)
        {
            // Same key-to-property mapping as above; for example key "margin" fills TendInsurance.
            TenderInfoEntity info = new TenderInfoEntity();
            foreach (Data data in ReadFields(path, "field"))
            {
                switch (data.key)
                {
                    case "tenderPrice": info.TenderPrice = data.Value; break;
                    case "tenderPriceBig": info.TenderPriceBig = data.Value; break;
                    case "margin": info.TendInsurance = data.Value; break;
                    case "marginBig": info.TendInsuranceBig = data.Value; break;
                    case "date": info.CompleteDays = data.Value; break;
                    case "quality": info.QualityAnnounce = data.Value; break;
                    case "manager": info.ProjectManager = data.Value; break;
                    case "company": info.TenderCorp = data.Value; break;
                }
            }
            return info;
        }

        /// <summary>
        /// 修改投标信息中指定key的值，flag（"True"/"False"）写入isvalid
        /// </summary>
        public void updateTenderInfoData(string path, string key, string value, string flag)
        {
            // If the file is missing, the document holds only an empty "fields" root, so no field
            // matches and an empty <fields/> file is written.
            XmlDocument doc = Load(path, "fields");
            foreach (XmlElement field in doc.SelectNodes("//field"))
            {
                // Every field with a matching key is updated, not just the first.
                if (Attr(field, "key") == key)
                {
                    // A null value is written as empty text, and a null flag as an empty isvalid
                    // attribute.
                    field.InnerText = value ?? "";
                    field.SetAttribute("isvalid", flag ?? "");
                }
            }
            Save(doc, path);
        }

        /// <summary>
        /// 读取投标信息字段（名称、值、key、只读、必填）
        /// </summary>
        public IList<Data> getTenderInfoNodes(string path, string nodeName)
        {
            // Returns every element named nodeName anywhere in the document.
            return ReadFields(path, nodeName);
        }

        /// <summary>
        /// 保存投标信息：按列表重写全部字段，文件不存在时创建（HostInfo.xml）
        /// </summary>
        public void saveTenderInfoData(string path, IList<Data> list)
        {
            XmlDocument doc = Load(path, "fields");
            // XmlElement.RemoveAll also removes the root's own attributes, so the file ends up
            // holding exactly the fields in the list.
            doc.DocumentElement.RemoveAll();
            foreach (Data data in list)
            {
                // isvalid is derived from the value: "" or null gives "False", and "100" gives
                // "True".
                doc.DocumentElement.AppendChild(CreateField(doc, data.Value,
                    "key", data.key,
                    "name", data.Name,
                    "readonly", data.ReadOnly ? "true" : "false",
                    "custom", data.Custom ? "true" : "false",
                    "isvalid", string.IsNullOrEmpty(data.Value) ? "False" : "True"));
            }
            Save(doc, path);
        }

        #endregion

        #region 近年在建项目、已完成项目

        /// <summary>
        /// 读取表格列定义（field：name为属性名，值为列标题，readonly为只读）
        /// </summary>
        public IList<Data> getTitle(string path, string nodeName)
        {
            // AddProjectIng uses each result's Name as the bound property and its Value as the
            // header.
            return ReadFields(path, nodeName);
        }

        /// <summary>
        /// 读取近年在建项目
        /// </summary>
        public List<TenderProjectInfo> getProjectNodesOfProjectIng(string path, string xpath)
        {
            // The "project" root only matters when the file is missing; then the xpath finds
            // nothing and the result is empty.
            return ReadRows<TenderProjectInfo>(path, "project", xpath);
        }

        /// <summary>
        /// 保存近年在建项目：以列表替换xpath节点（//infos）下的全部数据
        /// </summary>
        public void CreateXmlNodeOfProjectIng(string path, string xpath, List<TenderProjectInfo> list)
        {
            // With camel false, attribute names equal property names exactly.
            WriteRows(path, "project", xpath, list, false);
        }

        /// <summary>
        /// 删除指定ID的近年在建项目
        /// </summary>
        public void DeleteXmlNode(string path, string id)
        {
            // Removes every "data" element anywhere whose ID attribute (name matched
            // case-insensitively) equals id.
            Delete(path, "project", "data", "ID", id);
        }

        /// <summary>
        /// 保存已完成项目（CompletePro.xml）：以列表替换xpath节点（//infos）下的全部数据
        /// </summary>
        public void CreateXmlNode(string path, string xpath, List<ProjectInfo> list)
        {
            // If the xpath finds no node, WriteRows creates one named after the xpath without its
            // leading slashes; "//infos" becomes an "infos" element under the root.
            WriteRows(path, "infos", xpath, list, false);
        }

        #endregion

        #region 主要人员（Appoint.xml）

        /// <summary>
        /// 读取主要人员
        /// </summary>
        public List<People> GetPeople(string path)
        {
            return ReadRows<People>(path, "datas", "//data");
        }

        /// <summary>
        /// 是否已有主要人员："True"/"False"
        /// </summary>
        public string getAppoint_datas(string path)
        {
            // Reads and parses the whole file just to test whether it has any rows.
            return GetPeople(path).Count > 0 ? "True" : "False";
        }

        /// <summary>
        /// 人员树节点：career为空时返回职务分组（id为空，parent、title为职务），
        /// 并在分组前返回未填职务的人员；否则返回该职务下的人员
        /// </summary>
        public IList<information> getFileByXml(string path, string career)
        {
            List<information> persons = new List<information>();
            List<information> groups = new List<information>();
            // A null career is treated as "", which selects group mode.
            career = career ?? "";
            foreach (People people in GetPeople(path))
            {
                // 无id的人员不返回：调用方把id为空的项当作分组递归加载
                if (people.id.Trim() == "")
                {
                    // ReadRows sets "" for a missing attribute, so id is never null here.
                    continue;
                }
                // In group mode each distinct non-empty career yields one group. People with an
                // empty career fall through to the next branch, where "" equals "", so they are
                // returned as persons. Example: careers "A", "A", "" give one person followed by
                // one group "A".
                if (career == "" && people.career != "")
                {
                    // Groups are deduplicated by career, held in parent.
                    if (!groups.Exists(g => g.parent == people.career))
                    {
                        groups.Add(new information { id = "", parent = people.career, title = people.career, name = "" });
                    }
                }
                else if (people.career == career)
                {
                    // With a specific career, only exact, case-sensitive matches are returned.
                    persons.Add(new information { id = people.id, parent = people.career, title = people.name, name = people.name });
                }
            }
            // 人员排在分组前
            persons.AddRange(groups);
            return persons;
        }

        /// <summary>
        /// 删除属性attrName等于value的人员
        /// </summary>
        public void DeleteAppoint(string path, string attrName, string value)
        {
            // attrName is matched case-insensitively, value exactly.
            Delete(path, "datas", "data", attrName, value);
        }

        /// <summary>
        /// 保存主要人员：以列表重写全部人员（flag未使用）
        /// </summary>
        public void CreateAppoint(string path, List<People> list, bool flag)
        {
            // Properties are written under their exact names (camel false) to a "//datas" node.
            WriteRows(path, "datas", "//datas", list, false);
        }

        #endregion

        #region 项目管理机构（ProjectManagerOrgTable.xml）

        /// <summary>
        /// 读取项目管理机构人员
        /// </summary>
        public IList<ProjectPerson> GetProjectPerson(string path)
        {
            return ReadRows<ProjectPerson>(path, "datas", "//data");
        }

        /// <summary>
        /// 删除指定id的项目管理机构人员
        /// </summary>
        public void DeleteProjectPerson(string path, string id)
        {
            // Matches on the "id" attribute.
            Delete(path, "datas", "data", "id", id);
        }

        /// <summary>
        /// 保存项目管理机构人员：以列表重写全部人员
        /// </summary>
        public void CreateProjectPerson(string path, List<ProjectPerson> list)
        {
            // camel true turns "Name" into "name"; ReadRows still finds it because Attr ignores
            // case.
            WriteRows(path, "datas", "//datas", list, true);
        }

        #endregion

        #region 招投标附件（ZtbAttachment.xml）

        /// <summary>
        /// 读取招投标附件（id、name、message、file、tbrFile）
        /// </summary>
        public IList<Data> GetZtbAttachment(string path, string nodeName)
        {
            return ReadFields(path, nodeName);
        }

        /// <summary>
        /// 修改附件：按ID查找程序目录下的ZtbAttachment.xml，更新不为null的名称、是否必需、文件
        /// </summary>
        public void updateZtbAttachment(Data data)
        {
            // The path is fixed under the program's startup directory, not given by the caller.
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "File", "Xml", "ZtbAttachment.xml");
            XmlDocument doc = Load(path, "fields");
            foreach (XmlElement field in doc.SelectNodes("//field"))
            {
                // Every field with that id is updated. Null properties are skipped so a caller can
                // change a single attribute, while an empty string does overwrite.
                if (Attr(field, "id") == data.ID)
                {
                    if (data.Name != null)
                    {
                        field.SetAttribute("name", data.Name);
                    }
                    if (data.message != null)
                    {
                        field.SetAttribute("message", data.message);
                    }
                    if (data.file != null)
                    {
                        field.SetAttribute("file", data.file);
                    }
                    if (data.tbrFile != null)
                    {
                        field.SetAttribute("tbrFile", data.tbrFile);
                    }
                }
            }
            Save(doc, path);
        }

        /// <summary>
        /// 添加附件（ID为空时以Value为id）
        /// </summary>
        public void SaveZtbAttachment(string path, Data data)
        {
            XmlDocument doc = Load(path, "fields");
            // The field is appended with no duplicate check, so saving the same id twice leaves
            // two fields.
            doc.DocumentElement.AppendChild(CreateField(doc, "",
                "id", string.IsNullOrEmpty(data.ID) ? data.Value : data.ID,
                "name", data.Name,
                "message", data.message,
                "file", data.file,
                "tbrFile", data.tbrFile));
            Save(doc, path);
        }

        /// <summary>
        /// 删除名称为name的附件
        /// </summary>
        public void delData(string path, string name)
        {
            // Removes every field with that name.
            Delete(path, "fields", "field", "name", name);
        }

        #endregion

        #region 复印件、评标办法

        /// <summary>
        /// 保存复印件：typeName类别的合并PDF及原文件名、服务器文件名，同类别已有记录时替换
        /// </summary>
        public void saveCopyFileData(string xmlPath, string typeName, string names, string pdfName, string newPdfNames)
        {
            // Deleting the old entry first is what makes a repeated typeName replace rather than
            // add. This writes the file once, and the code below writes it again.
            Delete(xmlPath, "fields", "field", "name", typeName);
            XmlDocument doc = Load(xmlPath, "fields");
            // The merged PDF name is the element text; the file names go in attributes.
            doc.DocumentElement.AppendChild(CreateField(doc, pdfName,
                "name", typeName,
                "names", names,
                "newnames", newPdfNames));
            Save(doc, xmlPath);
        }

        /// <summary>
        /// 读取评标办法设置（MethodSettingPage.xml：setting的isdouble）
        /// </summary>
        public MethodSetting GetMethodSetting(string path)
        {
            // For a missing file the new root is itself "setting", so "//setting" matches it. node
            // is null only when an existing file has no setting element.
            XmlNode node = Load(path, "setting").SelectSingleNode("//setting");
            return new MethodSetting { isdouble = node == null ? "" : Attr(node, "isdouble") };
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 加载XML文件，文件不存在时返回只有根节点root的文档
        /// </summary>
        private static XmlDocument Load(string path, string root)
        {
            XmlDocument doc = new XmlDocument();
            // A missing file is not created here; it appears on disk only when Save is called.
            if (File.Exists(path))
            {
                doc.Load(path);
            }
            else
            {
                doc.AppendChild(doc.CreateElement(root));
            }
            return doc;
        }

        /// <summary>
        /// 以UTF-8保存XML文件，目录不存在时创建
        /// </summary>
        private static void Save(XmlDocument doc, string path)
        {
            string dir = Path.GetDirectoryName(path);
            // A bare file name has an empty directory part, and creating it is skipped.
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // UTF8Encoding(false) writes no byte-order mark.
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                doc.Save(writer);
            }
        }

        /// <summary>
        /// 读取属性值（不区分大小写），不存在时返回空字符串
        /// </summary>
        private static string Attr(XmlNode node, string name)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                // The first case-insensitive match wins; for example, a lookup of "ID" finds an
                // attribute named "id".
                if (string.Equals(attribute.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return attribute.Value;
                }
            }
            return "";
        }

        /// <summary>
        /// 读取field节点：key、name、值、readonly、custom、id、message、file、tbrFile
        /// </summary>
        private static List<Data> ReadFields(string path, string nodeName)
        {
            List<Data> list = new List<Data>();
            foreach (XmlNode node in Load(path, "fields").SelectNodes("//" + nodeName))
            {
                bool readOnly, custom;
                // TryParse accepts "true" or "True" in any case and leaves false for anything
                // else, including "" and "1".
                bool.TryParse(Attr(node, "readonly"), out readOnly);
                bool.TryParse(Attr(node, "custom"), out custom);
                list.Add(new Data
                {
                    ID = Attr(node, "id"),
                    Name = Attr(node, "name"),
                    Value = node.InnerText,
                    key = Attr(node, "key"),
                    ReadOnly = readOnly,
                    Custom = custom,
                    message = Attr(node, "message"),
                    file = Attr(node, "file"),
                    tbrFile = Attr(node, "tbrFile")
                });
            }
            return list;
        }

        /// <summary>
        /// 新建field节点：text为值，attributes为属性名、属性值交替
        /// </summary>
        private static XmlElement CreateField(XmlDocument doc, string text, params string[] attributes)
        {
            XmlElement field = doc.CreateElement("field");
            // Arguments come in name/value pairs; a null value becomes "".
            for (int i = 0; i < attributes.Length; i += 2)
            {
                field.SetAttribute(attributes[i], attributes[i + 1] ?? "");
            }
            // The text is set after the attributes; setting InnerText replaces any child nodes.
            field.InnerText = text ?? "";
            return field;
        }

        /// <summary>
        /// 读取数据行：每个节点一个实体，属性与同名XML属性对应（不区分大小写）
        /// </summary>
        private static List<T> ReadRows<T>(string path, string root, string xpath) where T : new()
        {
            List<T> list = new List<T>();
            foreach (XmlNode node in Load(path, root).SelectNodes(xpath))
            {
                // The new() constraint lets each row be created through a parameterless
                // constructor.
                T item = new T();
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    // A missing attribute gives "".
                    object value = Attr(node, property.Name);
                    if (property.PropertyType == typeof(decimal?))
                    {
                        // 空值或非数字时为null（保存时由窗体提示）
                        decimal number;
                        // For example, "1,234.5" parses to 1234.5 under NumberStyles.Number with
                        // the invariant culture, while "" or "abc" gives null.
                        value = decimal.TryParse((string)value, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number : (decimal?)null;
                    }
                    // Properties of other types receive the attribute string unchanged.
                    property.SetValue(item, value, null);
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 写入数据行：清空xpath节点后每个实体写一个data节点，每个属性一个XML属性（camel为真时属性名首字母小写）
        /// </summary>
        private static void WriteRows<T>(string path, string root, string xpath, IEnumerable<T> list, bool camel)
        {
            XmlDocument doc = Load(path, root);
            // If the xpath finds no node, an element named after the xpath without its leading
            // slashes is created under the root.
            XmlNode parent = doc.SelectSingleNode(xpath) ?? doc.DocumentElement.AppendChild(doc.CreateElement(xpath.TrimStart('/')));
            // Clears the parent's existing rows (and its attributes), so the list replaces the old
            // data entirely.
            parent.RemoveAll();
            foreach (T item in list)
            {
                XmlElement row = doc.CreateElement("data");
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    // Lowercases only the first character; for example "TenderName" becomes
                    // "tenderName".
                    string name = camel ? char.ToLowerInvariant(property.Name[0]) + property.Name.Substring(1) : property.Name;
                    // Convert.ToString gives "" for null. The invariant culture writes decimals as
                    // "1234.5" whatever the UI culture, which matches the parse in ReadRows.
                    row.SetAttribute(name, Convert.ToString(property.GetValue(item, null), CultureInfo.InvariantCulture));
                }
                parent.AppendChild(row);
            }
            Save(doc, path);
        }

        /// <summary>
        /// 删除属性attrName等于value的nodeName节点
        /// </summary>
        private static void Delete(string path, string root, string nodeName, string attrName, string value)
        {
            XmlDocument doc = Load(path, root);
            // The matches are copied into a list before any removal, so removing nodes does not
            // disturb the live XmlNodeList being iterated.
            foreach (XmlNode node in doc.SelectNodes("//" + nodeName).Cast<XmlNode>().Where(n => Attr(n, attrName) == value).ToList())
            {
                node.ParentNode.RemoveChild(node);
            }
            Save(doc, path);
        }

        #endregion
    }
}
