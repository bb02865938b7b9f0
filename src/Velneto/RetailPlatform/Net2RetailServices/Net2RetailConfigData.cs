using System;
using System.Collections;
using System.Text;

using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Instrumentation;


namespace Velneto.RetailPlatform.Net2RetailServices
{
	/// <summary>
	/// Manages configuration data for the Net2Retail services.
	/// 
	/// Dynamic configuration information for the Net2Retail services is in the registry.
	/// Static configuration information for the Net2Retail services is in config files.
	/// For direct consumer access to the Net2Retail services it is khowm statically.
	/// 
	/// When these services are invoked by the Net2Retail coordinator service,
	/// dynamic configuration information is passed into this class. This dynammic
	/// information overrides whatever is otherwise configured in teh registry.
	/// </summary>
	public class Net2RetailConfigData
	{
        private static object	mLockObject;
        public object LockObject
		{
            get 
            {
                if (mLockObject == null)
                {
                    mLockObject = new object();
                }
                return mLockObject;
            }
        }

        public string OverrideCatalogProductIdentifier(string prodIdentifier)
        {
            string uniqueProdId = prodIdentifier;  // default to passed in prodId

            try
            {
                //
                // If not overridden then just return prodIdenitifier unchanged.
                //
                string regKeyProdCat = @"Net2RetailDynamic\ProductCatalog\ProductOverrides\" + prodIdentifier;
                if (Cfg.KeyExists(regKeyProdCat))
                {
                    string destination = Cfg.GetString(regKeyProdCat, "Destination");
                    string newProdId = Cfg.GetString(regKeyProdCat, "ProductOverride");
                    //
                    // If not overridden then just return prodIdenitifier unchanged.
                    //
                    if (DestinationMgr.Mgr.GetPropertyForDestination(destination, "enabled").ToLower() == "true")
                    {
                        string msg = "CAT-OVERRIDE: replace '" + prodIdentifier + "' with '" + newProdId + "' becasue destination '" + destination + "' is enabled.";
                        Log.LogWarn(msg);
                        uniqueProdId = newProdId;
                    }
                }
            }
            catch(Exception ex)
            {
                uniqueProdId = prodIdentifier;  // in case any assignment was reset. 
                string msg = "Failure in OverrideCatProdIdentifier where prodIdentifier = " + prodIdentifier;
                Log.LogException(ex, msg);
            }
            return uniqueProdId;
        }		

		/// <summary>
		/// Instantiate an object to use tol acquire configured information
		/// about the Net2Retail services.
		/// </summary>
		public Net2RetailConfigData()
		{
			mInfoIsInMemory = false;
		}

		/// <summary>
		/// Instantiate an object to use tol acquire configured information
		/// about the Net2Retail services. The net configuration data
		/// is supplied because it arrived from the repository as part of
		/// a getConfig call.
		/// </summary>
		/// <param name="arrNetConfig">Information passed to getConfig</param>
		public Net2RetailConfigData(NetConfiguration[] arrNetConfig)
		{
			if ( PopulateFromNetConfiguration(arrNetConfig) )
			{
				mInfoIsInMemory = true;
			}
		}

		/// <summary>
		/// Instantiate an object using supplied versus default logger just for UnitTest support.
		/// </summary>
		/// <param name="stub">The mocked logger for use in UnitTest.</param>
		internal Net2RetailConfigData(ITraceLoggingHelper stub)
		{
			this.mLog = stub;
			mInfoIsInMemory = false;
		}

		/// <summary>
		/// Instantiate an object to use tol acquire configured information
		/// about the Net2Retail services. The net configuration data
		/// is supplied because it arrived from the repository as part of
		/// a getConfig call.
		///
		/// Alos for UnitTest support.
		/// </summary>
		/// <param name="arrNetConfig">Information passed to getConfig</param>
		/// <param name="stub">The mocked logger for use in UnitTest.</param>
		internal Net2RetailConfigData(NetConfiguration[] arrNetConfig, ITraceLoggingHelper stub)
		{
			this.mLog = stub; // assign before initial use at PopulateFromNetConfiguration
			if ( PopulateFromNetConfiguration(arrNetConfig) )
			{
				mInfoIsInMemory = true;
			}
		}

		/// <summary>
		/// Report if the configuration information is in memory
		/// or in the configuration file on disk.
		/// </summary>
		/// <returns>true = config info is in memory, otherwise its on disk</returns>
		public virtual bool InfoIsInMemory()
		{
			return mInfoIsInMemory;
		}

		/// <summary>
		/// Get a list of configured service names.
		/// </summary>
		public virtual string[] Services()
		{
			string[]		arrServices;

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				ArrayList	arrList = new ArrayList();

				foreach(Tier tier in mTiers)
				{
					if ( ! arrList.Contains(tier.serviceName) )
					{
						arrList.Add(tier.serviceName);
					}
				}

				//
				//	Copy the list contents out into the array.
				//
				arrServices = new string[arrList.Count];
				arrList.CopyTo(arrServices);
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					arrServices = Cfg.GetSubKeyNames(KEY_DYNAMIC_CONFIG_SERVICES);
				}
			}
			return arrServices;
		}

		/// <summary>
		/// Get a list of configured tier net ids.
		/// </summary>
		public virtual string[] NetIds(string serviceName)
		{
			string[]		arrNetIds;
			
			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				ArrayList	arrList = new ArrayList();

				foreach(Tier tier in mTiers)
				{
					if ( Same(serviceName, tier.serviceName) )
					{
						if ( ! arrList.Contains(tier.netId) )
						{
							arrList.Add(tier.netId);
						}
					}
				}

				//
				//	Copy the list contents out into the array.
				//
				arrNetIds = new string[arrList.Count];
				arrList.CopyTo(arrNetIds);
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					string			regKeyTiers = KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName;
					arrNetIds = Cfg.GetSubKeyNames(regKeyTiers);
					if ( arrNetIds != null )
					{
						regKeyTiers += @"\";
						for ( int i = 0; i < arrNetIds.Length; ++i )
						{
							arrNetIds[i] = Cfg.GetString(regKeyTiers+arrNetIds[i], VALUE_NET_ID, arrNetIds[i]);
						}
					}
				}
			}
			return arrNetIds;
		}

		/// <summary>
		/// Is the specified tier a central repository?
		/// </summary>
		public virtual bool CentralRepository(string serviceName, string netId)
		{
			bool			isRep = false;

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				Tier			foundTier;

				if ( FindTierEntry(serviceName, netId, out foundTier) )
				{
					isRep = foundTier.centralRepository;
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					isRep = 
						Cfg.GetBool(
						KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName + @"\" + TierId(netId),
						VALUE_CENTRAL_REPOSITORY,
						isRep);
				}
			}
			return isRep;
		}


		/// <summary>
		/// Report if the PC is currently registered with the host server
		/// </summary>
		public virtual bool IsRegistered
		{
			get
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				return Cfg.GetBool(FILE_DYNAMIC_CONFIG, VALUE_IS_REGISTERED, false);
			}
			set
			{
				Cfg.SetBool(FILE_DYNAMIC_CONFIG, VALUE_IS_REGISTERED, value);
			}
		}

        /// <summary>
        /// Number of tries which are to be unsuccessful before using longer heartbeat sleep time
        /// For Example if the number is 5, then at try 5 the heartbeat is SecondsSlowPulse long.
        /// </summary>
        /// <returns>5 by default</returns>
        public virtual int NumUnsuccessfulHeartbeatTriesBeforeSlowPulse()
        {
            //
            //	Get the up-to-date data from the registry, there is no in memory data.
            //
            return Cfg.GetInt(KEY_DYNAMIC_CONFIG_HEARTBEAT, VALUE_NUM_UNSUCCESSFUL_HEARTBEAT_TRIES, 5);
        }

        /// <summary>
        /// Number of seconds to wait between the Heartbeat activity
        /// </summary>
        /// <returns>900 seconds by default</returns>
		public virtual int SecondsToSleepBetweenHeartbeats()
		{
			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//
			return Cfg.GetInt(KEY_DYNAMIC_CONFIG_HEARTBEAT, VALUE_SECONDS_TO_SLEEP_BETWEEN_HEARTBEATS, 900);
		}

		/// <summary>
		/// Should the secure URL be used when it is available?
		/// </summary>
		public virtual bool	UseSecureUrl()
		{
			bool			useSecure = true;

			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//
			useSecure =
				Cfg.GetBool(
				FILE_STATIC_CONFIG,
				VALUE_SECURE,
				useSecure);
			return useSecure;
		}

		/// <summary>
		/// Get the URL for the specified service/tier.
		/// </summary>
		public virtual string	Url(string serviceName, string netId)
		{
			string			theUrl = "";

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				Tier			foundTier;

				if ( FindTierEntry(serviceName, netId, out foundTier) )
				{
					theUrl = foundTier.url;
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					theUrl =
						Cfg.GetString(
						KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName + @"\" + TierId(netId),
						VALUE_URL,
						theUrl);
				}
			}
			return theUrl;
		}

		/// <summary>
		/// Get the WCF Name for the endpoint assoicated with the specified service.
		/// </summary>
		public virtual string	WCFname(string serviceName, string netId)
		{
			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//
			return
				Cfg.GetString(
				KEY_STATIC_CONFIG_SERVICES + @"\" + serviceName,
				VALUE_WCF_NAME,
				"");
		}

		/// <summary>
		/// Get the secure URL for the specified service/tier.
		/// </summary>
		public virtual string	SecureUrl(string serviceName, string netId)
		{
			string			theUrl = "";

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				Tier			foundTier;

				if ( FindTierEntry(serviceName, netId, out foundTier) )
				{
					theUrl = foundTier.secureUrl;
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					theUrl =
						Cfg.GetString(
						KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName + @"\" + TierId(netId),
						VALUE_SECURE_URL,
						theUrl);
				}
			}
			return theUrl;
		}

		/// <summary>
		/// Get the WCF Name for the secure endpoint assoicated with the specified service.
		/// </summary>
		public virtual string	SecureWCFname(string serviceName, string netId)
		{
			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//
			return
				Cfg.GetString(
				KEY_STATIC_CONFIG_SERVICES + @"\" + serviceName,
				VALUE_SECURE_WCF_NAME,
				"");
		}

		/// <summary>
		/// Get the service namespace for the specified service/tier.
		/// </summary>
		public virtual string	ServiceNamespace(string serviceName, string netId)
		{
			string			theNs = "";

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				Tier			foundTier;

				if ( FindTierEntry(serviceName, netId, out foundTier) )
				{
					theNs = foundTier.serviceNamespace;
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					theNs =
						Cfg.GetString(
						KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName + @"\" + TierId(netId),
						VALUE_SERVICE_NAMESPACE,
						theNs);
				}
			}
			return theNs;
		}

		/// <summary>
		/// Get the URL (secure or not) for the specified service/tier.
		/// </summary>
		public virtual string	ConfiguredUrl(string serviceName, string netId)
		{
			string			useThisUrl = "";

			if ( UseSecureUrl() )
			{
				//
				//	Use the secure URL if its available.
				//
				if ( (useThisUrl = SecureUrl(serviceName, netId)) == "" )
				{
					//
					//	Secure URL not available, use ordinary URL.
					//
					useThisUrl = Url(serviceName, netId);
				}
			}
			else
			{
				//
				//	Use the ordinary URL if its available.
				//
				if ( (useThisUrl = Url(serviceName, netId)) == "" )
				{
					//
					//	Ordinary URL not available, use secure URL.
					//
					useThisUrl = SecureUrl(serviceName, netId);
				}
			}
			return useThisUrl;
		}

		/// <summary>
		/// Get the URL, endpoint name and credentials for the specified service/tier.
		/// </summary>
		public virtual void	GetServiceInfo(
			string	serviceName,
			string	netId,
			out string	url,
			out string	endpointCfgName,
			out string username,
			out string password,
			out string securityKey)
		{
			if (serviceName == null)
			{
				throw new ArgumentNullException("serviceName");
			}
			if (netId == null)
			{
				netId = REPOSITORY_NET_ID;
			}
			if (!KnownServiceName(serviceName))
			{
				throw new ArgumentException("Unrecognized serviceName \"" + serviceName + "\"", "serviceName");
			}
			if (!KnownNetId(serviceName, netId))
			{
				throw new ArgumentException("Unrecognized netId \"" + netId + "\" for serviceName \"" + serviceName + "\"", "netId");
			}

			url = ConfiguredUrl(serviceName, netId);
			if (IsSecureUrl(url))
			{
				endpointCfgName = SecureWCFname(serviceName, netId);
				username	    = SecurityCredentialsUser(serviceName, netId);
				password	    = SecurityCredentialsPassword(serviceName, netId);
				securityKey	    = SecurityCredentialsKey(serviceName, netId);
			}
			else
			{
				endpointCfgName = WCFname(serviceName, netId);
				username = "";
				password = "";
				securityKey = "";
			}
		}


		/// <summary>
		/// Is the specified service name known?
		/// </summary>
		public virtual bool		KnownServiceName(string serviceName)
		{
			bool			isKnown = false;

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				foreach(Tier tier in mTiers)
				{
					if ( Same(serviceName, tier.serviceName) )
					{
						isKnown = true;
                        break;
					}
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					isKnown = Cfg.KeyExists(KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName);
				}
			}
			return isKnown;
		}

		/// <summary>
		/// Is the specified tier ID for a service known?
		/// </summary>
		public virtual bool	KnownNetId(string serviceName, string netId)
		{
			bool			isKnown;

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				Tier			foundTier;

				isKnown = FindTierEntry(serviceName, netId, out foundTier);
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					isKnown = Cfg.KeyExists(KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName + @"\" + TierId(netId));
				}
			}
			return isKnown;
		}

		/// <summary>
		/// Get the username part of the security credentials
		/// for the specified service/tier.
		/// </summary>
		public virtual string	SecurityCredentialsUser(string serviceName, string netId)
		{
			string			userName = "";

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				Tier			foundTier;

				if ( FindTierEntry(serviceName, netId, out foundTier) )
				{
					userName = foundTier.securityCredentialsUser;
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					userName = Cfg.GetString(
						KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName + @"\" + TierId(netId) + @"\" + SUBKEY_SECURITY_CREDENTIALS,
						VALUE_USERNAME,
						userName);
				}
			}
			return userName;
		}

		/// <summary>
		/// Get the password part of the security credentials
		/// for the specified service/tier.
		/// </summary>
		public virtual string	SecurityCredentialsPassword(string serviceName, string netId)
		{
			string			password = "";

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				Tier			foundTier;

				if ( FindTierEntry(serviceName, netId, out foundTier) )
				{
					password = foundTier.securityCredentialsPassword;
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					password =
						Cfg.GetPassword(
						KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName + @"\" + TierId(netId) + @"\" + SUBKEY_SECURITY_CREDENTIALS,
						VALUE_PASSWORD);
				}
			}
			return password;
		}

		/// <summary>
		/// Get the key part of the security credentials
		/// for the specified service/tier.
		/// </summary>
		public virtual string	SecurityCredentialsKey(string serviceName, string netId)
		{
			string			key = "";

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				Tier			foundTier;

				if ( FindTierEntry(serviceName, netId, out foundTier) )
				{
					key = foundTier.securityCredentialsKey;
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//
				lock(LockObject)
				{
					key = Cfg.GetString(
						KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName + @"\" + TierId(netId) + @"\" + SUBKEY_SECURITY_CREDENTIALS,
						VALUE_SECURITY_KEY,
						key);
				}
			}
			return key;
		}

		/// <summary>
		/// Return the currently configued modules for a specific tier
		/// </summary>
		/// <returns>current module list for each tier</returns>
		public virtual string[]	GetCurrentModules()
		{
			ArrayList	arrModules = new ArrayList();

			if ( mInfoIsInMemory )
			{
				//
				//	Get the up-to-date data that was passed in via PopulateFromNetConfiguration
				//
				foreach(Module module in mModules)
				{
					//
					//	Copy any uniquie module names into a local array
					//	list.
					//
					foreach(string moduleName in module.arrModules)
					{
						if ( ! arrModules.Contains(moduleName) )
						{
							arrModules.Add(moduleName);
						}
					}
				}
			}
			else
			{
				//
				//	Get the up-to-date data from the registry, there is no in memory data.
				//

				lock(LockObject)
				{
					string[]	arrNetIds;
					arrNetIds = Cfg.GetSubKeyNames(KEY_DYNAMIC_CONFIG_MODULES);
					foreach(string netId in arrNetIds)
					{
						//
						//	Copy any uniquie module names into a local array
						//	list.
						//
						string[]	arrModuleNames;

						arrModuleNames = Cfg.GetValueNames(KEY_DYNAMIC_CONFIG_MODULES+@"\"+netId);
						foreach(string moduleName in arrModuleNames)
						{
							if ( ! arrModules.Contains(moduleName) )
							{
								arrModules.Add(moduleName);
							}
						}
					}
				}
			}

			//
			//	Convert the local array list to a string array.
			//
			string[]	arrData = new string[arrModules.Count];

			arrModules.CopyTo(arrData);
			return arrData;
		}


		/// <summary>
		/// Return the currently configued registered module list.
		/// </summary>
		/// <returns>curr registerd module list, possibly empty</returns>
		public virtual string[]	GetRegisteredModules()
		{
			string[]	arrData;

			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//

			lock(LockObject)
			{
				arrData = Cfg.GetValueNames(KEY_DYNAMIC_CONFIG_REGISTERED_MODULES);
			}
			return arrData;
		}

		/// <summary>
		/// Is the named module already in the registered module list?
		/// </summary>
		/// <param name="moduleName">name of the module of interest</param>
		/// <returns>True if its registered else false</returns>
		public virtual bool	ModuleIsRegistered(string moduleName)
		{
			bool		isRegd = false;

			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//

			lock(LockObject)
			{
				isRegd = Cfg.ValueExists(KEY_DYNAMIC_CONFIG_REGISTERED_MODULES, moduleName);
			}
			return isRegd;
		}

		/// <summary>
		/// Add a module name to the registered modules list in the registry.
		/// Duplicate entries can be added to the list.
		/// </summary>
		/// <param name="moduleName">name of the module to add to the list</param>
		/// <returns>True if the add operation succeeded</returns>
		public virtual bool	AddModuleToRegisteredList(string moduleName)
		{
			bool		success = false;

			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//

			lock(LockObject)
			{
				success = Cfg.SetString(KEY_DYNAMIC_CONFIG_REGISTERED_MODULES, moduleName, "");
			}
			return success;
		}

		/// <summary>
		/// Remove the module name from the registered modules list in the registry.
		/// </summary>
		/// <param name="moduleName">name of the module to remove from the list</param>
		/// <returns>True if the remove operation succeeded</returns>
		public virtual bool	RemoveModuleFromRegisteredList(string moduleName)
		{
			bool		success = false;

			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//

			lock(LockObject)
			{
				success = Cfg.DeleteValue(KEY_DYNAMIC_CONFIG_REGISTERED_MODULES, moduleName);
			}
			return success;
		}

		/// <summary>
		/// Destroy all dynamic information that has been provided so far.
		/// Should be done before repopulating with a fresh set of data.
		/// </summary>
		/// <returns>True if the operation succeeded</returns>
		public virtual bool	ClearDynamicInformation()
		{
			bool		success = false;

			//
			//	Get the up-to-date data from the registry, there is no in memory data.
			//

			lock(LockObject)
			{
				success = Cfg.DeleteKey(KEY_DYNAMIC_CONFIG_SERVICES);
			}
			return success;
		}

		/// <summary>
		/// Save the dynamic configuration information that has been acquired.
		/// This is typically paired with a call to the ClearDynamicInformation
		/// method followed by the Populate* calls.
		/// 
		/// May only be invoked when the services information is populated.
		/// 
		/// NOTE: purges out any in-memory data and becomes the configuration
		///       source in the registry for all future operations.
		/// </summary>
		public virtual bool	SaveConfiguration()
		{
			bool		success = true;

			if ( mPopulateWasSuccessful )
			{
				//
				//	Get the list of unique services available
				//
				ArrayList	arrCompiled = new ArrayList();

				foreach(Tier tier in mTiers)
				{
					if ( ! arrCompiled.Contains(tier.serviceName) )
					{
						arrCompiled.Add(tier.serviceName);
					}
				}
				string[]	arrServices = new string[arrCompiled.Count];

				arrCompiled.CopyTo(arrServices);

				lock(LockObject)
				{
					//
					//	Add a key for each unique service.
					//
					Cfg.DeleteKey(KEY_DYNAMIC_CONFIG_SERVICES);
					Cfg.CreateSubKey(FILE_DYNAMIC_CONFIG, SUBKEY_SERVICES);
					foreach(string serviceName in arrServices)
					{
						//
						//	Create the key structure for this service.
						//
						Cfg.CreateSubKey(KEY_DYNAMIC_CONFIG_SERVICES, serviceName);

						//
						//	Collect all the tiers configured for this service.
						//
						foreach(Tier tier in mTiers)
						{
							string		serviceKey = KEY_DYNAMIC_CONFIG_SERVICES + @"\" + serviceName;

							if ( Same(serviceName, tier.serviceName) )
							{
								//
								//	Build a key for each tier
								//
								string		tierKey = serviceKey + @"\" + TierId(tier.netId);
								Cfg.CreateSubKey(serviceKey, TierId(tier.netId));
								Cfg.SetString(
									tierKey,
									VALUE_NET_ID,
									tier.netId);
								Cfg.SetBool(
									tierKey,
									VALUE_CENTRAL_REPOSITORY,
									tier.centralRepository);
								Cfg.SetString(
									tierKey,
									VALUE_URL,
									tier.url);
								Cfg.SetString(
									tierKey,
									VALUE_SECURE_URL,
									tier.secureUrl);
								Cfg.SetString(
									tierKey,
									VALUE_SERVICE_NAMESPACE,
									tier.serviceNamespace);

								//
								//	Build a security credentials subkey for this tier.
								//
								string		tierCredKey = tierKey + @"\" + SUBKEY_SECURITY_CREDENTIALS;
								Cfg.CreateSubKey(tierKey, SUBKEY_SECURITY_CREDENTIALS);
								Cfg.SetString(
									tierCredKey,
									VALUE_USERNAME,
									tier.securityCredentialsUser);
								Cfg.SetPassword(
									tierCredKey,
									VALUE_PASSWORD,
									tier.securityCredentialsPassword);
								Cfg.SetString(
									tierCredKey,
									VALUE_SECURITY_KEY,
									tier.securityCredentialsKey);
							}
						}
					}

					//
					//	Add a key for each unique module.
					//
					Cfg.DeleteKey(KEY_DYNAMIC_CONFIG_MODULES);
					Cfg.CreateSubKey(FILE_DYNAMIC_CONFIG, SUBKEY_MODULES);
					foreach(Module module in mModules)
					{
						Cfg.CreateSubKey(KEY_DYNAMIC_CONFIG_MODULES, module.netId);

						//
						//	Store in the registry each unique module assigned to each tier.
						//
						string		moduleKey = KEY_DYNAMIC_CONFIG_MODULES + @"\" + module.netId;

						foreach(string moduleName in module.arrModules)
						{
							//
							//	Build a key for each tier
							//
							Cfg.SetString(
								moduleKey,
								moduleName,
								"");
						}
					}
				}
			}

			//
			//	Finalize the object
			//
			if ( success == true )
			{
				Log.LogInfo("Dynamic configuration information saved successfully.");
				mInfoIsInMemory = false;
				mTiers		    = new Tier[0];
				mModules	    = new Module[0];
			}
			else
			{
				Log.LogErr("Dynamic configuration information could not be saved.");
			}
			return success;
		}

		//
		//	Private Members
		//
		/// <summary>
		/// Structure used to hold the needed configuration information
		/// for a single tier of a given service as provided by the
		/// net2retail services.
		/// </summary>
		struct		Tier
		{
			public string	serviceName,		//	WCF serviceName attribute
							tierId,				//	NetId value if its valid else <repository>
							netId,				//	WCF NetId value
							url,				//	WCF endpointServiceUrl attribute
							secureUrl,			//	WCF secureServiceUrl attribute
							securityCredentialsUser,	// WCF securityCredentials.username attribute
							securityCredentialsPassword,// WCF securityCredentials.password attribute
							securityCredentialsKey,		// WCF securityCredentials.securityKey attribute
							serviceNamespace;	//	WCF serviceNamespace attribute
			public bool		centralRepository;	//	WCF type attribute
		};

		struct		Module
		{
			public string	netId;
			public string[]	arrModules;
		};

		/// <summary>
		/// Fill the in-memory data structures with the supplied
		/// net configuration data.
		/// </summary>
		private bool	PopulateFromNetConfiguration(NetConfiguration[] arrNetConfig)
		{
			mPopulateWasSuccessful = true;
			ArrayList		arrTierList	  = new ArrayList();
			ArrayList		arrModuleList = new ArrayList();

			foreach(NetConfiguration netConfig in arrNetConfig)
			{
				foreach (Endpoint endpoint in netConfig.Endpoints)
				{
					Tier	newTier = new Tier();
					string	serviceName = GetServiceName(endpoint.ServiceNamespace);

					if ( Same(REPOSITORY_SERVICE_NAME, serviceName) )
					{
						Log.LogWarn("Ignoring repository service for \"{0}\" namespace", endpoint.ServiceNamespace);
					}
					else if ( serviceName.Length == 0 )
					{
						Log.LogErr("Could not get service name for \"{0}\" namespace", endpoint.ServiceNamespace);
					}
					else
					{
						bool	recordExisted = FindAndRemoveTierEntry(arrTierList, serviceName, IsTypeCentralRepository(netConfig.Type) ? REPOSITORY_NET_ID : netConfig.NetId, out newTier);

						//
						//	Store the URL from the endpoint as secure or non-secure.
						//
						if ( IsSecureUrl(endpoint.ServiceEndpointUrl) )
						{
							newTier.secureUrl = endpoint.ServiceEndpointUrl;
						}
						else
						{
							newTier.url = endpoint.ServiceEndpointUrl;
						}
						if (newTier.url == null)
						{
							newTier.url = "";
						}
						if (newTier.secureUrl == null)
						{
							newTier.secureUrl = "";
						}

						//
						//	Add the bits that are assigned independent of netId.
						//
						if ( recordExisted == false )
						{
							newTier.serviceName			= serviceName;
							newTier.serviceNamespace	= endpoint.ServiceNamespace;
							newTier.centralRepository	= IsTypeCentralRepository(netConfig.Type);
							if ( newTier.centralRepository )
							{
								newTier.netId = REPOSITORY_NET_ID;
							}
							else
							{
								newTier.netId = netConfig.NetId;
							}
							newTier.tierId				= TierId(newTier.netId);
							newTier.securityCredentialsUser = netConfig.Credentials.Username;
							newTier.securityCredentialsPassword = netConfig.Credentials.Password;
							newTier.securityCredentialsKey = netConfig.Credentials.SecurityKey;
						}

						//
						//	Save the data.
						//
						arrTierList.Add(newTier);
					}
				}

				//
				//	Save the module information for this telemetry identified tier.
				//	Typically there won't be any modules assigned, this is normal
				//	and will be the case when a service is shipped without any
				//	modules linked into its functionallity test service.
				//
				if ( netConfig.Modules != null )
				{
					Module		module = new Module();
					module.netId		= netConfig.NetId;
					module.arrModules	= netConfig.Modules;
					arrModuleList.Add(module);
				}
			}

			//
			//	Store the data as an array for easy retrieval.
			//
			mTiers = new Tier[arrTierList.Count];
			arrTierList.CopyTo(mTiers);

			//
			//	Store the module data (possibly empty) as an array for easy retrieval.
			//
			mModules = new Module[arrModuleList.Count];
			arrModuleList.CopyTo(mModules);

			return mPopulateWasSuccessful;
		}

		/// <summary>
		/// Use the service namespace to get the ordinary
		/// service name which is defined in the Net2Retail
		/// configuration data.
		/// </summary>
		/// <param name="serviceNamespace">namespace to convert to service name</param>
		/// <returns>Name assigned to serivce if known, otherwise empty string</returns>
		private string	GetServiceName(string serviceNamespace)
		{
			return
				Cfg.GetString(
					KEY_STATIC_CONFIG_SERVICE_NAMESPACES, 
					serviceNamespace,
					"");
		}

		/// <summary>
		/// Is the specified tier a central repository?
		/// 
		/// Somehow types are assigned from an enumeration
		/// list as defined by the Net2Retail specification.
		/// We know there is a Central Repository and plan
		/// additional PC tiers so we test for "Repository"
		/// as a speicial case.
		/// </summary>
		/// <param name="tierType">Type attribute from NetConfiguration WCF object</param>
		/// <returns>True if it indicates centralRepository attribute should be true</returns>
		private bool	IsTypeCentralRepository(string tierType)
		{
			return Same(REPOSITORY_TYPE, tierType);
		}

		private bool	IsSecureUrl(string url)
		{
			return 
				String.Compare(SECURE_PREFIX, 0, url, 0, SECURE_PREFIX.Length) == 0;
		}

		/// <summary>
		/// Find the tier instance details from the in-memory
		/// list of tier details for the matching service name and
		/// tier net id values.
		/// 
		/// NOTE: Case is ignored for validation purposes.
		/// </summary>
		/// <param name="serviceName">name of the service of interest</param>
		/// <param name="netId">net id of the service of interest</param>
		/// <param name="tier">contains the search result</param>
		/// <returns>true if an instance was found</returns>
		private bool	FindTierEntry(
			string			serviceName,
			string			netId,
			out Tier		tier)
		{
			tier = new Tier();

			bool			gotOne = false;
			string			tierId = TierId(netId);

			foreach (Tier candTier in mTiers)
			{
				if (Same(serviceName, candTier.serviceName) &&
					Same(tierId, candTier.tierId) )
				{
					gotOne = true;
					tier = candTier;
				}
			}
			return gotOne;
		}

		/// <summary>
		/// Find the tier instance details from the supplied
		/// list of tier details for the matching service name and
		/// tier net id values. Remove it from the list.
		/// 
		/// NOTE: Case is ignored for validation purposes.
		/// </summary>
		/// <param name="arrListServices">list to search and remove from</param>
		/// <param name="serviceName">name of the service of interest</param>
		/// <param name="netId">net id of the service of interest</param>
		/// <param name="tier">contains the search result</param>
		/// <returns>true if an instance was found</returns>
		private bool	FindAndRemoveTierEntry(
			ArrayList		arrListServices,
			string			serviceName,
			string			netId,
			out Tier		tier)
		{
			tier = new Tier();

			bool			gotOne = false;
			string			tierId = TierId(netId);

			foreach (Tier candTier in arrListServices)
			{
				if (Same(serviceName, candTier.serviceName) &&
					Same(tierId, candTier.tierId) )
				{
					gotOne = true;
					tier = candTier;
					arrListServices.Remove(candTier);

					break;
				}
			}
			return gotOne;
		}

		/// <summary>
		/// Compare two strings, ignoring case.
		/// </summary>
		/// <param name="s1">first string</param>
		/// <param name="s2">second string</param>
		/// <returns>true if the two strings differ only by case</returns>
		private bool	Same(string s1, string s2)
		{
			return string.Compare(s1, s2, true) == 0;
		}

		/// <summary>
		/// Construct a valid tier identifier from the supplied
		/// net id value. Net id for the central repository is
		/// always the same so it has a special value assigned to it.
		/// </summary>
		/// <param name="netId">actual value which may be empty or valid</param>
		/// <returns>tier identifer from the subsequent attribute table</returns>
		private string	TierId(string netId)
		{
			if ( netId == null )
			{
				netId = REPOSITORY_NET_ID;
			}
			return netId.ToUpper();
		}

		/// <summary>
		/// In memory set of records of all known services.
		/// Built with either Populate* methods.
		/// </summary>
		private		Tier[]	mTiers;
		private     Module[] mModules;

		/// <summary>
		/// Tells where the information is?
		/// True -> info is in memory
		/// False -> info is on disk
		/// </summary>
		private bool		mInfoIsInMemory;

		/// <summary>
		/// Tell if the populate operation was a success.
		/// </summary>
		private bool		mPopulateWasSuccessful;

		/// <summary>
		/// Allwys use the log helper to log events
		/// info/warn/err happened during execution.
		/// </summary>
		private ITraceLoggingHelper	mLog;
        private ITraceLoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new Logger("Net2RetailConfigData:");
                }
                return mLog;
            }
        }

		/// <summary>
		/// Constants
		/// </summary>
        private const string     FILE_DYNAMIC_CONFIG                 = @"Net2RetailDynamic";
		private const string	FILE_STATIC_CONFIG					= @"Net2RetailStatic";

		private const string	KEY_DYNAMIC_CONFIG_MODULES			= FILE_DYNAMIC_CONFIG + @"\" + SUBKEY_MODULES;
		private const string	KEY_DYNAMIC_CONFIG_REGISTERED_MODULES= FILE_DYNAMIC_CONFIG + @"\" + SUBKEY_REGISTERED_MODULES;
		private const string	KEY_DYNAMIC_CONFIG_SERVICES			= FILE_DYNAMIC_CONFIG + @"\" + SUBKEY_SERVICES;
        private const string    KEY_DYNAMIC_CONFIG_HEARTBEAT        = FILE_DYNAMIC_CONFIG + @"\" + SUBKEY_HEARTBEAT;
		private const string	KEY_STATIC_CONFIG_SERVICE_NAMESPACES	= FILE_STATIC_CONFIG  + @"\" + SUBKEY_SERVICE_NAMESPACES;
		private const string	KEY_STATIC_CONFIG_SERVICES			= FILE_STATIC_CONFIG  + @"\" + SUBKEY_SERVICES;

		private const string	REPOSITORY_NET_ID			= "Repository";
		private const string	REPOSITORY_SERVICE_NAME		= "RepositoryService";
		private const string	REPOSITORY_TYPE				= "REPO";

		private const string	SECURE_PREFIX				= @"https";

		private const string	SUBKEY_MODULES				= "Modules";
		private const string	SUBKEY_REGISTERED_MODULES	= "RegisteredModules";
		private const string	SUBKEY_SECURITY_CREDENTIALS	= "SecurityCredentials";
		private const string	SUBKEY_SERVICES				= "Services";
		private const string	SUBKEY_SERVICE_NAMESPACES	= "ServiceNamespaces";

		private const string	VALUE_NET_ID				= "NetId";
		private const string	VALUE_CENTRAL_REPOSITORY	= "CentralRepository";
		private const string	VALUE_PASSWORD				= "Password";
		private const string    VALUE_SECURE                = "UseSecureUrlIfAvailable";
		private const string	VALUE_SECURE_URL			= "SecureUrl";
		private const string	VALUE_SECURE_WCF_NAME		= "SecureEndpointName";
		private const string	VALUE_SECURITY_KEY			= "SecurityKey";
		private const string	VALUE_SERVICE_NAMESPACE		= "ServiceNamespace";
		private const string	VALUE_URL					= "Url";
		private const string	VALUE_USERNAME				= "Username";
		private const string	VALUE_WCF_NAME				= "EndpointName";
		private const string	SUBKEY_HEARTBEAT			= "Heartbeat";
		private const string	VALUE_SECONDS_TO_SLEEP_BETWEEN_HEARTBEATS	= "SecondsToSleepBetweenHeartbeats";
		private const string	VALUE_NUM_UNSUCCESSFUL_HEARTBEAT_TRIES		= "NumUnsuccessfulTriesBeforeSlowPulse";
		private const string	VALUE_IS_REGISTERED			= @"IsRegistered";
	};
}
