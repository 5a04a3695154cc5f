namespace UsSSClientLibrary {
    using System;

    /// <summary>
    /// Eccezione di Client
    /// </summary>
    public class UsSentinelServiceClientException : System.Exception {
        /// <summary>
        /// Costruttore di Eccezione
        /// </summary>
        /// <param name="message">Messaggio di errore</param>
        public UsSentinelServiceClientException(string message) : base(message) {

        }
    }
}
