/*
 * Two string conversions: UTF-8 Base64 encoding, and turning a JSON array into a DataTable.
 */
using System;
using System.Data;
using System.Text;
using Newtonsoft.Json;

namespace BiddingApp.BLL
{
    /// <summary>
    /// JSON辅助方法
    /// </summary>
    public static class JSONHelper
    {
        /// <summary>
        /// Base64编码（UTF-8）
        /// </summary>
        public static string EncBase64(string s)
        {
            // Example: "ab" gives the UTF-8 bytes 0x61 0x62, which encode to "YWI=".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }

        /// <summary>
        /// JSON数组转DataTable；空字符串得到空表
        /// </summary>
        public static DataTable ToDataTable(string json)
        {
            // A null deserialization result is replaced by an empty table, so callers always get a
            // table.
            return JsonConvert.DeserializeObject<DataTable>(json) ?? new DataTable();
        }
    }
}
