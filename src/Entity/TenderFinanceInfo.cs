namespace BiddingApp.Entity
{
    /// <summary>
    /// 近年财务状况
    /// </summary>
    public class TenderFinanceInfo
    {
        /// <summary>
        /// 年度
        /// </summary>
        public string CURRENTYEAR { get; set; }

        /// <summary>
        /// 年度
        /// </summary>
        public string year { get; set; }

        /// <summary>
        /// 资产总额
        /// </summary>
        public string TOTALASSETS { get; set; }

        /// <summary>
        /// 负债总额
        /// </summary>
        public string TOTALDEBT { get; set; }

        /// <summary>
        /// 净资产
        /// </summary>
        public string NETASSETS { get; set; }

        /// <summary>
        /// 营业收入
        /// </summary>
        public string INCOME { get; set; }

        /// <summary>
        /// 利润
        /// </summary>
        public string PROFIT { get; set; }
    }
}
