namespace BiddingApp.Entity
{
    /// <summary>
    /// 登录单位
    /// </summary>
    public class LoginUser
    {
        /// <summary>
        /// 用户类型
        /// </summary>
        public string UserType { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 单位ID
        /// </summary>
        public string CompanyID { get; set; }
    }
}
