using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;
using static Velneto.PM.CommonForms.FormDialog;

using Velneto.PM.Common.Session;


namespace Velneto.PM.Views.Output.CD
{
    /// <summary>
    /// Controller class for the kiosk form that selects the CD type
    /// </summary>
    public class FormSelectCDTypeController : KioskFormController, IController
    {
        private LoggingHelper _logger;
        private const string retailerCdOutputEnabled = "UM_RETAILER_CD_OUTPUT_ENABLED"; // Does the kiosk enable retailer CDs?

        /// <summary>
        /// Constructor for the FormSelectCDTypeController class
        /// </summary>
        /// <param name="navigator"></param>
        public FormSelectCDTypeController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSelectCDTypeController");

        }

        public ViewChange InitializeKioskFormView()
        {
            // Initialize to PictureCD.
            ISession TaskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable ss = (Hashtable)TaskSession.GetBusinessObject("session-state");
            ss["selected_cd_type"] = "PictureCD";
            if (ss.Contains("retailer-cd"))
                ss["retailer-cd"] = "false";
            else
                ss.Add("retailer-cd", "false");
            return ViewChange.CONTINUE;
        }

        /// <summary>
        /// Override the default message arguments - necessary since
        /// this is a User prompt controller.
        /// </summary>  
        /// <returns></returns>
        public string[] GetMessageArgs()
        {
            return null;
        }

        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            ISession TaskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable ss = (Hashtable)TaskSession.GetBusinessObject("session-state");

            // We cannot make the retailer CD display sensitive so we'll abort if the CD type has been set to retailer CD.
            if (ss.ContainsKey("retailer-cd") && ss["retailer-cd"].ToString().ToLower() == "true")
            {
                buttonpressed = 1;  // Go with Retailer CD!
            }

            // Decode the NavigationValues
            string next = settings.Navigator.GetAttribute("NavigationValues", "");
            if (next != null && next.Length > 0)
            {
                string[] navList = next.Split(',');
                next = navList[buttonpressed];
            }
            else
                next = "PictureCD";
            
            ss["selected_cd_type"] = next;
            if (0<=next.IndexOf("Retailer"))
            {
                ss["retailer-cd"] = "true";
            }
            // Use next as the navigation!
            this.Navigate(next);
        }
    }
}
