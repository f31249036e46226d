namespace BiddingApp.Entity
{
    /// <summary>
    /// 评标办法设置
    /// </summary>
    public class MethodSetting
    {
        /// <summary>
        /// 是否双信封（1 是，2 否）
        /// </summary>
        public string isdouble { get; set; }
    }
}
