namespace BiddingApp.Entity
{
    /// <summary>
    /// 人员工作经历
    /// </summary>
    public class Experience
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string begintime { get; set; }

        /// <summary>
        /// 职务
        /// </summary>
        public string duty { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string prjname { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string tel { get; set; }
    }
}
