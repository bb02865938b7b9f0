/*
 * Holds the printer's red, green, blue, brightness and contrast adjustments while a setup form
 * edits them, and clamps each value to its range. getData copies the five values from the shared
 * PrinterSetupSettings instance into the clamped properties, and setData writes them back, so a
 * form loads on entry and saves when done. The form reads each default and limit through the def,
 * min and max properties, and tracks unsaved edits through ChangesMade, which EnteringForm clears.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Printer
{
	public class FormSetupPrinterColorAdjustController : SetupKioskFormController, FormSetupPrinterColorAdjust.IController
	{
		private RetailPlatform.Logging.LoggingHelper _logger;

		#region IController

		public FormSetupPrinterColorAdjustController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
			: base(navigator)
		{
			_logger = new RetailPlatform.Logging.LoggingHelper("FormSetupPrinterColorAdjustController");
		}

		public virtual void EnteringForm()
		{
			// Each visit starts with no unsaved changes; only a caller setting ChangesMade marks
			// the form dirty.
			_dirty = false;
		}

		// Start of Magic Numbers
		private const int _defRed = 0;
		private const int _defGreen = 0;
		private const int _defBlue = 0;
		private const int _defBright = 0;
		private const int _defContrast = 0;

		/// <summary>
		/// Every channel uses the same range, -10 to 10, around a default of 0.
		/// </summary>
		private const int _maxRed = 10;
		private const int _minRed = -10;
		private const int _maxGreen = 10;
		private const int _minGreen = -10;
		private const int _maxBlue = 10;
		private const int _minBlue = -10;
		private const int _maxBright = 10;
		private const int _minBright = -10;
		private const int _maxContrast = 10;
		private const int _minContrast = -10;
        // End of Magic Numbers

		int _adjustRed;
		int _adjustGreen;
		int _adjustBlue;
		int _adjustBright;
		int _adjustContrast;
		bool _dirty;

		public virtual int defRed { get { return _defRed; } }
		public virtual int defGreen { get { return _defGreen; } }
		public virtual int defBlue { get { return _defBlue; } }
		public virtual int defBright { get { return _defBright; } }
		public virtual int defContrast { get { return _defContrast; } }

		public virtual int maxRed { get { return _maxRed; } }
		public virtual int minRed { get { return _minRed; } }
		public virtual int maxGreen { get { return _maxGreen; } }
		public virtual int minGreen { get { return _minGreen; } }
		public virtual int maxBlue { get { return _maxBlue; } }
		public virtual int minBlue { get { return _minBlue; } }
		public virtual int maxBright { get { return _maxBright; } }
		public virtual int minBright { get { return _minBright; } }
		public virtual int maxContrast { get { return _maxContrast; } }
		public virtual int minContrast { get { return _minContrast; } }

		/// <summary>
		/// Clamps on assignment: setting 15 stores 10, setting -12 stores -10, and 3 is kept. The
		/// limits are read through the virtual maxRed and minRed properties, so an override of
		/// those changes the range. The other four channels follow the same pattern.
		/// </summary>
		public virtual int adjustRed
		{
			get { return _adjustRed; }
			set { _adjustRed = (value > maxRed) ? maxRed : (value < minRed) ? minRed : value; }
		}
		public virtual int adjustGreen
		{
			get { return _adjustGreen; }
			set { _adjustGreen = (value > maxGreen) ? maxGreen : (value < minGreen) ? minGreen : value; }
		}
		public virtual int adjustBlue
		{
			get { return _adjustBlue; }
			set { _adjustBlue = (value > maxBlue) ? maxBlue : (value < minBlue) ? minBlue : value; }
		}
		public virtual int adjustBright
		{
			get { return _adjustBright; }
			set { _adjustBright = (value > maxBright) ? maxBright : (value < minBright) ? minBright : value; }
		}
		public virtual int adjustContrast
		{
			get { return _adjustContrast; }
			set { _adjustContrast = (value > maxContrast) ? maxContrast : (value < minContrast) ? minContrast : value; }
		}

		/// <summary>
		/// Assigns through the properties rather than the fields, so a stored value outside -10 to
		/// 10 is clamped as it is loaded.
		/// </summary>
		public virtual void getData()
		{
			adjustRed = PrinterSetupSettings.Instance.PrinterRedAdjustValue;
			adjustGreen = PrinterSetupSettings.Instance.PrinterGreenAdjustValue;
			adjustBlue = PrinterSetupSettings.Instance.PrinterBlueAdjustValue;
			adjustBright = PrinterSetupSettings.Instance.PrinterBrightAdjustValue;
			adjustContrast = PrinterSetupSettings.Instance.PrinterContrastAdjustValue;
		}
		/// <summary>
		/// Writes back values that are already clamped; ChangesMade is left untouched.
		/// </summary>
		public virtual void setData()
		{
			PrinterSetupSettings.Instance.PrinterRedAdjustValue = adjustRed;
			PrinterSetupSettings.Instance.PrinterGreenAdjustValue = adjustGreen;
			PrinterSetupSettings.Instance.PrinterBlueAdjustValue = adjustBlue;
			PrinterSetupSettings.Instance.PrinterBrightAdjustValue = adjustBright;
			PrinterSetupSettings.Instance.PrinterContrastAdjustValue = adjustContrast;
		}
		public virtual bool ChangesMade
		{
			get { return _dirty; }
			set { _dirty = value; }
		}

		#endregion
	}
}
