/*
 * Keeps the number of greeting card test prints chosen on a setup form and saves it to
 * PrinterSetupSettings through setData. The form gets its limits from maxQuantity, fixed at 999,
 * and from minQuantity, which is read from the settings' GreetingCardTestDefaultQuantity.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Printer
{
	public class FormSetupGreetingCardTestPrintQuantityController : SetupKioskFormController, FormSetupGreetingCardTestPrintQuantity.IController
	{
		#region IController

		public FormSetupGreetingCardTestPrintQuantityController(Navigator navigator)
			: base(navigator)
		{
			_logger = new RetailPlatform.Logging.LoggingHelper("FormSetupGreetingCardTestPrintQuantityController");
		}
		public virtual void EnteringForm()
		{
			_dirty = false;
		}

		// Start of Magic Numbers
		private const int _maxQuantity = 999;
		private const int _minQuantity = 1;
		/// <summary>
		/// Starts at 1 for a new controller; the setter stores values as given, with no clamping.
		/// </summary>
		private int _curQuantity = 1;
		bool _dirty;
		private RetailPlatform.Logging.LoggingHelper _logger;

		public virtual int maxQuantity { get { return _maxQuantity; } }
		public virtual int minQuantity { get { return PrinterSetupSettings.Instance.GreetingCardTestDefaultQuantity; } }

		public virtual int curQuantity
		{
			get { return _curQuantity; }
			set { _curQuantity = value; }
		}

		public virtual void getData()
		{
		}

		public virtual void setData()
		{
			PrinterSetupSettings.Instance.GreetingCardTestPrintQuantity = curQuantity;
		}

		public virtual bool ChangesMade
		{
			get { return _dirty; }
			set { _dirty = value; }
		}

		#endregion
	}
}
