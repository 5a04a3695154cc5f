namespace UsSSClientLibrary.Tests {
    using System;
    using System.Configuration;
    using System.ServiceModel;
    using UsSentinelService;
    using Xunit;

    /// <summary>
    /// Ospita lo stand-in del servizio allo SSAddress di app.config per la durata dei test
    /// </summary>
    public class ServizioOspitato : IDisposable {
        /// <summary>
        /// This is the same key the no-service test reads, so the default lookup is expected to
        /// reach this host.
        /// </summary>
        public readonly string Address = ConfigurationManager.AppSettings["SSAddress"];
        private readonly ServiceHost host;

        public ServizioOspitato() {
            host = UsSentinelServiceStub.Open(Address);
        }

        public void Dispose() {
            // Closing the host releases the address once this class's tests end.
            host.Close();
        }
    }

    /// <summary>
    /// I compiti del proxy verso lo stand-in del servizio
    /// </summary>
    [Collection("UsSentinelService")]
    public class UsSentinelServiceTests : IClassFixture<ServizioOspitato> {
        private readonly ServizioOspitato servizio;

        public UsSentinelServiceTests(ServizioOspitato servizio) {
            this.servizio = servizio;
        }

        [Fact]
        public void connessionePerIndirizzo_servizioVivoEOraDelServer() {
            var proxy = new UsSentinelServiceClientProxy(servizio.Address);
            Assert.True(proxy.IsAlive());
            Assert.InRange(proxy.now(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void getDefaultSentinelService_restituisceServizioVivo() {
            var proxy = UsSentinelServiceClientProxy.getDefaultSentinelService();
            Assert.True(proxy.IsAlive());
        }

        [Fact]
        public void richiesteDiLicenza_rifiutateConArgomentiInvariati() {
            const int productId = 7;
            const int rifiuto = UsSentinelServiceStub.LicenzaRifiutata;
            var proxy = new UsSentinelServiceClientProxy(servizio.Address);
            // Non-default starting values let the checks below show that a refusal leaves every
            // ref argument unchanged after the round trip.
            int id = 42;
            DateTime expiration = new DateTime(2020, 1, 2), lastRun = new DateTime(2021, 3, 4);
            ushort modules = 5;
            byte userCount = 3;
            string license = "lic", licenses = "tutte";

            Assert.Equal(rifiuto, proxy.Subscribe(productId));
            Assert.Equal(rifiuto, proxy.getLicenseId(productId, ref id));
            Assert.Equal(rifiuto, proxy.getExpirationDate(productId, ref expiration));
            Assert.Equal(rifiuto, proxy.getModules(productId, ref modules));
            Assert.Equal(rifiuto, proxy.getUserCount(productId, ref userCount));
            Assert.Equal(rifiuto, proxy.getLicense(productId, ref license));
            Assert.Equal(rifiuto, proxy.getLicenses(ref licenses));
            Assert.Equal(rifiuto, proxy.getLastRunDate(productId, ref lastRun));
            Assert.Equal(rifiuto, proxy.Unsubscribe(productId));

            Assert.Equal(42, id);
            Assert.Equal(new DateTime(2020, 1, 2), expiration);
            Assert.Equal(new DateTime(2021, 3, 4), lastRun);
            Assert.Equal(5, modules);
            Assert.Equal(3, userCount);
            Assert.Equal("lic", license);
            Assert.Equal("tutte", licenses);
        }

        [Fact]
        public void getLicensesUsage_dueInsiemiVuoti() {
            var usage = new UsSentinelServiceClientProxy(servizio.Address).getLicensesUsage();
            Assert.Equal(2, usage.Length);
            Assert.Empty(usage[0]);
            Assert.Empty(usage[1]);
        }
    }
}
