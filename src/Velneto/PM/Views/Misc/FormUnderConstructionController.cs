/*
 * Holds the navigate value that the view's Continue button sets and returns it as
 * ActionNavigateValue. The value is "continue" until SetActionNavigateValue is called, and
 * HandleAction just defers to the base.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Misc
{
	/// <summary>
	/// Summary description for FormUnderConstructionController.
	/// </summary>
	public class FormUnderConstructionController : KioskFormController, FormUnderConstruction.IController
	{
		LoggingHelper _logger;
		string _navVal = "continue";	// default

		public FormUnderConstructionController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormUnderConstructionController");	
		}

		public virtual void SetActionNavigateValue( string navVal)
		{
			// No check is made, so a null or empty value is stored and returned as it is.
			_navVal = navVal;
		}

		protected override string ActionNavigateValue
		{
			get
			{
				return _navVal;
			}							   
		}

		public override void HandleAction ()
		{
			base.HandleAction ();
		}


	}

}
