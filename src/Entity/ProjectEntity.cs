namespace BiddingApp.Entity
{
    /// <summary>
    /// 项目信息（ProMenu.xml）
    /// </summary>
    public class ProjectEntity
    {
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// 标段名称
        /// </summary>
        public string ParaName { get; set; }

        /// <summary>
        /// 标段编号
        /// </summary>
        public string ParaNo { get; set; }

        /// <summary>
        /// 招标人
        /// </summary>
        public string ConstructerName { get; set; }
    }
}
