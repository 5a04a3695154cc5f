/*
 * Runs a one-off console check of the default UsSentinelService. It resolves a proxy, then prints
 * liveness and server time, and subscribes the product. It prints each license query's return code
 * together with the value left in its ref argument, lists license usage, and unsubscribes. The
 * exit code is 1 when no service is obtained and 0 otherwise.
 */
namespace UsSSClientExample {
    using System;
    using UsSSClientLibrary;

    /// <summary>
    /// Esempio: interroga il servizio UsSentinelService di default per un prodotto
    /// </summary>
    public class Program {
        /// <summary>
        /// Punto di ingresso
        /// </summary>
        /// <param name="args">Id del prodotto (1 se assente)</param>
        public static int Main(string[] args) {
            // Without arguments, product 1 is queried; a non-numeric first argument makes
            // int.Parse throw before any connection is attempted.
            int productId = args.Length > 0 ? int.Parse(args[0]) : 1;
            UsSentinelServiceClientProxy service;

            // The lookup can fail in two ways, by exception or by returning null, and each of them
            // ends the program with code 1.
            try {
                service = UsSentinelServiceClientProxy.getDefaultSentinelService();
            } catch (UsSentinelServiceClientException ex) {
                Console.WriteLine(ex.Message);
                return 1;
            }
            if (service == null) {
                Console.WriteLine("Nessun servizio UsSentinelService trovato");
                return 1;
            }

            Console.WriteLine("IsAlive: {0}", service.IsAlive());
            Console.WriteLine("now: {0}", service.now());
            Console.WriteLine("Subscribe({0}): {1}", productId, service.Subscribe(productId));

            int id = 0;
            // C# requires ref arguments to be definitely assigned, so each output variable starts
            // at a neutral value; after each call it shows whatever the proxy left in it.
            DateTime expirationDate = DateTime.MinValue, lastRun = DateTime.MinValue;
            ushort modules = 0;
            byte userCount = 0;
            string license = null, licenses = null;
            // Format arguments are evaluated left to right, so the variable printed is read only
            // after the call has run.
            Console.WriteLine("getLicenseId: {0}, id = {1}", service.getLicenseId(productId, ref id), id);
            Console.WriteLine("getExpirationDate: {0}, scadenza = {1}", service.getExpirationDate(productId, ref expirationDate), expirationDate);
            Console.WriteLine("getModules: {0}, moduli = {1}", service.getModules(productId, ref modules), modules);
            Console.WriteLine("getUserCount: {0}, utenti = {1}", service.getUserCount(productId, ref userCount), userCount);
            Console.WriteLine("getLicense: {0}, licenza = {1}", service.getLicense(productId, ref license), license);
            Console.WriteLine("getLicenses: {0}, licenze = {1}", service.getLicenses(ref licenses), licenses);
            Console.WriteLine("getLastRunDate: {0}, ultima verifica = {1}", service.getLastRunDate(productId, ref lastRun), lastRun);

            var usage = service.getLicensesUsage();
            // Each inner array is printed on one line, joined by commas; an empty one prints
            // nothing after the colon.
            for (int i = 0; i < usage.Length; i++) {
                Console.WriteLine("getLicensesUsage[{0}]: {1}", i, string.Join(", ", usage[i]));
            }
            Console.WriteLine("Unsubscribe({0}): {1}", productId, service.Unsubscribe(productId));
            return 0;
        }
    }
}
