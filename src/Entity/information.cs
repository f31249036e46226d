namespace BiddingApp.Entity
{
    /// <summary>
    /// 人员树节点
    /// </summary>
    public class information
    {
        /// <summary>
        /// 人员ID（空为分组）
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 分组
        /// </summary>
        public string parent { get; set; }

        /// <summary>
        /// 节点文本
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string name { get; set; }
    }
}
