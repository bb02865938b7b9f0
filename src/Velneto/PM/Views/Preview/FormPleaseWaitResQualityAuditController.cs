/*
 * Runs the resolution quality audit as this please-wait form's background task. DoTask reads the
 * batch information from State and asks it for its resolution warning count. Background file
 * copying on the task session's "mike" object is switched off for the duration. If that object
 * cannot be obtained, the error is logged and null is returned, so the audit still runs without
 * copying being toggled. Exceptions are logged rather than rethrown, and the finally block turns
 * copying back on whenever the object was obtained.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;


using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Preview
{
    [CLSCompliant(false)]
    public class FormPleaseWaitResQualityAuditController : FormPleaseWaitControllerBase
    {

        public FormPleaseWaitResQualityAuditController(Navigator navigator)
            : base(navigator)
        {
        }

        protected override void DoTask(object sender, EventArgs args)
        {
            IInputSourceMgmt mike = null;
            try
            {
                // The Contains check comes first so a missing key is never read through the
                // indexer.
                if (State.Contains("batch-information") && State["batch-information"] != null)
                {
                    BatchInformation bInfo = State["batch-information"] as BatchInformation;

                    mike = AccessMIKE;

                    // turn off background file copies while we might be in the resolution quality audit step.
                    if (mike != null)
                    {
                        mike.BackgroundFileCopyingActive = false;
                    }

                    bInfo.ResolutionWarningCount();
                }
                else
                {
                    LoggingHelper.LogErr("State does not contain an entry with batch information");
                }
            }
            catch (Exception exc)
            {
                LoggingHelper.LogErr("Exception thrown doing resolution quality audits: " + exc.ToString());
            }
            finally
            {
                // turn background file copies back on
                if (mike != null)
                {
                    // This runs even after a logged exception, so copying is not left off once the
                    // object was obtained.
                    mike.BackgroundFileCopyingActive = true;
                }
            }
        }

        /// <summary>
        /// Each access builds a new logger tagged with this controller's name.
        /// </summary>
        private LoggingHelper LoggingHelper
        {
            get
            { 
                LoggingHelper log = new LoggingHelper("FormPleaseWaitResQualityAuditController");
                return log;
            }
        }

        private IInputSourceMgmt AccessMIKE
        {
            get
            {
                IInputSourceMgmt mike = null;
                try
                {
                    // State.TaskId selects this task's session, and any failure in the lookup or
                    // cast is logged below.
                    ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    mike = taskSession.GetBusinessObject("mike") as IInputSourceMgmt;
                }
                catch (Exception exc)
                {
                    LoggingHelper.LogErr("Exception thrown accessing MIKE object via the session object: " + exc.ToString());
                    mike = null;
                }

                return mike;
            }
        }
    }
}
