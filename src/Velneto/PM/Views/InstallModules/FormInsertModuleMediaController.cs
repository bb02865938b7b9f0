/*
 * Lets the user supply install media. CheckForMedia looks for installable media and, when it finds
 * some, makes sure a task session exists and stores the media drive in SessionModuleInstallDir,
 * where the install screen's controller reads it back. NavigateAway ejects the media once if
 * NeedToEjectCD was set, and NavigateToInstall moves on with the "continue" navigation value.
 */
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.InstallModules
{
	public class FormInsertModuleMediaController :ControllerInstallModuleBase , FormInsertModuleMedia.IController
	{
		private LoggingHelper _logger;

		public FormInsertModuleMediaController( Navigator navigator )
			: base( navigator )
		{
            this._logger = new LoggingHelper("FormInsertModuleMediaController");
        }

		#region FormInsertModuleMedia.IController Members
		public virtual void EnteringForm()
		{
		}

		public void NavigateToInstall()
		{
			Navigate( "continue" );
		}

		public void NavigateAway()
		{
			// The flag is cleared right after ejecting so that a later NavigateAway does not eject
			// again.
			if (NeedToEjectCD)
			{
				InstallMedia.Media.EjectMedia();
				NeedToEjectCD = false;
			}
		}

        // Returns true if media is valid
		public bool CheckForMedia()
		{
            bool isMediaValid =  InstallMedia.Media.FindInstallableMedia();
            if (isMediaValid)
            {
                // A session for this task is created when none exists yet.
                ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);

                if (session == null)
                {
                    session = SessionDAL.CreateSession(this.State.TaskId);
                }

                Hashtable theTable = (Hashtable)session.GetBusinessObject("session-state");
                // Recorded only when media was found; when none is found, the previous value
                // stays.
                this.SessionModuleInstallDir  = InstallMedia.Media.ModuleMediaDrive;
            }

		    return isMediaValid;
		}

		#endregion

		public override void HandleAction()
		{
			base.HandleAction();
		}
	}
}
