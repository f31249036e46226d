namespace BiddingApp.Entity
{
    /// <summary>
    /// 近年工程（在建）
    /// </summary>
    public class TenderProjectInfo
    {
        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string contractno { get; set; }

        /// <summary>
        /// 项目所在地
        /// </summary>
        public string prjaddress { get; set; }

        /// <summary>
        /// 发包人名称
        /// </summary>
        public string SenderName { get; set; }

        /// <summary>
        /// 发包人地址
        /// </summary>
        public string SenderAddress { get; set; }

        /// <summary>
        /// 发包人电话
        /// </summary>
        public string SenderPhone { get; set; }

        /// <summary>
        /// 合同价格
        /// </summary>
        public decimal? contractprice { get; set; }

        /// <summary>
        /// 开工日期
        /// </summary>
        public string begintime { get; set; }

        /// <summary>
        /// 竣工日期
        /// </summary>
        public string finishtime { get; set; }

        /// <summary>
        /// 承担的工作
        /// </summary>
        public string BearJob { get; set; }

        /// <summary>
        /// 工程质量
        /// </summary>
        public string quajudgeresult { get; set; }

        /// <summary>
        /// 项目经理
        /// </summary>
        public string prjmanager { get; set; }

        /// <summary>
        /// 技术负责人
        /// </summary>
        public string techsuperemp { get; set; }

        /// <summary>
        /// 总监理工程师及电话
        /// </summary>
        public string MonitorPhone { get; set; }

        /// <summary>
        /// 项目描述
        /// </summary>
        public string prjintroduce { get; set; }
    }
}
