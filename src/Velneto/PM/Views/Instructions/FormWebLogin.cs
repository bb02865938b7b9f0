using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using WebControlEventArgs = Velneto.RetailPlatform.Gui.Web.WebControlEventArgs;

namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// This form displays a web login page for a specific device.
	/// </summary>
    public partial class FormWebLoginInstructions : FormWebBrowser, IKioskViewTransition3
    {
		#region Interface specification

		public interface IController
		{
			event EventHandler<EventArgs> LoginEnd;

			bool IsPreviouslyLoggedIn { get; }
			bool IsWebLoginDevice { get; }
			string WebLoginDeviceName { get; }
			AuthenticationStatus CurrentAuthenticationStatus { get; }

			void Initialize();
			void BeforeLoginStart();
			bool PreAuthentication();
			bool PostAuthentication();
			void NavigateSuccess();
			void NavigatePrevious();
			bool IsMoreInfoVisible { get; }
			bool ShouldShowSecurityWarning(out string dialogMsgKey);
		}

		#endregion

        private ILoggingHelper _log = new LoggingHelper("FormWebLoginInstructions");
		protected IController MyController { get { return (IController)Controller; } }
        private IMediaSupport _mm = MediaSupport.Instance;
        private ViewSettings _viewSettings;

		protected override string CancelUipNavigationValue { get { return "previous"; } }

		public FormWebLoginInstructions()
        {
        }        

        public FormWebLoginInstructions(ViewSettings viewSettings) :
            base(viewSettings)
        {
            _viewSettings = viewSettings;
            InitializeComponent();

            _keyboard.SecureLogging = true;
        }

        private IWebControl2 WebLogin { get { return (IWebControl2)Browser; } }
		private delegate void DisplaySecurityWarningDelegate(string msg);

		#region Authentication Thread Methods

		private void PreAuthenticate(object NotUsed)
		{
			MyController.PreAuthentication();
			DoWebLogin();
		}

		private void DoWebLogin()
		{
			// This IF check should not be necessary, however there is a race condition that exists because CapabilityAuthenticationCompleted event
			// in the device houses code is not raised like it is supposed to...(modal dialog box)
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(DoWebLogin));
				return;
			}
			WebLogin.BeginShow(WebBrowserController.Url.ToString());
		}

		private void EndWebLogin()
		{
			if (_browser != null) Browser.EndShow();
			MyController.LoginEnd -= new EventHandler<EventArgs>(MyController_LoginEnd);
		}

		private void PostAuthentication(object notUsed)
		{
			MyController.PostAuthentication();
			LoginDone();
		}

		private void LoginDone()
		{
			if (InvokeRequired)	// This should not need to happen,but failover can clean things in unpredictable ways
			{
				BeginInvoke(new MethodInvoker(LoginDone));
				return;
			}
			RemovePleaseWait();
			
			// Now see what happened
			var status = MyController.CurrentAuthenticationStatus;
			switch (status)
			{
				case AuthenticationStatus.Complete:
					// all is well...
					MyController.NavigateSuccess();
					break;

				case AuthenticationStatus.AuthenticatedAndCredentialsChanged:
					MyController.NavigatePrevious();
					break;

				default:
					Log.LogWarn("FormWebLoginInstructions.LoginDone - login failed with status: ", status);
					var dialog = CreateKioskMessageBox("Dialog.Button.Cancel", "Common.Cancel", "FormFileInputIPRInstructions.AuthenticationError");
					ShowKioskMessageBox(dialog);
					MyController.NavigatePrevious();
					break;
			}
		}

		#endregion

		#region Controller Event Handler

		private void MyController_LoginEnd(object sender, EventArgs e)
		{
			StackTrace st = new StackTrace(true);
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("MyController_LoginEnd - before any required BeginInvokes.");
			sb.Append(st.ToString());
			Log.LogDebug(sb.ToString());
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<EventArgs>(MyController_LoginEnd), new object[] { sender, e });
				return;
			}

			EndWebLogin();
			// We can't do the postauth on this thread because we may freeze up the system while we clean up the 
			// device house stuff.
			ThreadPool.QueueUserWorkItem(new WaitCallback(PostAuthentication));
		}

		#endregion

		#region Overrides

		protected override void StartBrowsing()
		{
			// Give the controller anything it should do before login so that the device specific portion is taken care of
			MyController.LoginEnd -= new EventHandler<EventArgs>(MyController_LoginEnd);	// just to make sure only one subscribes
			MyController.LoginEnd += new EventHandler<EventArgs>(MyController_LoginEnd);

			// Setup the please wait dialog to display the required content
			CreatePleaseWaitDialog(MediaSupport.Instance.GetTextString("Dialog.PleaseWait"));
			ThreadPool.QueueUserWorkItem(new WaitCallback(PreAuthenticate));

			ShowPleaseWaitDialog();
		}

		protected override void Browser_ControlNavigating(object sender, WebControlEventArgs e)
		{
			// Scale the page now it is time to navigate away not right after it has been loaded. This should fix the problem with closing the dialogs
			if (_isPageLoaded) WebLogin.ScalePage(1f);
			base.Browser_ControlNavigating(sender, e);
		}

		private int _pageLoadedId = 0;

		protected override void MyController_PageLoaded()
		{
			_pageLoadedId++;
			base.MyController_PageLoaded();

			BeginInvoke(new Action<int>((pageLoadedId) =>
			{

				if (_pageLoadedId != pageLoadedId)
					return;

				Dictionary<string, string> lst = WebBrowserController.NamesOfHtmlElementsToReplace;
				if (lst != null && 0 < lst.Count)
				{
					Array.ForEach(lst.ToArray(), pair =>
					{
						try
						{
                            WebLogin.ReplaceElementsByTagName(pair.Key, pair.Value);
						}
						catch (Exception ex)
						{
							Log.LogErr("Exception replacing elements in a web page." + Environment.NewLine + ex.ToString());
						}
					});
				}

				// Handle focus for the browser if there is a key to the element in the config xml file
				string curFocusElementKey = string.Format(@"IPRPrivate\{0}\focus_element", MyController.WebLoginDeviceName);
				if (Cfg.KeyExists(curFocusElementKey))
				{
					// See if the element to focus is supposed to exist
					bool bFocusElement = true;
					string curElementsToExistKeyPath = string.Format(@"{0}\element_ids_must_exist", curFocusElementKey);
					if (Cfg.KeyExists(curElementsToExistKeyPath))
					{
						foreach (string curElementId in Cfg.GetValueNames(curElementsToExistKeyPath))
						{
							bFocusElement = bFocusElement && WebLogin.HTMLElementExists(curElementId);
						}
					}
					if (bFocusElement && WebLogin.HTMLElementExists(Cfg.GetString(curFocusElementKey, "element_id_to_focus", string.Empty)))
					{
						WebLogin.FocusHtmlElement(Cfg.GetString(curFocusElementKey, "element_id_to_focus"));
					}
				}

				// Give focus to the browser control by default
				Browser.Focus();

			}), new object[] { _pageLoadedId });
            
		}

        public override ViewChange InitializeKioskFormView()
        {
			//Called from the base class when the kiosk view is first initialized. This is called before parent/child relationships are
			//created so that we can drive the view via the form logic and controller.

			ViewChange viewChange = ViewChange.None;

			MyController.Initialize();			

			if (!MyController.IsWebLoginDevice)
				throw new InvalidOperationException("The capture device is not an IWebLogin device.");

			if (MyController.IsPreviouslyLoggedIn)
			{
				viewChange = ViewChange.Complete;
				MyController.NavigateSuccess();	// Perform navigation here so the forms can process before it is shown
			}
			else
			{
				((IWebControlHistory)Browser).ClearCookies();
			}

			// We always want to do this on initialization to get things set up
	        if (viewChange == ViewChange.None)
				MyController.BeforeLoginStart();

	        return viewChange;
        }

        public override void KioskViewActivated()
        {
			// Check for a network connection
			if (!WebBrowserController.IsNetworkConnected)
			{
				_log.LogErr("KioskViewActivated - network is disconnected.");
				Form dialog = CreateKioskMessageBox("Dialog.Button.OK", "Common.OK", "Network.Disconnected");
				ShowKioskMessageBox(dialog);
				dialog.Dispose();
				dialog = null;
				BeginInvoke(new Action(MyController.NavigatePrevious));
				return;
			}

			// Set the names of the strings to display
			try
			{
				AudioKey = "FormWebLogin.Audio." + MyController.WebLoginDeviceName;
				MessageTextKey = "FormWebLogin.Message." + MyController.WebLoginDeviceName;
				MoreInfo_Label.Visible = MyController.IsMoreInfoVisible;
				MoreInfo_Label.TextDatabaseKey = "FormWebLogin.MoreInfo." + MyController.WebLoginDeviceName;
			}
			catch (Exception ex)
			{
				StringBuilder msg = new StringBuilder();
				msg.AppendLine("KioskViewActivated - exception setting control keys.");
				msg.AppendLine(ex.ToString());
				Log.LogErr(msg.ToString());
			}

			try
			{
				base.KioskViewActivated();
			}
			catch (Exception ex)
			{
				StringBuilder msg = new StringBuilder();
				msg.AppendLine("KioskViewActivated - exception in the base implementation of KioskViewActivated().");
				msg.AppendLine(ex.ToString());
				Log.LogErr(msg.ToString());
				BeginInvoke(new Action(MyController.NavigatePrevious));
				return;
			}

			try
			{
				PlayAudio();
			}
			catch (Exception ex)
			{
				StringBuilder msg = new StringBuilder();
				msg.AppendLine("KioskViewActivated - exception playing audio.");
				msg.AppendLine(ex.ToString());
				Log.LogErr(msg.ToString());
			}

			try
			{
				string dialogMsg = "";
				if (MyController.ShouldShowSecurityWarning(out dialogMsg))
				{
					DisplaySecurityWarning(dialogMsg);
					if (_isPageLoaded) MyController_PageLoaded();	// Reapply a zoom in scale release if the url was snap loaded and the form unloaded to show the message
				}
			}
			catch (Exception ex)
			{
				StringBuilder msg = new StringBuilder();
				msg.AppendLine("KioskViewActivated - exception showing the security challenges warning.");
				msg.AppendLine(ex.ToString());
				Log.LogErr(msg.ToString());
			}
        }

		private void DisplaySecurityWarning(string msg)
		{
			if (InvokeRequired)
			{
				Invoke(new DisplaySecurityWarningDelegate(DisplaySecurityWarning), new object[] {msg});
				return;
			}
			var dialog = CreateKioskMessageBox("Dialog.Button.Continue", "Common.OK", msg);
			ShowKioskMessageBox(dialog);
		}

        public override void KioskViewRemoved()
        {
            EndWebLogin();
            base.KioskViewRemoved();
        }
		
		#endregion
	}
}
