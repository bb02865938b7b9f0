namespace Velneto.PM.ModuleSupport.TopScreenModule
{
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.ModuleMgmt;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    public class TopScreen
    {
        //
        // Summary:
        //     Base constructor.
        private TopScreen()
        {
            _log = new LoggingHelper("TopScreen");
        }

        [XmlRoot("Configuration", Namespace="", IsNullable=true), Serializable]
        public class TopScreenConfiguration
        {
            // Nested Types 
            [Serializable]
            public class DisplayArea
            {
                // Fields

                //
                // Summary:
                //     One time session data
                [XmlElement("OneTimeSessionData")]
                public TopScreen.TopScreenConfiguration.TSSessionData sOneTimeSessionData = new TopScreen.TopScreenConfiguration.TSSessionData();
                //
                // Summary:
                //     Configuration value to describe where to launch the app
                private string sApplicationLaunchButton = "0,0,1,1";
                //
                // Summary:
                //     Text the button should display
                private string sApplicationLaunchButtonText = "";
                //
                // Summary:
                //     Configuration value to describe where to place the launch button
                private string sApplicationLaunchButtonRect = "0,0,1,1";
                //
                // Summary:
                //     Configuration value to describe where to place the launch button text
                private string sApplicationLaunchTextRect = "";
                //
                // Summary:
                //     Configuration value to describe the color of the launch button text
                private string sLaunchTextColor = "";
                //
                // Summary:
                //     Application launch menu
                private string sApplicationLaunchMenu = "";

                // Properties

                //
                // Summary:
                //     Application launch menu
                public string ApplicationLaunchMenu
                {
                    get
                    {
                        return this.sApplicationLaunchMenu;
                    }
                    set
                    {
                        this.sApplicationLaunchMenu = value;
                    }
                }

                //
                // Summary:
                //     Configuration value to describe where to launch the app
                public string ApplicationLaunchButton
                {
                    get
                    {
                        return this.sApplicationLaunchButton;
                    }
                    set
                    {
                        this.sApplicationLaunchButton = value;
                    }
                }

                //
                // Summary:
                //     Configuration value for the text the button should display
                public string ApplicationLaunchButtonText
                {
                    get
                    {
                        return this.sApplicationLaunchButtonText;
                    }
                    set
                    {
                        this.sApplicationLaunchButtonText = value;
                    }
                }

                //
                // Summary:
                //     Configuration value to describe where to place the launch button
                public string ApplicationLaunchButtonRect
                {
                    get
                    {
                        return this.sApplicationLaunchButtonRect;
                    }
                    set
                    {
                        this.sApplicationLaunchButtonRect = value;
                    }
                }

                //
                // Summary:
                //     Configuration value to describe where to place the launch button text
                public string ApplicationLaunchTextRect
                {
                    get
                    {
                        return this.sApplicationLaunchTextRect;
                    }
                    set
                    {
                        this.sApplicationLaunchTextRect = value;
                    }
                }

                //
                // Summary:
                //     Configuration value to describe the color of the launch button text
                public string LaunchTextColor
                {
                    get
                    {
                        return this.sLaunchTextColor;
                    }
                    set
                    {
                        this.sLaunchTextColor = value;
                    }
                }
            }

            [Serializable]
            public class TSSessionData
            {

                //
                // Summary:
                //     preselected product of type name from ProductCatalog
                private string sPreselectedProduct = "";

                //
                // Summary:
                //     Preselected Product - pointer to product type name from Product Catalog
                public string PreselectedProduct
                {
                    get
                    {
                        return this.sPreselectedProduct;
                    }
                    set
                    {
                        this.sPreselectedProduct = value;
                    }
                }
            }

            // Fields

            //
            // Summary:
            //     Cfg for the Upper application display area for this module.
            [XmlElement("Upper")]
            public DisplayArea upper = new DisplayArea();
            //
            // Summary:
            //     Cfg for the Lower application display area for this module.
            [XmlElement("Lower")]
            public DisplayArea lower = new DisplayArea();
        }

        // Fields
        private static TopScreen _officer = null;

        //
        // Summary:
        //     Configuration key for the root node of the configuration values for this
        //     module
        public static readonly string CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES = "TopScreenModuleValues";

        //
        // Summary:
        //     Configuration value for the current location of the promotion materials
        public static readonly string CFG_CURRENT_LOCATION = "CurrentLocation";

        //
        // Summary:
        //     Configuration key - Current MID of Top Screen module when session is activated
        public static readonly string CFG_CURRENT_MID = "CurrentMID";

        //
        // Summary:
        //     Configuration key - Default MID of Top Screen module on PM startup
        public static readonly string CFG_DEFAULT_MID = "DefaultMID";

        //
        // Summary:
        //     Configuration value to describe the application launch menu
        public static readonly string CFG_APP_LAUNCH_MENU = "ApplicationLaunchMenu";

        //
        // Summary:
        //     Configuration value to describe where to launch the app
        public static readonly string CFG_APP_LAUNCH_BTN = "ApplicationLaunchButton";

        //
        // Summary:
        //     Configuration value to describe where to place the launch button
        public static readonly string CFG_APP_LAUNCH_BTN_RECT = "ApplicationLaunchButtonRect";

        //
        // Summary:
        //     Configuration value to describe the text of the launch button
        public static readonly string CFG_APP_LAUNCH_BTN_TEXT = "ApplicationLaunchButtonText";

        //
        // Summary:
        //     Configuration value to describe where to place the launch button text
        public static readonly string CFG_APP_LAUNCH_TEXT_RECT = "ApplicationLaunchTextRect";

        //
        // Summary:
        //     Configuration value to describe the color of the launch button text
        public static readonly string CFG_LAUNCH_TEXT_COLOR = "LaunchTextColor";

        //
        // Summary:
        //     Configuration value to describe the onetime session data
        public static readonly string CFG_ONE_TIME_SESSION_DATA = "OneTimeSessionData";

        //
        // Summary:
        //     Configuration value to describe the location of the upper display area
        public static readonly string CFG_UPPER_LOCATION = "UpperLocation";

        //
        // Summary:
        //     Configuration value to describe the location of the lower display area
        public static readonly string CFG_LOWER_LOCATION = "LowerLocation";

        //
        // Summary:
        //     Configuration value to determine if the top screen is enabled
        public static readonly string CFG_ENABLED = "TopScreenEnabled";

        //
        // Summary:
        //     Default location of the upper display area source material field
        public static readonly string DEFAULT_UPPER_DIR = "Upper";

        //
        // Summary:
        //     Default location of the lower display area source material field
        public static readonly string DEFAULT_LOWER_DIR = "Lower";

        //
        // Summary:
        //     Module File name
        public static string MODULE_CONFIG_FILENAME = "TopConfig.xml";

        //
        // Summary:
        //     Name of the menu manager extension configuration set
        private const string MenuConfigExt = "MenuManagerExtension";

        //
        // Summary:
        //     Logging object.
        private LoggingHelper _log = null;

        //
        // Summary:
        //     Location of Upper and Lower Directorys
        private string DEFAULT_LOC = "C:\\SlideShow";

        //
        // Summary:
        //     File name of TS configuration file for menuing
        private string TS_MODULE_MENU_MGR_EXT_FILENAME = "MenuManagerExtension.xml";

        // Configuration Data

        //
        // Summary:
        //     loaded from top screen module
        private string _upperAppMenu;

        //
        // Summary:
        //     loaded from top screen module
        private string _upperLaunchBtnImageName;

        //
        // Summary:
        //     loaded from top screen module
        private RectangleF _upperLaunchBtnRect;

        //
        // Summary:
        //     loaded from top screen module
        private RectangleF _upperLaunchTextRect;

        //
        // Summary:
        //     Text to display on launch button
        private string _upperLaunchBtnText;

        //
        // Summary:
        //     Text Color
        private Color _upperLaunchTextColor;

        //
        // Summary:
        //     one time session data
        private Dictionary<string, object> _upperOneTimeSettings = new Dictionary<string, object>();

        //
        // Summary:
        //     loaded from top screen module
        private string _lowerAppMenu;

        //
        // Summary:
        //     loaded from top screen module
        private string _lowerLaunchBtnImageName;

        //
        // Summary:
        //     loaded from top screen module
        private string _lowerLaunchBtnText;

        //
        // Summary:
        //     loaded from top screen module
        private RectangleF _lowerLaunchBtnRect;

        //
        // Summary:
        //     loaded from top screen module
        private RectangleF _lowerLaunchTextRect;

        //
        // Summary:
        //     Lower Text Color
        private Color _lowerLaunchTextColor;

        //
        // Summary:
        //     Lower one time session data
        private Dictionary<string, object> _lowerOneTimeSettings = new Dictionary<string, object>();

        private bool _enabled;

        public static TopScreen Officer
        {
            get
            {
                if (TopScreen._officer == null)
                {
                    TopScreen._officer = new TopScreen();
                    TopScreen._officer.Init();
                }
                return TopScreen._officer;
            }

        }

        //
        // Summary:
        //     Performs Initialization for the top screen module
        private void Init()
        {

            //Read Location of Upper and Lower Locations and Populate objects
            string Loc = Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_LOCATION, DEFAULT_LOC);
            if (string.IsNullOrWhiteSpace(Loc))
            {
                _log.LogErr("The path in TopSceenModuleValues is null or empty!");
                Loc = DEFAULT_LOC;
            }

            if (!Directory.Exists(Loc))
            {
                Directory.CreateDirectory(Loc);
            }
            _enabled = Cfg.GetBool(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_ENABLED, true);
            UpdateActivateModuleConfig(Loc, null);
        }

        public void UpdateActivateModuleConfig(string path, string MID)
        {
            _log.LogInfo("UpdateActivateModuleConfig: TopScreen Module path= " + path + " MID=" + MID);

            //Read Config and when successful, overwrite prior location 
            if (ReadTopConfig(path))
            {
                Cfg.SetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_LOCATION, path);
                if (MID != null)
                {
                    Cfg.SetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_MID, MID);
                }
                CopyMenuManagerExtFile(path);
                //reloadMenuManager
                if (File.Exists(PathAccessor.Qualify(Cfg.CfgMgr.GetCfgSetLocation(MenuConfigExt))))
                {
                    Cfg.ReloadConfigSet(MenuConfigExt);
                }
            }
            //failure to locate top config file causes a module activate against the
            //CFG_DEFAULT_MID,
            else
            {
                string defaultMID = Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_DEFAULT_MID, "");
                if (defaultMID != null && defaultMID.Length > 0)
                {
                    ActivateDefault_MID(defaultMID);
                }
            }
        }

        //
        // Summary:
        //     Clears all prior top configuration before attempting to read a new config.
        private void ClearConfig()
        {
            _upperAppMenu = "";
            _upperLaunchBtnText = "";
            _upperLaunchBtnImageName = "";
            _upperLaunchBtnRect = new RectangleF((float)0, (float)0, (float)1, (float)1);
            _upperLaunchTextRect = new RectangleF((float)0, (float)0, (float)1, (float)1);
            _upperLaunchTextColor = Color.Black;
            _upperOneTimeSettings.Clear();

            _lowerAppMenu = "";
            _lowerLaunchBtnText = "";
            _lowerLaunchBtnImageName = "";
            _lowerLaunchBtnRect = new RectangleF((float)0, (float)0, (float)1, (float)1);
            _lowerLaunchTextRect = new RectangleF((float)0, (float)0, (float)1, (float)1);
            _lowerLaunchTextColor = Color.Black;
            _lowerOneTimeSettings.Clear();

        }

        //Summary:
        //     Reads PrintOptions source material settings for this configuration. If top configuration
        //     is pass a value path is ending up empty and error is logged.
        //     
        //
        // Returns:
        //     bool - true if configuration could be found
        public bool ReadTopConfig(string path)
        {

            //Check first to see if there are any supporting files in the root directory of the module.
            if (string.IsNullOrWhiteSpace(path))
            {
                _log.LogWarn("No Top Screen promotion configuration path available.");
                return false;
            }

            string FileName = path + @"\" + MODULE_CONFIG_FILENAME;
            XmlDocument doc = null;

            if (!LoadXMLDoc(FileName, ref doc))
            {
                if (!path.Equals(DEFAULT_LOC))
                {
                    _log.LogErr("Error loading xml document " + FileName);
                }
                return false;
            }
            ClearConfig();

            //read the parameters from the file into configuration objects
            XmlNodeList xmlNodeList;
            XmlNodeList xmlNodeList_2;
            XmlNodeList xmlNodeList2;
            XmlNodeList xmlNodeList2_2;
            string strPath = "//Upper";
            XmlNode node = doc.SelectSingleNode(strPath);
            if (node != null)
            {
                if (node.HasChildNodes)
                {
                    xmlNodeList = node.ChildNodes;
                    foreach (XmlNode node2 in xmlNodeList)
                    {
                        node = node2 as XmlNode;
                        if (node.Name.Equals(CFG_APP_LAUNCH_MENU))
                        {
                            _upperAppMenu = node.InnerText;
                        }
                        else if (node.Name.Equals(CFG_APP_LAUNCH_BTN))
                        {
                            _upperLaunchBtnImageName = node.InnerText;
                        }
                        else if (node.Name.Equals(CFG_APP_LAUNCH_BTN_RECT))
                        {
                            string upperLaunchBtnRect = node.InnerText;
                            try
                            {
                                string[] rectString = upperLaunchBtnRect.Split(',');
                                _upperLaunchBtnRect = new RectangleF(float.Parse(rectString[0], CultureInfo.InvariantCulture), float.Parse(rectString[1], CultureInfo.InvariantCulture), float.Parse(rectString[2], CultureInfo.InvariantCulture), float.Parse(rectString[3], CultureInfo.InvariantCulture));
                            }
                            catch (Exception e)
                            {
                                _log.LogWarn("Could not parse upper top screen button rectangle location: using defaults which is ok (0,0,1,1) " + e.ToString());
                                _upperLaunchBtnRect = new RectangleF((float)0, (float)0, (float)1, (float)1);
                            }
                        }
                        else if (node.Name.Equals(CFG_APP_LAUNCH_BTN_TEXT))
                        {
                            _upperLaunchBtnText = node.InnerText;
                        }
                        else if (node.Name.Equals(CFG_LAUNCH_TEXT_COLOR))
                        {
                            try
                            {
                                _upperLaunchTextColor = Color.FromName(node.InnerText);
                            }
                            catch (Exception e)
                            {
                                _log.LogWarn("Exception getting upper launch text color from" + node.InnerText + " :using black " + e.ToString());
                                _upperLaunchTextColor = Color.Black;
                            }
                        }
                        else if (node.Name.Equals(CFG_APP_LAUNCH_TEXT_RECT))
                        {
                            string upperLaunchTextRect = node.InnerText;
                            try
                            {
                                string[] rectString = upperLaunchTextRect.Split(',');
                                _upperLaunchTextRect = new RectangleF(float.Parse(rectString[0], CultureInfo.InvariantCulture), float.Parse(rectString[1], CultureInfo.InvariantCulture), float.Parse(rectString[2], CultureInfo.InvariantCulture), float.Parse(rectString[3], CultureInfo.InvariantCulture));
                            }
                            catch (Exception et)
                            {
                                _log.LogWarn("Exception parsing upper top screen button text rectangle location: using (0,0,1,1) " + et.ToString());
                                _upperLaunchTextRect = new RectangleF((float)0, (float)0, (float)1, (float)1);
                            }

                        }
                        else if (node.Name.Equals(CFG_ONE_TIME_SESSION_DATA))
                        {
                            xmlNodeList_2 = node.ChildNodes;
                            foreach (XmlNode node3 in xmlNodeList_2)
                            {
                                _upperOneTimeSettings.Add(node3.Name, node3.InnerText);
                            }


                        }
                        else
                        {
                            _log.LogErr("Error unknown top screen config.");
                        }
                    }
                }
                //read lower screen values 
            }
            strPath = "//Lower";
            node = doc.SelectSingleNode(strPath);
            if (node != null)
            {
                if (node.HasChildNodes)
                {
                    xmlNodeList2 = node.ChildNodes;
                    foreach (XmlNode node4 in xmlNodeList2)
                    {
                        node = node4 as XmlNode;
                        if (node.Name.Equals(CFG_APP_LAUNCH_MENU))
                        {
                            _lowerAppMenu = node.InnerText;
                        }
                        else if (node.Name.Equals(CFG_APP_LAUNCH_BTN))
                        {
                            _lowerLaunchBtnImageName = node.InnerText;
                        }
                        else if (node.Name.Equals(CFG_LAUNCH_TEXT_COLOR))
                        {
                            try
                            {
                                _lowerLaunchTextColor = Color.FromName(node.InnerText);
                            }
                            catch (Exception e)
                            {
                                _log.LogWarn("Exception getting lower launch text color from:" + node.InnerText + " :using black " + e.ToString());
                                _lowerLaunchTextColor = Color.Black;
                            }
                        }
                        else if (node.Name.Equals(CFG_APP_LAUNCH_BTN_RECT))
                        {
                            string strLowerLaunchBtnRect = node.InnerText;
                            try
                            {
                                string[] rectString = strLowerLaunchBtnRect.Split(',');
                                _lowerLaunchBtnRect = new RectangleF(float.Parse(rectString[0], CultureInfo.InvariantCulture), float.Parse(rectString[1], CultureInfo.InvariantCulture), float.Parse(rectString[2], CultureInfo.InvariantCulture), float.Parse(rectString[3], CultureInfo.InvariantCulture));
                            }
                            catch (Exception e)
                            {
                                _log.LogWarn("Could not lower top screen button rectangle location: using defaults which is ok (0,0,1,1) " + e.ToString());
                                _lowerLaunchBtnRect = new RectangleF((float)0, (float)0, (float)1, (float)1);
                            }
                        }
                        else if (node.Name.Equals(CFG_APP_LAUNCH_BTN_TEXT))
                        {
                            _lowerLaunchBtnText = node.InnerText;
                        }
                        else if (node.Name.Equals(CFG_APP_LAUNCH_TEXT_RECT))
                        {
                            string lowerLaunchTextRect = node.InnerText;
                            try
                            {
                                string[] rectString = lowerLaunchTextRect.Split(',');
                                _lowerLaunchTextRect = new RectangleF(float.Parse(rectString[0], CultureInfo.InvariantCulture), float.Parse(rectString[1], CultureInfo.InvariantCulture), float.Parse(rectString[2], CultureInfo.InvariantCulture), float.Parse(rectString[3], CultureInfo.InvariantCulture));
                            }
                            catch (Exception el)
                            {
                                _log.LogWarn("Exception parsing lower top screen button text rectangle location: using (0,0,1,1) " + el.ToString());
                                _lowerLaunchTextRect = new RectangleF((float)0, (float)0, (float)1, (float)1);
                            }

                        }
                        else if (node.Name.Equals(CFG_ONE_TIME_SESSION_DATA))
                        {
                            xmlNodeList2_2 = node.ChildNodes;
                            foreach (XmlNode node5 in xmlNodeList2_2)
                            {
                                _lowerOneTimeSettings.Add(node5.Name, node5.InnerText);
                            }

                        }
                        else
                        {
                            _log.LogErr("Error unknown top screen config.");
                        }
                    }

                }
            }
            return true;
        }

        private bool LoadXMLDoc(string filename, ref XmlDocument doc)
        {
            bool retflag = false;
            doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(filename))
            {
                try
                {
                    doc.Load(filename);
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception loading XML document: " + e.ToString());
                    return retflag;
                }
                retflag = true;
            }
            return retflag;
        }

        public void ResetToCurrentLocation()
        {
            Cfg.SetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_LOCATION, DEFAULT_LOC);
            Cfg.SetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_MID, "");
            ClearConfig();
        }

        public void UpdateTopScreenModule()
        {
            bool doSavePartial = false;
            ModuleMgr.Update(TopScreenModule.MY_TYPE, out doSavePartial);
        }

        //Summary:
        //     At app start up, the Topscreen module should be one of the active modules 
        //     independent of downloading updates. This method goes out and gets module status
        //     from the current collection and compares it to the default module ID as set in
        //     config.  If the two are not equal, an attempt to deactivate TS module and activate
        //     the default module is made using ActivateTopScreen()
        //     message.
        //
        //Param:
        //     defaultMID -- Default module id - from pm configuration (Active_MediaSource.MID)
        public void ActivateDefault_MID(string defaultMID)
        {
            ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.ACTIVE, TopScreenModule.MY_TYPE, out List<IModule> modColl);

            if (!string.IsNullOrEmpty(defaultMID))
            {
                if (modColl != null)
                {
                    if (modColl.Count == 1 && modColl[0].ModuleData.MID.Equals(defaultMID))
                    {
                        //do nothing because be believe the current setting as detected in modColl is correct
                        _log.LogInfo("TopScreen ActivateDefault_MID - saved setting already active.");
                    }
                    else
                    {
                        //there is one and it is not our perfered setting so activate it and aceept the perfered settings outcome.
                        AttemptToActivateMID(defaultMID, "");
                    }
                }
                else
                {
                    _log.LogInfo("TopScreen - no default module found");
                }
            }
            else
            {
                //We get here if the top screen module has never been activated in this machine.
                //if the module has been activated or it is currently in a cancelled state (as noted
                //below) then try to reactivate the current module from the saved file configuration.
                _log.LogInfo("TopScreen - No Default Module ID.");
                try
                {
                    if (modColl != null && modColl.Count == 1)
                    {
                        ModuleMgr.Reload(TopScreenModule.MY_TYPE);
                    }
                }
                catch (Exception e)
                {
                    //When we init the TS module and there is no TS configured we are seeing cancelled modules getting into the
                    //TS module collection...i dont get it but in defense against it i added a try catch and log the error.
                    _log.LogErr("Saved top screen module null. Exception trying to reactivate currently active module. " + e.ToString());
                }
            }
        }

        //Summary:
        //     At app start up, the Topscreen module MID should be loaded from the config and attempted to be
        //     activated if it is not already active.  This method goes out and gets module status
        //     from the current collection and compares it to the saved current module ID as set in
        //     the TS module.  If the two are not equal, an attempt to deactivate TS module and activate
        //     the module ID as specified in settings is made using AttemptToActivateMID()
        //     message.
        public void LoadSettingsAttemptToActivateCURRENT_MID()
        {
            string savedMID = Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_MID);
            ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.ACTIVE, TopScreenModule.MY_TYPE, out List<IModule> modColl);

            if (!string.IsNullOrEmpty(savedMID))
            {
                if (modColl != null)
                {
                    if (modColl.Count == 1 && modColl[0].ModuleData.MID.Equals(savedMID))
                    {
                        //do nothing because be believe the current setting as detected in modColl is correct
                        _log.LogInfo("TopScreen - LoadSettingsAttemptToActivateCURRENT_MID - saved setting already active.");
                    }
                    else
                    {
                        //there is one and it is not our perfered setting so activate it and aceept the perfered settings outcome.
                        string currentlyActiveMID = "";
                        if (modColl.Count >= 1)
                        {
                            currentlyActiveMID = modColl[0].ModuleData.MID;
                        }
                        AttemptToActivateMID(savedMID, currentlyActiveMID);
                    }
                }
                else
                {
                    _log.LogInfo("TopScreen - LoadSettingsAttemptToActivateCURRENT_MID - found " + ((modColl == null) ? "" : modColl.Count.ToString()));
                }
            }
            else
            {
                //We get here if the top screen module has never been activated in this machine.
                //if the module has been activated or it is currently in a cancelled state (as noted
                //below) then try to reactivate the current module from the saved file configuration.
                _log.LogInfo("TopScreen - No Active Module MID.  No attempt made to activate saved setting.");
                try
                {
                    if (modColl != null && modColl.Count == 1)
                    {
                        ModuleMgr.Reload(TopScreenModule.MY_TYPE);
                    }
                }
                catch (Exception e)
                {
                    //When we init the TS module and there is no TS configured we are seeing cancelled modules getting into the
                    //TS module collection...i dont get it but in defense against it i added a try catch and log the error.
                    _log.LogErr("Saved top screen module null. Exception trying to reactivate currently active module. " + e.ToString());
                }
            }
        }

        //Summary:
        //     Attempts to activate a new top-screen MID whose setting is determined either
        //     from the saved configuration for the MID or from the default module loaded at app
        //     start up. If it fails, an attempt to reactivate the given top screen throuigh the
        //     ActivateTopScreen message is made with the previously active module.  If no 
        //     previously active module was detected, no action is taken.
        //
        // Param:
        //     newActiveMID -- MID string of the Module to activate.
        //
        private void AttemptToActivateMID(string newActiveMID, string previouslyActiveMID)
        {
            List<IModule> modColl = null;
            bool fActivateSuccess = false;

            fActivateSuccess = ActivateTopScreen(newActiveMID);

            if (!fActivateSuccess)
            {
                _log.LogErr("Attempt to activate saved top screen module failed.  Activate previously active top screen.");
                if (!string.IsNullOrEmpty(previouslyActiveMID))
                {
                    ActivateTopScreen(previouslyActiveMID);
                    ModuleMgr.Reload(TopScreenModule.MY_TYPE);
                }
            }
            else
            {
                ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.ACTIVE, TopScreenModule.MY_TYPE, out modColl);
                if (modColl != null)
                {
                    if (modColl.Count == 1)
                    {
                        if (!modColl[0].ModuleData.MID.Equals(newActiveMID))
                        {
                            _log.LogErr("Attempt to activate saved top screen setting ok, but correct module not active.");
                        }
                    }
                }
            }

        }


        //Summary:
        //     TopScreen module needs some extra work to be done on activate module - this method does that work
        //     Basically handles the set up of the associate schedules for the top screen modul item
        //     
        // Returns:
        //     bool true if successful.
        private bool ActivateTopScreen(string MID)
        {
            bool fStatus = true;
            List<IModule> modColl = null;
            try
            {
                //make sure the module exits
                if (!ModuleHelper.Instance.ModuleIDExists(TopScreenModule.MY_TYPE, MID))
                {
                    _log.LogErr("ActivateTopScreen for " + MID + " not attempted. Module does not exist.");
                    return false;
                }

                ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.CANCELED, TopScreenModule.MY_TYPE, out modColl);

                foreach (IModule mod in modColl)
                {
                    List<ModuleItem> ic = mod.ModuleData.ModuleItems;
                    if (mod.ModuleData.MID.Equals(MID))
                    {
                        foreach (ModuleItem item in ic)
                        {
                            if (item.ScheduleItem.DeactivationDate == null || item.ScheduleItem.DeactivationDate.Equals(""))
                            {
                                item.ScheduleItem.DeactivationAction = SharedModuleStatics.ModuleActionType.Activate_no_expire_2;
                            }
                            else
                            {
                                item.ScheduleItem.DeactivationAction = SharedModuleStatics.ModuleActionType.Activate_with_expire_3;
                            }
                        }
                    }
                    else
                    {
                        foreach (ModuleItem item in ic)
                        {
                            item.ScheduleItem.DeactivationAction = SharedModuleStatics.ModuleActionType.Cancel__1;
                        }
                    }
                }
                //We have changed the module state directly which is bad practice. We should be using schedule in an offline state.
                bool doSavePartial = false;
                ModuleMgr.Update(TopScreenModule.MY_TYPE, out doSavePartial);
            }
            catch (Exception)
            {
                fStatus = false;
                _log.LogErr("Exception trying to activate top screen module (" + MID + ")");
            }
            return fStatus;
        }

        //
        // Summary:
        //     Returns the path to the button image for the upper screen app launch button.
        //     If the image for this button cannot be found, null is returned.
        //
        // Returns:
        //     string - full path to the button image for the upper app launch hot spot
        public string UpperAppButtonImagePath()
        {
            string locationPath = Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_LOCATION);
            string imgPath = locationPath + "\\" + _upperLaunchBtnImageName;
            if (File.Exists(imgPath))
            {
                return imgPath;
            }
            else
            {
                _log.LogErr("No image for upper application hot spot button found for " + imgPath);
                return null;
            }
        }

        //
        // Summary:
        //     Returns the path to the button image for the lower screen app launch button.
        //     If the image for this button cannot be found, null is returned.
        //
        // Returns:
        //     string - full path to the button image for the lower app launch hot spot
        public string LowerAppButtonImagePath()
        {
            string locationPath = Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_LOCATION);
            string imgPath = locationPath + "\\" + _lowerLaunchBtnImageName;
            if (File.Exists(imgPath))
            {
                return imgPath;
            }
            else
            {
                _log.LogErr("No image for lower application hot spot button found for " + imgPath);
                return null;
            }
        }

        //
        // Summary:
        //     Returns the full path to upper hardware screen.
        public string UpperTopLevelLocation
        {
            get
            {
                string path = null;
                if (IsEnabled)
                {
                    path = Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_LOCATION, DEFAULT_LOC);
                    if (path.Equals(""))
                    {
                        path = DEFAULT_LOC;
                    }
                }
                else
                {
                    path = DEFAULT_LOC;
                }
                path = path + @"\" + Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_UPPER_LOCATION, DEFAULT_UPPER_DIR);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                else if (Directory.Exists(path + @"\" + Languages.Current))
                {
                    path = path + @"\" + Languages.Current;
                }
                return path;
            }
        }

        //
        // Summary:
        //     Returns the full path to lower hardware screen.
        public string LowerTopLevelLocation
        {
            get
            {
                string path = null;
                if (IsEnabled)
                {
                    path = Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_CURRENT_LOCATION, DEFAULT_LOC);
                    if (path.Equals(""))
                    {
                        path = DEFAULT_LOC;
                    }
                }
                else
                {
                    path = DEFAULT_LOC;
                }
                path = path + @"\" + Cfg.GetString(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_LOWER_LOCATION, DEFAULT_LOWER_DIR);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                else if (Directory.Exists(path + @"\" + Languages.Current))
                {
                    path = path + @"\" + Languages.Current;
                }
                return path;
            }

        }

        //
        // Summary:
        //     This the menuing element that should be launched when the app button is selected.
        public string LowerApplicationLaunchMenu
        {
            get
            {
                return _lowerAppMenu;
            }
        }

        //
        // Summary:
        //     This collection of name -> value pair parameters are used for initial operation
        //     session data.
        public Dictionary<string, object> LowerApplicationOneTimeSettings
        {
            get
            {
                return new Dictionary<string, object>(_lowerOneTimeSettings);
            }
        }

        //
        // Summary:
        //     This the menuing element that should be launched when the app button is selected.
        public string UpperApplicationLaunchMenu
        {
            get
            {
                return _upperAppMenu;
            }
        }

        //
        // Summary:
        //     Describes where the upper app launch buttons rectangle is on the upper screen.
        public RectangleF UpperLaunchBtnRect
        {
            get
            {
                return _upperLaunchBtnRect;
            }
        }

        //
        // Summary:
        //     Describes where the upper app launch buttons text is on the upper screen.
        public RectangleF UpperLaunchTextRect
        {
            get
            {
                return _upperLaunchTextRect;
            }
        }

        //
        // Summary:
        //     This collection of name -> value pair parameters are used for initial operation
        //     session data.
        public Dictionary<string, object> UpperApplicationOneTimeSettings
        {
            get
            {
                return new Dictionary<string, object>(_upperOneTimeSettings);
            }
        }

        //
        // Summary:
        //     Whether the top screen is enabled
        public bool IsEnabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                Cfg.SetBool(CFG_ROOT_KEY_TOP_SCREEN_MODULE_VALUES, CFG_ENABLED, value);
                _enabled = value;
            }
        }

        //Summary:
        //     Describes the text to be displayed on the upper launch button.
        public string UpperApplicationLaunchText
        {
            get
            {
                return _upperLaunchBtnText;
            }
        }

        //Summary:
        //     Describes the color of the upper launch button text.
        public Color UpperLaunchTextColor
        {
            get
            {
                return _upperLaunchTextColor;
            }
        }

        //Summary:
        //     Describes the text to be displayed on the lower launch button.
        public string LowerApplicationLaunchText
        {
            get
            {
                return _lowerLaunchBtnText;
            }
        }

        //Summary:
        //     Describes the color of the Lower launch button text.
        public Color LowerLaunchTextColor
        {
            get
            {
                return _lowerLaunchTextColor;
            }
        }

        //
        // Summary:
        //     Describes where the lower app launch buttons rectangle is on the lower screen.
        public RectangleF LowerLaunchBtnRect
        {
            get
            {
                return _lowerLaunchBtnRect;
            }
        }

        //
        // Summary:
        //     Describes where the lower app launch buttons text is on the lower screen.
        public RectangleF LowerLaunchTextRect
        {
            get
            {
                return _lowerLaunchTextRect;
            }
        }

        private bool CopyMenuManagerExtFile(string sourcePath)
        {
            bool fSuccess = false;
            try
            {
                string menuMgrCfgFileLoc = sourcePath + @"\" + TS_MODULE_MENU_MGR_EXT_FILENAME;
                string fileMgrCfgFileLoc = PathAccessor.Qualify(Cfg.CfgMgr.GetCfgSetLocation(MenuConfigExt));

                //Reset the read-only file attribute ignored off if set.
                bool fReadOnly = File.Exists(fileMgrCfgFileLoc) && (File.GetAttributes(fileMgrCfgFileLoc) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                if (fReadOnly)
                {
                    File.SetAttributes(fileMgrCfgFileLoc, File.GetAttributes(fileMgrCfgFileLoc) & ~FileAttributes.ReadOnly);
                }

                //Delete the target file if it exists. pretty straight forward.
                if (File.Exists(fileMgrCfgFileLoc))
                {
                    File.Delete(fileMgrCfgFileLoc);
                }

                // Open a source file that exists on the module's self
                // Read its contents and then write out the target file.
                if (File.Exists(menuMgrCfgFileLoc))
                {
                    string context = File.ReadAllText(menuMgrCfgFileLoc);
                    using (FileStream mgmtExtFileStream = File.Create(fileMgrCfgFileLoc, context.Length, FileOptions.WriteThrough))
                    using (StreamWriter fileWriter = new StreamWriter(mgmtExtFileStream))
                    {
                        fileWriter.Write(context);
                    }
                }
                fSuccess = true;
            }
            catch (Exception e)
            {
                _log.LogErr("Could not copy Top Screen module item menu manager extension file! " + e.ToString());
            }

            return fSuccess;
        }

        //
        // Summary:
        //     Does the TS specific menu parent node config file exists.
        public bool ExtConfigFileExists()
        {
            string fileLoc = PathAccessor.Qualify(Cfg.CfgMgr.GetCfgSetLocation(MenuConfigExt));
            if (File.Exists(fileLoc))
            {
                return true;
            }
            return false;
        }

        //
        // Summary:
        //     Utility function kept explicitly for the Module Manager team...
        public void WriteXMLDoc(string path)
        {
            try
            {
                TopScreen.TopScreenConfiguration tsIS = new TopScreen.TopScreenConfiguration();

                XmlSerializer s = new XmlSerializer(typeof(TopScreen.TopScreenConfiguration));
                string target = Path.Combine(path, MODULE_CONFIG_FILENAME);
                TextWriter w = new StreamWriter(target);
                s.Serialize(w, tsIS);
                w.Close();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception creating top screen configuration file. " + e.ToString());
            }
        }

        public void DeserializeMe(string filename, string f2)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            XmlNodeReader nodeReader = new XmlNodeReader(doc.DocumentElement);
            XmlSerializer s = new XmlSerializer(typeof(TopScreen.TopScreenConfiguration));
            Object myObject = s.Deserialize(nodeReader);
            TopScreen.TopScreenConfiguration settings = (TopScreen.TopScreenConfiguration)myObject;
            settings.upper.sOneTimeSessionData.PreselectedProduct = "4x6";

            TextWriter w = new StreamWriter(f2);
            s.Serialize(w, settings);
            w.Close();
        }
    }
}
