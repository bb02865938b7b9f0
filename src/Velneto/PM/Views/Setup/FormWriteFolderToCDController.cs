/*
 * Supplies the text, audio and video keys for the write-to-media screen. EnteringForm reads the
 * filename and destination from shared State. The remaining properties derive their values from
 * the navigator attributes in ViewSettings, the destination, and the "Media" entry in State. When
 * ViewSettings is null, each property falls back to a fixed default. ExitingForm moves on through
 * the "continue" navigation.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
    public class FormWriteFolderToCDController : SetupKioskFormController
    {
        /// <summary>
        /// Destination codes compared against dest. Any other value, such as 1, is treated as the
        /// third case in InstructionsVideo.
        /// </summary>
        private const int WriteDataToDisk = 0;
        private const int WriteDataToUsb = 2;

        ViewSettings mViewSettings;

        string filename;
        int dest;

        LoggingHelper _logger;

        public FormWriteFolderToCDController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormWriteFolderToCDController");
        }

        public virtual ViewSettings ViewSettings
        {
            get{return mViewSettings;}
            set{mViewSettings = value;}
        }

        public virtual string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        public virtual int Destination
        {
            get { return dest; }
            set { dest = value; }
        }

        public virtual string InstructionsText
        {
            get 
            {
                // Returns an empty string, not null, when no view settings are attached.
                return mViewSettings != null ? mViewSettings.Navigator.GetAttribute("Instructions", "") : "";
            }
        }

        public virtual string GetMedia
        {
            get
            {
                // Returns null when State has no "Media" entry. Otherwise it returns that entry's
                // string form.
                if (State.Contains("Media"))
                {
                    return State["Media"].ToString();
                }
                
                return null;
            }
        }

        public virtual string InstructionsAudio
        {
            get
            {
                // Unlike the text properties, this returns null rather than an empty string when
                // view settings are missing.
                return mViewSettings != null ? mViewSettings.Navigator.GetAttribute("AudioKey", "") : null;
            }
        }

        public virtual string InstructionsVideo
        {
            get 
            {
                string key = null;
                if (mViewSettings != null)
                {
                    key = mViewSettings.Navigator.GetAttribute("VideoKey", "");
                }

                // Falls back only when no VideoKey attribute is set. For example, with dest 1 from
                // the activity log dialog, the key becomes "FormInputInstructions.LoadFloppy".
                // With dest 0 it becomes LoadCD.
                if (key == null || key.Length == 0)
                {
                    if (dest == WriteDataToDisk)
                    {
                        key = "FormInputInstructions.LoadCD";
                    }
                    else if (dest == WriteDataToUsb)
                    {
                        key = "FormInputInstructions.LoadUSBDocument";
                    }
                    else
                    {
                        key = "FormInputInstructions.LoadFloppy";
                    }
                }
                return key;
            }
        }

        public virtual string StatusText
        {
            get
            {
                if (mViewSettings != null)
                {
                    string key;
                    // Compares in lower case, so "USB" and "usb" both choose the USB key. A
                    // missing media entry takes the CD branch.
                    if (GetMedia != null && GetMedia.ToLower() == "usb")
                    {
                        key = mViewSettings.Navigator.GetAttribute("StatusTextKeyUSB", "");
                        // Each branch falls back to the generic StatusTextKey when its
                        // media-specific attribute is empty.
                        if (String.IsNullOrEmpty(key))
                        {
                            key = mViewSettings.Navigator.GetAttribute("StatusTextKey", "");
                        }                        
                    }
                    else
                    {
                        key = mViewSettings.Navigator.GetAttribute("StatusTextKeyCD", "");
                        if (String.IsNullOrEmpty(key))
                        {
                            key = mViewSettings.Navigator.GetAttribute("StatusTextKey", "");
                        }                        
                    }
                    return key;                    
                }                    
                return null;
            }
        }

        public virtual string ActionLabel
        {
            get
            {
                return mViewSettings != null ? mViewSettings.Navigator.GetAttribute("ButtonLabel", "") : "";
            }
        }

        public virtual void EnteringForm()
        {
            // Retrieve the file name and destination from the state...
            filename = (string)State["SaveFolder"];
            // Unboxes to int, so a missing or non-int "WriteFolderTo" entry throws here.
            // EnteringForm must run before InstructionsVideo relies on dest.
            dest = (int)State["WriteFolderTo"];
        }

        public virtual void ExitingForm()
        {
            Navigate("continue");
        }
    }
}
