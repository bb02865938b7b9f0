using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the BatchPrints#x#Lab theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class ApplicationControllerBaseLab : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public ApplicationControllerBaseLab()
		{
		}
		#endregion
		#region ApplicationControllerBase members

		/// <summary>
		/// Access the settings.
		/// </summary>
		/// <param name="valName">The name of the setting.</param>
		/// <returns>The setting value or null if it can't be found.</returns>
		public override string this[string valName]
		{
			get
			{
				switch (valName)
				{ 
					case "State\\enlargement-media-type":
						return null;// This seems to be purely a state value for the application!
					default:
						return base[valName];
				}
			}
		}
		
		/// <summary>
		/// This method encapsulates the setting of the state values.  Subclasses that have to
		/// us this method should override SetStateValues and not LaunchApplication ...
		/// </summary>
		/// <param name="state">The state object</param>
		protected override void SetStateValues(State state)
		{
			base.SetStateValues(state);
			BatchConfigurationHelper bcHelper = new BatchConfigurationHelper();
			string enlargementsMediaType = (string)state["enlargement-media-type"];
			if (enlargementsMediaType == null)
			{
				enlargementsMediaType = "lab";
			}
			string mediaType = bcHelper.GetEnlargementsMediaType(enlargementsMediaType);
			state["enlargement-media-type"] = mediaType;
		}
		#endregion
	}
}
