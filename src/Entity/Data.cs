namespace BiddingApp.Entity
{
    /// <summary>
    /// XML字段（field）
    /// </summary>
    public class Data
    {
        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 键
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 只读
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// 必填
        /// </summary>
        public bool Custom { get; set; }

        /// <summary>
        /// 是否必需
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 招标文件
        /// </summary>
        public string file { get; set; }

        /// <summary>
        /// 投标人文件
        /// </summary>
        public string tbrFile { get; set; }
    }
}
