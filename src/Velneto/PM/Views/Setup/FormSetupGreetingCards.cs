using System.Windows;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.CMSSupport;

//Namespace Cover for Class Items
namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupGreetingCards.
	/// </summary>
	public class FormSetupGreetingCards : SetupKioskFormBase
	{
		
		#region Class Constructor
		public FormSetupGreetingCards()
		{ }
		#endregion // Class Constructor

		#region Helper Functions
		private IController MyController {
			get { return base.Controller as IController; }
		}

		#endregion // Helper Functions

		#region Interface IController

		public interface IController
		{
			/// <summary>
			/// Get/Set the increment quantity for greeting cards.
			/// </summary>
			int IncrementFactor { get; set; }

			/// <summary>
			/// Get/Set the Initial Quantity.
			/// </summary>
			int InitialQuantity { get; set; }

			/// <summary>
			/// Get/Set whether or not the greeting card quantities
			/// are customized or if they follow the default settings.
			/// </summary>
			bool CustomQuantitiesEnabled { get; set; }

			/// <summary>
			/// Get the Greating Cards Maximum Increment.
			/// </summary>
			int MaxIncrement { get; }

			/// <summary>
			/// Get the Greating Cards Minimum Increment.
			/// </summary>
			int MinIncrement { get; }

			/// <summary>
			/// Get the global print limit.
			/// </summary>
			int PrintLimit { get; }

			void EnteringForm(); 

			bool SaveAllSettings();

			/// <summary>
			/// Get/Set whether or not greeting card quantities are forced to be even or not
			/// </summary>
			bool ForceEvenQuantitiesEnabled { get; set; }

			/// <summary>
			/// Get/Set the increment quantity for duplex thermal printer greeting cards.
			/// </summary>
			int IncrementFactorDuplexThermal { get; set; }

			/// <summary>
			/// Get/Set the Initial Quantity duplex thermal printer
			/// </summary>
			int InitialQuantityDuplexThermal { get; set; }

			/// <summary>
			/// Get/Set whether or not the greeting card quantities
			/// are customized or if they follow the default settings. duplex thermal printer
			/// </summary>
			bool CustomQuantitiesEnabledDuplexThermal { get; set; }

			/// <summary>
			/// Get the Greating Cards Maximum Increment.  duplex thermal printer
			/// </summary>
			int MaxIncrementDuplexThermal { get; }

			/// <summary>
			/// Get the Greating Cards Minimum Increment.
			/// </summary>
			int MinIncrementDuplexThermal { get; }
			/// <summary>
			/// Is duplex enabled and at least one duplex+thermal printer is available/configured/enabled? 
			/// </summary>
			bool isDuplexThermalPrinterDestinationEnabled();
		}
		#endregion // Interface IController
	}
}
