/*
 * Exposes the pre-bid check queries as synchronous methods that return DataTables. Every public
 * method goes through Call, which builds a fresh client for each request, runs the query, and then
 * closes or aborts the client, so no channel is shared between calls.
 */
using System.Data;
using System.Threading;
using TenderApp.ClientForm.YuQingBiaoList;

namespace TenderApp.ClientForm
{
    /// <summary>
    /// 预清标查询（YuQingBiaoList服务）
    /// </summary>
    public class frmSign : BaseForm
    {
        /// <summary>
        /// 调用预清标服务
        /// （界面线程同步等待应答，调用期间不用界面的SynchronizationContext：
        /// mono的HTTP通道会把后续处理投递到它上面，界面线程被阻塞时应答永远等不到，直到超时）
        /// </summary>
        private T Call<T>(System.Func<YuQingBiaoListSoapClient, T> query)
        {
            // The caller's context is saved so the finally block can restore it whether the query
            // returns or throws.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            YuQingBiaoListSoapClient client = new YuQingBiaoListSoapClient();
            try
            {
                T result = query(client);
                // Close runs only after a reply arrives; if Close itself throws, the catch below
                // aborts the client and rethrows that error.
                client.Close();
                return result;
            }
            catch
            {
                // Abort tears the channel down without a graceful close, which can throw on a
                // faulted channel; throw; then rethrows the original exception with its stack
                // trace.
                client.Abort();
                throw;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>
        /// 企业资质
        /// </summary>
        public DataTable YuCompanyZiZhi(string pcims)
        {
            // The lambda captures pcims, and the query runs on the calling thread, blocking it
            // until the service answers or fails.
            return Call(c => c.YuCompanyZiZhi(pcims));
        }

        /// <summary>
        /// 企业业绩
        /// </summary>
        public DataTable YuCompanyProject(string pcims)
        {
            return Call(c => c.YuCompanyProject(pcims));
        }

        /// <summary>
        /// 企业财务分
        /// </summary>
        public DataTable YuCompanyCaiWuScore(string pcims, string paragraphCode)
        {
            return Call(c => c.YuCompanyCaiWuScore(pcims, paragraphCode));
        }

        /// <summary>
        /// 企业信誉
        /// </summary>
        public DataTable YuCompanyXinYu(string pcims)
        {
            return Call(c => c.YuCompanyXinYu(pcims));
        }

        /// <summary>
        /// 企业营业执照
        /// </summary>
        public DataTable YuYingYeZhiZhao(string pcims, string paragraphCode)
        {
            return Call(c => c.YuYingYeZhiZhao(pcims, paragraphCode));
        }

        /// <summary>
        /// 项目负责人资质
        /// </summary>
        public DataTable YuMangerZiZhi(string pcims)
        {
            return Call(c => c.YuMangerZiZhi(pcims));
        }

        /// <summary>
        /// 项目负责人业绩
        /// </summary>
        public DataTable YuMangerProject(string pcims)
        {
            return Call(c => c.YuMangerProject(pcims));
        }

        /// <summary>
        /// 项目负责人在岗
        /// </summary>
        public DataTable YuMangerIsHaveBuilding(string pcims)
        {
            return Call(c => c.YuMangerIsHaveBuilding(pcims));
        }

        /// <summary>
        /// 专职安全员
        /// </summary>
        public DataTable YuSafePerson(string pcims)
        {
            // Like every query here, this opens its own client through Call, so two consecutive
            // calls make two separate service connections.
            return Call(c => c.YuSafePerson(pcims));
        }
    }
}
