/*
 * FeatureModule adds a module's configured enablers and batch files to the ModuleBase lifecycle.
 * Load first checks that required enablers have already run. Activate, deactivate and expire run
 * their enablers and batch file before calling the base step. All of this configuration comes from
 * one FeatureModuleHelper, built lazily from the module's own folder and shared through the
 * FeatureHelper property. A failed check, enabler or batch file throws a ModuleException with
 * reason InvalidOperation, so the base step never runs. After each state change, a reboot is
 * reported if either the base step or the module's own setting asks for one.
 */
using System;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.PM.ModuleSupport.ServiceModule;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ModuleSupport.FeatureModule
{
    public class FeatureModule : ModuleBase
    {
        /// <summary>
        /// Created with a fixed category of its own; the loggingCatg argument goes only to the base
        /// constructor.
        /// </summary>
        private LoggingHelper _logger;
        
        // Contains all the details about an instance of this module.
        protected FeatureModuleHelper mHelper;

        public FeatureModule(String loggingCatg, ModuleData modData)
            : base(loggingCatg, modData)
        {
            _logger = new LoggingHelper("FeatureModule ");
            // Calling FeatureHelper here builds and initializes the helper during construction, so
            // the module folder's configuration must already be readable once the base constructor
            // has finished.
            _logger.LogInfo("FeatureModule init for " + FeatureHelper.ModuleId());
        }
        protected override void InternalLoad()
        {
            // Loading only checks whether the required enablers have already run; it never runs
            // them itself, and on a failed check it throws without logging.
            if (FeatureHelper.HasRequiredEnablersBeforeLoad)
            {
                if (!ModuleHelper.Instance.EnablerAlreadyRun(FeatureHelper.RequiredEnablersBeforeLoad()))
                {
                    throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.InvalidOperation,
                        ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_LOAD_MISSING_REQUIRED_ENABLERS");
                }
            }
            base.InternalLoad();
        }
        protected override void InternalActivate(ModuleItem mi, out bool bReboot)
        {
            // The module's own reboot need is read before any work and merged with the base result
            // at the end. For example, base false and this setting true gives true, and base true
            // stays true whatever this setting is.
            bool bBoot = FeatureHelper.ActivationRequiresReboot();

            _logger.LogInfo("FeatureModule ACTIVATE");
            if (FeatureHelper.HasActivationEnablers)
            {
                if (!ModuleHelper.Instance.RunEnabler(FeatureHelper.ActivationEnablers(), ModuleData))
                {
                    _logger.LogErr("InternalActivate: Error running enabler for Feature module");
                    throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.InvalidOperation,
                        ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_ACTIVATE_ERROR_RUNNING_ENABLERS");
                }
            }

            string batchpartToExec = "";
            // Parameters are parsed only when both a batch file and its parameter text are
            // configured; otherwise the batch file gets an empty argument string.
            if (FeatureHelper.HasActivationBatchfile && FeatureHelper.HasActivationBatchFile_PARAMS)
            {
                batchpartToExec = ModuleHelper.Instance.ParseBatchfileParameters(mi, FeatureHelper.ActivationBatchFile_PARAMS);
            }

            // The batch file name is resolved against the module's folder. Because of the
            // short-circuit, execute is never called when no activation batch file is configured.
            if (FeatureHelper.HasActivationBatchfile && !ModuleHelper.Instance.execute(System.IO.Path.Combine(ModuleData.QualifiedFolderIAmIn, FeatureHelper.ActivationBatchfile()), batchpartToExec))
            {
                _logger.LogErr("InternalActivate: Error running enabler for Feature module");
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.InvalidOperation,
                    ModuleHelper.MODULE_APP_ERROR_PREFIX + "ACTIVATE_ERROR_RUNNING_BATCHFILES");
            }

            // Obviously things have gone as expected.  Do the base class implementation.
            base.InternalActivate(mi, out bReboot);

            // No matter what, (re)create the reboot flag as required by this specific module.
            bReboot = (bReboot || bBoot);
        }
        protected override void InternalDeactivate(ModuleItem mi, out bool bReboot)
        {
            bool bBoot = FeatureHelper.DeactivationRequiresReboot();

            _logger.LogInfo("FeatureModule DEACTIVATE");
            if (FeatureHelper.HasDeactivationEnablers)
            {
                if (!ModuleHelper.Instance.RunEnabler(FeatureHelper.DeactivationEnablers(), ModuleData))
                {
                    _logger.LogErr("InternalDeactivate: Error running enabler for UndoFeature module");
                    throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.InvalidOperation,
                        ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_DEACTIVATE_ERROR_RUNNING_ENABLERS");
                }
            }

            if (FeatureHelper.HasDeactivationBatchfile)
            {
                // Unlike activation, the deactivation batch file always receives an empty
                // parameter string.
                if (!ModuleHelper.Instance.execute(System.IO.Path.Combine(ModuleData.QualifiedFolderIAmIn, FeatureHelper.DeactivationBatchfile()), ""))
                {
                    _logger.LogErr("InternalDeactivate: Error running batchfile for module");
                    throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.InvalidOperation,
                        ModuleHelper.MODULE_APP_ERROR_PREFIX + "DEACTIVATE_ERROR_RUNNING_BATCHFILES");
                }
            }

            // Obviously things have gone as expected.  Do the base class implementation.
            bReboot = false;
            // The base step assigns its own reboot value through the out parameter. The ternary
            // below then applies the module's deactivation setting only when the base step did not
            // ask for a reboot.
            base.InternalDeactivate(mi, out bReboot);

            // No matter what, (re)create the reboot flag as required by this specific module.
            bReboot = (bReboot ? true : bBoot);
        }


        /// <summary>
        /// Follows the same order as deactivation, with expiration-specific enablers, batch file,
        /// error codes and reboot setting.
        /// </summary>
        protected override void InternalExpire(ModuleItem mi, out bool bReboot)
        {
            bool bBoot = FeatureHelper.ExpireRequiresReboot();

            _logger.LogInfo("FeatureModule EXPIRE");
            if (FeatureHelper.HasExpirationEnablers)
            {
                if (!ModuleHelper.Instance.RunEnabler(FeatureHelper.ExpirationEnablers(), ModuleData))
                {
                    _logger.LogErr("InternalExpire: Error running enabler for  module");
                    throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.InvalidOperation,
                        ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_EXPIRE_ERROR_RUNNING_ENABLERS");
                }
            }

            if (FeatureHelper.HasExpirationBatchfile&& !ModuleHelper.Instance.execute(System.IO.Path.Combine(ModuleData.QualifiedFolderIAmIn, FeatureHelper.ExpirationBatchfile()), ""))
            {
                _logger.LogErr("InternalExpire: Error running batchfile for  module");
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.InvalidOperation,
                     ModuleHelper.MODULE_APP_ERROR_PREFIX + "EXPIRE_ERROR_RUNNING_BATCHFILES");
            }
            // Obviously things have gone as expected.  Do the base class implementation.
            base.InternalExpire(mi, out bReboot);
            
            // No matter what, (re)create the reboot flag as required by this specific module.
                bReboot = (bReboot ? true : bBoot);
        }
        /// <summary>
        /// On first access this creates the helper and calls Init, and later calls return the same
        /// instance. Every lifecycle method and the constructor therefore read one shared
        /// configuration.
        /// </summary>
        public FeatureModuleHelper FeatureHelper
        {
            get
            {
                if (mHelper == null)
                {
                    // Uses the same folder that the lifecycle methods combine with batch file
                    // names.
                    mHelper = new FeatureModuleHelper(mModuleData.QualifiedFolderIAmIn);
                    mHelper.Init();
                }
                return mHelper;
            }
        }
    }
}
