using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;
using System.Collections;
using System.Collections.Specialized;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupGreetingCardsController.
	/// </summary>
	public class FormSetupGreetingCardsController : SetupKioskFormController, FormSetupGreetingCards.IController
	{
		private LoggingHelper _logger = null;
		private bool _customQuantitiesEnabled;
		private int  _incrementFactor;
		private int  _minIncrement;
		private int  _maxIncrement;
		private int  _printLimit;
		private int  _initialQuantity;

		private bool _forceEvenQuantitiesEnabled;

		private bool _dtcustomQuantitiesEnabled;
		private int  _dtincrementFactor;
        private int  _dtminIncrement;
        private int  _dtmaxIncrement;
		private int  _dtinitialQuantity;
		
		public FormSetupGreetingCardsController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormSetupGreetingCardsController");
		}

		#region Controller Methods
		public virtual void EnteringForm()
		{

			int qty = GreetingCardsSettings.InitialQuantity;
			BasicSettings temp = new BasicSettings();
			_printLimit = temp.PrintLimit;
			_maxIncrement = GreetingCardsSettings.MaxIncrement;
			_minIncrement = GreetingCardsSettings.MinIncrement;

			_initialQuantity = qty > _printLimit ? _printLimit : qty;

			_customQuantitiesEnabled = GreetingCardsSettings.CustomQuantitiesEnabled;
			_incrementFactor = GreetingCardsSettings.IncrementFactor;

			_forceEvenQuantitiesEnabled = GreetingCardsSettings.ForceEvenQuantitiesEnabled;

			//Duplex+thermal
			_dtmaxIncrement = GreetingCardsSettings.MaxIncrementDuplexThermal;
            _dtincrementFactor = GreetingCardsSettings.IncrementFactorDuplexThermal;
            _dtminIncrement = GreetingCardsSettings.MinIncrementDuplexThermal;
			_dtmaxIncrement = GreetingCardsSettings.MaxIncrementDuplexThermal;
            _dtinitialQuantity = GreetingCardsSettings.InitialQuantityDuplexThermal;
			_dtcustomQuantitiesEnabled = GreetingCardsSettings.CustomQuantitiesEnabledDuplexThermal;
 
		}

        public virtual bool SaveAllSettings()
        {
			GreetingCardsSettings.ForceEvenQuantitiesEnabled    = _forceEvenQuantitiesEnabled;
			GreetingCardsSettings.CustomQuantitiesEnabled       = _customQuantitiesEnabled;
			GreetingCardsSettings.IncrementFactor               = _incrementFactor;
			GreetingCardsSettings.InitialQuantity               = _initialQuantity;
			GreetingCardsSettings.CustomQuantitiesEnabledDuplexThermal = _dtcustomQuantitiesEnabled;
			GreetingCardsSettings.IncrementFactorDuplexThermal         = _dtincrementFactor;
			GreetingCardsSettings.InitialQuantityDuplexThermal  = _dtinitialQuantity;
           
			
			return true;
        }
		#endregion

		#region Properties
		/// <summary>
		/// Get/Set the increment quantity for greeting cards.
		/// </summary>
		public int IncrementFactor
		{
			get { return _incrementFactor; }
			set { _incrementFactor = value; }
		}

		/// <summary>
		/// Get/Set the Initial Quantity.
		/// </summary>
		public int InitialQuantity
		{
			get { return _initialQuantity; }
			set { _initialQuantity = value; }
		}

		/// <summary>
		/// Get/Set whether or not the greeting card quantities
		/// are customized or if they follow the default settings.
		/// </summary>
		public bool CustomQuantitiesEnabled
		{
			get { return _customQuantitiesEnabled; }
			set { _customQuantitiesEnabled = value; }
		}

		/// <summary>
		/// Get/Set whether or not greeting card quantities are forced to be even or not
		/// </summary>
		public bool ForceEvenQuantitiesEnabled
		{
			get { return _forceEvenQuantitiesEnabled; }
			set { _forceEvenQuantitiesEnabled = value; }
		}

		/// <summary>
		/// Get the Greating Cards Maximum Increment.
		/// </summary>
		public int MaxIncrement
		{
			get { return _maxIncrement; }
		}

		/// <summary>
		/// Get the Greating Cards Minimum Increment.
		/// </summary>
		public int MinIncrement
		{
			get { return _minIncrement; }
		}

		/// <summary>
		/// Get the global print limit.
		/// </summary>
		public int PrintLimit
		{
			get { return _printLimit; }
		}
		// Duplext+thermal printing properties
		/// <summary>
		/// Get/Set the increment quantity for greeting cards.
		/// </summary>
		public int IncrementFactorDuplexThermal
		{
			get { return _dtincrementFactor; }
			set { _dtincrementFactor = value; }
		}

		/// <summary>
		/// Get/Set the Initial Quantity.
		/// </summary>
		public int InitialQuantityDuplexThermal
		{
			get { return _dtinitialQuantity; }
			set { _dtinitialQuantity = value; }
		}

		/// <summary>
		/// Get/Set whether or not the greeting card quantities
		/// are customized or if they follow the default settings.
		/// </summary>
		public bool CustomQuantitiesEnabledDuplexThermal
		{
			get { return _dtcustomQuantitiesEnabled; }
			set { _dtcustomQuantitiesEnabled = value; }
		}
 
		/// <summary>
		/// Get the Greating Cards Maximum Increment.
		/// </summary>
		public int MaxIncrementDuplexThermal
		{
			get { return _dtmaxIncrement; }
		}

		/// <summary>
		/// Get the Greating Cards Minimum Increment.
		/// </summary>
		public int MinIncrementDuplexThermal
		{
			get { return _dtminIncrement; }
		}

		/// <summary>
		/// Is duplex enabled and at least one duplex+thermal printer is available/configured/enabled? 
		/// </summary>
		public bool isDuplexThermalPrinterDestinationEnabled()
		{
			bool status = false;
			//duplex enabled?
			Hashtable DuplexCriterea = new Hashtable();
			DuplexCriterea.Add("Duplex", "true");

			StringCollection duplexEnabled;
			DestinationMgr.Mgr.DestinationEnabled(DuplexCriterea, out duplexEnabled);
			_logger.LogInfo("Duplex collection count={0}", duplexEnabled == null ? 0 : duplexEnabled.Count);

			if ((duplexEnabled != null)&& (duplexEnabled.Count > 0))
			{
				//at least one duplex printer
				Hashtable criterea1 = new Hashtable();
				criterea1.Add(eDestinationProperty.PAPER_SIZE.ToString(), "A4");

				StringCollection pagesizeEnabled;
				DestinationMgr.Mgr.DestinationEnabled(criterea1, out pagesizeEnabled);
				_logger.LogInfo("A4 collection count={0}", pagesizeEnabled == null ? 0 : pagesizeEnabled.Count);
				if ((pagesizeEnabled != null)&& (pagesizeEnabled.Count > 0))
				{
					Hashtable criterea2 = new Hashtable();
					criterea2.Add(eDestinationProperty.PRINTER_TYPE, "thermal");

					StringCollection printerTypeEnabled;
					DestinationMgr.Mgr.DestinationEnabled(criterea2, out printerTypeEnabled);
					_logger.LogInfo("Thermal collection count={0}", printerTypeEnabled == null ? 0 : printerTypeEnabled.Count);
					if ((printerTypeEnabled != null)&& (printerTypeEnabled.Count > 0))
					{
						// these searches need to yield the same printer which has to be both duplex and thermal
						foreach (string printer in duplexEnabled)
						{
							if ((pagesizeEnabled.Contains(printer))&&(printerTypeEnabled.Contains(printer)))
							{
								status=true;
							}
						}
					}
				}
			}
			return (status);
		}
		#endregion // Properties
	}
}
