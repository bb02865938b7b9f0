using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
    public class FulfillmentStepHelper
    {
        public const string cRecipeTaskDVDAuthor = "DVDFulfiller";
        public const string cRecipeTaskCDAuthor = "FinishCDs";
        public const string cRecipeTaskCapture = "Capture";
        public const string cRecipeTaskPreview = "Preview";
        public const string cRecipeTaskPickup = "ReadyPickup";
        public const string cRecipeTaskFilmProcessing = "FilmProcessing";
        public const string cRecipeTaskPackaging = "Packaging";
        public const string cRecipeTaskExport = "Export";
        public const string cRecipeTaskDLSScanning = "DLSFilmScanning";
        public const string cRecipeTaskDLSCapture = "DLSDigitalCapture";
        public const string cRecipeTaskHoldKPKFilmDrop = "HoldKpkFilmDrop";

        // config group and value names
        public const string pathFulfillmentSettings = "FulfillmentSteps";
        public const string valueColumnOrder = "ColumnOrder";
        public const string valueLabelKey = "UILabelKey";
        public const string valueLabelKeySmall = "UILabelKeySmall";
        public const string valueLabelKeyNoHyphen = "UILabelKeyNoHyphen";
        public const string valueEnabled = "Enabled";
        public const string valueTaskName = "RecipeTask";
        public const string valueSpecialIcon = "SpecialIconState";
        public const string valueOutputDevice = "OutputDevice";
        public const string valueRequiresButton = "RequiresButton";
        public const string valueReleaseAlarms = "ReleaseAlarm";
        public const string valueConfirmAlarm = "ConfirmAlarm";
        public const string valueCompleted = "DisplayOnCompleted";
        public const string valueProgress = "DisplayProgress";
        public const string valueCanProgress = "CanDisplayProgress";
        public const string valueProgressMultiplier = "ProgressMultiplier";
        public const string valueAutoReleaseMode = "AutoReleaseMode";
        public const string valuePosterLP = "PosterLP";
        public const string valueEnlargementLPs = "EnlargementLPs";
        public const string valueConfirmLabelKey = "ConfirmLabelKey";        
        public const string valueNeedsMetricTranslation = "NeedsMetricTranslation";
        public const string valueDisableIfDestinationDisabled = "DisableIfDestinationDisabled";
        public const string keyColumns = "Columns";
        public const string keyTasks = "Tasks";
        public const string keyDestinations = "Destinations";
        public const string valueSurfaces = "Surfaces";
        public const string valueCanDisplayOnSimple = "CanDisplayOnSimple";
        public const string valueDisplayOnSimple = "DisplayOnSimple";

        LoggingHelper m_log;
        ArrayList m_arrColumns = new ArrayList();
        
        bool _bIsWidescreen;        
        StringCollection _strDestEnabled; //do lazy loading to prevent the app from crashing if device mgr is not initialized.

        public FulfillmentStepHelper()
        {
            InitFulfillmentStepHelper(false);
        }

        public FulfillmentStepHelper(bool bSimpleMode)
        {
            InitFulfillmentStepHelper(bSimpleMode);
        }

        public void InitFulfillmentStepHelper(bool bSimpleMode)
        {
            try
            {
                m_log = new LoggingHelper("DPSFulfillmentStepHelper");
                
                Rectangle res = Screen.PrimaryScreen.Bounds;
                if (res.Height > 768 && res.Width > 1024)
                {
                    _bIsWidescreen = true;
                }
                SimpleMode = bSimpleMode;
                InitColumnInfo();
            }
            catch (Exception exp)
            {
                m_log.LogErr("Exception occurred in the constructor. {0}", exp.ToString());
            }
        }

        private bool SimpleMode { get; set; }
        
        /// <summary>
        /// Accessor to return the column information from the _arrColumns ArrayList
        /// </summary>
        /// <param name="index">index in the _arrColumns ArrayList</param>
        /// <returns>The ColumnInfo object for the requested column</returns>
        public ColumnInfo GetColumnInfo(int index)
        {
            //bounds check the input index
            if ((0 <= index) && (m_arrColumns.Count > index))
            {
                //jump right to the requested index in the array without a search loop and return the ColumnInfo object.
                return (ColumnInfo)(m_arrColumns[index]);
            }
            //invalid index input - return null
            return null;
        }

        /// <summary>
        /// Accessor to return the column information from the _arrColumns ArrayList
        /// </summary>
        /// <param name="strName">The name of the column to search for in the _arrcolumns ArrayList</param>
        /// <returns>The ColumnInfo object for the requested column name.</returns>
        public ColumnInfo GetColumnInfo(string strName)
        {
            //find the requested column and return the appropriate ColumnInfo object
            for (int i = 0; i < m_arrColumns.Count; i++)
            {
                if (((ColumnInfo)(m_arrColumns[i])).Name.Equals(strName))
                {
                    return (ColumnInfo)(m_arrColumns[i]);
                }
            }
            //Column doesn't exist or isn't configured for display - return null
            return null;
        }
        /// <summary>
        /// Accessor to return the number of columns available to the user to select.
        /// </summary>
        public int NumberOfColumns
        {
            get{return(m_arrColumns.Count);}
        }

        public void InitializeColumnInfo()
        {
            InitColumnInfo();
        }

        /// <summary>
        /// Gets the Enabled value for the specified column
        /// </summary>
        /// <param name="strColumn">This is the name of the column</param>
        /// <returns>The Enabled value for the specified column</returns>
        public bool GetEnabledForColumn(string strColumn)
        {
            try
            {
                return (Cfg.GetBool(pathFulfillmentSettings + @"\" + keyColumns + @"\" + strColumn, valueEnabled));
            }
            catch (Exception exp)
            {
                m_log.LogErr("Exception while getting the Enabled value for column {0}. {1}", strColumn, exp.ToString());
            }
            return false;
        }

        /// <summary>
        /// Sets the Enabled value for a column in the Fulfillment Step configuration file.
        /// </summary>
        /// <param name="strColumn">This is the name of the column</param>
        /// <param name="bEnabled">This is the boolean value of the Enabled setting</param>
        public void SetEnabledForColumn(string strColumn, bool bEnabled)
        {
            try
            {
                Cfg.SetBool(pathFulfillmentSettings + @"\" + keyColumns + @"\" + strColumn, valueEnabled, bEnabled);
                InitColumnInfo();               
            }
            catch (Exception exp)
            {
                m_log.LogErr("Exception while setting Enabled in the fulfillment steps configuration file for column {0}. {1}", strColumn, exp.ToString());
            }
        }

        /// <summary>
        /// Sets the UILabelKey value for a column in the Fulfillment Step configuration file.
        /// </summary>
        /// <param name="strColumn">This is the name of the column</param>
        /// <param name="strValue">This is the value of the UILabelKey</param>
        public void SetUILabelKeyForColumn(string strColumn, string strValue)
        {
            try
            {
                Cfg.SetString(pathFulfillmentSettings + @"\" + keyColumns + @"\" + strColumn, valueLabelKey, strValue);
                InitColumnInfo();
            }
            catch (Exception exp)
            {
                m_log.LogErr("Exception while setting the UILabelKey setting in the fulfillment steps configuration file for column {0}. {1}", strColumn, exp.ToString());
            }
        }

        /// <summary>
        /// Sets the release button value for a column in the Fulfillment Step configuration file.
        /// </summary>
        /// <param name="strColumn">This is the name of the column</param>
        /// <param name="boolValue">This is the value of the Release Button</param>
        public void EnableReleaseButtonForColumn(string strColumn, bool boolValue)
        {
            try
            {
                string dplsReleaseType = Enum.GetName(typeof(DPSReleaseTypes), DPSReleaseTypes.Release);
                Cfg.SetString(pathFulfillmentSettings + @"\" + keyColumns + @"\" + strColumn, valueRequiresButton, boolValue ? dplsReleaseType : "");
                InitColumnInfo();
            }
            catch (Exception exp)
            {
                m_log.LogErr("Exception while setting the EnableReleaseButton setting in the fulfillment steps configuration file for column {0}. {1}", strColumn, exp.ToString());
            }
        }

        private void InitColumnInfo()
        {
            try
            {
                m_arrColumns.Clear();
                _strDestEnabled = null;
                string keyColumnsPath = pathFulfillmentSettings + @"\" + keyColumns;
                string[] arrColumns = Cfg.GetSubKeyNames(keyColumnsPath);

                foreach (string strCol in arrColumns)
                {
                    if (CheckColumnAvailable(keyColumnsPath + @"\" + strCol))
                    {
                        string strDisableDest = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueDisableIfDestinationDisabled);
                        if (strDisableDest == null || strDisableDest.Length <= 0 || IsDestinationEnabled(new string[] { strDisableDest }))
                        {
                            ColumnInfo info = new ColumnInfo();
                            info.Name = strCol;
                            info.Enabled = Cfg.GetBool(keyColumnsPath + @"\" + strCol, valueEnabled);
                            info.ColumnOrder = Cfg.GetInt(keyColumnsPath + @"\" + strCol, valueColumnOrder);
                            info.ReleaseAlarms = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueReleaseAlarms);
                            info.ConfirmAlarm = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueConfirmAlarm);
                            info.DisplayOnCompleted = Cfg.GetBool(keyColumnsPath + @"\" + strCol, valueCompleted);
                            info.CanDisplayProgress = SimpleMode || Cfg.GetBool(keyColumnsPath + @"\" + strCol, valueCanProgress);
                            info.DisplayProgress = SimpleMode || Cfg.GetBool(keyColumnsPath + @"\" + strCol, valueProgress);
                            info.ProgressMultiplier = Cfg.GetDouble(keyColumnsPath + @"\" + strCol, valueProgressMultiplier);
                            info.AutoReleaseMode = Cfg.GetBool(keyColumnsPath + @"\" + strCol, valueAutoReleaseMode);
                            info.PosterLP = Cfg.GetString(keyColumnsPath + @"\" + strCol, valuePosterLP);
                            info.EnlargementLPs = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueEnlargementLPs);
                            info.Surfaces = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueSurfaces);
                            info.ConfirmLabelKey = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueConfirmLabelKey);
                            info.NeedsMetricTranslation = Cfg.GetBool(keyColumnsPath + @"\" + strCol, valueNeedsMetricTranslation);
                            info.LabelKeyNoHyphen = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueLabelKey);
                            info.LabelKey = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueLabelKey);

                            if (!_bIsWidescreen)
                            {
                                string strLabelKeySmall = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueLabelKeySmall);
                                if (strLabelKeySmall != null && strLabelKeySmall.Length > 0)
                                {
                                    info.LabelKey = strLabelKeySmall;
                                }
                            }

                            if (info.LabelKey != null && info.LabelKey.Length > 0)
                            {
                                // get cfg value for releaseType
                                string strReleaseType = Cfg.GetString(keyColumnsPath + @"\" + strCol, valueRequiresButton);
                                if (strReleaseType != null && strReleaseType.Length > 0)
                                {
                                    info.ReleaseType = (DPSReleaseTypes)Enum.Parse(typeof(DPSReleaseTypes), strReleaseType);
                                }

                                // get cfg values for available tasks and add tasks sub key names to array list
                                ArrayList tasks = new ArrayList();
                                string tasksPath = keyColumnsPath + @"\" + strCol + @"\" + keyTasks;
                                string[] subKeys = Cfg.GetSubKeyNames(tasksPath);
                                foreach (string subKey in subKeys)
                                {
                                    string strSubKeyPath = tasksPath + @"\" + subKey;

                                    // add get info on each task and add it to the list of tasks
                                    TaskInfo ti = new TaskInfo();

                                    ti.m_strTaskName = Cfg.GetString(strSubKeyPath, valueTaskName);
                                    if (Cfg.ValueExists(strSubKeyPath, valueSpecialIcon))
                                    {
                                        ti.m_strSpecialIcon = Cfg.GetString(strSubKeyPath, valueSpecialIcon);
                                    }
                                    if (Cfg.ValueExists(strSubKeyPath, valueOutputDevice))
                                    {
                                        ti.m_strOutputDevice = Cfg.GetString(strSubKeyPath, valueOutputDevice);
                                    }

                                    tasks.Add(ti);
                                }
                                info.Tasks = tasks;

                                // get cfg values for available destinations and add destinations sub key names to array list
                                ArrayList destinations = new ArrayList();
                                string destinationsPath = keyColumnsPath + @"\" + strCol + @"\" + keyDestinations;
                                string[] destSubKeys = Cfg.GetSubKeyNames(destinationsPath);
                                foreach (string destSubKey in destSubKeys)
                                {
                                    destinations.Add(destSubKey);
                                }
                                info.Destinations = destinations;

                                // Insert the newly read column into the m_arrColumns array list by column order.
                                // used so when we display the columns we just go in order until we hit a column that is disabled
                                bool bInserted = false;
                                for (int i = 0; i < m_arrColumns.Count; i++)
                                {
                                    if (((ColumnInfo)m_arrColumns[i]).ColumnOrder > info.ColumnOrder)
                                    {
                                        m_arrColumns.Insert(i, info);
                                        bInserted = true;
                                        break;
                                    }
                                }

                                if (!bInserted)
                                {
                                    m_arrColumns.Add(info);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_log.LogErr("Exception occurred while initializing the list of fulfillment step columns. {0}", exp.ToString());
            }
        }

        private bool CheckColumnAvailable(string keyColumnsPath)
        {
            try
            {
                // check the Enabled value for the column
                if (!Cfg.IsValidBool(keyColumnsPath, valueEnabled))
                {
                    return false;
                }
                if (!Cfg.GetBool(keyColumnsPath, valueEnabled))
                {
                    return false;
                }
                if (SimpleMode)
                {
                    if (!Cfg.GetBool(keyColumnsPath, valueCanDisplayOnSimple))
                    {
                        return false;
                    }
                    if (!Cfg.GetBool(keyColumnsPath, valueDisplayOnSimple))
                    {
                        return false;
                    }
                }

                // get list of destinations and if any are enabled, load the column
                string destinationsPath = keyColumnsPath + @"\" + keyDestinations;
                string[] destSubKeys = Cfg.GetSubKeyNames(destinationsPath);
                if (destSubKeys.Length == 0)
                {
                    return true;
                }
                if (IsDestinationEnabled(destSubKeys))
                {
                    return true;
                }
            }
            catch (Exception exp)
            {
                m_log.LogErr("Exception occurred while determining whether or not to display the column {0}. {1}", keyColumnsPath, exp.ToString());
            }
            return false;
        }

        bool IsDestinationEnabled(string[] destinations)
        {
            bool bIsEnabled = false;

            try
            {
                if (_strDestEnabled == null)//lazy loading, because sometimes (ex. start up) device mgr might not be ready yet which causes the app to crash
                {
                    DestinationMgr.Mgr.DestinationEnabled(out _strDestEnabled);
                }

                foreach (string strDestination in destinations)
                {
                    if (_strDestEnabled.Contains(strDestination))
                    {
                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                m_log.LogErr("Exception occurred while determining if destination is enabled. {0}", exp.ToString());
                bIsEnabled = false;
            }
            return bIsEnabled;
        }
    }

    public class TaskInfo
    {
        public TaskInfo()
        {
        }

        public string m_strTaskName = "";
        public string m_strSpecialIcon = "";
        public string m_strOutputDevice = "";
    }
}
