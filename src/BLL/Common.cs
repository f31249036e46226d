/*
 * Static helpers for calling the server API. A GET wrapper turns every error into an empty string,
 * a Json.NET wrapper deserializes replies, and three getters read base addresses from appSettings.
 * Callers append a route straight onto a base address, so the configured value must end with its
 * own separator.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace BiddingApp.BLL
{
    /// <summary>
    /// 接口访问公共方法
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// GET请求，返回响应内容；失败时返回空字符串
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetResponseByGet(string url)
        {
            // Any exception, including a WebException for an error status code, a timeout or a
            // malformed URL, ends in the empty-string return below.
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                // 30000 ms, i.e. 30 seconds, for GetResponse.
                request.Timeout = 30000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    // The body is always decoded as UTF-8, whatever charset the response declares.
                    return sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// JSON转对象
        /// </summary>
        public static T GetObject<T>(string json)
        {
            // Malformed JSON makes Json.NET throw; this method does not catch it.
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// 接口地址
        /// </summary>
        public static string GetUrlPath()
        {
            // ConfigurationManager.AppSettings yields null when the key is absent.
            return ConfigurationManager.AppSettings["UrlPath"];
        }

        /// <summary>
        /// 备用接口地址
        /// </summary>
        public static string GetBackupUrlPath()
        {
            return ConfigurationManager.AppSettings["BackupUrlPath"];
        }

        /// <summary>
        /// 附件下载地址
        /// </summary>
        public static string GetDownloadPath()
        {
            return ConfigurationManager.AppSettings["DownloadPath"];
        }
    }
}
