namespace BiddingApp.Entity
{
    /// <summary>
    /// 项目管理机构人员
    /// </summary>
    public class ProjectPerson
    {
        /// <summary>
        /// ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 职务
        /// </summary>
        public string Duty { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 职称
        /// </summary>
        public string Honor { get; set; }

        /// <summary>
        /// 证书名称
        /// </summary>
        public string AttestorNO { get; set; }

        /// <summary>
        /// 级别
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// 证号
        /// </summary>
        public string ApproveNo { get; set; }

        /// <summary>
        /// 专业
        /// </summary>
        public string Speciality { get; set; }

        /// <summary>
        /// 养老保险
        /// </summary>
        public string EndowmentInsurance { get; set; }
    }
}
