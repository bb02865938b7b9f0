using System;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The kiosk's side of the external interface agent (EIA: the client of the online order service that CIS and
    /// photo gifting send their orders to; a plug-in whose IExternalInterfaceAgent class ExternalInterfaceAgent\AgentType
    /// names). It keeps the kiosk's K-number, country and language codes and the registration server in the agent's
    /// configuration, registers the kiosk, and reads back the store the service knows it by. A call that fails keeps
    /// its error (IsError, LastError, LastErrorTag: the text key of the message) until ClearError.
    /// </summary>
    public class EIAHelper
    {
        public const string SettingsKey = "ExternalInterfaceAgent";
        private const string AgentTypeValue = "AgentType";

        private readonly IExternalInterfaceAgent _agent;
        private readonly LoggingHelper _logger = new LoggingHelper("EIAHelper");
        private EIAError _lastError;
        private bool _isError;

        /// <summary>Makes the configured agent; throws when none is configured or it can't be made.</summary>
        public EIAHelper()
        {
            string agentType = Cfg.GetString(SettingsKey, AgentTypeValue, "");
            if (agentType.Length == 0)
                throw new InvalidOperationException("No external interface agent is configured (" + SettingsKey + " " + AgentTypeValue + ").");
            _agent = (IExternalInterfaceAgent)Activator.CreateInstance(Type.GetType(agentType, true));
        }

        /// <summary>The language part of the kiosk's primary language's culture code ("en" of "en-US").</summary>
        public static string PrimaryCultureCodePrefix
        {
            get { return new Languages.LanguageDefinition(Languages.Primary).CultureCode.Split('-')[0]; }
        }

        /// <summary>The kiosk's K-number: the device id the service registers it by.</summary>
        public string KNumber
        {
            get { return _agent.Configuration.DeviceHardwareId; }
            set { Do(delegate { _agent.Configuration.DeviceHardwareId = value; }); }
        }

        /// <summary>ISO 3166-1 alpha-3 code of the kiosk's country.</summary>
        public string CountryCode
        {
            get { return _agent.Configuration.DeviceCountryCode; }
            set { Do(delegate { _agent.Configuration.DeviceCountryCode = value; }); }
        }

        /// <summary>ISO 3166-1 alpha-2 code of the kiosk's country.</summary>
        public string DeviceCountryCode2
        {
            get { return _agent.Configuration.DeviceCountry2Code; }
            set { Do(delegate { _agent.Configuration.DeviceCountry2Code = value; }); }
        }

        /// <summary>ISO 639-1 code of the kiosk's language.</summary>
        public string DeviceLanguageCode2
        {
            get { return _agent.Configuration.DeviceLanguage2Code; }
            set { Do(delegate { _agent.Configuration.DeviceLanguage2Code = value; }); }
        }

        /// <summary>The URL of the registration (initial contact) server.</summary>
        public string ServerLocation
        {
            get { return _agent.Configuration.InitialContactURL; }
            set { Do(delegate { _agent.Configuration.InitialContactURL = value; }); }
        }

        public bool IsRegistered
        {
            get { return _agent.Configuration.DeviceRegistered; }
        }

        /// <summary>Orders go to the REST order service (OrderService2RESTURL) rather than the store's order location.</summary>
        public bool UseOrderService2REST
        {
            get { return _agent.Configuration.UseOrderService2REST; }
            set { Do(delegate { _agent.Configuration.UseOrderService2REST = value; }); }
        }

        public string OrderService2RESTURL
        {
            get { return _agent.Configuration.OrderService2RESTServer; }
            set { Do(delegate { _agent.Configuration.OrderService2RESTServer = value; }); }
        }

        /// <summary>The store the service knows the kiosk by (RetrieveStoreInformation); null until read.</summary>
        public StoreInformation LocalStoreInfo { get; private set; }

        /// <summary>What the kiosk registered as (RegisterKiosk); null until registered.</summary>
        public RegistrationInformation RegistrationInfo { get; private set; }

        public bool IsError
        {
            get { return _isError; }
        }

        public EIAError LastError
        {
            get { return _lastError; }
        }

        /// <summary>The text key of the last error's message (EIAHelper.Error.NAME).</summary>
        public string LastErrorTag
        {
            get { return "EIAHelper.Error." + _lastError; }
        }

        public void ClearError()
        {
            _isError = false;
        }

        /// <summary>Registers the kiosk unless it is registered already.</summary>
        public bool RegisterKiosk()
        {
            return RegisterKiosk(false);
        }

        /// <summary>Registers the kiosk (again, when reRegister) with the registration server; false on an error.</summary>
        public bool RegisterKiosk(bool reRegister)
        {
            return Try(delegate
            {
                _agent.DeviceRegistration.RegisterDevice(reRegister);
                RegistrationInfo = new RegistrationInformation(KNumber, CountryCode, _agent.Configuration.DeviceLocation);
            });
        }

        /// <summary>Reads the store the service has for the kiosk; false on an error.</summary>
        public bool RetrieveStoreInformation()
        {
            return Try(delegate
            {
                string orderLocation, storageLocation;
                _agent.Configuration.GetOrderExportURLs(out orderLocation, out storageLocation);
                LocalStoreInfo = new StoreInformation(_agent.DeviceRegistration.GetDeviceLocation(), orderLocation, storageLocation);
            });
        }

        /// <summary>
        /// Records the agent's settings groups (ExternalInterfaceAgent SettingGroupsToSave, comma separated; by default
        /// the agent's own group) in the settings manifest; they are its safe copy once the kiosk is registered.
        /// </summary>
        public void SaveSettingsGroups()
        {
            string groups = Cfg.GetString(SettingsKey, "SettingGroupsToSave", SettingsKey);
            new Velneto.PM.SettingsManifestManager.SettingsManifestMgr().SaveSettingsGroups(groups, IsRegistered);
        }

        /// <summary>Checks that the order service answers; false on an error.</summary>
        public bool TestConnection()
        {
            return Try(delegate { _agent.OrderExportDiagnostics.TestConnection(); });
        }

        // runs the agent's call; its error is kept and thrown on
        private void Do(Action call)
        {
            try
            {
                call();
            }
            catch (EIAException e)
            {
                Keep(e.Error, e);
                throw;
            }
        }

        // runs the agent's call; its error is kept and told by false
        private bool Try(Action call)
        {
            try
            {
                call();
                return true;
            }
            catch (EIAException e)
            {
                Keep(e.Error, e);
            }
            catch (Exception e)
            {
                Keep(EIAError.FAILED_TO_CONNECT, e);
            }
            return false;
        }

        private void Keep(EIAError error, Exception e)
        {
            _lastError = error;
            _isError = true;
            _logger.LogErr("{0}: {1}", error, e.Message);
        }

        /// <summary>A store of the service: name, number, address, and where its orders and their files go.</summary>
        public class StoreInformation
        {
            internal StoreInformation(IDeviceLocation location, string orderLocation, string storageLocation)
            {
                StoreName = location.OutletDescription;
                StoreNumber = location.OutletId;
                IAddress address = location.DeviceAddress;
                if (address != null)
                {
                    StoreAddr1 = address.AddressLine1;
                    StoreAddr2 = address.AddressLine2;
                    StoreAddr3 = address.AddressLine3;
                    StoreCity = address.City;
                    StoreState = address.StateProvince;
                    StoreZip = address.PostalCode;
                }
                OrderLocation = orderLocation;
                StorageLocation = storageLocation;
            }

            public string StoreName { get; private set; }
            public string StoreNumber { get; private set; }
            public string StoreAddr1 { get; private set; }
            public string StoreAddr2 { get; private set; }
            public string StoreAddr3 { get; private set; }
            public string StoreCity { get; private set; }
            public string StoreState { get; private set; }
            public string StoreZip { get; private set; }

            /// <summary>The URL orders are sent to (the secure order export URL).</summary>
            public string OrderLocation { get; private set; }

            /// <summary>The URL the orders' files are sent to (the other order export URL).</summary>
            public string StorageLocation { get; private set; }

            /// <summary>The store as the setup screens show it: one line each, the empty ones left out.</summary>
            public string FormatedInformation
            {
                get { return Lines(StoreName, StoreNumber, StoreAddr1, StoreAddr2, StoreAddr3, Join(StoreCity, StoreState, StoreZip)); }
            }
        }

        /// <summary>What the kiosk registered as: its K-number and country, and the vendor it is registered with.</summary>
        public class RegistrationInformation
        {
            internal RegistrationInformation(string kNumber, string countryCode, IDeviceLocation location)
            {
                KNumber = kNumber;
                CountryCode = countryCode;
                if (location != null)
                {
                    VendorId = location.VendorId;
                    VendorDescription = location.VendorDescription;
                }
            }

            public string KNumber { get; private set; }
            public string CountryCode { get; private set; }
            public string VendorId { get; private set; }
            public string VendorDescription { get; private set; }

            public string FormatedInformation
            {
                get { return Lines(KNumber, CountryCode, VendorDescription, VendorId); }
            }
        }

        private static string Join(params string[] parts)
        {
            return string.Join(" ", Array.FindAll(parts, delegate (string p) { return !string.IsNullOrEmpty(p); }));
        }

        private static string Lines(params string[] lines)
        {
            StringBuilder text = new StringBuilder();
            foreach (string line in lines)
            {
                if (!string.IsNullOrEmpty(line))
                    text.AppendLine(line);
            }
            return text.ToString();
        }
    }
}
