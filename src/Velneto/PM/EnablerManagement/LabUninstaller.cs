/*
 * Uninstalls a lab enabler in two passes over comma-separated file lists read from the enabler's
 * uninstall parameters. First, each listed DLL found on disk is silently unregistered with
 * regsvr32 /u /s, waiting for each process to exit. Then each listed file found on disk is
 * deleted. An exception stops whatever steps remain and is logged, but the base uninstaller still
 * runs and supplies the result.
 */
using System;
using System.IO;
using System.Xml;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.EnablerManagement
{
    public class LabUninstaller : BasicUninstaller, IUninstaller
    {
        private LoggingHelper _log;

        public LabUninstaller()
        {
            _log = new LoggingHelper("LabUninstaller");
        }

		/// <summary>
		/// Returns true if the enabler was uninstalled, false otherwise.
		/// </summary>
        public override bool Uninstall(string enablerName, ref XmlDocument errorFile)
        {
            try
            {
                // Get the parameters to unregister
                string param = GetAnyParametersForUninstalling(enablerName, "Unregister");
                // Entries are trimmed before qualifying, so "a.dll, b.dll" yields two paths; empty
                // entries from doubled or trailing commas are skipped.
                string[] dlls = param.Split(',');
                string foundDll;
                foreach (string dll in dlls)
                {
                    if ((dll != null) && (dll != ""))
                    {
                        foundDll = PathAccessor.Qualify(dll.Trim());
                        if (File.Exists(foundDll))
                        {
                            // The path is wrapped in quotes so a path with spaces reaches regsvr32
                            // as one argument; Process.Start can return null, hence the check
                            // before waiting.
                            using (System.Diagnostics.Process regProc = System.Diagnostics.Process.Start("regsvr32", "/u /s \"" + foundDll + "\""))
                            {
                                if (regProc != null)
                                {
                                    regProc.WaitForExit();
                                }
                            }
                        }
                        else
                        {
                            // A missing file is only logged and the loop moves on to the next
                            // entry.
                            _log.LogWarn("Could not unregister " + foundDll);
                        }
                    }
                }
                // Get the parameters to delete
                param = GetAnyParametersForUninstalling(enablerName, "Delete");
                dlls = param.Split(',');
                string deleteDll;
                foreach (string dll in dlls)
                {
                    if ((dll != null) && (dll != ""))
                    {
                        deleteDll = PathAccessor.Qualify(dll.Trim());
                        if (File.Exists(deleteDll))
                        {
                            // Files absent on disk are skipped without a warning, unlike in the
                            // unregister pass.
                            File.Delete(deleteDll);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An exception from the parameter lookup, splitting, starting a process or
                // deleting abandons the rest of both passes, but not the base uninstall below.
                _log.LogErr("Could not Completely uninstall the Lab.  Error trying to retrieve parameters");
            }

            // The returned value comes only from the base uninstaller.
            return base.Uninstall(enablerName, ref errorFile);
        }


    }
}
