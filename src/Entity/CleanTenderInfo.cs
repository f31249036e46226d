namespace BiddingApp.Entity
{
    /// <summary>
    /// 预清标项
    /// </summary>
    public class CleanTenderInfo
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string instructions { get; set; }
    }
}
