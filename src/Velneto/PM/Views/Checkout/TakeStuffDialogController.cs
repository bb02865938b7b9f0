using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.OrderManagementSupport;
using Velneto.PM.Common.Session;
using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// This controller watches for the media card to be removed.  Once that happens
	/// the dialog is removed.
	/// </summary>
	public class TakeStuffDialogController : KioskFormController, FormDialog.IController
	{
		private int _orderId;
		private System.Threading.Thread _mediaThread;
		private ICaptureDevice _dev;

		private LoggingHelper _logger;

		private bool _alreadyNavigating = false;
		private bool _waiting = false;

		public TakeStuffDialogController(Navigator navigator) : base(navigator)
		{
		}

        #region KioskFormController Members

		public ViewChange InitializeKioskFormView()
		{

            ViewChange viewChange = ViewChange.DontShow;

            bool isMediaLoaded = false;
            
            // #3907 This code used to be generic for all device classes, but extensive testing 
            // has shown that it is incredibly difficult to locate the INI entry to identify which
            // device we need here.  At this point there appears to be no additional benefit to managing this
            // code in a generic method.
            try {
                _dev = (ICaptureDevice)DeviceManager.Instance.GetDevice("CAMERACARDREADERDEVICE");
                isMediaLoaded = _dev.IsMediaLoaded;
            }
            catch (Exception){
            }

            if (isMediaLoaded == true)
            {  // We only have work to do if media has been loaded into the cameracard reader...
				viewChange = ViewChange.Show;

				ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

                _orderId = (int)((System.Collections.Hashtable)session.GetBusinessObject("session-state"))["CURRENTORDERID"];

				OmOrderMonitor.Instance.OrderStatusUpdated += new OmOrderMonitor.OrderStatusUpdatedEvent(Instance_OrderStatusUpdated);

                // This call will immediately query the device to see if the CameraCard is still loaded.
                // Primarily this thread waits for the CameraCard to be removed from the reader.
				_mediaThread = new System.Threading.Thread(new System.Threading.ThreadStart(WatchForMediaRemoval));
				_waiting = true;
				_mediaThread.Start();
			}

			return viewChange;
		}

		#endregion

        #region IDialogController Members

		public string[] GetMessageArgs()
		{
			// Our dialog has no arguments...
			return null;
		}

		public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
		{
            _orderId = -2;
			if (_alreadyNavigating == true)
				return;

			_alreadyNavigating = true;
			OmOrderMonitor.Instance.OrderStatusUpdated -= new OmOrderMonitor.OrderStatusUpdatedEvent(Instance_OrderStatusUpdated);
			if (_mediaThread != null)
				_waiting = false;
			_mediaThread = null; 

			Navigate("continue");
		}

		#endregion

		private void Instance_OrderStatusUpdated(Int32 orderid, OrderStatus status)
		{
			if ((orderid == _orderId) && (status != OrderStatus.INPROCESS))
			{
				Logger.LogInfo("Order {0} no longer INPROCESS, dismissing dialog", _orderId);
				ThinkAndNavigate(null, 0);
			}
		}
		private LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = new LoggingHelper("TakeStuffDialogController");
				}
				return _logger;
			}
		}

        // Monitor the device to determine if the media (should be a CameraCard) has been
        // removed.
		private void WatchForMediaRemoval()
		{
			try
			{
                Logger.LogInfo("This is the WatchForMediaRemoval thread");
                while (_waiting && _dev.IsMediaLoaded)
                {

                    // Wait for 1/2 second before checking...
					System.Threading.Thread.Sleep(500);
				}

                // We only reach this if we've been asked to wait AND no media
                // has been loaded into the reader.
				if (_waiting)
				{
					Logger.LogInfo("No camera cards loaded");
					ThinkAndNavigate(null, 0);
				}
			}
            catch (System.Exception e)
            {
                if (Logger != null)
                {
                    Logger.LogErr("BACKGROUND THREAD - WatchForMediaRemoval - Exception Thrown: ", Environment.NewLine, e);
                }
            }
		}
	}
}
