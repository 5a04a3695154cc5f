namespace UsSSClientLibrary.Tests {
    using System.Configuration;
    using Xunit;

    /// <summary>
    /// Servizio di default senza alcun servizio in ascolto a SSAddress
    /// </summary>
    [Collection("UsSentinelService")]
    public class DefaultServiceTests {
        [Fact]
        public void getDefaultSentinelService_senzaServizio_sollevaEccezioneConIndirizzo() {
            string address = ConfigurationManager.AppSettings["SSAddress"];
            var ex = Assert.Throws<UsSentinelServiceClientException>(() => UsSentinelServiceClientProxy.getDefaultSentinelService());
            Assert.Contains(address, ex.Message);
        }
    }
}
