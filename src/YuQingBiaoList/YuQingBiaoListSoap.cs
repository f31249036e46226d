namespace TenderApp.ClientForm.YuQingBiaoList {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="YuQingBiaoList.YuQingBiaoListSoap")]
    public interface YuQingBiaoListSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/HelloWorld", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string HelloWorld();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuCompanyZiZhi", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuCompanyZiZhi(string pcims);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuCompanyProject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuCompanyProject(string pcims);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuCompanyCaiWuScore", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuCompanyCaiWuScore(string pcims, string paragraphCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuCompanyXinYu", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuCompanyXinYu(string pcims);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuMangerZiZhi", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuMangerZiZhi(string pcims);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuMangerProject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuMangerProject(string pcims);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuMangerIsHaveBuilding", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuMangerIsHaveBuilding(string pcims);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuSafePerson", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuSafePerson(string pcims);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/YuYingYeZhiZhao", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataTable YuYingYeZhiZhao(string pcims, string paragraphCode);
    }
}
