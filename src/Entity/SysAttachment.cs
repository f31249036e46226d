namespace BiddingApp.Entity
{
    /// <summary>
    /// 单位附件
    /// </summary>
    public class SysAttachment
    {
        /// <summary>
        /// 类别
        /// </summary>
        public string RecID { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string AttType { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 服务器文件名
        /// </summary>
        public string NewFileName { get; set; }
    }
}
