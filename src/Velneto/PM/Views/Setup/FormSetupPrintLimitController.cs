/*
 * Reads and writes print limits through one BasicSettings instance created with the controller.
 * The max and min getters return values cached by EnteringForm, so they read 0 until it has run.
 * The current-value getters and setters go straight to BasicSettings on each call, so a set is
 * visible to the next get with no save step.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupPrintLimitController.
	/// </summary>
	public class FormSetupPrintLimitController : SetupKioskFormController, FormSetupPrintLimit.IController
	{
		private LoggingHelper   _logger = null;
		private BasicSettings	_helperClass = null;
		private int             _printLimit;
		private int				_maxPrintLimit;
		private int				_photoTilePrintLimit;
		private int				_maxPhotoTilePrintLimit;
		private int				_minPhotoTilePrintLimit;

		public FormSetupPrintLimitController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormSetupPrintLimitController");
			_helperClass = new BasicSettings();
		}

		#region Controller Methods
		public virtual void EnteringForm()
		{
			_printLimit = _helperClass.PrintLimit;
			_maxPrintLimit = _helperClass.MaxNumberPrintLimit;
			
			_photoTilePrintLimit = _helperClass.PhotoTilePrintLimit;
			_maxPhotoTilePrintLimit = _helperClass.MaxNumberPhotoTilePrintLimit;
			_minPhotoTilePrintLimit = _helperClass.MinPhotoTilePrintLimit;
		}

		/// <summary>
		/// Queries BasicSettings on each call rather than returning the value cached by
		/// EnteringForm.
		/// </summary>
		public virtual int GetPrintLimit()
		{
			return _helperClass.PrintLimit;
		}

		public virtual int GetMaxPrintLimit()
		{
			return _maxPrintLimit;
		}

		/// <summary>
		/// There is no range check here; for example, a value above GetMaxPrintLimit() reaches
		/// BasicSettings.PrintLimit unchanged.
		/// </summary>
		public virtual void SetPrintLimit(int newLimit)
		{
			_helperClass.PrintLimit = newLimit;
		}

		public int GetPhotoTilePrintLimit()
		{
			return _helperClass.PhotoTilePrintLimit;
		}

		public void SetPhotoTilePrintLimit(int newLimit)
		{
			_helperClass.PhotoTilePrintLimit = newLimit;
		}

		public int GetMaxPhotoTilePrintLimit()
		{
			return _maxPhotoTilePrintLimit;
		}

		public int GetMinPhotoTilePrintLimit()
		{
			return _minPhotoTilePrintLimit;
		}
		#endregion // Controller Methods
	}
}
