/*
 * Fetches a company's financial records from the backup server and returns them newest year first,
 * or an empty list when the request fails.
 */
using System.Collections.Generic;
using System.Linq;
using BiddingApp.Entity;

namespace BiddingApp.BLL
{
    /// <summary>
    /// 单位数据接口
    /// </summary>
    public static class DataService
    {
        /// <summary>
        /// 近年财务状况，按年度从新到旧
        /// </summary>
        public static IList<TenderFinanceInfo> GetFinanceInfo(string companyId)
        {
            string res = Common.GetResponseByGet(Common.GetBackupUrlPath() + "TenderCompany/GetFinanceInfo?companyId=" + companyId);
            if (res.Length == 0)
            {
                return new List<TenderFinanceInfo>();
            }
            // LINQ ordering is stable, so records with equal years keep the server's order.
            return Common.GetObject<List<TenderFinanceInfo>>(res).OrderByDescending(f => f.CURRENTYEAR).ToList();
        }
    }
}
