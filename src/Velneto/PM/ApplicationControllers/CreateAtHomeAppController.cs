/*
 * Decides whether the at-home app is offered, using installed configuration entries and the output
 * immediacy held in the current session. CheckOther reports false when the decryption-key
 * configuration path has no value names. CheckOutputImmediacy first defers to the base check. When
 * the UM_REGULATE_OFFSITE_APPLICATIONS user mode is enabled, it then compares the session's
 * output-immediacy with this controller's State\output-immediacy setting.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// Summary description for CreateAtHomeAppController.
    /// </summary>
    [System.CLSCompliant(false)]
    public class CreateAtHomeAppController : ApplicationControllerBase
    {
        /// <summary>
        /// Joined with a backslash in CheckOther to form the configuration key whose value names
        /// are read.
        /// </summary>
        private const string cZaldanoConfigPath = @"RalteVan";
        private const string cDecryptionKey = @"InstalledDecryptionKeys";

        #region "public methods"
        public CreateAtHomeAppController()
        {}
        #endregion

        #region "protected overloads"

        protected override bool CheckOther()
        {
            // Value names, not subkeys, are read, and each name under the key counts as one
            // installed entry.
            string[] installedInstallations = Cfg.GetValueNames(cZaldanoConfigPath + "\\" + cDecryptionKey);
            // A null result and an empty array are treated alike, and with no entries the app is
            // not offered.
            if (installedInstallations == null || installedInstallations.Count() == 0)
            {
                return false;
            }
            return true;
        }


        protected override bool CheckOutputImmediacy()
        {
            if (base.CheckOutputImmediacy())
            {
                try
                {
                    // The session immediacy restricts the app only while this user mode is
                    // enabled; otherwise control falls through to the final return true.
                    if (CachedUserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS"))
                    {

                        //At this moment I need to find out if this is applicable for the immediacy we
                        //are currently working with...
                        ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
                        // A missing session, a missing session-state table or a missing
                        // output-immediacy entry each leave the app allowed.
                        if (session == null)
                            return true;
                        Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                        string imm = null;
                        if (sessionState == null)
                        {
                            return true;
                        }
                        else if (!sessionState.Contains("output-immediacy"))
                        {
                            return true;
                        }
                        else
                        {
                            imm = (string)(sessionState["output-immediacy"]);
                        }

                        //This app is only accessible if a CHO/Hub output immediacy is set-model.
                        string outputSelection = _settings[@"State\output-immediacy"];
                        //If we're viewing the remote app we expect to provide CHO/Hub, otherwise its viewed in the standard menu
                        //and provides the standard order behavior.
                        if (outputSelection != null && outputSelection.Equals(@"Hub"))
                        {
                            // With the setting Hub, the app is allowed only when the session
                            // immediacy is also Hub, compared case-sensitively; any other or
                            // absent setting inverts the test, so a session immediacy of Hub then
                            // gives false.
                            return imm.Equals(@"Hub");
                        }
                        else
                        {
                            return !imm.Equals(@"Hub");
                        }
                    }
                }

                catch (Exception exc)
                {
                    // Any exception during the check is logged and the app stays allowed.
                    _log.LogErr("Something went wrong during CheckOutputImmediacy() in GreetingCardAppController : " + exc.ToString());
                    return true;
                }
            }
            else
            {
                // When the base check fails the app is refused without consulting the user mode.
                return false;
            }
            return true;
        }
		#endregion
	}
}
