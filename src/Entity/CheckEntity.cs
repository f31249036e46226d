namespace BiddingApp.Entity
{
    /// <summary>
    /// 生成投标文件的检查结果
    /// </summary>
    public class CheckEntity
    {
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 值（X 为未填）
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否必填
        /// </summary>
        public bool Must { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string Error { get; set; }
    }
}
