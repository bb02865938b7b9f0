using System;
using System.Collections;
using System.Xml;
using System.IO;
using Microsoft.Win32;

/*
 * File:  UserModeSettingsConverter.cs
 *
 * Description: Responsible for converting the 5.2 Usermode.xml file into the G4
 * UserModesSetting.xml configuration file.  This responsibility has two main components::
 *   1:  Converting the Usermode settings from the 5.2 XML file into 
 *       the G4 XML file.
 *   2:  Converting non-database associated Usermode settings from the 
 *       registry into the appropriate G4 XML tags.
 * 
 * NOTE:  The current implementation assumes that all custom settings for a usermode
 * have not been overwritten.  If custom settings in other modes are enabled or disabled,
 * these changes will NOT be reflected in the G4 configuration file. 
 * */

namespace Velneto.PM.PlatformConversionModule
{
    public class UserModeSettingsConverter
    {
        public UserModeSettingsConverter()
        {
            InitG4UsermodeSettings();
        }


        // Define a small class to prevent false lock contention 
        // from class-wide objects.
        private static readonly ConversionSupport.Padlock padlock =
            new ConversionSupport.Padlock();

        private static UserModeSettingsConverter _userModeConv = null;

        public static UserModeSettingsConverter Instance
        {
            get
            {
                // Lazy initialization with locking
                lock (padlock)
                {                    
                    if (_userModeConv == null)
                    {
                        _userModeConv = new UserModeSettingsConverter();
                    }
                }
                return _userModeConv;
            }
        }

        // Holds the registry usermode keys that have a 1:1 mapping to the
        // G4 XML equivalent
        private Hashtable usermodeSettingsLUT = new Hashtable();
        // Modeless settings enabled/disabled for all usermodes
        private Hashtable ModelessSettingsLUT = new Hashtable();
        // Settings hidden from the user 
        private Hashtable HiddenSettingsLUT = new Hashtable();

        // Mapping of 5.2 Usermode To G4 Usermodes
        private Hashtable usermodeNameLUT = new Hashtable();


        /* Converts the contents of the Registry and 5.2 XML file
         * into the G4 Usermode settings file. */
        public XmlDocument SaveUserModeSettings(XmlDocument configFile)
        {
            try
            {
                Initialize(configFile);

                if (_usermodeDestFilename == null)
                {
                    return ConversionSupport.createErrorDoc("Filename Not Defined", "The Usermode destination filename is not defined yet");
                }

                Hashtable usermodeSettings = new Hashtable();
                Hashtable runtimeSettings = new Hashtable();
                String currentMode = RegistryAccessor.GetValue(USERMODE_RUNTIME, "currentMode");
                if (currentMode != null)
                {
                    // Default User Mode
                    runtimeSettings["Current User Mode"] = usermodeNameLUT[currentMode];
                    usermodeSettings["UserModeRuntime\\Settings"] = runtimeSettings;
                }

                // Modeless Settings
                Hashtable modelessSettings = ParseUsermodeSettings(ModelessSettingsLUT, currentMode);

                String branding = RegistryAccessor.GetValue(PLATFORM, "Branding");
                if (branding != null)
                {
                    modelessSettings["UM_KPT_BRANDING_ENABLED"] = (branding.ToLower() == "none" || branding.ToLower() == "false") ? "False" : "True";
                }

                if (modelessSettings.Count > 0)
                {
                    usermodeSettings["UserModeRuntime\\Settings\\Modeless"] = modelessSettings;
                }

                // Hidden settings (not shown in usermode screen)
                Hashtable hiddenSettings = ParseUsermodeSettings(HiddenSettingsLUT, currentMode);

                // CopyrightXK LOL is special because 1 = NOT ENABLED in 5.2
                String copyrightScreenEnabled = RegistryAccessor.GetValue(USERMODE_REGISTER + "\\CopyrightXK LOL Screen Enabled", "Enabled");
                if (copyrightScreenEnabled != null)
                {
                    hiddenSettings["UM_SHOW_LIABILITY"] = (Int32.Parse(copyrightScreenEnabled) == 1) ? "False" : "True";
                }

                if (hiddenSettings.Count > 0)
                {
                    usermodeSettings["UserModeRuntime\\Settings\\Hidden"] = hiddenSettings;
                }

                // Mode1 Settings
                Hashtable usermodeSettingsTemp = ParseUsermodeSettings(usermodeSettingsLUT, "Mode1");
                if (usermodeSettingsTemp.Count > 0)
                {
                    usermodeSettings["UserModeRuntime\\Settings\\one"] = usermodeSettingsTemp;
                }

                // Mode2 Settings
                usermodeSettingsTemp = ParseUsermodeSettings(usermodeSettingsLUT, "Mode2");
                if (usermodeSettingsTemp.Count > 0)
                {
                    usermodeSettings["UserModeRuntime\\Settings\\two"] = usermodeSettingsTemp;
                }

                // SelfAssist Settings
                usermodeSettingsTemp = ParseUsermodeSettings(usermodeSettingsLUT, "SelfAssist");
                if (usermodeSettingsTemp.Count > 0)
                {
                    usermodeSettings["UserModeRuntime\\Settings\\self-assist"] = usermodeSettingsTemp;
                }

                if (usermodeSettings.Count > 0)
                {
                    // Initialize XmlSupport
                    XmlSupport.Initialize(XmlSupport.FileTypes.CfgExport, _usermodeDestFilename);

                    // Save the Usermode settings to the destination file
                    XmlSupport.Save(usermodeSettings, _usermodeDestFilename);
                }

                return null;
            }
            catch (Exception)
            {
                return ConversionSupport.createErrorDoc("Exception Thrown", "Exception Thrown in retrieving Usermode Settings.  Could not complete conversion.");
            }
        }

        // Holds the full pathname to the destination file
        private string _usermodeDestFilename;

        // Regkeys of interest to the usermode settings
        private readonly String USERMODE_RUNTIME = @"Setup\UserModes_Runtime";
        private readonly String USERMODE_REGISTER = @"Setup\UserModes_Register";
        private readonly String PLATFORM = @"Setup\Platform";


        // Initializes the Usermode Settings Converter
        private bool m_Initialized = false;

        public void Initialize(XmlDocument configFile)
        {
            if(!m_Initialized)
            {
                _usermodeDestFilename = Path.Combine(ConversionSupport.ConfigFind(configFile, "TargetPath"),
                            ConversionSupport.ConfigFind(configFile, "UsermodeFilename"));
                m_Initialized = true;
            }
        }


        /* Initializes the <Key, Value> mapping between the 5.2 usermode settings
         * name and the equivalent G4 name. */
        private void InitG4UsermodeSettings()
        {
            usermodeSettingsLUT["UM_BATCHA6_APP_ENABLED"] = "BatchA6 Enabled";

            usermodeSettingsLUT["UM_BATCHDLS_APP_ENABLED"] = "BatchDLS Enabled";

            usermodeSettingsLUT["UM_BORDERS_APP_ENABLED"] = "Borders App Enabled";

            usermodeSettingsLUT["UM_CALENDARS_APP_ENABLED"] = "Calendars App Enabled";

            usermodeSettingsLUT["UM_GREETING_CARDS_APP_ENABLED"] = "Greeting Cards App Enabled";

            usermodeSettingsLUT["UM_INVITATIONS_APP_ENABLED"] = "Invitations App Enabled";

            usermodeSettingsLUT["UM_PHOTO_ID_APP2_ENABLED"] = "Photo ID2 App Enabled";

            usermodeSettingsLUT["UM_PHOTO_ID_APP2_DLS_ENABLED"] = "Photo ID2 DLS App Enabled";

            usermodeSettingsLUT["UM_BATCHMI_APP_ENABLED"] = "Prints From Camera Phone";

            usermodeSettingsLUT["UM_BATCHMI_DLS_APP_ENABLED"] = "Prints From Camera Phone";

            Hashtable scan2Print = new Hashtable();
            scan2Print["Quick8x10App"] = "Quick 8x10 App Enabled";
            scan2Print["Shoebox"] = "ShoeBox Scanning Enabled";
            scan2Print["SimplePrints"] = "Simple Prints App Enabled";
            usermodeSettingsLUT["UM_SCAN2PRINT_APP_ENABLED"] = scan2Print;

            usermodeSettingsLUT["UM_SCAN2PRINT_DLS_APP_ENABLED"] = "Simple Prints App Enabled";

            usermodeSettingsLUT["UM_BATCHCRIB_APP_ENABLED"] = "BatchCribA6 App Enabled";

            usermodeSettingsLUT["UM_WPCD_PICTURE_CD_OUTPUT_ENABLED"] = "Write Picture CD Enabled";

            usermodeSettingsLUT["UM_WRITE_HARD_DISK_APP_ENABLED"] = "Write to Picture Exchange App Enabled";

            usermodeSettingsLUT["UM_WRITE1TOFLOPPY_APP_ENABLED"] = "Write1toFloppy App Enabled";

            usermodeSettingsLUT["UM_WRITE5TOFLOPPY_APP_ENABLED"] = "Write5toFloppy App Enabled";

            usermodeSettingsLUT["UM_FILM_DROP_APP_ENABLED"] = "Enable Film Drop Off Application";

            usermodeSettingsLUT["UM_AUTO_ENHANCE_ENABLED"] = "Auto-Enhance Enabled";

            usermodeSettingsLUT["UM_EDIT_ADD_BORDER_ENABLED"] = "Edit_Add_Border";

            usermodeSettingsLUT["UM_EDIT_BRITCONT_ENABLED"] = "Edit_BritCont";

            usermodeSettingsLUT["UM_EDIT_COLOR_ENABLED"] = "Edit_Color";

            usermodeSettingsLUT["UM_EDIT_COLOR_RESTORE_ENABLED"] = "Edit_Color_Restore";

            usermodeSettingsLUT["UM_EDIT_REDEYE_ENABLED"] = "Edit_Redeye";

            usermodeSettingsLUT["UM_EDIT_SEPIA_ENABLED"] = "Edit_Sepia";

            usermodeSettingsLUT["UM_EDIT_ZOOMCROP_ENABLED"] = "Edit_ZoomCrop";

            usermodeSettingsLUT["UM_EDIT_TEXT_ENABLED"] = "Edit_Text";


            ModelessSettingsLUT["UM_BLUETOOTH_INPUT_ENABLED"] = "Bluetooth Input Enabled";

            ModelessSettingsLUT["UM_CAMCARD_INPUT_ENABLED"] = "Camera Card Input Enabled";

            ModelessSettingsLUT["UM_CD_INPUT_ENABLED"] = "CD Input Enabled";

            ModelessSettingsLUT["UM_FLOPPY_INPUT_ENABLED"] = "Floppy Input Enabled";

            ModelessSettingsLUT["UM_READ_HARD_DISK_ENABLED"] = "Read from Picture Exchange Enabled";

            ModelessSettingsLUT["UM_PRINTSCAN_INPUT_ENABLED"] = "Scanner Input Enabled";

            ModelessSettingsLUT["UM_IRDA_INPUT_ENABLED"] = "IRDA Input Enabled";

            ModelessSettingsLUT["UM_USB_FLASHDRIVE_INPUT_ENABLED"] = "USB Flash Drive Enabled";

            ModelessSettingsLUT["UM_COPYRIGHT_SCREEN_ENABLED"] = "Copyright Screen Enabled";

            ModelessSettingsLUT["UM_SHOW_LIABILITY"] = "CopyrightXK LOL Screen Enabled";

            ModelessSettingsLUT["UM_LANGUAGE_SCREEN_ENABLED"] = "CopyrightZZ Language Screen Enabled";

            ModelessSettingsLUT["UM_DPOF_ENABLED"] = "DPOF Enabled";

            ModelessSettingsLUT["UM_PRINT_JOB_OVERLAP_ENABLED"] = "Print Job Overlap";

            ModelessSettingsLUT["UM_INLINE_ENLARGMENTS_UPSELL_ENABLED"] = "Enable Inline Enlargements Upsell";

            ModelessSettingsLUT["UM_INLINE_CD_UPSELL_ENABLED"] = "Enable Inline CD Upsell";

            ModelessSettingsLUT["UM_PRINT_TO_PRINT_PRICING_ENABLED"] = "Enable Print-To-Print Pricing";

            ModelessSettingsLUT["UM_LAB_MANAGER_ENABLED"] = "Enable Lab Manager";

            ModelessSettingsLUT["UM_SCANNER_DRAWER_ENABLED"] = "Enable Print Scanner in Drawer";

            ModelessSettingsLUT["UM_BURN_KPCD_ON_DLS_ENABLED"] = "Enable Velneto PictureCD Creation on DLS";

            

            usermodeNameLUT["Mode1"] = "one";
            usermodeNameLUT["Mode2"] = "two";
            usermodeNameLUT["SelfAssist"] = "self-assist";
        }


        // Retrieves the usermode settings from the registry and assigns them to the appropriate G4 tag
        private Hashtable ParseUsermodeSettings(Hashtable source, String mode)
        {
            if (mode == null)
            {
                return Hashtable.Synchronized(new Hashtable());
            }
            String keypath = Path.Combine(USERMODE_RUNTIME, mode);
            // THIS IS A THREAD SAFE COLLECTION
            Hashtable usermodeSettings = Hashtable.Synchronized(new Hashtable());

            foreach (object key in source.Keys)
            {
                // Iterate over the <Key, Value> returning the current 5.2 usermode
                // settings value and its mapped to G4 equivalent value
                string current = key as String;
                if (current == null)
                {
                    return null;
                }
                string parsedValue = null;

                // The source Hashtable contains either a 1:1 Hashtable->Hashtable 
                // key pair or a 1:1 Hashtable->String key pair
                // The Hashtable->Hashtable key pair has two possible interpretation:
                //  1) if all the entries of the value are TRUE, then the value should be TRUE
                //  2) if at least one entry of the value is TRUE, then the value should be TRUE
                if (source[key] is Hashtable)
                {
                    parsedValue = ParseOrHashtable(keypath, (Hashtable)source[key]);
                }
                else if (source[key] is String)
                {
                    String tempValue = RegistryAccessor.GetValue(keypath, (String)source[key]);
                    if (tempValue != null)
                    {
                        parsedValue = ((tempValue == "1") ? "True" : "False");
                    }
                }

                if (parsedValue != null)
                {
                    usermodeSettings[key] = parsedValue;
                }
            }
            return usermodeSettings;
        }


        // Converts a 5.2 Hashtable value into boolean false if and only if ALL the 
        // hsahtable values are equal to boolean false.  Otherwise, the result is true
        private String ParseOrHashtable(String keypath, Hashtable usermodeNames)
        {
            bool hadMatch = false;
            bool returnVal = false;
            foreach (Object modeName in usermodeNames.Values)
            {
                if (modeName is String)
                {
                    String tempValue = RegistryAccessor.GetValue(keypath, (String)modeName);
                    if (tempValue != null)
                    {
                        returnVal |= (tempValue == "1");
                        hadMatch = true;
                    }
                }
            }

            if (hadMatch)
            {
                return returnVal.ToString();
            }
            return null;
        }
    }
}
