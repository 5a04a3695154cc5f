// STAND-IN: sostituto del server di licenze UsSentinelService, che qui non è disponibile.
// Risponde al contratto IUsSentinelService ma rifiuta sempre ogni licenza: nessun argomento,
// impostazione, data o chiave gli fa concedere alcunché.
namespace UsSentinelService {
    using System;
    using System.ServiceModel;
    using System.Threading;

    /// <summary>
    /// Stand-in del servizio UsSentinelService: vivo, ma rifiuta sempre
    /// </summary>
    public class UsSentinelServiceStub : IUsSentinelService {
        #region constants
        /// <summary>
        /// Codice di rifiuto restituito da ogni richiesta di licenza
        /// </summary>
        public const int LicenzaRifiutata = -1;

        /// <summary>
        /// Indirizzo di default, lo SSAddress di app.config
        /// </summary>
        public const string DefaultAddress = "http://localhost:8733/UsSentinelService";
        #endregion

        #region hosting
        /// <summary>
        /// Apre il servizio con un endpoint BasicHttpBinding all'indirizzo indicato
        /// </summary>
        /// <param name="address">Indirizzo del servizio</param>
        public static ServiceHost Open(string address) {
            ServiceHost host = new ServiceHost(typeof(UsSentinelServiceStub));
            host.AddServiceEndpoint(typeof(IUsSentinelService), new BasicHttpBinding(), address);
            host.Open();
            return host;
        }

        /// <summary>
        /// Avvia il servizio all'indirizzo indicato come primo argomento e resta attivo finché non viene fermato
        /// </summary>
        public static void Main(string[] args) {
            string address = args.Length > 0 ? args[0] : DefaultAddress;
            Open(address);
            Console.WriteLine("UsSentinelService (stand-in) in ascolto su {0}", address);
            Thread.Sleep(Timeout.Infinite);
        }
        #endregion

        #region IUsSentinelService Members
        public bool IsAlive() {
            return true;
        }

        public int Subscribe(int ProductId, string ComputerName) {
            return LicenzaRifiutata;
        }

        public int Unsubscribe(int ProductId, string ComputerName) {
            return LicenzaRifiutata;
        }

        public int getLicenseId(int ProductId, ref int Id) {
            return LicenzaRifiutata;
        }

        public int getExpirationDate(int ProductId, ref DateTime ExpirationDate) {
            return LicenzaRifiutata;
        }

        public int getModules(int ProductId, ref ushort modules) {
            return LicenzaRifiutata;
        }

        public int getUserCount(int ProductId, ref byte userCount) {
            return LicenzaRifiutata;
        }

        public int getLicense(int ProductId, ref string License) {
            return LicenzaRifiutata;
        }

        public int getLicenses(ref string Licenses) {
            return LicenzaRifiutata;
        }

        public DateTime now() {
            return DateTime.Now;
        }

        /// <summary>
        /// Nessuna licenza in uso: [0] servizio produttivo, [1] estensioni
        /// </summary>
        public string[][] getLicensesUsage() {
            return new string[][] { new string[0], new string[0] };
        }

        public int getLastRunDate(int productId, ref DateTime LastRun) {
            return LicenzaRifiutata;
        }
        #endregion
    }
}
