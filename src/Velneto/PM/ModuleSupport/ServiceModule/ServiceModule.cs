using System;
using System.IO;
using Microsoft.Win32;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ModuleMgmt;
using static Velneto.RetailPlatform.ModuleMgmt.SharedModuleStatics;

namespace Velneto.PM.ModuleSupport.ServiceModule
{
	public class ServiceModule : ModuleBase
	{
		public static string MY_TYPE = "ServiceModuleType";
		// Used to test if the technician module is being expired. We will need to give early expirations if we
		//	find an active enhanced service. Also used in InternalLoad(). Can not just call this on LoadForDuration because we do 
		//	not have the module item passed in nor a way to get it (ready for load). Assume the service module does not load for duration.
		public static string SERVICE_TECHNICIAN_MID = "ServiceTechnicianModuleMID";  
		public static string SERVICE_ENHANCED_MID = "ServiceModuleMID";
		private const string REGISTRY_KEY_PATH = "SOFTWARE\\Velneto\\Kiosk\\Startup";
		private const string REGISTRY_KEY_VALUE_NAME = "DisableFloppyLoad";
		private const int REGISTRY_KEY_VALUE = 1;
		private const string ACTIVATION_PARAMETER = "Enable";
		private const string DEACTIVATION_PARAMETER = "Disable";
		private const string ACTIVATION_MODE = "ACTIVATE";
		private const string DEACTIVATION_MODE = "DEACTIVATE";
		private const string BATCH_FILE_LOC = @"Install\Scripts";
		private string ACTIVATION_BATCH_FILENAME = "disableFloppy.ps1";
		private string DEACTIVATION_BATCH_FILENAME = "disableFloppy.ps1";

		private LoggingHelper MyLogger
		{
			get { return new LoggingHelper("ServiceModule"); }
		}

		public ServiceModule(string loggingCategory, ModuleData modData)
			: base(loggingCategory, modData)
		{
		}

		protected override void InternalLoad()
		{
			// While this should be OK as it is coded in the AdditionalModuleService (a WCF service) there IS the possibility
			//	this code could be called in a pipeline somewhere else
			if (ModuleHelper.Instance.ModuleIsActive(ServiceModule.MY_TYPE) &&
				ModuleHelper.Instance.ModuleIDIsActive(ServiceModule.MY_TYPE, ServiceModule.SERVICE_ENHANCED_MID) &&
				ModuleData.MID.Equals(ServiceModule.SERVICE_TECHNICIAN_MID, StringComparison.CurrentCultureIgnoreCase))
			{
				throw new ModuleException(default(ModuleExceptionReason), ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_LOAD_DURATION_EXPIRING_MODULE_ACTIVE_ALREADY");
			}

			base.InternalLoad();
		}

		/// <summary> Activates the module
		/// </summary>
		/// <param name="mi">The module item of the module.</param>
		/// <param name="bReboot">set when a reboot is needed</param>
		/// <remarks>This method creates the registry key on module activation(Enabler module intalling via Module configuration UI or module ON direct installation)
		/// because it executes the same power shell script ehich we use to modify the registry on module ON </remarks>
		protected override void InternalActivate(ModuleItem mi, out bool bReboot)
		{
			bReboot = false;
			bool computerNeedsToReboot = false;
			RegistryKey regKey = null;
			try
			{
				regKey = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY_PATH, true);
				if (regKey == null)
				{
					regKey = Registry.LocalMachine.CreateSubKey(REGISTRY_KEY_PATH);
					if (regKey != null)
					{
						if (CreateValue(regKey))
						{
							//Value creation success
						}
						else
						{
							MyLogger.LogDebug("InternalActivate - unable to setup value");
						}
					}
					else
					{
						MyLogger.LogDebug("InternalActivate - unable to setup key");
					}
				}
				else
				{
					//Key exists
					// Make sure the existing value is setup.
					Object objValue = regKey.GetValue(REGISTRY_KEY_VALUE_NAME);
					if (objValue != null)
					{
						MyLogger.LogDebug("InternalActivate - key and value already exists");
					}
					else
					{
						if (CreateValue(regKey))
						{
							//Value creation success
						}
						else
						{
							MyLogger.LogDebug("InternalActivate - unable to setup value for existing key");
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MyLogger.LogDebug("InternalActivate - exception during processing, message = " + ex);
				//Eat the exception
			}
			finally
			{
				if (regKey != null)
				{
					regKey.Close();
					regKey = null;
				}
			}

			try
			{
				MyLogger.LogInfo("InternalActivate: processing..");

				ExecuteScriptIfNeeded(ACTIVATION_MODE, out computerNeedsToReboot);
				MyLogger.LogInfo("InternalActivate: done processing..");
			}
			catch (ModuleException mex)
			{
				MyLogger.LogDebug("InternalActivate - Exception encountered running activation commands." + mex.ToString());
				throw mex;
			}
			catch (Exception ex1)
			{
				MyLogger.LogErr("InternalActivate: Exception " + ex1.ToString());
			}

			base.InternalActivate(mi, out bReboot);

			//Determine the required reboot code
			//Note that we do not return just yet False if we don't need to reboot on 
			//base activation as we still may need to reboot based on script's
			//activation assesment.
			bReboot = (bReboot ? true : computerNeedsToReboot);
		}

		protected override void InternalDeactivate(ModuleItem mi, out bool bReboot)
		{
			bReboot = false;
			base.InternalDeactivate(mi, out bReboot);
		}

		/// <summary>
		/// Expires the specified module item.
		/// </summary>
		/// <param name="mi">The module item.</param>
		/// <param name="bReboot">set when a reboot is needed</param>
		/// <remarks> This method does 2 things. It:
		/// 1. Deletes the registry key and value
		/// 2. Runs the deactivation script
		///</remarks>
		protected override void InternalExpire(ModuleItem mi, out bool bReboot)
		{
			bReboot = false;
			bool computerNeedsToReboot = false;

			if (ModuleHelper.Instance.ModuleIsActive(ServiceModule.MY_TYPE) &&
				ModuleHelper.Instance.ModuleIDIsActive(ServiceModule.MY_TYPE, ServiceModule.SERVICE_ENHANCED_MID) &&
				ModuleData.MID.Equals(ServiceModule.SERVICE_TECHNICIAN_MID, StringComparison.CurrentCultureIgnoreCase))
			{
				// Since this is a technician service expiration while an enhanced service is still active there is no more work to do.
				MyLogger.LogDebug("InternalExpire - Hmmm...Seems we are expiring a technician module yet there still is an active enhanced service module.  No actual expiration work will be done.");
			}
			else
			{
				try
				{
					//Delete the registry key
					Registry.LocalMachine.DeleteSubKeyTree(REGISTRY_KEY_PATH);
				}
				catch (Exception ex1)
				{
					MyLogger.LogDebug("InternalExpire - exception during processing 1, message = " + ex1);
					// ignore the exception as we always want to expire
				}

				try
				{
					MyLogger.LogInfo("InternalDeactivate: processing..");
					ExecuteScriptIfNeeded(DEACTIVATION_MODE, out computerNeedsToReboot);
					MyLogger.LogInfo("InternalDeactivate: done processing..");
				}
				catch (ModuleException ex2)
				{
					MyLogger.LogErr("InternalDeactivation - exception during local processing, message = " + ex2);
					throw ex2;
				}
				catch (Exception ex3)
				{
					MyLogger.LogErr("InternalDeactivation: Exception " + ex3.ToString());
				}
			}

			//Still have to call ModuleBase Expire, which will record the expiratino
			try
			{
				base.InternalExpire(mi, out bReboot);
			}
			catch (Exception ex)
			{
				MyLogger.LogDebug("InternalExpire - exception during base processing, message = " + ex);
				// ignore the exception as we always want to expire
			}

			bReboot = (bReboot ? true : computerNeedsToReboot);
		}

		private bool CreateValue(RegistryKey regKey)
		{
			bool bcreateOK = false;

			try
			{
				regKey.SetValue(REGISTRY_KEY_VALUE_NAME, REGISTRY_KEY_VALUE, RegistryValueKind.DWord);
				bcreateOK = true;
			}
			catch (System.Exception ex)
			{
				MyLogger.LogDebug("CreateValue - exception during processing, message = " + ex);
				bcreateOK = false;
			}

			return bcreateOK;
		}

		// Windows 7 specific methods
		private string ActivationBatchfile()
		{
			var batchFileDirectory = Path.Combine(this.PathAccessor.SystemBase, BATCH_FILE_LOC);
			var ret = Path.Combine(batchFileDirectory, ACTIVATION_BATCH_FILENAME);
			return ret;
		}
		private string DeactivationBatchfile()
		{
			var batchFileDirectory = Path.Combine(this.PathAccessor.SystemBase, BATCH_FILE_LOC);
			var ret = Path.Combine(batchFileDirectory, DEACTIVATION_BATCH_FILENAME);
			return ret;
		}
		private bool ExecutionBatchFileExists(string mode, out string batchFileName, out string batchFileParameters)
		{
			bool ret = false;

			batchFileName = "";
			batchFileParameters = "";
			if (mode.Equals(ACTIVATION_MODE))
			{
				batchFileName = this.ActivationBatchfile();
				batchFileParameters = ACTIVATION_PARAMETER;
			}
			else if (mode.Equals(DEACTIVATION_MODE))
			{
				batchFileName = this.DeactivationBatchfile();
				batchFileParameters = DEACTIVATION_PARAMETER;
			}

			ret = !string.IsNullOrEmpty(batchFileName) && File.Exists(batchFileName);
			if (!ret)
			{
				MyLogger.LogWarn("ServiceModule: Batch file not found: " +
					(string.IsNullOrEmpty(batchFileName) ? " " : batchFileName));
			}
			return ret;
		}
		private void ExecuteScriptIfNeeded(string mode, out bool rebootRequired)
		{
			rebootRequired = false;

			string activationScriptFile;
			string activationScriptParameters;

			string scriptProcessor;

			if (this.RunningOnWindows7(out scriptProcessor) &&
				this.ExecutionBatchFileExists(mode, out activationScriptFile, out activationScriptParameters))
			{
				if (this.RunWin7ScriptFile(scriptProcessor, activationScriptFile, activationScriptParameters, out rebootRequired))
				{
					MyLogger.LogInfo("Script processing completed successfully. Script requires a system reboot:" + rebootRequired);
				}
				else
				{
					MyLogger.LogInfo("Script processing error.");
					throw new ModuleException(default(ModuleExceptionReason), ModuleHelper.MODULE_APP_ERROR_PREFIX + "SERVICE_MODULE_PROCESSING_ERROR");
				}
			}
			else
			{
				MyLogger.LogInfo("Script processing not needed or cannot be run for current system.");
			}

			return;
		}

		// Windows 7 specific methods
		private bool RunningOnWindows7(out string scriptProcessor)
		{
			scriptProcessor = "";

			// Win7 only - PowerShell use.
			bool exists = false, isWin7 = false;
			try
			{
				System.Text.StringBuilder sbuf = new System.Text.StringBuilder();
				sbuf.AppendFormat(@"{0}\WindowsPowerShell\v1.0\powershell.exe",
					Environment.GetFolderPath(Environment.SpecialFolder.System));

				exists = File.Exists(sbuf.ToString());
				scriptProcessor = sbuf.ToString();
				isWin7 = Sysver.IsWin7;
				MyLogger.LogInfo("RunningOnWindows7: scriptProcessorExists:" + exists + " Sysver.isWin7:" + isWin7);
			}
			catch (Exception ex)
			{
				MyLogger.LogErr(@"Could not determine if running on win7. (" + exists + "," + isWin7 + "): " + ex.ToString());
				throw new ModuleException(default(ModuleExceptionReason), ModuleHelper.MODULE_APP_ERROR_PREFIX + "SERVICE_MODULE_PROCESSING_ERROR");
			}
			return (exists ? isWin7 : false);
		}

		// Windows 7 specific methods
		private bool RunWin7ScriptFile(string scriptProcessor, string scriptFileName, string scriptParam, out bool rebootRequired)
		{
			bool ok = false;
			rebootRequired = false;
			
			int execResult = -1;

			// Handle the switch named parameters used by the script we are invoking
			string switchParameters = "";
			if (scriptParam.Equals(ACTIVATION_PARAMETER))
			{
				switchParameters = "-Enable";
			}

			if (!File.Exists(scriptProcessor))
			{
				MyLogger.LogErr(@"Script processor does not exist: " + scriptProcessor);
				return false;
			}

			System.Text.StringBuilder sbuf2 = new System.Text.StringBuilder();
			sbuf2.AppendFormat(@"-ExecutionPolicy RemoteSigned ""& '{0}'"" {1}",
				scriptFileName.Replace("'", "''"), switchParameters);

			System.Diagnostics.ProcessStartInfo startInfo =
				new System.Diagnostics.ProcessStartInfo(scriptProcessor);
			startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			startInfo.Arguments = sbuf2.ToString();
			startInfo.Verb = @"runas";

			System.Diagnostics.Process process = null;

			try
			{
				MyLogger.LogInfo("ServiceModule Win7 process start.");
				process = System.Diagnostics.Process.Start(startInfo);
				MyLogger.LogInfo("ServiceModule Win7 process started.  Try waiting.");
				System.Threading.Thread.Sleep(2000);
				if (!process.HasExited)
				{
					MyLogger.LogInfo(@"Waiting! ");
					process.WaitForExit();
				}

				MyLogger.LogInfo("ServiceModule Win7 process started.  Done waiting. Get exit code.");
				execResult = process.ExitCode;
				MyLogger.LogWarn("Win7 Script exit code = {0}", execResult);
				if (execResult == 0)
				{
					ok = true;
				}
				else if (execResult < 0)
				{
					MyLogger.LogWarn("Execution exit code {0}:Script error occured", execResult);
					if (execResult == -2)
					{
						ok = true;
						rebootRequired = true;
						MyLogger.LogWarn("{0}:Script error occured but work completed. Consider success but require a reboot.", execResult);
					}
				}
				else
				{
					MyLogger.LogWarn("Execution exit code {0}:Non-Script error", execResult);
				}
			}
			catch (System.Exception ex)
			{
				MyLogger.LogErr("Win7 script exception: " + ex.ToString());
				throw new ModuleException(default(ModuleExceptionReason), ModuleHelper.MODULE_APP_ERROR_PREFIX + "SERVICE_MODULE_PROCESSING_ERROR");
			}
			finally
			{
				if (process != null)
				{
					process.Close();
					process.Dispose();
					process = null;
					GC.Collect();
				}
			}

			// return
			return ok;
		}

	}
}
