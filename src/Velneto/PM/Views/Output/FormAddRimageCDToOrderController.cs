using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.Views.Output.CD;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Output 
{
	/// <summary>
	/// Controller for FormAddRimageCDToOrder.
	/// </summary>
	public class FormAddRimageCDToOrderController : FormAddDVDToOrderController
	{
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="FormAddRimageCDToOrderController"/> class.
		/// </summary>
		/// <param name="navigator">
		/// The navigator to use to navigate to other forms in the process.
		/// </param>
		/// <exception cref="ArgumentException">
		/// When navigator is <see langword="null"/>.
		/// </exception>
		public FormAddRimageCDToOrderController(Navigator navigator) : base(navigator)
		{
            _logger = new LoggingHelper("FormAddRimageCDToOrderController");
            _helperPictureDVDClass = new SetupArchiveDVD("RimageIndexCD");
		}
	
        public override bool ShowIndexPrints()
        {
            return false;
        }
	}
}
