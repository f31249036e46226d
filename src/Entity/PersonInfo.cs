namespace BiddingApp.Entity
{
    /// <summary>
    /// 人员详细信息
    /// </summary>
    public class PersonInfo
    {
        /// <summary>
        /// 姓名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        public string age { get; set; }

        /// <summary>
        /// 学历
        /// </summary>
        public string LEARNING { get; set; }

        /// <summary>
        /// 职务
        /// </summary>
        public string career { get; set; }

        /// <summary>
        /// 职称
        /// </summary>
        public string empfunction { get; set; }

        /// <summary>
        /// 证书编号
        /// </summary>
        public string POSITIONID { get; set; }

        /// <summary>
        /// 毕业时间
        /// </summary>
        public string GRADUCATIONTIME { get; set; }

        /// <summary>
        /// 毕业学校
        /// </summary>
        public string SCHOOL { get; set; }

        /// <summary>
        /// 专业
        /// </summary>
        public string SPECIALITY { get; set; }
    }
}
