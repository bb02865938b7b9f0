using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using System.Collections;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Preview
{
	public class ControllerMoreScanning : KioskMessageBoxControllerBase
	{
		public ControllerMoreScanning(Navigator navigator):base(navigator){}

		public virtual ViewChange InitializeKioskFormView()
		{
			Navigate("MoreScanningDocumentScanner");
			return ViewChange.KeepPage;
		}
		#region IController Members	
		public override void DialogButtonPressed(int index)
		{
			// not used, there are no yes/no buttons
		}

		public override ViewChange ShouldShowView()
		{
		//------------------------------------------------------------
		//					HandleMoreScanningSelection
		//								
		//
		//		this will give either the Print Scanner "more scans"
		//		prompt or the document scanner prompt, depending on
		//		which source has been selected.
		//
		//		if the default document scanner is being used, then
		//		we need to skip the instructions in their initializing
		//
		//------------------------------------------------------------
			// Find out what the capture device is
			ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
			Hashtable sessionState = (Hashtable)taskSession.GetBusinessObject("session-state");
			string currentCaptureDeviceName = (string)sessionState["current-capture-device"];

			// find out what the default scanner is
			string firstScannerName = null;
			try
			{
				IDevice device =  RapidPrintScannerHelper.Instance.GetFirstHealthyBatchScanner();
				if (device != null)
				{
					firstScannerName = device.DeviceName;
				}//if
			}//try
			catch (Exception)
			{
			}//catch

			// Just in case...
			if ( (currentCaptureDeviceName != null) && (currentCaptureDeviceName == firstScannerName) )
			{
				// the doc scanner is the default source, set a session
				// state value that will say to skip the instructions
				// in the doc scanner control initializations

				sessionState.Add ("docscanner-skip-instructions", true);
				Navigate("MoreScanningDocumentScanner");
			}//if
			else
			{
				// default to the print scanner
				Navigate("MoreScanningPrintScanner");
			}//else
			
			return ViewChange.KeepPage;
		}
		
		#endregion				
	}//class ControllerMoreScanning

	public class PreviewCommonControllerHelper
	{
		public PreviewCommonControllerHelper(State state)
		{
			_state = state;
		}//constructor
		public ArrayList AvailableOptions()
		{
			ArrayList products = new ArrayList();
			string[] productNames;
			// Assume the default product for the collage is set correctly
			string defaultProdName = _state["default-product"].ToString();
			string[] productCategories = new string[]{eCategory.CategoryPrint.ToString()}; // Print
			string mType = _state.Contains("media-type") ? _state["media-type"].ToString() : null;
			string destination = null;
			if (_state.Contains("btc-destination"))
			{
				destination = _state["btc-destination"].ToString();
			}//if
			if (destination == null)
			{
				destination = "";
			}//if
			if (_state.Contains("media-type") && (_state["media-type"].ToString().IndexOf("lab") >= 0))
			{
				if (destination.Equals("btcLab"))
				{
					productNames = LabSettings.Instance.PrintProductsServiceStandardSizeDefaultList;
				}//if
				else
				{
					productNames = LabSettings.Instance.PrintProductsStandardSizeDefaultList;
				}//else
			}//if
			else if (_state.Contains("media-type") && (_state["media-type"].ToString().IndexOf("Hub") >= 0))
			{
				productNames = HubSettings.Instance.PrintProductsStandardSizeDefaultList;
			}//else if
			else if (destination.Equals("btcThermal"))
			{
				productNames = Velneto.PM.AppObjects.BtcSettings.Instance.ThermalPrintProductsStandardSizeDefaultList;
			}//else if
			else
			{
				productNames = Velneto.PM.AppObjects.ThermalSettings.Instance.PrintProductsStandardSizeDefaultList;
			}//else
			products.Add(defaultProdName); // Make it the current one
			Hashtable htable = new Hashtable(1);
			if (mType != null)
			{
				htable.Add(eDestinationProperty.MediaType, mType);
			}//if
			string dest = (string)_state["Destination"];
			if (dest == null)
			{
				dest = "";
			}//if
			ProductSelectionList psl = null;
			if (dest.Equals("BehindTheCounterThermal") || (destination.Equals("btcThermal")))
			{
				htable.Add(eDestinationProperty.IndependentUse, "true");
				// obtain the list of enabled destinations for the media type
				string[] enabledDests = null;
				DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.Photo, (int)Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot, out enabledDests);

				psl = ProductSupportMgr.Mgr.GetProducts(productCategories, null, null
					, null, 0, enabledDests, htable, productNames, true);
			}//if
			else
			{
				psl = ProductSupportMgr.Mgr.GetProducts(productCategories, null, null
				, null, 0, null, htable, productNames, true);
			}//else
			for (int i=0; i<psl.Count; i++)
			{
				if (psl[i].ProductID != defaultProdName)
				{
					products.Add(psl[i].ProductID);
				}//if
			}//for
			return products;
		}//AvailableOptions
		Microsoft.ApplicationBlocks.UIProcess.State _state;
	}//class PreviewCommonControllerHelper

	public class FormSinglePrintQualityCheckController : KioskFormController, FormDialog.IController
	{
		public FormSinglePrintQualityCheckController(Navigator navigator):base(navigator){}

		#region IController Members
		public ViewChange InitializeKioskFormView()
		{
			string showWarning = State["show-resolution-warning"] as string;
			if ((showWarning != null) && showWarning.Equals("true"))
			{
				if (!ProductResolutionOK())
				{
					return ViewChange.ChangePage;
				}//if
			}//if
			return ViewChange.KeepPage;
		}

		public string[] GetMessageArgs()
		{
			string[] args = new string[]{};
			return args;
		}//GetMessageArgs

		public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
		{
			switch (buttonpressed)
			{
				case 0:
				{
					// Keep going
					Navigate("continue");
					break;
				}
				case 1:
				{
					// Go back! And cancel this product
					Navigate("cancel");		// Invalid product, pick again?
					break;
				}
				default:
				{
					// Ok, Keep going
					Navigate("continue");
					break;
				}
			}//switch
		}//ThinkAndNavigate
		#endregion

		/// <summary>
		/// Check if the current product resolution is OK
		/// </summary>
		private bool ProductResolutionOK()
		{
			IProductInstance prod = (IProductInstance)State["current-product-instance"];
			if (prod == null)
				return true;
			return prod.ProductResolutionOK;
		}//ProductResolutionOK
	}//FormSinglePrintQualityCheckController
}
