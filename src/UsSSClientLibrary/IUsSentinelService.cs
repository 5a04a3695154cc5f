using System;
using System.ServiceModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IUsSentinelService")]
public interface IUsSentinelService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/IsAlive", ReplyAction="http://tempuri.org/IUsSentinelService/IsAliveResponse")]
    bool IsAlive();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/Subscribe", ReplyAction="http://tempuri.org/IUsSentinelService/SubscribeResponse")]
    int Subscribe(int ProductId, string ComputerName);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/Unsubscribe", ReplyAction="http://tempuri.org/IUsSentinelService/UnsubscribeResponse")]
    int Unsubscribe(int ProductId, string ComputerName);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/getLicenseId", ReplyAction="http://tempuri.org/IUsSentinelService/getLicenseIdResponse")]
    int getLicenseId(int ProductId, ref int Id);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/getExpirationDate", ReplyAction="http://tempuri.org/IUsSentinelService/getExpirationDateResponse")]
    int getExpirationDate(int ProductId, ref System.DateTime ExpirationDate);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/getModules", ReplyAction="http://tempuri.org/IUsSentinelService/getModulesResponse")]
    int getModules(int ProductId, ref ushort modules);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/getUserCount", ReplyAction="http://tempuri.org/IUsSentinelService/getUserCountResponse")]
    int getUserCount(int ProductId, ref byte userCount);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/getLicense", ReplyAction="http://tempuri.org/IUsSentinelService/getLicenseResponse")]
    int getLicense(int ProductId, ref string License);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/getLicenses", ReplyAction="http://tempuri.org/IUsSentinelService/getLicensesResponse")]
    int getLicenses(ref string Licenses);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/now", ReplyAction="http://tempuri.org/IUsSentinelService/nowResponse")]
    System.DateTime now();

    /// <summary>
    ///  restituisce l'uso corrente delle licenze:
    ///     licensesUsage[0].length = 2 il servizio centrale è produttivo
    ///     licensesUsage[1].length = 2 il servizio centrale è estensioni
    ///     altro: recupero incompleto
    ///  </summary>
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/getLicensesUsage", ReplyAction="http://tempuri.org/IUsSentinelService/getLicensesUsageResponse")]
    string[][] getLicensesUsage();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUsSentinelService/getLastRunDate", ReplyAction="http://tempuri.org/IUsSentinelService/getLastRunDateResponse")]
    int getLastRunDate(int productId, ref System.DateTime LastRun);
}
