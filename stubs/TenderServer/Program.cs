// Stand-in for the tender platform's server, which is not part of this repository. It answers what the
// client (src/) asks of it, from the invented data in data.json:
//   /update/version                  the current client version (JSON string; UpdateUrl)
//   /api/TenderCompany/..., /api/TenderProject/...   the JSON API (UrlPath, BackupUrlPath)
//   /attachment/<NewFileName>        attachment files, generated as one-page PDFs (DownloadPath)
//   /YuQingBiaoList.asmx             the pre-clearing SOAP 1.1 service (Soap.cs)
// Run: mono TenderServer.exe [port]   (port: argument, else env TENDER_SERVER_PORT, else 18080).
// data.json is read beside the exe (or from env TENDER_SERVER_DATA) on every request, so edits apply at
// once; env TENDER_SERVER_VERSION overrides its "version".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TenderServer
{
    public static class Program
    {
        static readonly Encoding Utf8 = new UTF8Encoding(false);

        public static int Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("TENDER_SERVER_PORT");
            if (string.IsNullOrEmpty(port)) port = "18080";

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("listening");
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            try
            {
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
                Dictionary<string, string> query = ParseQuery(ctx.Request.Url.Query);
                Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.RawUrl);
                JObject data = LoadData();
                string lower = path.ToLowerInvariant();

                if (lower == "/update/version")
                    Send(ctx, 200, "application/json; charset=utf-8", JsonConvert.SerializeObject(Version(data)));
                else if (lower == "/yuqingbiaolist.asmx")
                    Soap.Handle(ctx, data);
                else if (lower.StartsWith("/attachment/"))
                    SendAttachment(ctx, data, path.Substring("/attachment/".Length));
                else if (lower.StartsWith("/api/"))
                {
                    object result = Api(lower.Substring("/api/".Length), query, data);
                    if (result == null)
                        Send(ctx, 404, "text/plain; charset=utf-8", "not found");
                    else if (result is string)
                        Send(ctx, 200, "text/plain; charset=utf-8", (string)result);
                    else
                        Send(ctx, 200, "application/json; charset=utf-8", JsonConvert.SerializeObject(result));
                }
                else
                    Send(ctx, 404, "text/plain; charset=utf-8", "not found");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try { Send(ctx, 500, "text/plain; charset=utf-8", ex.Message); } catch { }
            }
        }

        static JObject LoadData()
        {
            string file = Environment.GetEnvironmentVariable("TENDER_SERVER_DATA");
            if (string.IsNullOrEmpty(file))
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            // DateParseHandling.None keeps dates as the strings written in the file.
            using (var reader = new JsonTextReader(new StringReader(File.ReadAllText(file, Encoding.UTF8))) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(reader);
        }

        static string Version(JObject data)
        {
            string v = Environment.GetEnvironmentVariable("TENDER_SERVER_VERSION");
            return string.IsNullOrEmpty(v) ? (string)data["version"] : v;
        }

        // Query keys are matched case-insensitively; values are percent-decoded as UTF-8.
        static Dictionary<string, string> ParseQuery(string q)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in q.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = part.IndexOf('=');
                string k = i < 0 ? part : part.Substring(0, i);
                string v = i < 0 ? "" : part.Substring(i + 1);
                d[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
            }
            return d;
        }

        static string Q(Dictionary<string, string> q, string key)
        {
            string v;
            return q.TryGetValue(key, out v) ? v.Trim() : "";
        }

        static IEnumerable<JObject> Rows(JObject data, string key)
        {
            return ((JArray)data[key]).Children<JObject>();
        }

        static IEnumerable<JObject> OfCompany(JObject data, string key, Dictionary<string, string> q)
        {
            string id = Q(q, "companyId");
            return Rows(data, key).Where(o => (string)o["companyId"] == id);
        }

        // A new object with only the named fields (missing ones become null).
        static JObject Pick(JObject o, params string[] names)
        {
            var r = new JObject();
            foreach (string n in names) r[n] = o[n] != null ? o[n].DeepClone() : JValue.CreateNull();
            return r;
        }

        static DateTime? Date(JToken t)
        {
            DateTime d;
            return t != null && DateTime.TryParse((string)t, out d) ? d : (DateTime?)null;
        }

        // path: lower-cased, after "/api/". Returns null for an unknown path, a string for a plain-text
        // answer, else an object serialized as JSON.
        static object Api(string path, Dictionary<string, string> q, JObject data)
        {
            switch (path)
            {
                case "tendercompany/getcompanyinfobyid":
                    return Rows(data, "companies").Where(c => (string)c["orgCode"] == Q(q, "cid"))
                        .Select(c => Pick(c, "UserType", "CompanyName", "CompanyID")).ToList();

                case "tendercompany/getrolebyid":
                    return Rows(data, "companies").Where(c => (string)c["orgCode"] == Q(q, "casn"))
                        .Select(c => (string)c["role"]).FirstOrDefault() ?? "";

                case "tendercompany/gettenderinfo":
                    return Rows(data, "companies").Where(c => (string)c["CompanyID"] == Q(q, "companyId") && c["tenderInfo"] is JObject)
                        .Select(c => c["tenderInfo"]).ToList();

                case "tenderproject/getcurrentinfobyyear": // in progress, begun within `years` years
                case "tenderproject/getinfobyyear":        // completed within `years` years
                {
                    int years;
                    if (!int.TryParse(Q(q, "years"), out years)) years = 5;
                    DateTime now = DateTime.Now, since = now.AddYears(-years);
                    bool current = path.EndsWith("getcurrentinfobyyear");
                    return OfCompany(data, "projects", q).Where(p =>
                    {
                        DateTime? begin = Date(p["begintime"]), finish = Date(p["finishtime"]);
                        bool done = finish != null && finish <= now;
                        return current ? !done && begin != null && begin >= since
                                       : done && finish >= since;
                    }).Select(p => { var r = (JObject)p.DeepClone(); r.Remove("companyId"); return r; }).ToList();
                }

                case "tendercompany/getpersondetail":
                    return Rows(data, "people").Where(p => (string)p["id"] == Q(q, "RecID"))
                        .Select(p => Pick(p, "name", "age", "LEARNING", "career", "empfunction", "POSITIONID", "GRADUCATIONTIME", "SCHOOL", "SPECIALITY")).ToList();

                case "tendercompany/getpersonexper":
                    return Rows(data, "people").Where(p => (string)p["id"] == Q(q, "RecID"))
                        .SelectMany(p => p["experiences"].Children<JObject>()).ToList();

                case "tendercompany/getpersonbycompany":
                    if (q.ContainsKey("token"))            // the token is accepted as given
                        return OfCompany(data, "people", q).Select(p => new JObject
                        {
                            ["RecID"] = p["id"], ["Name"] = p["name"], ["Sex"] = p["sex"], ["CNEMPFUNCTION"] = p["empfunction"],
                            ["CNPOSITIONID"] = p["POSITIONID"], ["IDCardNo"] = p["IDCardNo"]
                        }).ToList();
                    return OfCompany(data, "people", q)
                        .Where(p => ((string)p["name"]).Contains(Q(q, "name")))
                        .Select(p => Pick(p, "id", "name", "age", "career", "empfunction", "time", "sex", "shool", "zhuanye", "zhenshuno", "zhuceno", "jinchangdata")).ToList();

                case "tendercompany/getpersonquainfo":
                    return OfCompany(data, "people", q)
                        .Where(p => ((string)p["name"]).Contains(Q(q, "name")))
                        .SelectMany(p => p["qualifications"].Children<JObject>().Select(a =>
                        {
                            var r = Pick(a, "id", "postname", "name", "funcname", "AptitudeName", "Aptitudedes", "cardid", "professionalname", "insuranceno");
                            r["name"] = p["name"];
                            return r;
                        })).ToList();

                case "tendercompany/getattachments":       // grouped by RecID (stable order within a group)
                    return OfCompany(data, "attachments", q).OrderBy(a => int.Parse((string)a["RecID"]))
                        .Select(a => Pick(a, "RecID", "AttType", "FileName", "NewFileName")).ToList();

                case "tendercompany/getfinanceinfo":       // newest year first
                    return OfCompany(data, "finance", q).OrderByDescending(f => (int)f["CURRENTYEAR"])
                        .Select(f => { var r = (JObject)f.DeepClone(); r.Remove("companyId"); return r; }).ToList();
            }
            return null;
        }

        // attachment/<NewFileName>: a one-page PDF naming the attachment; 404 for unknown or unsafe names.
        static void SendAttachment(HttpListenerContext ctx, JObject data, string name)
        {
            JObject att = null;
            if (name.Length > 0 && !name.Contains("..") && !name.Contains("/") && !name.Contains("\\"))
                att = Rows(data, "attachments").FirstOrDefault(a => (string)a["NewFileName"] == name);
            if (att == null)
            {
                Send(ctx, 404, "text/plain; charset=utf-8", "not found");
                return;
            }
            string company = Rows(data, "companies").Where(c => (string)c["CompanyID"] == (string)att["companyId"])
                .Select(c => (string)c["CompanyName"]).FirstOrDefault() ?? "";
            byte[] pdf = Pdf.Make(name, new[] { (string)att["FileName"], company, "附件（测试数据）" });
            Send(ctx, 200, "application/pdf", pdf);
        }

        public static void Send(HttpListenerContext ctx, int status, string type, string body)
        {
            Send(ctx, status, type, Utf8.GetBytes(body));
        }

        public static void Send(HttpListenerContext ctx, int status, string type, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.OutputStream.Close();
        }
    }
}
