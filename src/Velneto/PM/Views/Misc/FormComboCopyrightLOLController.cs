using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Misc
{
    public class FormComboCopyrightLOLController : KioskFormController, FormComboCopyrightLOL.IController
    {
        #region Member Variables

        /// <summary>
        /// These flags and the count are set only by InitializeKioskFormView; until it runs, all
        /// read as false and zero.
        /// </summary>
        bool showLOL = false;
        bool showCopyRight = false;
        bool showDataPrivacy = false;
        int totalNoticesEnabled = 0; // Used to determine if multiple notices need to be concatenated together

        #endregion


        public FormComboCopyrightLOLController(Navigator navigator)
            : base(navigator)
        {

        }

        /// <summary>
        /// Back door to avoid disappear of copyright and LOL
        /// </summary>
        /// <returns></returns>
        public ViewChange InitializeKioskFormView()
        {
            // Reset first, because the fields persist on the instance and a repeat call would
            // otherwise add to the previous total.
            totalNoticesEnabled = 0;
            showCopyRight = UserModeSettings.IsEnabled("UM_COPYRIGHT_SCREEN_ENABLED");
            showLOL = UserModeSettings.IsEnabled("UM_SHOW_LIABILITY");

            showDataPrivacy = false;

            // Data privacy is only shown when the setting is enabled and not hidden.
            try
            {
                // Building the setting object or reading Hidden may throw, and the catch then
                // turns data privacy off. An enabled but hidden setting also keeps it off.
                UserModeSettings.UserModeSetting dataPrivacySetting = new UserModeSettings.UserModeSetting("UM_SHOW_DATA_PRIVACY");
                showDataPrivacy = UserModeSettings.IsEnabled("UM_SHOW_DATA_PRIVACY") && !dataPrivacySetting.Hidden;
            }
            catch
            {
                showDataPrivacy = false;
            }

           
            if (showCopyRight || showLOL || showDataPrivacy)
            {
                // A bypass applies only when the State value is the exact string "true"; any other
                // type or value is ignored.
                if (State["FormCopyright.Bypass"] is string &&
                    (string)State["FormCopyright.Bypass"] == "true")
                {
                    showCopyRight = false;
                }

                if (State["FormLimitOfLiability.Bypass"] is string &&
                    (string)State["FormLimitOfLiability.Bypass"] == "true")
                {
                    showLOL = false;
                }

                if (State["FormDataPrivacy.Bypass"] is string &&
                    (string)State["FormDataPrivacy.Bypass"] == "true")
                {
                    showDataPrivacy = false;
                }

            }
            

            if (showCopyRight || showLOL || showDataPrivacy )
            {
                // If the session says we've already accepted this item, skip it.
                if (showCopyRight)
                {
                    // A notice counts as accepted when its form name is a key in the session's
                    // "session-state" table, whatever the stored value is; AcceptCopyrightLOL
                    // writes these keys.
                    ISession sessionData = SessionManager.Instance.GetTaskSession(State.TaskId);

                    Hashtable sessionStateTable = (Hashtable)sessionData.GetBusinessObject("session-state");

                    bool hasSessionAccepted = sessionStateTable.Contains("FormCopyright");

                    if (hasSessionAccepted)
                    {
                        showCopyRight = false;
                    }
                }

                // If the session says we've already accepted this item, skip it.
                if (showLOL)
                {
                    ISession sessionData = SessionManager.Instance.GetTaskSession(State.TaskId);

                    Hashtable sessionStateTable = (Hashtable)sessionData.GetBusinessObject("session-state");

                    bool hasSessionAccepted = sessionStateTable.Contains("FormLimitOfLiability");

                    if (hasSessionAccepted)
                    {
                        showLOL = false;
                    }
                }

                // Even when enabled and not yet accepted, the LOL notice needs at least one
                // removable-media input device; without an "input-device-filter" entry in State it
                // is turned off.
                if (showLOL)
                {

                    ISession sessionData = SessionManager.Instance.GetTaskSession(State.TaskId);

                    Hashtable sessionStateTable = (Hashtable)sessionData.GetBusinessObject("session-state");

                    if (State.Contains("input-device-filter") && State["input-device-filter"] != null)
                    {

                        try
                        {
                            string[] inputDevices = new string[] { };

                            DeviceHelper deviceHelper = new DeviceHelper();

                            string deviceFilter = State["input-device-filter"] as string;

                            if (deviceFilter != null && deviceFilter.Length > 0)
                            {
                                // The filter is a comma-separated list of device names; for
                                // example, "A,B" gives { "A", "B" }, and an empty string leaves
                                // the array empty.
                                inputDevices = deviceFilter.Split(',');
                            }

                            string[] inputDevicesOnline = deviceHelper.DeviceAvailable(inputDevices);

                            // Cleared before the loop and set again only if a name returned by
                            // DeviceAvailable resolves to a device that implements
                            // IRemovableMedia. If the code throws before this point, the earlier
                            // true value is kept.
                            showLOL = false;
                            foreach (string deviceName in inputDevicesOnline)
                            {
                                IDevice inputDevice = null;

                                inputDevice = DeviceManager.Instance.GetDevice(deviceName);

                                if (inputDevice != null && inputDevice is IRemovableMedia)
                                {
                                    showLOL = true;
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // ignore this exception
                            // for now simply fall through
                        }
                    }
                    else
                    {
                        showLOL = false;
                    }
                }


                if (showDataPrivacy)
                {
                    // If the session says we've already accepted this item, skip it.
                    ISession sessionData = SessionManager.Instance.GetTaskSession(State.TaskId);

                    Hashtable sessionStateTable = (Hashtable)sessionData.GetBusinessObject("session-state");

                    bool hasSessionAccepted = sessionStateTable.Contains("FormDataPrivacy");

                    if (hasSessionAccepted)
                    {
                        showDataPrivacy = false;
                    }
                }
            }


            if (showCopyRight)
            {
                totalNoticesEnabled++;
            }
            if (showLOL)
            {
                totalNoticesEnabled++;
            }
            if (showDataPrivacy)
            {
                totalNoticesEnabled++;
            }

            // get out of here if there is nothing to show.
            if (!(showLOL || showCopyRight || showDataPrivacy))
            {
                // With nothing to show, the flow moves straight on through the same
                // "AcceptCopyright" navigation that accepting uses, and the view is reported as
                // Obscure below.
                Navigate("AcceptCopyright");
            }

            return (!(showLOL || showCopyRight || showDataPrivacy)) ? ViewChange.Obscure : ViewChange.Normal;
        }

        /// <summary>
        /// Records only the notices shown in the last InitializeKioskFormView pass, so a notice
        /// that was bypassed or turned off is not marked as accepted.
        /// </summary>
        public void AcceptCopyrightLOL()
        {
            ISession sessionData = SessionManager.Instance.GetTaskSession(State.TaskId);

            Hashtable sessionStateTable = (Hashtable)sessionData.GetBusinessObject("session-state");

            if (showCopyRight)
            {
                sessionStateTable["FormCopyright"] = true;
            }
            if (showLOL)
            {
                sessionStateTable["FormLimitOfLiability"] = true;
            }
            if (showDataPrivacy)
            {
                sessionStateTable["FormDataPrivacy"] = true;
            }

            // for backward compatible (FormCopyright would go to Continue instead of AcceptCopyright)
            Navigate("AcceptCopyright");
        }

        public void DoNotAcceptCopyrightLOL()
        {
            // Ends the task with "EndAbandon" and writes nothing to the session table, so the
            // notices appear again in a later task.
            EndTask(new TaskEndOptions("EndAbandon"));
        }

        public string GetSessionGuid()
        {
            ISession sessionData = SessionManager.Instance.GetTaskSession(State.TaskId);

            return sessionData.SessionId.ToString();
        }

        public bool ShowCopyright()
        {
            return showCopyRight;
        }

        public bool ShowLOL()
        {
            return showLOL;
        }

        public bool ShowDataPrivacy()
        {
            return showDataPrivacy;
        }

        public string GetAudioKey()
        {
            string audiokey;

            if (showCopyRight && showLOL)
                audiokey = "FormComboLOLCopyright.Audio";
            else if (showLOL)
                audiokey = "FormLiability.Audio";
            else
                audiokey = "FormCopyright.Audio";


            return audiokey;
        }

        // This is to be overloaded by casual (so they have different keys)
        protected virtual string GetCopyrightBodyTextKey()
        {
            return "COPYRIGHT_TEXT";
        }

        public string GetBodyText()
        {
            string bodyText = "";

            if (ShowCopyright() && totalNoticesEnabled > 1)
            {
                bodyText += MediaSupport.Instance.GetTextString("FormComboCopyrightLOL.CopyrightHeader");
                bodyText += "\n\n";
            }

            if (ShowCopyright())
            {
                bodyText += MediaSupport.Instance.GetTextString(GetCopyrightBodyTextKey());
            }

            if (ShowLOL() && totalNoticesEnabled > 1)
            {
                bodyText += "\n\n\n"; // need space for multiple notices.
                bodyText += MediaSupport.Instance.GetTextString("FormComboCopyrightLOL.LOLHeader");
                bodyText += "\n\n";
            }

            if (ShowLOL())
            {
                bodyText += MediaSupport.Instance.GetTextString("FormLiability.Text");
            }

            if (ShowDataPrivacy() && totalNoticesEnabled > 1)
            {
                bodyText += "\n\n\n"; // need space for multiple notices.
                bodyText += MediaSupport.Instance.GetTextString("FormComboCopyrightLOL.DataPrivacy.Header");
                bodyText += "\n\n";
            }

            if (ShowDataPrivacy())
            {
                bodyText += getDataPrivacyText();
            }

            return bodyText;
        }

        public string GetMessageText()
        {
            // Data privacy takes precedence: whenever it is on, the generic instruction is used,
            // whatever the other two flags are.
            if (ShowDataPrivacy())
            {
                return "FormComboCopyrightLOL.InstructionGeneric";
            }
            else if (ShowCopyright() && ShowLOL())
            {
                return "FormComboLOLCopyright.Instruction";
            }
            else if (ShowLOL())
            {
                return "FormLiability.Instruction";
            }
            else
            {
                return "FormCopyright.Instructions";
            }
        }


        private string getDataPrivacyText()
        {
            // NOTE: THIS PRINTS OUT THE SIZE FOR THE CURRENT STATION NOT THE DONE ORDER COUNT

            string kdString = "";

            try
            {
                // A value of 0 selects the no-save wording; any other value is inserted into the
                // save wording, for example 5 becomes the string "5".
                int keepDoneOrdersSize = OrderManagementSettings.CurrentKeepDoneOrders;

                if (keepDoneOrdersSize == 0)
                {
                    kdString = MediaSupport.Instance.GetTextString("FormComboCopyrightLOL.DataPrivacy.Body.NoSave");
                }
                else
                {
                    kdString = MediaSupport.Instance.GetTextStringSubst("FormComboCopyrightLOL.DataPrivacy.Body.Save", new string[] { keepDoneOrdersSize.ToString() });
                }

            }
            catch (Exception)
            {
                // just don't show the string if any error occurs
            }

            // Any failure returns an empty string, so the privacy section then holds only its
            // header when several notices are shown, or nothing when it is the only notice.
            return kdString;
        }
    }
}
