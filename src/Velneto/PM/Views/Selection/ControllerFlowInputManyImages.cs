using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Config;
using PlatMik = Velneto.RetailPlatform.Media;
using PlatImg = Velneto.RetailPlatform.Imaging.ImageObjects;
using PlatLogging = Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Selection
{
    public class ControllerFlowInputManyImages
        : KioskFormController, IDummyController
    {
        #region Constructor
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="navigator">the navigator used by this controller to navigate</param>
        public ControllerFlowInputManyImages(Navigator navigator)
            : base(navigator)
        {
        }
        #endregion //Constructor

        #region Public Methods
        /// <summary>
        /// Used to show the next screen if necessary within this form flow
        /// </summary>
        /// <param name="viewSettings">ViewSettings for rendering the upcoming view.  Think
        /// of these as being the navigation parameters.</param>
        public void ThinkAndNavigate(ViewSettings viewSettings)
        {
            if(!this.AgreedAlready() &&
                UserModeSettings.IsEnabled("UM_COPYRIGHT_SCREEN_ENABLED") == true)
            {
                this.Navigate("ShowCopyright");
                return;
            }

            this.Navigate("continue");
        }
        #endregion //Public Methods

        #region Private Methods
        private bool AgreedAlready()
        {
            ISession session;
            session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            Hashtable generalSessionState =
                (Hashtable)session.GetBusinessObject("session-state");

            object thinghie = generalSessionState["FormCopyright"];
            return (thinghie==null) ? false : true;
        }
        #endregion //Private Methods
    }
}
