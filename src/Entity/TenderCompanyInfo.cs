namespace BiddingApp.Entity
{
    /// <summary>
    /// 投标人基本情况
    /// </summary>
    public class TenderCompanyInfo
    {
        /// <summary>
        /// 单位名称
        /// </summary>
        public string COMPANYNAME { get; set; }

        /// <summary>
        /// 注册地址
        /// </summary>
        public string ADDRESS { get; set; }

        /// <summary>
        /// 法定代表人
        /// </summary>
        public string LEGALPERSON { get; set; }

        /// <summary>
        /// 成立时间
        /// </summary>
        public string FOUNDTIME { get; set; }

        /// <summary>
        /// 注册资本
        /// </summary>
        public string REGISTERMONEY { get; set; }

        /// <summary>
        /// 职工总人数
        /// </summary>
        public string YEAREMPSUM { get; set; }

        /// <summary>
        /// 技术人员
        /// </summary>
        public string PRJTECHNOLOGYSUM { get; set; }

        /// <summary>
        /// 有职称人员
        /// </summary>
        public string HAVEFUNCTIONSUM { get; set; }

        /// <summary>
        /// 中级职称
        /// </summary>
        public string MIDFUNCTIONSUM { get; set; }

        /// <summary>
        /// 高级职称
        /// </summary>
        public string ADVFUNCTIONSUM { get; set; }
    }
}
