namespace BiddingApp.Entity
{
    /// <summary>
    /// 主要人员
    /// </summary>
    public class People
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        public string age { get; set; }

        /// <summary>
        /// 拟任职务
        /// </summary>
        public string career { get; set; }

        /// <summary>
        /// 技术职称
        /// </summary>
        public string empfunction { get; set; }

        /// <summary>
        /// 资历
        /// </summary>
        public string time { get; set; }

        /// <summary>
        /// 人员信息文件
        /// </summary>
        public string filepath { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string sex { get; set; }

        /// <summary>
        /// 学历
        /// </summary>
        public string shool { get; set; }

        /// <summary>
        /// 专业
        /// </summary>
        public string zhuanye { get; set; }

        /// <summary>
        /// 总监理工程师岗位证书编号
        /// </summary>
        public string zhenshuno { get; set; }

        /// <summary>
        /// 监理工程师注册证书编号
        /// </summary>
        public string zhuceno { get; set; }

        /// <summary>
        /// 拟进场时间
        /// </summary>
        public string jinchangdata { get; set; }
    }
}
