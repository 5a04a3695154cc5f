using System;
using System.ServiceModel;
using System.Diagnostics;


[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class UsSentinelServiceClient : System.ServiceModel.ClientBase<IUsSentinelService>, IUsSentinelService {
    #region constructors
    public UsSentinelServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }

    public UsSentinelServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }

    public UsSentinelServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }

    public UsSentinelServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }

    public UsSentinelServiceClient() : 
            base() {
    }
    #endregion

    #region IUsSentinelService Members
    public bool IsAlive() {
        return base.Channel.IsAlive();
    }
    
    public int Subscribe(int ProductId, string ComputerName) {
        return base.Channel.Subscribe(ProductId, ComputerName);
    }
    
    public int Unsubscribe(int ProductId, string ComputerName) {
        return base.Channel.Unsubscribe(ProductId, ComputerName);
    }
    
    public int getLicenseId(int ProductId, ref int Id) {
        return base.Channel.getLicenseId(ProductId, ref Id);
    }
    
    public int getExpirationDate(int ProductId, ref System.DateTime ExpirationDate) {
        return base.Channel.getExpirationDate(ProductId, ref ExpirationDate);
    }
    
    public int getModules(int ProductId, ref ushort modules) {
        return base.Channel.getModules(ProductId, ref modules);
    }
    
    public int getUserCount(int ProductId, ref byte userCount) {
        return base.Channel.getUserCount(ProductId, ref userCount);
    }
    
    public int getLicense(int ProductId, ref string License) {
        return base.Channel.getLicense(ProductId, ref License);
    }
    
    public int getLicenses(ref string Licenses) {
        return base.Channel.getLicenses(ref Licenses);
    }
    
    public System.DateTime now() {
        return base.Channel.now();
    }
    
    public string[][] getLicensesUsage() {
        return base.Channel.getLicensesUsage();
    }
    
    public int getLastRunDate(int productId, ref System.DateTime LastRun) {
        return base.Channel.getLastRunDate(productId, ref LastRun);
    }
    #endregion
}
