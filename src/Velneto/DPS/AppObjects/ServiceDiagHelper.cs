/*
 * Reads the button definitions stored as subkeys of a config path and turns each visible, allowed
 * one into a ServiceDiagInfo record. ServiceDiagHelper does this once, in its constructor. It
 * fills in the command and working directory, using the 64-bit values where they exist, and uses a
 * BIOS-specific path for the BiosUpdate entry. The finished list is sorted by sort order and
 * exposed through ButtonList. ServiceDiagInfo holds the values for one button, and its CompareTo
 * drives that sort.
 */
using Velneto.RetailPlatform.Config;
using System;
using System.Text;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.AppObjects
{
    public class ServiceDiagHelper
    {

        /// <summary>
        /// Holds ServiceDiagInfo objects only. A new list is created each time loadConfigData runs.
        /// </summary>
        private System.Collections.ArrayList _list;

        /// <summary>
        /// Each subkey under this path is one button definition. For example, subkey BiosUpdate is
        /// read from ServiceDiagPrivate\ButtonDefs\BiosUpdate.
        /// </summary>
        private const string ServiceDiagButtonsCfg = @"ServiceDiagPrivate\ButtonDefs";

        public ServiceDiagHelper()
        {
            // Loading happens here and nowhere else, so ButtonList is filled before any caller can
            // read it and is never refreshed later.
            loadConfigData();

        }

        public System.Collections.ArrayList ButtonList
        {
            get
            {
                // Returns the helper's own list instance, not a copy, so a caller that changes it
                // changes what later callers see.
                return _list;
            }
        }
        

        /// <summary>
        /// Reads the config data in from the ConfigSet.
        /// </summary>
        /// <returns>Always true.</returns>
        private bool loadConfigData()
        {
            // The list is created before the try block, so ButtonList is never null, even when the
            // very first config read throws.
            _list = new System.Collections.ArrayList();

            try
            {

                string[] subkeys = Cfg.GetSubKeyNames(ServiceDiagButtonsCfg);

                foreach (string subkey in subkeys)
                {
                    string path = ServiceDiagButtonsCfg + @"\" + subkey;

                    // create a service diag record
                    ServiceDiagInfo info = new ServiceDiagInfo();

                    //Determine Visisbility
                    bool visible = Cfg.GetBool(path, "visible", true);

                    // A hidden definition is skipped entirely; nothing from it reaches the list.
                    if (visible)
                    {

                        // Only the BiosUpdate entry is dropped here, and only when CanLoadBios
                        // returns false. Other subkeys are never filtered by this check.
                        if ((subkey.Equals("BiosUpdate") && !DiagUpdateBIOSHelper.CanLoadBios()))
                        {
                            //It definitely means that Loading Bios is not allowed in this system
                        }
                        else
                        {
                            // The subkey name, not any config value, becomes InfoName. This is the
                            // same name the BiosUpdate checks compare against.
                            info.InfoName = subkey;
                            info.ButtonName = Cfg.GetString(path, "buttonName");
                            info.LabelName = Cfg.GetString(path, "labelName");
                            // These base values may be replaced below, by the 64-bit values or,
                            // for BiosUpdate, by the BIOS path.
                            info.CommandName = PathAccessor.Qualify(Cfg.GetString(path, "commandName"));
                            info.WorkingDir = PathAccessor.Qualify(Cfg.GetString(path, "workingDir"));

                            // Determine OS and buld specific executable and working  details
                            if (Sysver.is64Bit)
                            {
                                // Each 64-bit override applies only if its own value exists. A
                                // definition with commandName64 but no workingDir64 keeps the base
                                // working directory on a 64-bit system.
                                if (Cfg.ValueExists(path, "commandName64"))
                                {
                                    info.CommandName = PathAccessor.Qualify(Cfg.GetString(path, "commandName64"));
                                }
                                if (Cfg.ValueExists(path, "workingDir64"))
                                {
                                    info.WorkingDir = PathAccessor.Qualify(Cfg.GetString(path, "workingDir64"));
                                }
                            }


                            info.SortOrder = Cfg.GetInt(path, "sortOrder");

                            info.IsKioskForm = Cfg.GetBool(path, "IsKioskForm", false);

                            info.NavigateValue = Cfg.GetString(path, "NavigateValue", "");

                            info.MaintModeNeeded = Cfg.GetBool(path, "maintModeNeeded", false);
                            if (info.MaintModeNeeded)
                            {
                                // The printer name is read only when maintenance mode is needed.
                                // Otherwise MaintModePrinterName stays null.
                                info.MaintModePrinterName = Cfg.GetString(path, "maintModePrinterName");
                            }

                            // The style is stored upper-cased, so code that reads WindowStyle sees
                            // one letter case whatever was configured.
                            info.WindowStyle = Cfg.GetString(path, "windowStyle", "").ToUpper();
                            info.WindowWaitForExit = Cfg.GetBool(path, "windowWaitForExit", true);
                            info.RebootNeeded = Cfg.GetBool(path, "rebootNeeded", false);
                            if (info.RebootNeeded)
                            {
                                // As with the printer name, the dialog text is read only when the
                                // flag is set. Otherwise it keeps the class default of an empty
                                // string.
                                info.RebootDialogText = Cfg.GetString(path, "rebootDialogText");
                            }

                            info.ConfirmNeeded = Cfg.GetBool(path, "confirmNeeded", false);
                            if (info.ConfirmNeeded)
                            {
                                info.ConfirmDialogText = Cfg.GetString(path, "confirmDialogText");
                            }

                            // For BiosUpdate, the configured command and working directory,
                            // including any 64-bit ones, are overwritten with values derived from
                            // GetBiosPath.
                            if (subkey.Equals("BiosUpdate"))
                            {
                                string fullLocation = "";

                                fullLocation = DiagUpdateBIOSHelper.GetBiosPath();

                                fullLocation = PathAccessor.Qualify(fullLocation);

                                string commandName = fullLocation;
                                // The qualified path is split at its last backslash. For example,
                                // C:\Diag\Bios\flash.exe gives the command flash.exe and the
                                // working directory C:\Diag\Bios.
                                int lastBackSlash = fullLocation.LastIndexOf(@"\");
                                if (lastBackSlash >= 0)
                                    commandName = fullLocation.Substring(lastBackSlash + 1);
                                string dirName = dirName = fullLocation.Substring(0, lastBackSlash);

                                info.CommandName = commandName;
                                info.WorkingDir = dirName;
                            }

                            info.OnTop = Cfg.GetBool(path, "ontop", false);
                            info.KillSOCP = Cfg.GetBool(path, "killSOCP", false);

                            // Only reached for definitions that are visible and not rejected by
                            // the BIOS check.
                            _list.Add(info);
                        }
                    }


                }


                // ArrayList.Sort uses ServiceDiagInfo.CompareTo, so buttons come out in ascending
                // sortOrder, e.g. 3, 1, 2 becomes 1, 2, 3. This sort is not stable, so entries
                // with equal sortOrder may appear in any order.
                _list.Sort();


            }
            catch
            {
                // problem getting config data.
            }

            // True is returned whatever happened. If an exception occurs partway through the loop,
            // the catch leaves _list holding the entries added so far, and they are not sorted.
            return true;
        }

    }





    /// <summary>
    /// Holds the settings for one diagnostic button. It is IComparable so that a list of these
    /// records can be sorted by sort order.
    /// </summary>
    public class ServiceDiagInfo : IComparable
    {
        private string _infoName;
        private string _commandName;
        private string _workingDir;
        private string _labelName;
        private string _buttonName;
        private int _sortOrder;
        private bool _maintModeNeeded;
        private string _maintModePrinterName;
        /// <summary>
        /// These initial values apply to any record built outside loadConfigData. Inside it, the
        /// setters replace them with what the config returns.
        /// </summary>
        private string _windowStyle = "";
        private bool _windowWaitForExit = true;
        private bool _rebootNeeded;
        private string _rebootDialogText = "";
        private bool _confirmNeeded;
        private string _confirmDialogText = "";
        private bool _isKioskForm;
        private string _navigateValue = "";
        private bool _onTop;
        private bool _killSOCP;
        

        public ServiceDiagInfo()
        {
        }

        public string InfoName
        {
            get
            {
                return _infoName;
            }
            set
            {
                _infoName = value;
            }
        }

        public string CommandName
        {
            get
            {
                return _commandName;
            }
            set
            {
                _commandName = value;
            }
        }

        public string WorkingDir
        {
            get
            {
                return _workingDir;
            }
            set
            {
                _workingDir = value;
            }
        }

        public string LabelName
        {
            get
            {
                return _labelName;
            }
            set
            {
                _labelName = value;
            }
        }

        public string ButtonName
        {
            get
            {
                return _buttonName;
            }
            set
            {
                _buttonName = value;
            }
        }

        public int SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                _sortOrder = value;
            }
        }

        public bool MaintModeNeeded
        {
            get
            {
                return _maintModeNeeded;
            }
            set
            {
                _maintModeNeeded = value;
            }
        }

        public string MaintModePrinterName
        {
            get
            {
                return _maintModePrinterName;
            }
            set
            {
                _maintModePrinterName = value;
            }
        }

        public string WindowStyle
        {
            get
            {
                return _windowStyle;
            }
            set
            {
                _windowStyle = value;
            }
        }

        public bool WindowWaitForExit
        {
            get
            {
                return _windowWaitForExit;
            }
            set
            {
                _windowWaitForExit = value;
            }
        }

        public bool RebootNeeded
        {
            get
            {
                return _rebootNeeded;
            }
            set
            {
                _rebootNeeded = value;
            }
        }

        public bool ConfirmNeeded
        {
            get
            {
                return _confirmNeeded;
            }
            set
            {
                _confirmNeeded = value;
            }
        }

        public string RebootDialogText
        {
            get
            {
                return _rebootDialogText;
            }
            set
            {
                _rebootDialogText = value;
            }
        }

        public string ConfirmDialogText
        {
            get
            {
                return _confirmDialogText;
            }
            set
            {
                _confirmDialogText = value;
            }
        }

        public bool IsKioskForm
        {
            get
            {
                return _isKioskForm;
            }
            set
            {
                _isKioskForm = value;
            }
        }


        public string NavigateValue
        {
            get
            {
                return _navigateValue;
            }
            set
            {
                _navigateValue = value;
            }
        }


        public bool OnTop
        {
            get
            {
                return _onTop;
            }
            set
            {
                _onTop = value;
            }
        }

        public bool KillSOCP
        {
            get
            {
                return _killSOCP;
            }
            set
            {
                _killSOCP = value;
            }
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            try
            {
                if (obj is ServiceDiagInfo)
                {
                    ServiceDiagInfo compair = (ServiceDiagInfo)obj;
                    // Only sortOrder takes part in the comparison. Two records with the same
                    // number compare equal even if every other field differs.
                    return this._sortOrder.CompareTo(compair._sortOrder);
                }

            }
            catch (Exception)
            { }

            // Reached when obj is null or not a ServiceDiagInfo, which is then treated as equal to
            // this record.
            return 0;

        }
        #endregion
    }
}
