using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ServicePrints;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.RBMSupport;


namespace Velneto.PM.Views.Output
{
	public class SelectThermalPrintFinishController : KioskFormController, FormSelectPrintFinish.IController
	{
		protected Array		_currentProductList;

		private const string _STATE_FINISH_KEY						= "thermal-print-finish";
		private const string _WHITE_BORDER_KEY						= "global-white-border";
		private const string _APPLICATION_BYPASS_FINISH_KEY			= "bypass-print-finish";
		private const string _APPLICATION_ALLOWS_WHITE_BORDER_KEY	= "allows-white-border";

		private const string _APPLICATION_BYPASS_FINISH_VALUE_YES	= "yes";

		private string		_printFinish;
		private string		_whiteBorder;
		private bool		_bypassFinish;
		private bool		_allowsWhiteBorder;
		private bool		_storeGlobalWhiteBorder;
		private bool		_useWhiteBorder;
		private bool		_askPrintFinish;
		private bool		_askWhiteBorder;

		private LoggingHelper	_logger;
		private Hashtable		_sessionState = null;

		//
		// Constructor
		// 
		public SelectThermalPrintFinishController(Navigator navigator) : base(navigator)
		{
			_logger			= new LoggingHelper("FormSelectThermalPrintFinishController");

			ISession tasksession = SessionManager.Instance.GetTaskSession(State.TaskId);
			_sessionState	= tasksession.GetBusinessObject("session-state") as Hashtable;

			string outputImmediacy = null;

			//Check for HubSettings first
			if(State.Contains("media-type") && State["media-type"] != null && ((string)State["media-type"]).ToString().ToLower() == "hub")
			{
				_printFinish = HubSettings.Instance.PrintFinish;
				_whiteBorder = HubSettings.Instance.WhiteBorder;
				_storeGlobalWhiteBorder = HubSettings.Instance.WhiteBorder != "No";
				return;
			}

			if (State.Contains("output-immediacy"))
			{
				outputImmediacy = (string)State["output-immediacy"];
			}
			else
			{
				outputImmediacy = "seconds";
			}

			//This is a bit complicated for a litle bit of info.
			//
			if (outputImmediacy.Equals("seconds"))
			{
				_printFinish			= ThermalSettings.Instance.PrintFinish;
				_whiteBorder			= ThermalSettings.Instance.WhiteBorder;
			}
			else
			{
				//Hours and BTC use different settings.
				Delivery useDelivery	= (Delivery)(-1);

				useDelivery = ServiceLevelHelper.TaskServiceLevel(State);

				if(-1 != (int)useDelivery && Delivery.Immediate != useDelivery)
				{
					_printFinish		= BtcSettings.Instance.ThermalPrintFinish;
					_whiteBorder		= BtcSettings.Instance.ThermalWhiteBorder;
				}
				else
				{
					_printFinish		= ThermalSettings.Instance.PrintFinish;
					_whiteBorder		= ThermalSettings.Instance.WhiteBorder;
				}
			}

			string akDestination	= null;

			if (outputImmediacy.Equals("btc") && State.Contains("btc-destination"))
			{
				akDestination = (string)State["btc-destination"];
			}

			//The Kiosk AK determines of the store global bit should be set.
			_storeGlobalWhiteBorder = outputImmediacy.Equals("seconds") ||
				outputImmediacy.Equals("btc-thermal") ||
				(outputImmediacy.Equals("btc") &&
				akDestination != null &&
				(akDestination.Equals("kiosk") || akDestination.Equals("btcThermal")));
		}

		//
		// Instance Methods
		//
		private void SetFinish(string finish)
		{
			// Work has to use the same api everywhere so same states.
			_sessionState[_STATE_FINISH_KEY] = finish;
		}

		private void SetWhiteBorder()
		{
			if (_storeGlobalWhiteBorder && _allowsWhiteBorder)
			{
				if (!State.Contains("white-border-set-in-this-app"))
				{
					State.Add("white-border-set-in-this-app", "true");
				}

				_sessionState[_WHITE_BORDER_KEY] = _useWhiteBorder;
			}
		}

		private string[] MediaTypeDestinations(string mediaTypes, string outputImmediacy)
		{
			string[] destinationsForMediaType = null;
			if (null == mediaTypes || mediaTypes.Length < 1)
				return null;
			
			int[] slots = { 0, MultiHeadSettingHelper.iSlotNumber, (int)MultiHeadSettingHelper.Instance.HostSlotNumber, (int)MultiHeadSettingHelper.Instance.DPSHostSlotNumber};
			if (outputImmediacy != null && 0 < outputImmediacy.Length)
			{
				switch(outputImmediacy)
				{
					case "seconds":
					case "hours":
						slots = new int[]{ 0, MultiHeadSettingHelper.iSlotNumber, (int)MultiHeadSettingHelper.Instance.HostSlotNumber};
						break;
					case "btc":
					case "btc-thermal":
					case "btc-lab":
						slots = new int[]{ (int)MultiHeadSettingHelper.Instance.DPSHostSlotNumber };
						break;
				}
			}
			ArrayList arrlist = new ArrayList(); // combined list of destinations
			string[] mediatypes = mediaTypes.Split(new char[] {','});
			foreach(string mediatype in mediatypes)
			{
				foreach(int slot in slots)
				{
					_logger.LogInfo("MediaTypeDestinations --> Checking enabled destinations for mediatype '{0}' and slot '{1}' (output immediacy is '{2}').",mediatype, slot, outputImmediacy);
					// get list of enabled destinations in the specified slot that support the current medatype
					if (DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediatype, slot, out destinationsForMediaType))
					{
						arrlist.AddRange(destinationsForMediaType); // Add all destinations for this mediatype to the combined list. This list will be checked against service level support below.
					}
				}
			}
			return((string[])arrlist.ToArray(typeof(string)));
		}

		private bool ServiceLevelSupportsGlossyAndSatin(Delivery delivery, string mediaTypes, string outputImmediacy, string product)
		{
			bool supportsGlossyAndSatin = false;
			int[] service_levels = new int[0];
			if (-1 == (int)delivery)
			{	// all other applications have no service levels defined, so just check each until one is found that
				// has glossy and satin finish enabled.
				service_levels = new int[]{1,2,3,4,5,6}; // begin with global so its service level enabled bits are checked first
			}
			else
			{	// only check the service level for the application
				service_levels = new int[]{(int)delivery};
				if (Delivery.Immediate == delivery)
				{
					outputImmediacy = "seconds";
				}
			}

			string[] destinations = MediaTypeDestinations(mediaTypes, outputImmediacy);
			ArrayList enableddestinations = new ArrayList();
			if (null != product)
			{
				// For media that supports glossy and satin, some destinations may not support these finishes, so we need to check only the
				// enabled destinations for the product.
				try {
					IBOFactory factory			= new BOFactory();
					IRowCollection destinationscollection = (IRowCollection)factory.GetBONoRows("ProductDestinationCollection");
					string destinationfilter	= destinationscollection.BuildFilterFromList("Destination", destinations);
					IRow[] rows = destinationscollection.GetRows(true, "(" + destinationfilter + ") and (ProductId = '" + product.Replace("'", "''") + "'" +
						" and (isenabled='true'" +
						" or isbtcenabled='true'))");
					foreach (IRow row in rows)
					{
						string destination = row["Destination"].ToString();
						if (!enableddestinations.Contains(destination))
						{
							enableddestinations.Add(destination);
						}
					}
				} catch {
					// will return 0 count if error occurs
				}
				destinations = (string[])enableddestinations.ToArray(typeof(string));
			}
			if (null != destinations)
			{
				foreach (int service_level in service_levels)
				{
					foreach (string destination in destinations)
					{
						try
						{
							object isenabled = DestinationMgr.Mgr.GetServiceLevelField(service_level, destination, "IsEnabled");
							if (null != isenabled && isenabled is bool && (bool)isenabled)
							{
								object isglossy = DestinationMgr.Mgr.GetServiceLevelField(service_level, destination, "GlossyFinish");
								supportsGlossyAndSatin = ((null != isglossy) && (isglossy is bool) && ((bool)isglossy));
								_logger.LogInfo("ServiceLevelSupportsGlossyAndSatin --> service level '{0}'\ndestination '{1}'\nglossy supported '{2}'", service_level, destination, supportsGlossyAndSatin);

								object issatin = DestinationMgr.Mgr.GetServiceLevelField(service_level, destination, "SatinFinish");
								supportsGlossyAndSatin &= ((null != issatin) && (issatin is bool) && ((bool)issatin));
								_logger.LogInfo("ServiceLevelSupportsGlossyAndSatin --> service level '{0}'\ndestination '{1}'\nglossy and satin supported '{2}'", service_level, destination, supportsGlossyAndSatin);
								if (supportsGlossyAndSatin)
								{
									break;
								}
							}
						}
						catch (Exception e)
						{
							_logger.LogErr("ServiceLevelSupportsGlossyAndSatin --> Caught an exception.\nservice level '{0}'\ndestination '{1}'\n{2}", service_level, destination, e.ToString());
							supportsGlossyAndSatin = false;
						}
					}
					if (supportsGlossyAndSatin)
					{
						break;
					}
				}
			}
			return (supportsGlossyAndSatin);
		}

		private bool SatinPrinterInUse(string product)
		{
			bool usingSatinPrinter = false;
			ISession tasksession = SessionManager.Instance.GetTaskSession(State.TaskId);
			MIKE mike = tasksession.GetBusinessObject("mike") as MIKE;
			// Since products can have global attributes (including service level) that affect all the products in a product group,
			// and product groups can have zero products (ie Order CD, without a project selected), such a product group would be resolved
			// to zero products and we wouldn't be able to get at the global attributes. Therefore we check both cases -- if any
			// single product supports glossy and satin, then return true.
			IProductInstance[] products = mike.GetSelectedProducts();
			for (int indx = 0; !usingSatinPrinter && indx < products.Length; indx++)
			{
				IProductInstance mprod = products[indx];
				string product_destination = mprod.ProductDestination;

				int service_level = 1; // immediate
				object oServiceLevel = null;
				if (!(products[indx] is IMultiPageProductInstance2))
				{
					oServiceLevel = mprod.GetAttribute("serviceLevel");
				}
				else
				{
					oServiceLevel = ((IMultiPageProductInstance2)products[indx]).GetGlobalAttribute("serviceLevel");
				}
				if (null != oServiceLevel)
				{
					service_level = (int)oServiceLevel;
				}
				object printforrobustness = DestinationMgr.Mgr.GetServiceLevelField(service_level, product_destination, eServiceLevelFeatures.PrintForRobustness.ToString());
				if (null != printforrobustness && DBNull.Value != printforrobustness)
				{
					usingSatinPrinter = (bool)printforrobustness;
				}
			} // for (int indx = 0; !usingSatinPrinter && indx < products.Length; indx++)
			return (usingSatinPrinter);
		}

		private bool AskWhiteBorder(Delivery delivery)
		{
			bool result = false;
			if (_whiteBorder.Equals("AskCustomer"))
			{
				result = true;
			}

			return result;
		}

		private bool AskPrintFinish(Delivery delivery)
		{
			bool result = false;
			if (_printFinish.Equals("AskCustomer"))
			{
				result = true;
			}

			return result;
		}


		private void createButtonList()
		{
			if (_askPrintFinish)
			{
				if (_allowsWhiteBorder && _askWhiteBorder)
				{
					_currentProductList  = new string[] {"PrintFinish.Satin",
															"PrintFinish.Glossy",
															"PrintFinish.SatinWhiteBorder",
															"PrintFinish.GlossyWhiteBorder" };
				}
				else
				{
					_currentProductList  = new string[] {"PrintFinish.Satin", "PrintFinish.Glossy"};
				}
			}
			else
			{
				_currentProductList  = new string[] {"PrintFinish.NoBorder", "PrintFinish.WhiteBorder"};
			}
		}

		#region FormSelectPrintFinish.IController Members

		public virtual void EnteringForm()
		{
			createButtonList();
		}

		public virtual ViewChange ShouldShowForm()
		{
			bool displayForm				= true;
			bool isThermal					= false;
			bool isHub						= false;
			bool askglossyandsatin			= false;

			bool printFinishExists			= _sessionState.Contains(_STATE_FINISH_KEY);
			bool whiteBorderExists			= _sessionState.Contains(_WHITE_BORDER_KEY);

			//
			// Well maybe we don't want to check the print-finish state at all, and always redit it,
			//  due to possible unbalance with the other parts of the workflow. Right now check both.
			//
			VelnetoPMState fsh				= Navigator.CurrentState as VelnetoPMState;
			if (fsh != null && fsh.SourceNavigateValue == "previous")
			{
				_logger.LogDebug("ShouldShowForm --> Reached via 'previous', show form");
				displayForm					= true;

				if (_sessionState.Contains(_STATE_FINISH_KEY))
				{
					_sessionState.Remove(_STATE_FINISH_KEY);
					printFinishExists		= false;	// locally reset to include in current form redirects.
				}

				if (State.Contains("white-border-set-in-this-app") &&
					((string)State["white-border-set-in-this-app"]).Equals("true"))
				{
					whiteBorderExists = false;
					State.Remove("white-border-set-in-this-app");
				}
			}
			else
			{
				displayForm				= !whiteBorderExists || !printFinishExists;

				_logger.LogDebug(@"ShouldShowForm --> SessionState {0}={1}, {2}={3}, show={4} to start",
					_STATE_FINISH_KEY, printFinishExists,
					_WHITE_BORDER_KEY, whiteBorderExists,
					displayForm);
			}

			//
			// Application level overrides.
			//
			if (State.Contains(_APPLICATION_BYPASS_FINISH_KEY) &&
				State[_APPLICATION_BYPASS_FINISH_KEY] is string &&
				_APPLICATION_BYPASS_FINISH_VALUE_YES.Equals((string)State[_APPLICATION_BYPASS_FINISH_KEY]))
			{
				_logger.LogDebug(@"ShouldShowForm --> Application has been configured in MenuManager to bypass print finish form.");
				_bypassFinish			= true;
			}

			if (State.Contains(_APPLICATION_ALLOWS_WHITE_BORDER_KEY) &&
				State[_APPLICATION_ALLOWS_WHITE_BORDER_KEY] is string &&
				"true".Equals((string)State[_APPLICATION_ALLOWS_WHITE_BORDER_KEY]))
			{
				_logger.LogDebug(@"ShouldShowForm --> Application has been configured in MenuManager to allow white borders.");
				_allowsWhiteBorder		= true;
			}

			Delivery delivery			= (Delivery)(-1);


			delivery					= ServiceLevelHelper.TaskServiceLevel(State);

			//
			// Determine if the usercontrol needs to display the options.
			//

			/*
			 * Only show the glossy and satin options under the following procedure:
			 *		doesn't have either option set - show dialog
			 *		Delivery Service Level					Show Options
			 *		Immediate
			 *		Destination supports glossy and satin	Yes
			 *		Destination doesn't support				No
			 *		Hours 
			 *		Destination supports glossy and satin	Yes
			 *		Destination doesn't support				No
			 *		BTC
			 *		Kiosk printer supports glossy and sat   Yes
			 *		Kiosk printer doesn't support			No
			 */
			string mediaTypes = null;
			if (State.Contains("media-type"))
			{
				mediaTypes = (string)State["media-type"];
			}
			if (mediaTypes != null && mediaTypes.Contains("thermal"))
			{
				isThermal = true;
			}

			if (mediaTypes != null && mediaTypes.ToLower().Contains("hub"))
			{
				isHub = true;
			}

			string outputImmediacy = null;
			if (State.Contains("output-immediacy"))
			{
				outputImmediacy = (string)State["output-immediacy"];
			}
			else
			{
				outputImmediacy = "seconds";
			}

			// We only want to display the page once.
			if (displayForm) // those remaining values determine if it needs to show 
			{
				string product = null;
				if (State.Contains("CURRENTPRODUCTID"))
				{
					product			= (string)State["CURRENTPRODUCTID"];
				}
				else
				{
					product			= (string)State["default-product"];
				}
				_askPrintFinish		= false;
				_askWhiteBorder		= AskWhiteBorder(delivery) && _allowsWhiteBorder && whiteBorderExists == false;
				if (!_bypassFinish && !printFinishExists)
				{
					askglossyandsatin = ServiceLevelSupportsGlossyAndSatin(delivery, mediaTypes, outputImmediacy, product) ||
										SatinPrinterInUse(product);
					if (askglossyandsatin)
					{
						_askPrintFinish	= AskPrintFinish(delivery);
					}
					displayForm = _askPrintFinish || (isThermal && _askWhiteBorder) || (isHub && _askWhiteBorder);
				}
				else
				{
					displayForm			= _askWhiteBorder;
				}
			}

			//
			//_printFinish per current application setup.
			//
			if (!printFinishExists && isThermal && _printFinish != "AskCustomer")
			{
				SetFinish(_printFinish);
			}

			//
			// _whiteBorder per current application setup.
			//
			if (!whiteBorderExists && (isThermal || isHub) && _whiteBorder != "AskCustomer")
			{
				_useWhiteBorder = _whiteBorder == "Yes";
				SetWhiteBorder();
			}

			ViewChange viewChange	= ViewChange.Unchanged;
			if (displayForm == false)
			{
				Navigator.Redirect("continue");
				viewChange			= ViewChange.DontRender;
			}

			return viewChange;
		}

		public virtual void ButtonSelected(int Index)
		{
			string finishvalue;
			if (_askWhiteBorder)
				_useWhiteBorder = false;
			switch (_currentProductList.GetValue(Index).ToString())
			{
				case "PrintFinish.GlossyWhiteBorder":
					finishvalue = "Glossy";
					_useWhiteBorder = true;
					SetFinish(finishvalue);
					SetWhiteBorder();
					break;
				case "PrintFinish.Glossy":
					finishvalue = "Glossy";
					SetFinish(finishvalue);
					SetWhiteBorder();
					break;
				case "PrintFinish.SatinWhiteBorder":
					finishvalue = "Satin";
					_useWhiteBorder = true;
					SetFinish(finishvalue);
					SetWhiteBorder();
					break;
				case "PrintFinish.Satin":
					finishvalue = "Satin";
					SetFinish(finishvalue);
					SetWhiteBorder();
					break;
				case "PrintFinish.NoBorder":
					finishvalue = "Glossy";
					SetWhiteBorder();
					break;
				case "PrintFinish.WhiteBorder":
					finishvalue = "Glossy";
					_useWhiteBorder = true;
					SetWhiteBorder();
					break;
				default:
					finishvalue = "Glossy";
					SetFinish(finishvalue);
					SetWhiteBorder();
					break;
			}
		}

		public virtual string LabelDatabaseKey(int index)
		{
			if (index >= _currentProductList.Length)
				return null;

			string label = _currentProductList.GetValue(index).ToString();

			return label;
		}

		public virtual string ButtonDatabaseKey(int index)
		{
			if (index >= _currentProductList.Length)
				return null;

			string text = _currentProductList.GetValue(index).ToString();

			return text;
		}

		public virtual int ButtonCount
		{
			get
			{
				return _currentProductList.Length;
			}
		}

		public virtual bool ShowWarning()
		{
			bool result = false;
			if (_printFinish.Equals("AskCustomer"))
			{
				result = true;
			}

			return result;
		}
		public virtual string GetWarningText()
		{
			return MediaSupport.Instance.GetTextString("PrintFinish.Maybe");
		}
		#endregion
	}
}
