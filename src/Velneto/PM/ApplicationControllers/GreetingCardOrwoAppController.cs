/*
 * Restricts the greeting card entry to CLO mode and to one output-immediacy value. GetAvailability
 * gates on AllowCLOMode before deferring to the greeting card rules. CheckOutputImmediacy passes
 * when the SolvonorOrwo device is enabled and the session's output-immediacy is exactly
 * hours-orwo-cards, or when no session state can be read.
 */
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.PM.KioskMenuManagement;
using System;
using System.Collections;
using System.Linq;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class GreetingCardOrwoAppController : GreetingCardAppController
    {
        public GreetingCardOrwoAppController() : base() { }

        public override KioskMenuManagement.Availability GetAvailability(KioskMenuManagement.ISettingsSource settings)
        {
            KioskMenuManagement.Availability eAvailable = KioskMenuManagement.Availability.Available;

            if ((settings.ToString()) != null)
            {
                // When settings.ToString() is non-null, AllowCLOMode alone picks Available or
                // Absent, and Absent skips the base rules.
                if (this.AllowCLOMode)
                {
                    eAvailable = KioskMenuManagement.Availability.Available;
                }
                else // not in CLO mode
                {
                    eAvailable = KioskMenuManagement.Availability.Absent;
                }
            }

            if (eAvailable == KioskMenuManagement.Availability.Available)
            {
                eAvailable = base.GetAvailability(settings);
            }
            return eAvailable;
        }

        protected override bool CheckOutputImmediacy()
        {
            try
            {
                if ((EnablerManager.IsDeviceEnabled("SolvonorOrwo")))
                {
                    // The task session is fetched with an empty Guid. A missing session or state
                    // hash table counts as a pass.
                    ISession sess = SessionManager.Instance.GetTaskSession(Guid.Empty);
                    if (sess == null)
                        return true;

                    Hashtable state = sess.GetBusinessObject("session-state") as Hashtable;
                    string strCurrentOutputImmediacy = null;

                    if (state == null)
                        return true;

                    if (state.Contains("output-immediacy") == false)
                    {
                        strCurrentOutputImmediacy = "";
                    }
                    else
                    {
                        strCurrentOutputImmediacy = (string)state["output-immediacy"];
                    }

                    // This is an ordinal, case-sensitive match, and the empty string from a
                    // missing key never matches. A stored null makes Equals throw and a non-string
                    // value fails the cast; both land in the catch and return false.
                    return (strCurrentOutputImmediacy.Equals("hours-orwo-cards"));
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Something went wrong during CheckOutputImmediacy() in GreetingCardOrwoAppController : " + ex.ToString());
                return false;
            }
        }
    }
}
