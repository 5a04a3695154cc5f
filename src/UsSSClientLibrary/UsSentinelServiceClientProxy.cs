namespace UsSSClientLibrary {
    using System.Configuration;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Discovery;
    using System.Collections.Specialized;
    using System.Collections.ObjectModel;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Proxy verso il servizio UsSentinelService
    /// </summary>
    public class UsSentinelServiceClientProxy {
        #region fields
        private EndpointAddress serviceAddress;
        private UsSentinelServiceClient client;
        #endregion

        #region constructors
        /// <summary>
        /// Costruttore di classe
        /// </summary>
        /// <param name="address">Indirizzo del servizio UsSentinelService</param>
        public UsSentinelServiceClientProxy(string address) {
            this.serviceAddress = null;
            // The endpoint configuration name must exist in the client configuration. The address
            // argument overrides its address.
            this.client = new UsSentinelServiceClient("BasicHttpBinding_IUsSentinelService", address);
        }
        #endregion

        #region public methods        
        /// <summary>
        /// Restituisce il riferimento al servizio di default, cioè quello
        /// catalogato in app.config. Se in app.config non è indicato alcun indirizzo,
        /// allora viene cercato il primo servizio disponibile e app.config
        /// viene aggiornato con il suo indirizzo. L'operazione è una scrittura su disco e il processo
        /// che la esegue deve essere in grado di modificare la configurazione.
        /// </summary>
        public static UsSentinelServiceClientProxy getDefaultSentinelService() {
            string address;
            Collection<string> availableServices;
            UsSentinelServiceClientProxy defaultSentinelService = null;

            // estrai l'indirizzo del servizio dal file di configurazione
            NameValueCollection settings = ConfigurationSettings.AppSettings;
            address = settings["SSAddress"];

            // se l'indirizzo del servizio è vuoto allora effettua il discovery e prendi il primo
            // valido indirizzo e aggiorna il file app.config
            if (string.IsNullOrEmpty(address))  {
                // Discovery runs only when SSAddress is missing or empty. For example, with three
                // services found where the first times out, the second is tried next, and the
                // first that answers is written to app.config.
                availableServices = FindUsSentinelServices();
                if (availableServices.Count == 0) {
                    // non ci sono servizi attivi. Al giro successivo sarà diverso
                    return null;
                } else {
                    address = availableServices[0];
                    return getAnotherSentinelService(address, availableServices);
                }
            } else {
                // l'indirizzo esite. Verifica che sia valido
                try {
                    defaultSentinelService = new UsSentinelServiceClientProxy(address);
                    // The result is ignored; the call only forces a round trip so that an
                    // unreachable address fails here. A reply of false still returns the proxy.
                    defaultSentinelService.IsAlive();
                } catch (System.ServiceModel.EndpointNotFoundException) {
                    // A configured address that fails does not fall back to discovery; the caller
                    // gets the exception. Exceptions other than these two propagate unchanged.
                    throw new UsSentinelServiceClientException(string.Format("Servizio UsSentinelService non trovato all'indirizzo {0}. Assicurarsi che il computer sia acceso",
                        address));
                } catch (TimeoutException) {
                    throw new UsSentinelServiceClientException(string.Format("La richiesta al servizio UsSentinelService all'indirizzo {0} è scaduta. Assicurarsi che il computer sia acceso",
                        address));
                }
            }

            // Returns the checked proxy. The configured address is not rewritten on this path.
            return defaultSentinelService;
        }

        /// <summary>
        /// Esegue il discovery dei servizi UsSentinelService tramite UDP e restituisce
        /// gli indirizzi trovati.
        /// </summary>
        public static Collection<string> FindUsSentinelServices()  {
            Collection<EndpointDiscoveryMetadata> endpoints;
            DiscoveryClient client;
            Collection<string> availableServices = new Collection<string>();

            // Create the DiscoveryClient that will be used to search for the service.
            client = new DiscoveryClient(new UdpDiscoveryEndpoint());
            // Blocks until the UDP find completes, so this call can take noticeable time even when
            // services exist.
            endpoints = client.Find(new FindCriteria(typeof(IUsSentinelService))).Endpoints;
            client.Close();

            // Get the addresses of the discovered services.
            if (endpoints.Count > 0) {
                foreach (EndpointDiscoveryMetadata discoveredService in endpoints) {
                    // Addresses are stored as URI strings. The retry logic later removes entries
                    // by comparing against these exact strings.
                    availableServices.Add(discoveredService.Address.Uri.ToString());
                }                
            }

            return availableServices;
        }
        #endregion


        #region proxied interface
        /// <summary>
        /// Controlla se il servizio è attivo. Da usare per verificare se il servizio è disponibile
        /// </summary>
        public virtual bool IsAlive() {
            var s = this.client;
            if (s != null)
                return s.IsAlive();
            return false;
        }

        /// <summary>
        /// Registra il computer corrente per il job indicato
        /// </summary>
        /// <param name="ProductId">Id del job</param>
        public virtual int Subscribe(int ProductId) {
            var s = this.client;
            if (s != null) {
                // The local host name is sent as the computer identity. Unsubscribe sends the same
                // value.
                string dns = System.Net.Dns.GetHostName();
                return s.Subscribe(ProductId, dns);
            }
            // 0 is also returned when there is no client, without contacting the service.
            return 0;
        }

        /// <summary>
        /// Annulla la registrazione del computer corrente per il job indicato
        /// </summary>
        /// <param name="ProductId">Id del job</param>
        public virtual int Unsubscribe(int ProductId) {
            var s = this.client;
            if (s != null) {
                string dns = System.Net.Dns.GetHostName();
                return s.Unsubscribe(ProductId, dns);
            }
            return 0;
        }

        /// <summary>
        /// Restituisce l'Id della licenza associata ad un prodotto (job)
        /// </summary>
        /// <param name="ProductId">Id del job</param>
        /// <param name="Id">Id della licenza</param>
        public virtual int getLicenseId(int ProductId, ref int Id) {
            var s = this.client;
            if (s != null)
                return s.getLicenseId(ProductId, ref Id);
            return 0;
        }

        /// <summary>
        /// Restituisce la data di scadenza della licenza associata ad un prodotto (job)
        /// </summary>
        /// <param name="ProductId">Id del job</param>
        /// <param name="ExpirationDate">data di scadenza</param>
        public virtual int getExpirationDate(int ProductId, ref DateTime ExpirationDate) {
            var s = this.client;
            if (s != null)
                return s.getExpirationDate(ProductId, ref ExpirationDate);
            return 0;
        }

        /// <summary>
        /// Restituisce i moduli abilitati per la licenza associata ad un prodotto (job)
        /// </summary>
        /// <param name="ProductId">Id del job</param>
        /// <param name="modules">moduli abilitati</param>
        public virtual int getModules(int ProductId, ref ushort modules) {
            var s = this.client;
            if (s != null)
                return s.getModules(ProductId, ref modules);
            return 0;
        }

        /// <summary>
        /// Restituisce il numero massimo di utenti (istanze) per la licenza associata ad un prodotto (job)
        /// </summary>
        /// <param name="ProductId">Id del job</param>
        /// <param name="userCount">numero di utenti (istanze)</param>
        public virtual int getUserCount(int ProductId, ref byte userCount) {
            var s = this.client;
            if (s != null)
                return s.getUserCount(ProductId, ref userCount);
            return 0;
        }

        /// <summary>
        /// Restituisce la licenza associata ad un prodotto (job). Se ProductId è 0, viene
        /// restituita la licenza per qualunque prodotto, se esiste
        /// </summary>
        /// <param name="ProductId">Id del job</param>
        /// <param name="license">xml della licenza</param>
        public virtual int getLicense(int ProductId, ref string license) {
            var s = this.client;
            if (s != null)
                return s.getLicense(ProductId, ref license);
            return 0;
        }

        /// <summary>
        /// Restituisce l'XML delle licenze nel seguente formato:<br/>
        /// &lt;Licenses&gt;<br/>
        ///     &lt;License id="001" create="1/1/2014" expire_date="1/1/2015"&gt;<br/>
        ///         &lt;Product id = "0"&gt;<br/>
        ///             &lt;Msg&gt;Abilita analisi standard&lt;/Msg&gt;<br/>
        ///         &lt;/Product&gt;<br/>
        ///         &lt;Product id = "1"&gt;<br/>
        ///             &lt;Msg&gt;Abilita premium&lt;/Msg&gt;<br/>
        ///         &lt;/Product&gt;<br/>
        ///     &lt;/License>   <br/>
        /// &lt;/Licenses&gt;<br/>
        /// Le date sono nel formato in uso sul PC (RO, US...)
        /// </summary>
        /// <param name="licenses">licenze</param>
        public virtual int getLicenses(ref string licenses) {
            var s = this.client;
            if (s != null)
                return s.getLicenses(ref licenses);
            return 0;
        }


        /// <summary>
        /// Restituisce l'istante attuale
        /// </summary>
        public virtual DateTime now() {
            DateTime now = DateTime.MinValue;
            var s = this.client;
            if (s != null)  {
                // DateTime.MinValue is returned when there is no client, so callers can tell that
                // case from a real instant.
                now = s.now();
            }
            return now;
        }


        /// <summary>
        /// Restituisce l'uso corrente delle licenze:
        ///     licensesUsage[0].length = 2 il servizio centrale è produttivo
        ///     licensesUsage[1].length = 2 il servizio centrale è estensioni
        ///     altro: recupero incompleto   
        /// </summary>
        public virtual HashSet<string>[] getLicensesUsage() {
            // Stays null when there is no client, which is distinct from an empty array returned
            // by the service.
            HashSet<string>[] licensesHash = null;
            var s = this.client;
            if (s != null) {
                // Each inner array becomes a set, so duplicate names within one entry collapse. A
                // set's Count can therefore be smaller than the array length that the summary's
                // "length = 2" rule refers to.
                var licenses = s.getLicensesUsage();
                licensesHash = new HashSet<string>[licenses.Length];
                for (int i = 0; i < licenses.Length; i++) {
                    licensesHash[i] = new HashSet<string>();
                    var currentLicenses = licenses[i];
                    for (int j = 0; j < currentLicenses.Length; j++) {
                        licensesHash[i].Add(currentLicenses[j]);
                    }
                }
            }
            return licensesHash;
        }

        /// <summary>
        /// Restituisce l'ultima data di verifica per il job indicato
        /// </summary>
        /// <param name="productId">Id del job</param>
        /// <param name="LastRun">data di verifica</param>
        public virtual int getLastRunDate(int productId, ref DateTime LastRun) {
            var s = this.client;
            if (s != null)
                return s.getLastRunDate(productId, ref LastRun);            
            return 0;
        }
        #endregion

        #region private utility
        /// <summary>
        /// Ottiene un riferimento ad un altro sentinel service
        /// </summary>
        private static UsSentinelServiceClientProxy getAnotherSentinelService(string address, Collection<string> availableServices) {
            Configuration config;

            try {
                UsSentinelServiceClientProxy sentinelService = new UsSentinelServiceClientProxy(address);
                // The round trip runs before the configuration is touched, so only an address that
                // answered is persisted. Its boolean result is ignored; only a thrown exception
                // rejects the address.
                sentinelService.IsAlive();
                
                config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The key is removed before Add so the section keeps one SSAddress value instead
                // of merging with a previous one.
                config.AppSettings.Settings.Remove("SSAddress");
                config.AppSettings.Settings.Add("SSAddress", address);
                ConfigurationManager.RefreshSection("appSettings");
                // Saves only changed sections into the executable's .config file, so the process
                // needs write access to that file. Other processes pick up the new SSAddress only
                // when they next read their configuration.
                config.Save(ConfigurationSaveMode.Modified);
                availableServices = null;
                return sentinelService;
            } catch (EndpointNotFoundException) {
                // On failure the address is dropped from the list and the next one is tried. The
                // recursion ends once the list is empty.
                return handleGetAnotherSentinelServiceException(address, availableServices);
            } catch (TimeoutException) {
                return handleGetAnotherSentinelServiceException(address, availableServices);
            }
        }

        /// <summary>
        /// Gestisce le eccezioni più comuni. Cioè: EndpointNotFoundException e TimeoutException
        /// </summary>
        private static UsSentinelServiceClientProxy handleGetAnotherSentinelServiceException(string address, Collection<string> availableServices) {
            if (availableServices == null)  {
                availableServices = FindUsSentinelServices();
                if (availableServices.Count == 0)  {
                    // non ci sono servizi attivi. Al giro successivo sarà diverso
                    return null;
                }
            }
            // Removes one occurrence by string match against the discovered URI strings. Each call
            // shrinks the list by one, so recursion depth is bounded by the number of discovered
            // entries. The caller's collection is mutated in place.
            availableServices.Remove(address);
            if (availableServices.Count == 0) {
                // non ci sono altri servizi usabili
                return null;
            } else  {
                // Candidates are tried in discovery order, always taking the current head of the
                // list.
                return getAnotherSentinelService(availableServices[0], availableServices);
            }
        }
        #endregion
    } //class
}
