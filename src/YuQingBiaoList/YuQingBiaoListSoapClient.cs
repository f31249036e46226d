/*
 * Client for the YuQingBiaoList SOAP contract. Each operation passes its arguments straight to the
 * ClientBase channel and returns the reply unchanged, so the class keeps no state beyond the
 * channel. frmSign creates a new instance of this client for every query.
 */
namespace TenderApp.ClientForm.YuQingBiaoList {
    
    public partial class YuQingBiaoListSoapClient : System.ServiceModel.ClientBase<TenderApp.ClientForm.YuQingBiaoList.YuQingBiaoListSoap>, TenderApp.ClientForm.YuQingBiaoList.YuQingBiaoListSoap {
        
        /// <summary>
        /// Uses the endpoint named YuQingBiaoListSoap in the application configuration;
        /// construction throws if no endpoint with that name is configured.
        /// </summary>
        public YuQingBiaoListSoapClient() : 
                base("YuQingBiaoListSoap") {
        }
        
        /// <summary>
        /// Lets a caller pick another configured endpoint by its name.
        /// </summary>
        public YuQingBiaoListSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// The call is synchronous: it blocks until the service replies or the binding's send
        /// timeout expires, and a fault surfaces as an exception.
        /// </summary>
        public string HelloWorld() {
            return base.Channel.HelloWorld();
        }
        
        public System.Data.DataTable YuCompanyZiZhi(string pcims) {
            return base.Channel.YuCompanyZiZhi(pcims);
        }
        
        public System.Data.DataTable YuCompanyProject(string pcims) {
            return base.Channel.YuCompanyProject(pcims);
        }
        
        /// <summary>
        /// Only this operation and YuYingYeZhiZhao send a paragraphCode along with pcims.
        /// </summary>
        public System.Data.DataTable YuCompanyCaiWuScore(string pcims, string paragraphCode) {
            return base.Channel.YuCompanyCaiWuScore(pcims, paragraphCode);
        }
        
        public System.Data.DataTable YuCompanyXinYu(string pcims) {
            return base.Channel.YuCompanyXinYu(pcims);
        }
        
        public System.Data.DataTable YuMangerZiZhi(string pcims) {
            return base.Channel.YuMangerZiZhi(pcims);
        }
        
        public System.Data.DataTable YuMangerProject(string pcims) {
            return base.Channel.YuMangerProject(pcims);
        }
        
        public System.Data.DataTable YuMangerIsHaveBuilding(string pcims) {
            return base.Channel.YuMangerIsHaveBuilding(pcims);
        }
        
        public System.Data.DataTable YuSafePerson(string pcims) {
            return base.Channel.YuSafePerson(pcims);
        }
        
        public System.Data.DataTable YuYingYeZhiZhao(string pcims, string paragraphCode) {
            return base.Channel.YuYingYeZhiZhao(pcims, paragraphCode);
        }
    }
}
