namespace BiddingApp.Entity
{
    /// <summary>
    /// 项目负责人
    /// </summary>
    public class PrjManager
    {
        /// <summary>
        /// ID
        /// </summary>
        public string RecID { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string Sex { get; set; }

        /// <summary>
        /// 职称
        /// </summary>
        public string CNEMPFUNCTION { get; set; }

        /// <summary>
        /// 证书编号
        /// </summary>
        public string CNPOSITIONID { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        public string IDCardNo { get; set; }
    }
}
