/*
 * Routes configuration reads and writes to named configsets by key path. The private constructor
 * reads master.xml, or the file named by the master-config path key, together with its includes,
 * into tables of type and set definitions. FindConfigSet splits each key path, creates the named
 * set on first use through ClassCreator from its type's assembly and class, and caches it. Public
 * members pass the rest of the path to that set, and writes are gated by WriteAccessAllowed. Set
 * creation, reload, lookup and maintenance-mode changes share one static lock, and maintenance
 * mode raises the access of sets created while it is on.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Config
{
	/// <summary>
	/// Defines the one and only configuration manager.  Note that at singleton is used here!
	/// </summary>
	public sealed class ConfigManager : IConfigManager, IConfigSet, IConfigSetReader, IConfigSetWriter, IConfigSetKeyAttributeReader
	{
      /// <summary>
      /// Lock object shared by singleton creation, configset lookup and creation, reload, location
      /// changes and maintenance-mode changes.
      /// </summary>
      private static readonly Padlock padlock = new Padlock();
      private class Padlock { }

		/// <summary>
		/// Default master file, used when the master-config key does not resolve; it is qualified
		/// through PathAccessor.Qualify.
		/// </summary>
		private const string MASTER_CONFIG_FILE = @"{config}\master.xml";
		private const string MASTER_CONFIG_KEY = "master-config";
		private const string CFG_LOG_NAME = "Velneto.RetailPlatform.Config::ConfigManager";

		private static ConfigManager cfgmgr;

		/// <summary>
		/// Cache of created configsets by name. A key may map to null when creation failed or the
		/// set was disposed, and FindConfigSet does not retry a key that is already present.
		/// </summary>
		private Hashtable m_cfgsets;
		/// <summary>
		/// Type definitions by name; each one gives the assembly and class used to construct sets
		/// of that type.
		/// </summary>
		private Hashtable m_typeDefs = new Hashtable();
		/// <summary>
		/// Set definitions by name from the master file and its includes; the first definition
		/// loaded for a name is the one kept.
		/// </summary>
		private Hashtable m_setDefs = new Hashtable();
		private bool m_maintenanceMode = false;
		/// <summary>
		/// Original Access of each definition raised to Full during maintenance mode, keyed by the
		/// ConfigSetDef object and restored when the mode is switched off.
		/// </summary>
		private Hashtable m_savedAccess = new Hashtable();

		#region Constructor

		/// <summary>
		/// Reached only through Instance, so a missing or malformed master file surfaces as an
		/// exception from the first Instance access.
		/// </summary>
		private ConfigManager()
		{
			m_cfgsets = new Hashtable();
         string path = PathAccessor.GetPath(MASTER_CONFIG_KEY);
         // A master-config path ending in UNDEFINED! is treated as not configured, and the default
         // master file is used instead.
         if (path.EndsWith("UNDEFINED!"))
         {
			   path = PathAccessor.Qualify(MASTER_CONFIG_FILE);
         }
			Initialize(path);
		}

		/// <summary>
		/// Creates the manager under the lock on first access, so concurrent first calls construct
		/// only one instance; if construction throws, the field stays null and the next access
		/// tries again.
		/// </summary>
		public static IConfigManager Instance
		{
			get
			{
           lock (padlock)
           {
			      if (cfgmgr == null)
			      {
				      cfgmgr = new ConfigManager();
			      }
           }
			   return cfgmgr;
			}
		}


      /// <summary>
      /// Disposes the cached set and builds a new one from its current definition. Both steps run
      /// under the lock, so a FindConfigSet call cannot observe the entry between disposal and
      /// recreation.
      /// </summary>
      public void ReloadConfigSet(string cfgSetName)
      {
           lock (padlock)
           {
		      DisposeConfigSet(cfgSetName);
              CreateConfigSet(cfgSetName);
           }
      }


      /// <summary>
      /// The new Location takes effect only through the reload that follows. ReloadConfigSet takes
      /// the same lock again, which the monitor allows for the thread that already holds it.
      /// </summary>
      public void ChangeConfigSetLocation(string cfgSetName, string newLocation)
      {
           lock (padlock)
           {
                // Get the current configset def
                ConfigSetDef csd = (ConfigSetDef)m_setDefs[cfgSetName];
                if (csd == null)
                {
                    IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
                    ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Error);
                    string msg = "Could not change configset location (" + cfgSetName + "); definition missing from master.xml";
                    log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, msg);
                    return;
                }
                // Change the location
                csd.Location = newLocation;
                ReloadConfigSet(cfgSetName);
           }
      }

      /// <summary>
      /// Reads the definition straight from the master tables without creating the set. An unknown
      /// name is logged as an error and yields an empty string rather than null; the three getters
      /// below follow the same pattern.
      /// </summary>
      public string GetCfgSetLocation(string cfgSetName)
      {
         ConfigSetDef cfgSetDef = (ConfigSetDef)m_setDefs[cfgSetName];
         if (cfgSetDef == null)
         {
            IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
            ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Error);
            string msg = "Could not get ConfigSet location (" + cfgSetName + "); definition missing from master.xml";
            log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, msg);
            return "";
         }
         else
         {
            return cfgSetDef.Location;
         }
      }

      public string GetCfgSetSafeCopyLocation(string cfgSetName)
      {
         ConfigSetDef cfgSetDef = (ConfigSetDef)m_setDefs[cfgSetName];
         if (cfgSetDef == null)
         {
            IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
            ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Error);
            string msg = "Could not get ConfigSet safe copy location (" + cfgSetName + "); definition missing from master.xml";
            log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, msg);
            return "";
         }
         else
         {
            return cfgSetDef.SafeCopyLocation;
         }
      }

      public string GetCfgSetType(string cfgSetName)
      {
         ConfigSetDef cfgSetDef = (ConfigSetDef)m_setDefs[cfgSetName];
         if (cfgSetDef == null)
         {
            IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
            ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Error);
            string msg = "Could not get ConfigSet type (" + cfgSetName + "); definition missing from master.xml";
            log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, msg);
            return "";
         }
         else
         {
            return cfgSetDef.SetType;
         }
      }

      /// <summary>
      /// For a set created or reloaded while maintenance mode is on, this returns Full rather than
      /// the value read from master.xml.
      /// </summary>
      public string GetCfgSetAccess(string cfgSetName)
      {
         ConfigSetDef cfgSetDef = (ConfigSetDef)m_setDefs[cfgSetName];
         if (cfgSetDef == null)
         {
            IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
            ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Error);
            string msg = "Could not get ConfigSet access (" + cfgSetName + "); definition missing from master.xml";
            log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, msg);
            return "";
         }
         else
         {
            return cfgSetDef.Access;
         }
      }


      public bool MaintenanceMode
		{
			get 
			{ 
				return m_maintenanceMode; 
			}
         // Each change is logged with the executable path of the calling process.
         set
         {
            IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
            ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Warning);
            string msg = "ConfigManager maintenance mode set to " + value + " by " + System.Windows.Forms.Application.ExecutablePath;
            log.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, msg);
            lock (padlock)
            {
               m_maintenanceMode = value;
               // Switching off restores every saved Access and clears the table. Switching on
               // changes nothing by itself, because access is raised only when a set is created or
               // reloaded afterwards.
               if (!value)
               {
                  foreach (DictionaryEntry de in m_savedAccess)
                  {
                     ((ConfigSetDef)de.Key).Access = (string)de.Value;
                  }
                  m_savedAccess.Clear();
               }
            }
         }
		}

      /// <summary>
      /// Reports the outcome through the command object rather than a return value. The target set
      /// is expected to set Result, and any exception it throws becomes a Failure carrying the
      /// exception text.
      /// </summary>
      public void SendConfigSetCommand(string keypath, ConfigSetCommand command)
      {
         if (command == null)
         {
            return;
         }

         // The root path names no configset, so commands sent to it fail at once.
         if (keypath != null && keypath.Length > 0 && keypath != "\\")
         {
            string remainder = "";
            IConfigSetReader cfg = FindConfigSet(keypath, ref remainder) as IConfigSetReader;
            if (cfg != null)
            {
               if (cfg is IConfigSetCommandTarget)
               {
                  try
                  {
                     ((IConfigSetCommandTarget)cfg).ReceiveConfigSetCommand(command);
                  }
                  catch (System.Exception e1)
                  {
                     command.Result = ConfigSetCommandResult.Failure;
                     command.FailureMessage = "Exception thrown sending command '" + command + "' to configset using path '" + keypath + "'; " + e1.ToString();
                  }
               }
               else
               {
                  command.Result = ConfigSetCommandResult.Failure;
                  command.FailureMessage = "Configset is not a command target: " + keypath;
               }
            }
            else
            {
               command.Result = ConfigSetCommandResult.Failure;
               command.FailureMessage = "Unknown configset using path: " + keypath;
            }
         }
         else
         {
            command.Result = ConfigSetCommandResult.Failure;
            command.FailureMessage = "Cannot sent command to root level; root level is not a configset.";
         }

         // Any result other than Success is logged as an error together with the failure message.
         if (command.Result != ConfigSetCommandResult.Success)
         {
            IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
            ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Warning);
            log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, command.FailureMessage);
         }
      }
		#endregion

      #region IConfigManager Members

		/// <summary>
		/// Root, null or empty paths have no values because the root holds only configsets; an
		/// unknown set also yields an empty array rather than null.
		/// </summary>
		public string[] GetValueNames(string keypath)
		{
			if (keypath == null || keypath.Length == 0 || keypath.Equals(@"\"))
			{
				return new string[0];
			}

			string remainder = "";
			IConfigSetReader cfg = FindConfigSet(keypath, ref remainder) as IConfigSetReader;

			if (cfg == null)
			{
				return new string[0];
			}

			return cfg.GetValueNames(remainder);
		}

		public string GetValue(string keypath, string valuename)
		{
			string remainder = "";
			IConfigSetReader cfg = FindConfigSet(keypath, ref remainder) as IConfigSetReader;

			if (cfg == null)
			{
				return null;
			}
	
			return cfg.GetValue(remainder, valuename);
		}

		public string GetValue(string keypath, string valuename, string defaultval)
		{
			string remainder = "";
			IConfigSetReader cfg = FindConfigSet(keypath, ref remainder) as IConfigSetReader;

			if (cfg == null)
			{
				return defaultval;
			}
	
			// The default applies both when no set matches the path and when the set itself
			// returns null.
			string val = cfg.GetValue(remainder, valuename, defaultval);
			if (val == null) val = defaultval;
			return val;
		}


		/// <summary>
		/// Returns false rather than throwing when the set is unknown, does not implement
		/// IConfigSetWriter, or is refused by WriteAccessAllowed. DeleteValue, CreateSubKey and
		/// DeleteKey use the same guard.
		/// </summary>
		public bool SetValue(string keypath, string valuename, string val)
		{
			string remainder = "";
			IConfigSetWriter cfg = FindConfigSet(keypath, ref remainder) as IConfigSetWriter;

			if (cfg == null || !WriteAccessAllowed(cfg))
			{
				return false;
			}
		
			return cfg.SetValue(remainder, valuename, val);
		}

		public bool DeleteValue(string keypath, string valuename)
		{
			string remainder = "";
			IConfigSetWriter cfg = FindConfigSet(keypath, ref remainder) as IConfigSetWriter;

			if (cfg == null || !WriteAccessAllowed(cfg))
			{
							return false;
			}

			return cfg.DeleteValue(remainder, valuename);
		}

      public bool CreateSubKey(string keypath, string subkeyname)
      {
			string remainder = "";
			IConfigSetWriter cfg = FindConfigSet(keypath, ref remainder) as IConfigSetWriter;

			if (cfg == null || !WriteAccessAllowed(cfg))
			{
         		return false;
			}

			return cfg.CreateSubKey(remainder, subkeyname);
      }
		
      public bool DeleteKey(string keypath)
		{
			string remainder = "";
			IConfigSetWriter cfg = FindConfigSet(keypath, ref remainder) as IConfigSetWriter;

			if (cfg == null || !WriteAccessAllowed(cfg))
			{
         		return false;
			}

			return cfg.DeleteKey(remainder);
		}

		/// <summary>
		/// At the root, lists every set name defined in the master tables, whether or not the set
		/// has been created yet; the order follows the Hashtable and is not fixed.
		/// </summary>
		public string[] GetSubKeyNames(string keypath)
		{
			if (keypath == null || keypath.Length == 0 || keypath.Equals(@"\"))
			{
				ICollection setnames = m_setDefs.Keys;
				string[] ret = new string[setnames.Count];
				setnames.CopyTo(ret, 0);
				return ret;
			}

			string remainder = "";
			IConfigSetReader cfg = FindConfigSet(keypath, ref remainder) as IConfigSetReader;

			if (cfg == null)
			{
				return new string[0];
			}

			return cfg.GetSubKeyNames(remainder);
		}

		/// <summary>
		/// Only the exact root path counts as existing without a lookup; a null or empty path finds
		/// no set and so returns false.
		/// </summary>
		public bool KeyExists(string keypath)
		{

			// We treat all key \ as supported.
			if (keypath == @"\")
			{
				return true;
			}

			string remainder = "";
			IConfigSetReader cfg = FindConfigSet(keypath, ref remainder) as IConfigSetReader;

			if (cfg == null)
			{
				return false;
			}

			return cfg.KeyExists(remainder);
		}

		public bool ValueExists(string keypath, string valuename)
		{
			string remainder = "";
			IConfigSetReader cfg = FindConfigSet(keypath, ref remainder) as IConfigSetReader;

			if (cfg == null)
			{
				return false;
			}

			return cfg.ValueExists(remainder, valuename);
		}
		#endregion

		private void Initialize(string location)
		{
			LoadMasterConfig(location, m_typeDefs, m_setDefs);
		}

		/// <summary>
		/// Callers hold the lock. A missing definition stores null under the name, so later lookups
		/// return null without re-reading the tables.
		/// </summary>
		private void CreateConfigSet(string cfgSetName)
		{
			ConfigSetDef cfgSetDef = (ConfigSetDef)m_setDefs[cfgSetName];
			if (cfgSetDef == null)
			{
				IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
				ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Debug);
				string msg = "Could not construct ConfigSet (" + cfgSetName + "); definition missing from master.xml";
				log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, msg);
				m_cfgsets[cfgSetName] = null;
				return;
			}
			try
			{
				if (m_maintenanceMode)
				{
					// Only the first original Access is saved, so reloading the set while in
					// maintenance mode does not overwrite it with Full.
					if (!m_savedAccess.ContainsKey(cfgSetDef))
					{
						m_savedAccess[cfgSetDef] = cfgSetDef.Access;
					}
					cfgSetDef.Access = "Full";
				}

				// An undefined SetType leaves typeDef null, which ends in the catch block below
				// and stores null for the set.
				ConfigTypeDef typeDef = (ConfigTypeDef)m_typeDefs[cfgSetDef.SetType];
				string failureMessage;
				object obj = ClassCreator.NewInstance(typeDef.Assembly, typeDef.Class, out failureMessage);
				// A failed construction is only logged here; the null result is still stored below
				// under the set's name.
				if (obj == null)
				{
					IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
					ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Debug);
					log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Could not construct configset " + cfgSetDef.Name + ": " + failureMessage);
				}
				
				// Only sets that accept a definition receive one, and WriteAccessAllowed reads
				// Access through this definition.
				if (obj is IConfigSetDefinable)
				{
					((IConfigSetDefinable)obj).Definition = cfgSetDef;
				}
				m_cfgsets[cfgSetDef.Name] = obj;
			}
			catch (Exception e1)
			{
				IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
				ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Debug);
				string msg = "Could not construct ConfigSet (" + cfgSetDef.Name + "): " + e1.Message;
				log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, msg);
				m_cfgsets[cfgSetDef.Name] = null;
			}
		}

        /// <summary>
        /// Leaves the cache key mapped to null instead of removing it, so FindConfigSet will not
        /// recreate the set on its own; ReloadConfigSet recreates it right after. Errors from
        /// Dispose are logged as warnings and do not stop the entry from being cleared.
        /// </summary>
        private void DisposeConfigSet(string cfgSetName)
        {
            if (m_setDefs.ContainsKey(cfgSetName))
            {
                ConfigSetDef cfgSetDef = (ConfigSetDef)m_setDefs[cfgSetName];
                if (m_cfgsets.ContainsKey(cfgSetDef.Name))
                {
                    object obj = m_cfgsets[cfgSetDef.Name];
                    if (obj is IDisposable)
                    {
                        try
                        {
                            ((IDisposable)obj).Dispose();
                        }
                        catch (Exception e1)
                        {
                            IGlobalLogEvent globalLog = GlobalEventLogger.GlobalLogger;
                            ILogEvent log = globalLog.GetEventLogger(CFG_LOG_NAME, EventSeverity.Debug);
                            string msg = "Error disposing ConfigSet (" + cfgSetDef.Name + "): " + e1.Message;
                            log.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, msg);
                        }
                    }
                    m_cfgsets[cfgSetDef.Name] = null;
                }
            }
        }

        /// <summary>
        /// All items of a file are merged before any of its includes is read, and a name already
        /// present is never replaced. As a result, the including file's definitions win over those
        /// in its includes, and earlier includes win over later ones.
        /// </summary>
        private void LoadMasterConfig(string path, Hashtable typeDefs, Hashtable setDefs)
		{
			ArrayList includes = null;
			XmlSerializer xs = new XmlSerializer(typeof(MasterConfig));
			string qualifiedPath = PathAccessor.Qualify(path);
			FileStream fs = new FileStream(qualifiedPath, FileMode.Open, FileAccess.Read);
			XmlTextReader r = new XmlTextReader(fs);
			// A null resolver stops the reader from fetching external DTDs or entities while
			// deserializing.
			r.XmlResolver = null;
			MasterConfig cfg = (MasterConfig)xs.Deserialize(r);
			r.Close();
			fs.Close();

			foreach (object o in cfg.Items)
			{
				if (o is ConfigSetDef)
				{
					if (!setDefs.ContainsKey(((ConfigSetDef)o).Name))
					{
						setDefs[((ConfigSetDef)o).Name] = o;
					}
				}
				else if (o is ConfigTypeDef)
				{
					if (!typeDefs.ContainsKey(((ConfigTypeDef)o).Name))
					{
						typeDefs[((ConfigTypeDef)o).Name] = o;
					}
				}
				else if (o is MasterInclude)
				{
					if (includes == null)
					{
						includes = new ArrayList();
					}
					includes.Add(o);
				}
			}

			if (includes != null)
			{
				foreach (MasterInclude mx in includes)
				{
					// Include paths are qualified on the recursive call, in the same way as the
					// top-level path.
					LoadMasterConfig(mx.Path, typeDefs, setDefs);
				}
			}
		}

		// Keypath is fullpath, remainder is empty if actual keypath is on configset boundary, else it is configset's partial
		private object FindConfigSet(string keypath, ref string remainder)
		{
			// A null or empty path finds no set and leaves remainder unchanged.
			if (keypath == null || keypath.Length == 0)
			{
				return null;
			}
			string to_use_path = "";
			string to_remain_path = "";
			// ConfigUtil.BreakPath yields the set name to look up and the rest of the path, which
			// is passed back through remainder even when no set is found.
			ConfigUtil.BreakPath(keypath, ref to_use_path, ref to_remain_path);
			remainder = to_remain_path;

           lock (padlock) 
           {
              // Sets are created lazily on first lookup, under the lock, so two threads cannot
              // create the same set; a key already present is returned as it is, even when it
              // holds null.
              if (!m_cfgsets.Contains(to_use_path))
			   {
				   CreateConfigSet(to_use_path);
			   }

              return m_cfgsets[to_use_path];
           }
		}

		/// <summary>
		/// A set with a definition may be written only when its Access is exactly Full with this
		/// casing, so "full" returns false. A set without a definition is writable whenever it
		/// implements IConfigSetWriter.
		/// </summary>
		private	bool WriteAccessAllowed(object cfgset)
		{
			IConfigSetDefinable icsd = cfgset as IConfigSetDefinable;
			if (icsd != null)
			{
				if (icsd.Definition.Access.Equals("Full"))
				{
					return true;
				}
				return false;
			}
			return (cfgset as IConfigSetWriter) != null;
		}

        /// <summary>
        /// Key-attribute queries reject the root and null or empty paths, and return false when the
        /// set does not implement IConfigSetKeyAttributeReader.
        /// </summary>
        public bool KeyAttributeExists(string keypath, string attributeName)
        {
            bool retVal = false;
            if (keypath != null && keypath.Length > 0 && !keypath.Equals(@"\"))
            {
                string remainder = "";
                IConfigSetKeyAttributeReader keyAttributeReader = FindConfigSet(keypath, ref remainder) as IConfigSetKeyAttributeReader;

                if (keyAttributeReader != null)
                {
                    retVal = keyAttributeReader.KeyAttributeExists(remainder, attributeName);
                }
            }

            return retVal;
        }

        public bool GetKeyAttributeValue(string keypath, string attributeName, out string attributeValue)
        {
            bool retVal = false;
            // attributeValue stays null whenever the lookup never reaches a key-attribute reader.
            attributeValue = null;

            if (keypath != null && keypath.Length > 0 && !keypath.Equals(@"\"))
            {
                string remainder = "";
                IConfigSetKeyAttributeReader keyAttributeReader = FindConfigSet(keypath, ref remainder) as IConfigSetKeyAttributeReader;

                if (keyAttributeReader != null)
                {
                    retVal = keyAttributeReader.GetKeyAttributeValue(remainder, attributeName, out attributeValue);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns null rather than an empty dictionary for the root, an unknown path, or a set
        /// without key-attribute support.
        /// </summary>
        public Dictionary<string, string> GetKeyAttributes(string keypath)
        {
            Dictionary<string, string> keyAttributeDictionary = null;

            if (keypath != null && keypath.Length > 0 && !keypath.Equals(@"\"))
            {
                string remainder = "";
                IConfigSetKeyAttributeReader keyAttributeReader = FindConfigSet(keypath, ref remainder) as IConfigSetKeyAttributeReader;

                if (keyAttributeReader != null)
                {
                    keyAttributeDictionary = keyAttributeReader.GetKeyAttributes(remainder);
                }
            }

            return keyAttributeDictionary;
        }
    }
}
