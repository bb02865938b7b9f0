/*
 * Builds a lookup from service level number to a pickup-time settings object by reading one
 * configuration subkey per entry. Each subkey holds a type name and a service level, and the type
 * is instantiated by reflection. An entry is left out when its type cannot be resolved or is not a
 * PickupTimeHelperBase. Any exception discards the whole lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PickupTime;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.PickupTime
{    
    public class PickupTimeCalcsMiscHelper
    {
        #region static data
        private const string _CFG_SRVC_LVL_TO_PTC_HELPER_MAP_PATH = @"LabMgrSettings\ServiceLevelToPTCHelperMap";
        private const string _CFG_PTC_HELPER_TYPE_INFO_VALUE_NAME = "TypeInfo";
        private const string _CFG_PTC_HELPER_SERVICE_LEVEL_VALUE_NAME = "ServiceLevel";
        #endregion

        #region fields and properties

        private LoggingHelper _log;

        #endregion

        public PickupTimeCalcsMiscHelper() 
        {
            _log = new LoggingHelper("PickupTimeCalcsMiscHelper");  
        }

        /// <summary>
        /// Returns null when the root key is missing or any step throws, and an empty dictionary
        /// when the key exists but has no subkeys.
        /// </summary>
        public Dictionary<int, PickupTimeHelperBase> GetServiceLevelToPTCHelperMap()
        {
            Dictionary<int, PickupTimeHelperBase> map = null;
            try
            {
                string keyPath = PickupTimeCalcsMiscHelper._CFG_SRVC_LVL_TO_PTC_HELPER_MAP_PATH;
                if (Cfg.KeyExists(keyPath))
                {
                    map = new Dictionary<int,PickupTimeHelperBase>();
                    string[] subKeyNames = Cfg.GetSubKeyNames(keyPath);
                    foreach (string subKeyName in subKeyNames)
                    {
                        string serviceLevelToPTCHelperMapPath = keyPath + "\\" + subKeyName;
                        string typeInfo = Cfg.GetString(serviceLevelToPTCHelperMapPath, PickupTimeCalcsMiscHelper._CFG_PTC_HELPER_TYPE_INFO_VALUE_NAME);
                        int serviceLevel = Cfg.GetInt(serviceLevelToPTCHelperMapPath, PickupTimeCalcsMiscHelper._CFG_PTC_HELPER_SERVICE_LEVEL_VALUE_NAME);

                        // Type.GetType returns null for a name it cannot resolve, so such an entry
                        // is skipped without any log entry.
                        Type typeInfoType = System.Type.GetType(typeInfo);
                        if (null != typeInfoType)
                        {
                            // The type needs a public parameterless constructor; otherwise
                            // Activator throws and the catch below makes the whole result null.
                            object instance = Activator.CreateInstance(typeInfoType);
                            PickupTimeHelperBase ptcHelper = instance as PickupTimeHelperBase;
                            if (null != ptcHelper)
                            {
                                // Dictionary.Add throws if two subkeys give the same service
                                // level, so one duplicate also turns the whole result into null.
                                map.Add(serviceLevel, ptcHelper);
                            }
                            else 
                            {
                                _log.LogErr("GetServiceLevelToPTCHelperMap - object created using type info data = " + typeInfo + " is not an object of type PickupTimeHelperBase");
                            }

                        }

                    }
                }
                else
                {
                    _log.LogErr("GetServiceLevelToPTCHelperMap - The XML config key '{0}' doesn't exist.", keyPath);
                }

            }
            catch (Exception exc)
            {
                _log.LogErr("GetServiceLevelToPTCHelperMap - exception during processing, message = " + exc);
                // Drops any partly filled map so callers never get a lookup that is missing
                // entries.
                map = null;
            }
            return map;
        }
    }
}
