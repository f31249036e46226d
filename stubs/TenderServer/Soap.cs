// Part of the server stand-in (stubs/TenderServer): the pre-clearing web service YuQingBiaoList.asmx
// (contract: src/YuQingBiaoList/YuQingBiaoListSoap.cs). Answers SOAP 1.1 POSTs as an ASMX service does:
// a DataTable result is written as xs:schema + diffgr:diffgram (DataTable's own IXmlSerializable output).
// Tables come from data.json "preclear", rows filtered by the column PCIMS (= pcims) and, where the
// operation takes paragraphCode, by the column 标段编号.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace TenderServer
{
    public static class Soap
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string Tempuri = "http://tempuri.org/";

        public static void Handle(HttpListenerContext ctx, JObject data)
        {
            // Any GET, including ?WSDL, gets 405 here, while an ASMX service answers ?WSDL with
            // its WSDL document.
            if (ctx.Request.HttpMethod != "POST")
            {
                Program.Send(ctx, 405, "text/plain; charset=utf-8", "YuQingBiaoList stand-in: SOAP 1.1 POST only");
                return;
            }
            var doc = new XmlDocument();
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                doc.LoadXml(reader.ReadToEnd());
            var ns = new XmlNamespaceManager(doc.NameTable);
            // Only the SOAP 1.1 envelope namespace is known here, though an ASMX service also
            // accepts SOAP 1.2 by default. A 1.2 envelope finds no body element in this stub and
            // has no SOAPAction header, so op stays empty and the request ends in the
            // unknown-operation fault.
            ns.AddNamespace("soap", SoapNs);
            XmlElement call = doc.SelectSingleNode("/soap:Envelope/soap:Body/*", ns) as XmlElement;

            // The operation: from SOAPAction ("http://tempuri.org/<Op>"), else the body element's name.
            string op = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"', ' ');
            op = op.Length > 0 ? op.Substring(op.LastIndexOf('/') + 1) : call != null ? call.LocalName : "";
            Func<string, string> arg = name =>
            {
                XmlNode n = call == null ? null : call.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name);
                return n == null ? null : n.InnerText;
            };

            JObject table = data["preclear"] == null ? null : data["preclear"][op] as JObject;
            if (op != "HelloWorld" && table == null)
            {
                Reply(ctx, 500, w =>
                {
                    w.WriteStartElement("soap", "Fault", SoapNs);
                    w.WriteElementString("faultcode", "soap:Client");
                    w.WriteElementString("faultstring", "Unknown operation: " + op);
                    w.WriteEndElement();
                });
                return;
            }

            Reply(ctx, 200, w =>
            {
                w.WriteStartElement(op + "Response", Tempuri);
                if (op == "HelloWorld")
                    w.WriteElementString("HelloWorldResult", Tempuri, "Hello World");
                else
                {
                    w.WriteStartElement(op + "Result", Tempuri);
                    ((IXmlSerializable)Table(op, table, arg("pcims"), arg("paragraphCode"))).WriteXml(w);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            });
        }

        static DataTable Table(string op, JObject def, string pcims, string paragraphCode)
        {
            var dt = new DataTable(op);
            string[] columns = def["columns"].Select(c => (string)c).ToArray();
            foreach (string c in columns) dt.Columns.Add(c, typeof(string));
            int pcimsCol = Array.IndexOf(columns, "PCIMS"), codeCol = Array.IndexOf(columns, "标段编号");
            foreach (JArray row in def["rows"])
            {
                object[] values = row.Select(v => (object)(string)v).ToArray();
                if (pcimsCol >= 0 && (string)values[pcimsCol] != (pcims ?? "")) continue;
                if (paragraphCode != null && codeCol >= 0 && (string)values[codeCol] != paragraphCode) continue;
                dt.Rows.Add(values);
            }
            dt.AcceptChanges();
            return dt;
        }

        static void Reply(HttpListenerContext ctx, int status, Action<XmlWriter> body)
        {
            var ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteStartElement("soap", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            Program.Send(ctx, status, "text/xml; charset=utf-8", ms.ToArray());
        }
    }
}
