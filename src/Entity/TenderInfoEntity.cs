namespace BiddingApp.Entity
{
    /// <summary>
    /// 投标信息（TenderInfo.xml）
    /// </summary>
    public class TenderInfoEntity
    {
        /// <summary>
        /// 投标人
        /// </summary>
        public string TenderCorp { get; set; }

        /// <summary>
        /// 投标报价
        /// </summary>
        public string TenderPrice { get; set; }

        /// <summary>
        /// 投标保证金
        /// </summary>
        public string TendInsurance { get; set; }

        /// <summary>
        /// 工期
        /// </summary>
        public string CompleteDays { get; set; }

        /// <summary>
        /// 质量标准
        /// </summary>
        public string QualityAnnounce { get; set; }

        /// <summary>
        /// 投标报价（大写）
        /// </summary>
        public string TenderPriceBig { get; set; }

        /// <summary>
        /// 投标保证金（大写）
        /// </summary>
        public string TendInsuranceBig { get; set; }

        /// <summary>
        /// 项目负责人
        /// </summary>
        public string ProjectManager { get; set; }
    }
}
