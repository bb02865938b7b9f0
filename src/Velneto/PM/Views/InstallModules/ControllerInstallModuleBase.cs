/*
 * Base controller for the module-install screens that keeps two values in the per-task session: an
 * install directory and a flag for whether to eject the CD. Each property accessor looks up the
 * session for State.TaskId, creating one through SessionDAL when none exists, and then reads or
 * writes an entry in the Hashtable stored under "session-state". The getters catch every exception
 * and fall back to an empty string or false. The setters do not catch, and they drop the value
 * when the session holds no "session-state" table.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.PM.Common.Session;
using Velneto.PM.ModuleSupport;

using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.InstallModules
{
    public abstract class ControllerInstallModuleBase : SetupKioskFormController
    {
        public ControllerInstallModuleBase(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Install directory shared between install screens of the same task. It reads as "" when
        /// the key is absent, null, or the lookup throws.
        /// </summary>
        protected string SessionModuleInstallDir
        {
            get
            {
                string strPath = "";
				try
				{
					// A missing task session is created rather than treated as an error, so even a
					// read can create session state.
					ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
					if (taskSession == null)
						taskSession = SessionDAL.CreateSession(State.TaskId);
	                   
					Hashtable businessObject = (Hashtable)taskSession.GetBusinessObject("session-state");
					// Contains alone is not enough, because the key may be present with a null
					// value. That case also yields "".
					if (businessObject != null && businessObject.Contains("module-install-dir") && businessObject["module-install-dir"] != null)
						strPath = (string)businessObject["module-install-dir"];
				}
				catch (Exception ex)
				{
					
				}
                return strPath;
            }

            set
            {
                ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                if (taskSession == null)
                    taskSession = SessionDAL.CreateSession(State.TaskId);
                Hashtable businessObject = (Hashtable)taskSession.GetBusinessObject("session-state");

                // The setter never creates the "session-state" table, so the write is silently
                // lost if no earlier step added one.
                if (businessObject != null)
                    businessObject["module-install-dir"] = value;
            }
        }

        /// <summary>
        /// Eject flag for the same task session. It reads as false when unset, null, or on any
        /// exception.
        /// </summary>
        protected bool NeedToEjectCD
        {
            get
            {
                bool bEject = false;
				try
				{
					ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
					if (taskSession == null)
						taskSession = SessionDAL.CreateSession(State.TaskId);
	                   
					Hashtable businessObject = (Hashtable)taskSession.GetBusinessObject("session-state");
					// The stored value is unboxed as bool. A non-bool value throws, and the catch
					// turns that into false.
					if (businessObject != null && businessObject.Contains("module-install-eject-cd") && businessObject["module-install-eject-cd"] != null)
						bEject = (bool)businessObject["module-install-eject-cd"];
				}
				catch (Exception ex)
				{
					bEject = false;
				}
                return bEject;
            }

            set
            {
                ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                if (taskSession == null)
                    taskSession = SessionDAL.CreateSession(State.TaskId);
                Hashtable businessObject = (Hashtable)taskSession.GetBusinessObject("session-state");

                if (businessObject != null)
                    businessObject["module-install-eject-cd"] = value;
            }
        }


    }
}
