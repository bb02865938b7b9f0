using System;
using Velneto.RetailPlatform.Logging;   //needed for LoggingHelper
using System.Text;

namespace Velneto.RetailPlatform.ModuleMgmt
{
    public class ScheduleItem
    {
        private LoggingHelper Log { 
            get;
            set;
        }

        private string mMIIDCfgKey;
        private ModuleData mModuleDataIBelongTo;

        public ScheduleItem(string scheduleItemCfgKey, ModuleData moduleData, LoggingHelper log)
        {
            Log = (log == null) ? new LoggingHelper(SharedModuleStatics.LOGGING_CATG) : log;

            if (moduleData == null)
            {
                ArgumentException e = new ArgumentException("Null or empty moduleData", "moduleData");
                Log.LogErr(e.ToString());
                throw e;
            }
            mModuleDataIBelongTo = moduleData;

            if (string.IsNullOrEmpty(scheduleItemCfgKey))
            {
                ArgumentException e = new ArgumentException("Null or empty schedule item config key passed in for module " + mModuleDataIBelongTo.LogString, "scheduleItemCfgKey");
                Log.LogErr(e.ToString());
                throw e;
            }
            mMIIDCfgKey = scheduleItemCfgKey;

            InitFmCfg();
        }
               
        /// <summary>
        /// If you want to make a copy of a ScheduleItem given the config key pointing to its category, 
        /// this is the way to do it.
        /// </summary>
        /// <exception cref="ArgumentException">If you pass in an invalid cfg key</exception>
        public string CfgKey
        {
            get { return mMIIDCfgKey; }
            set
            { 
                if (string.IsNullOrEmpty(value))
                {
                    ArgumentException e = new ArgumentException("Null or empty schedule item config key passed in for module " + mModuleDataIBelongTo.LogString, "mMIIDCfgKey");
                    Log.LogErr(e.ToString());
                    throw e;
                }
                if (string.Compare(mMIIDCfgKey, value, true) == 0)
                    return;

                Velneto.RetailPlatform.Config.Cfg.SetString(value, SharedModuleStatics.CFG_NAME_ACTIVATION_DATE, ActivationDateStr);
                Velneto.RetailPlatform.Config.Cfg.SetString(value, SharedModuleStatics.CFG_NAME_DEACTIVATION_DATE, DeactivationDateStr);
                Velneto.RetailPlatform.Config.Cfg.SetString(value, SharedModuleStatics.CFG_NAME_EXPIRATION_DATE, ExpirationDateStr);
                
                Velneto.RetailPlatform.Config.Cfg.SetString(value, SharedModuleStatics.CFG_NAME_ACTIVATION_ACTION, ActivationAction.ToString());
                Velneto.RetailPlatform.Config.Cfg.SetString(value, SharedModuleStatics.CFG_NAME_DEACTIVATION_ACTION, DeactivationAction.ToString());
                Velneto.RetailPlatform.Config.Cfg.SetString(value, SharedModuleStatics.CFG_NAME_EXPIRATION_ACTION, ExpirationAction.ToString());

                mMIIDCfgKey = value;
            }
        }

        /// <summary>
        /// The activation date is the date that the status of the module
        /// is switched from idle to stand-by.This date will be controlled by users. 
        /// The meaning of wildcard: If it is '*', means customers want to use this module from then given month/date.  
        /// Format is "m/d/Y".
        /// This does NOT have to be set for all modules.  SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR is used if not set.
        /// </summary>
        /// <exception cref="InvalidConfigException">thrown if string cannot be converted to date time.</exception>
        public string ActivationDateStr
        {
            get
            {
                
                string dateStr = Velneto.RetailPlatform.Config.Cfg.GetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_ACTIVATION_DATE, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);
                if (string.IsNullOrEmpty(dateStr) && ActivationAction == SharedModuleStatics.ModuleActionType.BY_DATE)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, 
                                                                                            SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_ACTIVATION_DATE + " cannot be empty when " + SharedModuleStatics.CFG_NAME_ACTIVATION_ACTION + 
                                                                                            " is \"" + SharedModuleStatics.ModuleActionType.BY_DATE.ToString() + "\"");
                }
                return dateStr;
            }
            set
            {
                try
                {                  
                    SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(Log, value);
                }
                catch (Exception e)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_ACTIVATION_DATE + " of \"" + value + "\" is invalid. Must be M/D/Y, and the year can be the wild card \"*\". exception = " + e.Message);
                }

                string valueToSet = (value == null) ? "" : value;
                Velneto.RetailPlatform.Config.Cfg.SetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_ACTIVATION_DATE, valueToSet);             
            }
        }

        /// <summary>
        /// Will throw an exception if the activation date is of an invalid format. 
        /// </summary>
        /// <exception cref="InvalidConfigException">thrown if string cannot be converted to date time.</exception>
        public DateTime? ActivationDate
        {
            get
            {
                try
                {
                    return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(Log, ActivationDateStr);
                }
                catch (Exception e)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_ACTIVATION_DATE + " of \"" + ActivationDateStr + "\" is invalid. Must be M/D/Y, and the year can be the wild card \"*\". exception = " + e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// The deactivation date is the date that the status of the module
        /// is switched from active to idle. This date will be controlled by users.  
        /// The meaning of wildcard: If it is '*', means customers want to use this module from then given month/date.
        /// Format is "m/d/Y".
        /// This does NOT have to be set for all modules.  SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR is used if not set.
        /// </summary>
        /// <exception cref="InvalidConfigException">thrown if string cannot be converted to date time.</exception>
        public string DeactivationDateStr
        {
            get
            {
                
                string dateStr = Velneto.RetailPlatform.Config.Cfg.GetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_DEACTIVATION_DATE, SharedModuleStatics.MODULE_DATA_DEFAULT_DATE_TIME_STR);
                if (string.IsNullOrEmpty(dateStr) && DeactivationAction == SharedModuleStatics.ModuleActionType.BY_DATE)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_DEACTIVATION_DATE + " cannot be empty when " + SharedModuleStatics.CFG_NAME_DEACTIVATION_ACTION +
                                                                                            " is \"" + SharedModuleStatics.ModuleActionType.BY_DATE.ToString() + "\"");
                }
                return dateStr;
            }
            set
            {
                try
                {
                    SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(Log, value);                    
                }
                catch (Exception e)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_DEACTIVATION_DATE + " of \"" + value + "\" is invalid. Must be M/D/Y, and the year can be the wild card \"*\". exception = " + e.Message);
                }

                string valueToSet = (value == null) ? "" : value;
                Velneto.RetailPlatform.Config.Cfg.SetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_DEACTIVATION_DATE, valueToSet);               
            }
        }

        /// <summary>
        /// Will throw an exception if the deactivation date is of an invalid format. 
        /// </summary>
        /// <exception cref="InvalidConfigException">thrown if string cannot be converted to date time.</exception>
        public DateTime? DeactivationDate
        {
            get
            {
                try
                {
                    return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(Log, DeactivationDateStr);
                }
                catch (Exception e)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_DEACTIVATION_DATE + " of \"" + DeactivationDateStr + "\" is invalid. Must be M/D/Y, and the year can be the wild card \"*\". exception = " + e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// The expiration date is the last date that the service can serve the market.  All the files
        /// associated with the module should be removed by this day. The order of processing for
        /// the module should be first expired then deactivation then activation.  In other words, a module
        /// will be treated expired first.
        /// Format is "m/d/Y".
        /// </summary>
        /// <exception cref="InvalidConfigException">thrown if string cannot be converted to date time.</exception>       
        public string ExpirationDateStr
        {
            get
            {               
                string dateStr = Velneto.RetailPlatform.Config.Cfg.GetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_EXPIRATION_DATE, "");
                if (string.IsNullOrEmpty(dateStr) && ExpirationAction == SharedModuleStatics.ModuleActionType.BY_DATE)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_EXPIRATION_DATE + " cannot be empty when " + SharedModuleStatics.CFG_NAME_EXPIRATION_ACTION +
                                                                                            " is \"" + SharedModuleStatics.ModuleActionType.BY_DATE.ToString() + "\"");
                }
                return dateStr;
            }
            set
            {                
                try
                {
                    SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(Log, value);
                }
                catch (Exception e)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_EXPIRATION_DATE + " of \"" + value + "\" is invalid. Must be M/D/Y, and the year can be the wild card \"*\". exception = " + e.Message);
                }

                string valueToSet = (value == null) ? "" : value;
                Velneto.RetailPlatform.Config.Cfg.SetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_EXPIRATION_DATE, valueToSet);
            }
        }

        /// <summary>
        /// The expiration date is the last date that the service can serve the market.  The format is M/D/Y. 
        /// </summary>
        /// <exception cref="InvalidConfigException">thrown if string cannot be converted to date time.</exception>
        public DateTime? ExpirationDate
        {
            get
            {
                try
                {
                    return SharedModuleStatics.ModuleHelper.ConvertStringToDateTime(Log, ExpirationDateStr);
                }
                catch (Exception e)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_EXPIRATION_DATE + " of \"" + ExpirationDateStr + "\" is invalid. Must be M/D/Y, and the year can be the wild card \"*\". exception = " + e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Activation job uses 'ActivationAction' to determine what action should be taken during activation.  Format is A, L, F, N, P. (No is SharedModuleStatics.ModuleActionType.UNDEFINED)
        /// This ScheduleItem is used to activate the respective module. If it is in the initial status, it has no effect. No exceptions are thrown.
        /// </summary>
        /// <exception cref="InvalidConfigException">If the configuration can't be converted to a valid activation action.</exception>
        public SharedModuleStatics.ModuleActionType ActivationAction
        {
            get
            {
                string tmpStr = Velneto.RetailPlatform.Config.Cfg.GetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_ACTIVATION_ACTION, SharedModuleStatics.MODULE_DATA_DEFAULT_ACTION_TYPE_STR);

                return SharedModuleStatics.ModuleHelper.ConvertStringToActionEnum(Log, tmpStr, SharedModuleStatics.CFG_NAME_ACTIVATION_ACTION, mModuleDataIBelongTo);
            }
            set
            {
                if (value == SharedModuleStatics.ModuleActionType.UNDEFINED)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_ACTIVATION_ACTION + " is trying to be set to undefined");
                }

                Velneto.RetailPlatform.Config.Cfg.SetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_ACTIVATION_ACTION, value.ToString());
            }
        }

        /// <summary>
        /// Deactivation job uses 'DeactivationAction' to determine what action should be taken during deactivation.  Format is A, L, F, N, P. (No is SharedModuleStatics.ModuleActionType.UNDEFINED)
        /// This ScheduleItem is used to deactivate the respective module.  
        /// If ActivationAction is 'recover', A immediately switch back to the previous healthy state
        /// B make the current release as "patched release" and switch back to the previous features.
        /// If ActivationAction not recover, A the service will not be available from the day after this date. 
        /// B but the service can be provided during this day because of servicing, C If ModuleStatus is Initial, nothing needs to be done, so these ScheduleItems are ignored.
        /// B it may need downloading more files and clean up the market area. 
        /// </summary>
        /// <exception cref="InvalidConfigException">If the configuration can't be converted to a valid dactivation action.</exception>
        public SharedModuleStatics.ModuleActionType DeactivationAction
        {
            get
            {
                string tmpStr = Velneto.RetailPlatform.Config.Cfg.GetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_DEACTIVATION_ACTION, SharedModuleStatics.MODULE_DATA_DEFAULT_ACTION_TYPE_STR);

                return SharedModuleStatics.ModuleHelper.ConvertStringToActionEnum(Log, tmpStr, SharedModuleStatics.CFG_NAME_DEACTIVATION_ACTION, mModuleDataIBelongTo);
            }
            set
            {
                if (value == SharedModuleStatics.ModuleActionType.UNDEFINED)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_DEACTIVATION_ACTION + " is trying to be set to undefined");
                }

                Velneto.RetailPlatform.Config.Cfg.SetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_DEACTIVATION_ACTION, value.ToString());
            }
        }

        /// <summary>
        /// Expiration job uses 'ExpirationAction' to determine what action should be taken during expiration.  Format is A, L, F, N, P. (No is SharedModuleStatics.ModuleActionType.UNDEFINED)
        /// This ScheduleItem is used to expire the respective module.
        /// If ActivationAction is 'recover',  A immediately switch back to the previous healthy state
        /// B make the current release as "patched release" and switch back to the previous features.  
        /// If ActivationAction not recover, A ModuleStatus will be changed to expired, B but optional services can be 
        /// provided for this day.  This date is the next day that the optional services doesn't exist. C If ModuleStatus is Initial, nothing needs to be done, so these ScheduleItems are ignored.
        /// </summary>
        /// <exception cref="InvalidConfigException">If the configuration can't be converted to a valid expiration action.</exception>
        public SharedModuleStatics.ModuleActionType ExpirationAction
        {
            get
            {
                string tmpStr = Velneto.RetailPlatform.Config.Cfg.GetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_EXPIRATION_ACTION, SharedModuleStatics.MODULE_DATA_DEFAULT_ACTION_TYPE_STR);

                return SharedModuleStatics.ModuleHelper.ConvertStringToActionEnum(Log, tmpStr, SharedModuleStatics.CFG_NAME_EXPIRATION_ACTION, mModuleDataIBelongTo);
            }
            set
            {
                if (value == SharedModuleStatics.ModuleActionType.UNDEFINED)
                {
                    SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                            "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                            " - " + SharedModuleStatics.CFG_NAME_EXPIRATION_ACTION + " is trying to be set to undefined");
                }

                Velneto.RetailPlatform.Config.Cfg.SetString(mMIIDCfgKey, SharedModuleStatics.CFG_NAME_EXPIRATION_ACTION, value.ToString());
            }
        }

        
        /// <summary>
        /// In addition to reading all dates and all actions, throws an exception
        /// if any action is set to SharedModuleStatics.ModuleActionType.UNDEFINED.
        /// </summary>
        /// <exception cref="InvalidConfigException">thrown if any data in this schedule item is invalid</exception>     
        public void Validate()
        {             
            if (ActivationAction == SharedModuleStatics.ModuleActionType.UNDEFINED)
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                        "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                        " - " + SharedModuleStatics.CFG_NAME_ACTIVATION_ACTION + " is undefined");
            }
            if (DeactivationAction == SharedModuleStatics.ModuleActionType.UNDEFINED)
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                        "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                        " - " + SharedModuleStatics.CFG_NAME_DEACTIVATION_ACTION + " is undefined");
            }
            if (ExpirationAction == SharedModuleStatics.ModuleActionType.UNDEFINED)
            {
                SharedModuleStatics.ModuleHelper.CreateAndLogAndThrowModuleException(Log, SharedModuleStatics.ModuleExceptionReason.INVALID_MODULE_DATA,
                                                                                        "Invalid data for file with cfgkey = " + mMIIDCfgKey + " for module " + mModuleDataIBelongTo.LogString +
                                                                                        " - " + SharedModuleStatics.CFG_NAME_EXPIRATION_ACTION + " is undefined");
            }
            
            string tmp;

            tmp = ActivationDateStr;
            tmp = DeactivationDateStr;
            tmp = ExpirationDateStr;            
        }

        private void InitFmCfg()
        {
        }
    }
}
