using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.PM.CommonForms;


namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Wait for device media removal controller
    /// </summary>
    public class WaitForMediaRemovalController : DialogControllerBase, FormDialog.IController5
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator">The current navigator, used to navigate between this controller's action handlers.</param>
        public WaitForMediaRemovalController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator) { }

        /// <summary>
        /// The current device ID
        /// </summary>
        protected string DeviceID
        {
            get
            {
                string sId = string.Empty;
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
                if(sessionState.ContainsKey("current-capture-device"))
                {
                    sId = (string)sessionState["current-capture-device"];
                }

                // If the value of the current capture device is empty, go for the last selected capture device
                if(string.IsNullOrWhiteSpace(sId) && sessionState.ContainsKey("last-selected-capture-device"))
                {
                    sId = (string)sessionState["last-selected-capture-device"];
                }

                return sId;
            }
        }

        /// <summary>
        /// The current device
        /// </summary>
        protected IDevice Device
        {
            get
            {
                return DeviceManager.Instance.GetDevice(DeviceID);
            }
        }

        /// <summary>
        /// Whether the current device is a scanner device
        /// </summary>
        protected virtual bool IsScannerDevice
        {
            get { return ((this.Device is IScanCaptureDevice) || (this.Device is IScannerClientDevice)); }
        }

        /// <summary>
        /// Determines whether or not this controller has a view
        /// </summary>
        protected override bool ShowView
        {
            get { return IsScannerDevice; }
        }

        /// <summary>
        /// The navigation result when everything goes ok.
        /// </summary>
        protected override string NavigateValue
        {
            get { return "continue"; }
        }


        /// <summary>
        /// Doesn't really do anything, but needs to be implemented. 
        /// </summary>
        protected override void DoTask()
        {
        }

        /// <summary>
        /// This controller's state "current key" for its view, which is the database
        /// key for the text value of the message to show.
        /// </summary>
        public string MessageTextDBKey
        {
            get { return "TakeStuffDialog.Prints.Message"; }
        }
    }
}
