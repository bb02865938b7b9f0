/*
 * Implements the form's controller: on entry it tries to switch Wi-Fi on by sending an HTTP GET to
 * a BioRtr endpoint on the first machine, among multihead slots 0, 14 and 15, that answers. The
 * help, background and audio getters return stored fields, and navigation defers to the base
 * controller.
 */
using System;
using System.Windows.Forms;

using System.Net;
using System.IO;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;


namespace Velneto.PM.CommonForms
{
	public class FormStartBiometricWifiController : KioskFormController, FormStartBiometricWifi.IController
	{
		private string _helpMsg;
		private string _helpTxt;
		private string _bckgPanel;
		private string _helpAudio;

	  	private LoggingHelper _logger;
    
		public FormStartBiometricWifiController( Navigator navigator ) : base(navigator)
		{
			_logger = new LoggingHelper("FormStartBiometricWifiController");
		}

#region Defined Controller Interface
		#region IFormStartBiometricWifiController
		public virtual void EnteringForm()
		{
			String ip = "";
			String url = "";
			// Slots are tried in this order, and the loop stops at the first request that
			// completes.
			uint[] slots = new uint[] {0,14,15};
			bool bFinished = false;

			MultiheadHelper mh = new MultiheadHelper();

			for(int idx=0; idx < slots.Length && bFinished == false; ++idx)
			{
				try                                
				{
					ip = mh.SystemNameBySlotNumber(slots[idx]);
					if (ip.Length == 0)
						continue; //slot is empty, try next

					//exception list
					if (ip.Contains("local"))
						ip = "localhost";

					url = "http://" + ip + "/BioRtr/?wifi=on";
					_logger.LogInfo("Attempting to turn WIFI on. request={0}", url);
					HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
					request.Method = "GET";
					// This limit is in kilobytes, so a reply with more than 1 KB of headers makes
					// GetResponse throw and counts as a failure for this slot.
					request.MaximumResponseHeadersLength = 1; // only need response headers
					request.ContentLength = 0;
					HttpWebResponse response = (HttpWebResponse) request.GetResponse();
					// The body is never read; any response GetResponse returns without throwing
					// counts as success, and closing releases the connection.
					response.Close();
					_logger.LogInfo("WIFI turned on. request={0}", url);
					bFinished = true; // success
				}
				catch (Exception eb)
				{
					// The error is logged and the next slot is tried; if every slot fails, the
					// method returns without signalling it.
					_logger.LogErr("Exception caught in turning WIFI on. request={0}, msg={1}", url, eb.ToString());
					bFinished = false; // fails, try the next one
				}
			} // for
		}
		
		public virtual string GetHelpMessageKey()
		{
			return _helpMsg;
		}

		public virtual string GetHelpTextKey()
		{
			return _helpTxt;
		}

		public virtual string GetBackgroundPanel()
		{
			return _bckgPanel;
		}

		public virtual string GetHelpAudioKey()
		{
			return _helpAudio;
		}
		#endregion

		public override void HandleAction()
		{
			base.HandleAction();
		}

		// always toss back, then let other controller decide what to do
		public override void HandlePrevious()
		{
			base.HandlePrevious();
		}

		// like above
		public override bool HandleStartOver()
		{
			return base.HandleStartOver ();
		}
#endregion		
	}
}
