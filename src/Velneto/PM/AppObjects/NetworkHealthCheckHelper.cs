/*
 * Reads network health check targets from two configuration branches and records their status
 * under those branches: one branch holds each target's private settings and the other holds its
 * last recorded values. The Available getter builds a definition for each key. It drops targets
 * whose ping class says they should not be shown, sorts the rest by display order and caches the
 * result in static state shared by every caller. Setting Value looks up the cached definition
 * named by CurrentKeyName and writes under its path, in a subkey named by CurrentEnabler.
 * Available must therefore have been read, and both setters called, before Value is assigned.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Provides the configured network health check targets and stores their status.
	/// </summary>
	public class NetworkHealthCheckHelper
	{
        private const string nameLabel           = "Label";
	    private const string nameSortOrder       = "SortOrder";
		private const string nameLastStatus      = "LastStatus";
        private const string nameLastChecked     = "LastChecked";
		private const string namePingClass       = "PingClass";
        private const string namePathsToCheck    = "PathsToCheck";
		private const string nameAlwaysVisible   = "AlwaysVisible";

		/// <summary>
		/// Both container paths end in a backslash, so a key name is appended directly to form a
		/// target's own key.
		/// </summary>
		private const string networkHCSettingsPrivateKey	= @"NetworkHCConfigPrivate\NetworkHCConfig\";
        private const string networkHCSettingsValuesKey		= @"NetworkHCConfigValues\NetworkHCConfig\";

	    /// <summary>
	    /// Only the Available getter fills this, replacing it on each read;
	    /// LookUpNetworkHealthCheckDefinition searches it, and it stays null until Available runs.
	    /// </summary>
	    private static NetworkHealthCheckDefinition[] _currentList = null;
        /// <summary>
        /// Names both the cached definition the Value setter looks up and the value name it writes.
        /// </summary>
        private static string _currentKeyName = nameLabel; //which value to set using property
        private static string _currentEnabler = "DLS"; //assume DLS

        #region Public Static Methods

        /// <summary>
        /// Store the last status of a given network health check name
        /// The status can only be one of the NetworkHCStatus values
        /// </summary>
        public static string Value
        {
            set
            {
                // KeyPath is the container path the definition was listed under, not the target's
                // own key, so the write lands in a subkey of that container named after the
                // enabler, with the key name as the value name; e.g. key name "Label" with enabler
                // "DLS" writes value "Label" under the values container plus "DLS".
                string net_path = LookUpNetworkHealthCheckDefinition(_currentKeyName).KeyPath;
                string enabler_value = _currentEnabler;
				// The enabler subkey is created under the container before the value is written
				// into it.
				Velneto.RetailPlatform.Config.Cfg.CreateSubKey(net_path, enabler_value);

				Velneto.RetailPlatform.Config.Cfg.SetString(net_path + @"\" + enabler_value, _currentKeyName, value);
            }
        }

	    public static string CurrentEnabler { set { _currentEnabler = value; } }

        public static string CurrentKeyName { set { _currentKeyName = value;} }

	    /// <summary>
	    /// Returns null when PingClass is empty or Type.GetType cannot resolve it, because the
	    /// false argument makes GetType return null instead of throwing; otherwise it creates an
	    /// instance through the type's parameterless constructor.
	    /// </summary>
	    public static INetWorkHCCommunication CreateNetWorkHCComm(NetworkHealthCheckDefinition def)
	    {
			INetWorkHCCommunication comm = null;

            if ("" != def.PingClass)
            {
               string keyname = def.KeyName;
                
                Type t = Type.GetType (def.PingClass, false);
                if (null != t)
                {
	                try 
	                {
		                comm = (INetWorkHCCommunication) Activator.CreateInstance (t);
						// The optional interfaces receive extra context: the enabler name is the
						// definition's key name, and the device name is its DatabaseKey, which
						// holds the configured Label.
						if (comm is INetWorkHCCommunication2) ((INetWorkHCCommunication2) comm).EnablerName = keyname;
						if (comm is INetWorkHCCommunication3) ((INetWorkHCCommunication3) comm).DeviceName = def.DatabaseKey;
	                }
	                catch (Exception e)
	                {
		                // Failures are logged, not rethrown; if creation or the cast failed, null
		                // is returned, but if a later property setter threw, the instance already
		                // created is still returned.
		                Velneto.RetailPlatform.Logging.GlobalEventLogger.GlobalLogger.LogEvent ("NetworkHealthCheckHelper", Velneto.RetailPlatform.Logging.EventSeverity.Error, 0, "CreateNetWorkHCComm Exception: " + e.ToString ());
	                }
                }
            } 
			return comm;
	    }

        /// <summary>
        /// Gets all the network health check target information that should be shown
        /// </summary>
        public static NetworkHealthCheckDefinition[] Available
        {
            get
            {
                // Check private data for the Key Names
                Hashtable containerKeys = new Hashtable();
                // Every subkey of the private branch becomes a candidate, mapped to the private
                // container path that later becomes its KeyPath.
                string[] keyNames = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(networkHCSettingsPrivateKey);
                foreach (string keyName in keyNames)
                {
                   	containerKeys[keyName] = networkHCSettingsPrivateKey;
                }

				// Add the values
				containerKeys[nameLabel]       = networkHCSettingsValuesKey;
	            // Together with the Label entry above, three fixed names map to the values
	            // container; a private subkey with one of these names is overwritten here, so it
	            // appears once, with the values path.
	            containerKeys[nameLastChecked] = networkHCSettingsValuesKey;
	            containerKeys[nameLastStatus]  = networkHCSettingsValuesKey;

				// Ask each key for its information
                ArrayList list = new ArrayList();
                // Hashtable enumeration order is unspecified, which affects only how ties are
                // placed in the sort below.
                foreach (string keyName in containerKeys.Keys)
                {
                    // The constructor reads settings from both branches by key name whatever path
                    // is passed; the path is only stored as KeyPath.
                    NetworkHealthCheckDefinition def = 
						new NetworkHealthCheckDefinition (keyName, (string)containerKeys[keyName]);
                    if ("" != def.PingClass)
                    {
                        // A target whose ping class cannot be resolved is kept; one that resolves
                        // is kept only if its instance answers ShouldShowOnNHC, and any exception
                        // during creation or that call silently drops it.
                        Type t = Type.GetType (def.PingClass, false);
                        if (null != t)
                        {
                            try 
                            {
                                INetWorkHCCommunication comm = (INetWorkHCCommunication) Activator.CreateInstance(t);
								if (comm is INetWorkHCCommunication2) ((INetWorkHCCommunication2) comm).EnablerName = keyName;
								if (comm is INetWorkHCCommunication3) ((INetWorkHCCommunication3) comm).DeviceName = def.DatabaseKey;
								if (!comm.ShouldShowOnNHC()) continue;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }

					// Sort the array
					bool insert = false;
                    // Insertion sort by DisplayOrder: the new definition goes before the first
                    // entry whose order is greater or equal, so on a tie the later one comes
                    // first; e.g. orders [1, 3, 5] plus a new 3 give [1, new 3, 3, 5]. CompareTo's
                    // label tie-break is not applied here.
                    foreach (NetworkHealthCheckDefinition check in list)
                    {
                        if (def.DisplayOrder <= check.DisplayOrder)
                        {
                            // The loop breaks right after the insert; continuing to enumerate the
                            // ArrayList after changing it would throw InvalidOperationException.
                            list.Insert(list.IndexOf(check),def);
                            insert = true;
                            break;
                        }
                    }
                    if (!insert)
                    {
                        list.Add(def);
                    }
                }
                // The array replaces the shared cache, so the definitions Value later finds come
                // from the most recent read of Available.
                _currentList = new NetworkHealthCheckDefinition[list.Count];
                list.CopyTo(_currentList);
                return _currentList;
            }
        }

	    #endregion

        #region Private Methods

		/// <summary>
		/// Linear search returning the first definition whose KeyName matches exactly, or null when
		/// none does.
		/// </summary>
		private static NetworkHealthCheckDefinition LookUpNetworkHealthCheckDefinition (string keyname)
		{
			foreach (NetworkHealthCheckDefinition def in _currentList)
				if (def.KeyName == keyname)
					return def; //found

			return null; //not found
		}

        #endregion

		#region NetWorkHCComm helper interface and network health check target helper class

        /// <summary>
        /// Creates a definition of a Network healthcheck target device
        /// </summary>
        public class NetworkHealthCheckDefinition : IComparable
        {
			private string    _label;
			private string    _pingClass;
            private int       _sortOrder;

			private string    _path;
            private string    _keyName;

            private string	  _lastChecked;
            private string	  _lastStatus;

			private string	  _pathsToCheck;

			private string    defaultLabel       = String.Empty;
   			private string    defaultPingClass   = String.Empty;
            private int       defaultSortOrder    = 0;

   			private string    defaultLastStatus  = String.Empty;
   			private string    defaultLastChecked = String.Empty;
			private string    defaultPathsToCheck = String.Empty;
			
			private bool      _alwaysVisible     = false;

			/// <summary>
			/// Label, sort order, ping class, paths to check and the always-visible flag come from
			/// the private branch; last status and last checked come from the values branch. Each
			/// is keyed by keyName and defaults to an empty string or zero when absent.
			/// </summary>
			public NetworkHealthCheckDefinition (string keyName, string path)
			{
				_label       = Cfg.GetString (networkHCSettingsPrivateKey + keyName, nameLabel, defaultLabel);
				_sortOrder   = Cfg.GetInt    (networkHCSettingsPrivateKey + keyName, nameSortOrder, defaultSortOrder);
				_pingClass   = Cfg.GetString (networkHCSettingsPrivateKey + keyName, namePingClass, defaultPingClass);
				_lastStatus  = Cfg.GetString (networkHCSettingsValuesKey  + keyName, nameLastStatus, defaultLastStatus);
				_lastChecked = Cfg.GetString (networkHCSettingsValuesKey  + keyName, nameLastChecked, defaultLastChecked);
				_pathsToCheck= Cfg.GetString (networkHCSettingsPrivateKey + keyName, namePathsToCheck, defaultPathsToCheck);

				// AlwaysVisible is read only when the value exists, so an absent setting leaves it
				// false.
				if (Cfg.ValueExists (networkHCSettingsPrivateKey + keyName, nameAlwaysVisible))
					_alwaysVisible = Cfg.GetBool(networkHCSettingsPrivateKey + keyName, nameAlwaysVisible);

				_path        = path;
				_keyName     = keyName;
			}

            public string PingClass
            {
                get { return _pingClass; }
				set { _pingClass = value;}
            }

            /// <summary>
            /// DatabaseKey exposes the configured Label, and is what the device-name interface
            /// receives.
            /// </summary>
            public string DatabaseKey
            {
                get { return _label; }
				set { _label = value;}
            }

            public int DisplayOrder
            {
                get { return _sortOrder; }
                set { _sortOrder = value; }
            }

            public string KeyPath
            {
                get { return _path; }
                set { _path = value; }
            }

            public string KeyName
            {
                get { return _keyName; }
				set { _keyName = value;}
            }

			public string PathsToCheck
			{
				get { return _pathsToCheck; }
				set { _pathsToCheck = value;}
			}

            public string LastChecked
            {
                get { return _lastChecked; }
                set { _lastChecked = value; }
            }

            public string LastStatus
            {
                get { return _lastStatus; }
                set { _lastStatus = value;  }
            }

	        public bool AlwaysVisible
	        {
		        get { return _alwaysVisible; }
		        set { _alwaysVisible = value; }
	        }

            /// <summary>
            /// Orders by DisplayOrder, then by DatabaseKey using culture-sensitive string
            /// comparison; anything that is not a definition, including null, compares as equal.
            /// </summary>
            public int CompareTo(object obj)
            {
                NetworkHealthCheckDefinition def = obj as NetworkHealthCheckDefinition;
                if (def == null) return 0;

                if (this.DisplayOrder != def.DisplayOrder)
                    return this.DisplayOrder.CompareTo(def.DisplayOrder);
                else
                    return this.DatabaseKey.CompareTo(def.DatabaseKey);
            }
        }

		#endregion

		/// <summary>
        /// Defined status for network health check
        /// </summary>
        public enum NetworkHCStatus
        {
            /// <summary>
            /// No member has the value zero, so a default-initialised NetworkHCStatus matches none
            /// of these names.
            /// </summary>
            NotCommunicated = -1,
            CommunicationFailed = 1,
            CommunicationSucceeded = 2
        }
	}
}
