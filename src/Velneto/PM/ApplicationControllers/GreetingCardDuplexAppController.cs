using System;
using System.Collections;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using ConfigDocument = System.Xml.XmlDocument;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the GreetingCards Theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class GreetingCardDuplexAppController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public GreetingCardDuplexAppController()
		{
		}
		#endregion
		#region ApplicationControllerBase variable handlers
		/// <summary>
		/// This method encapsulates the setting of the state values.  Subclasses that have to
		/// use this method should override SetStateValues and not LaunchApplication ...
		/// </summary>
		/// <param name="state">The state object</param>
		protected override void SetStateValues(State state)
		{	
			base.SetStateValues(state);
							
			Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(state.TaskId);
			Hashtable sessionState = (Hashtable) session.GetBusinessObject("session-state");
			sessionState["bypass-white-border"] = state.TaskId;

			state["copies-grouping"] = GreetingCardsSettings.IncrementFactor;
			state["minimum-print-count"] = GreetingCardsSettings.InitialQuantity;
			string category = (string) state["categories"];
			if (state.Contains("featuredGreeting") && state["featuredGreeting"].Equals("true"))
			{
			    MyGreetingsHelper helper = new MyGreetingsHelper(true);
			    string categories = helper.MapCategories(category);
				if (categories.Length > 0)
					state["categories"] = categories;
			}
			//Incase GreetingCard is turned off(disabled) and MyGreetingCard is on(from category from GreetingCardStandard, to GreetingCardFlat, if MyGreetingCardFlatEvent is on)
			if (category  != null && category.Equals("ProdCat_MyGreetingsFlat_SpecialtyProducts") && !EnablerManager.IsDeviceEnabled("MyGreetingCard"))
				state["categories"] = "ProdCat_Greeting_FlatPhoto";
		}
		#endregion	
		/// <summary>
		/// This method is used to determine the product categories and sizes from the session data when the customer chooses the Featured Greeting Card product.
		/// </summary>
		/// <param name="productList">List paased from the navpaths file.</param>
		/// <returns>String containing the list of product categories to be added.</returns>
		protected override string OverrideProductList(string productList, ISettingsSource settings)
		{
			string featuredGreeting = _settings["State\\featuredGreeting"];
			if (featuredGreeting != null && featuredGreeting.Equals("true"))
			{
				//Check if customer selected featured Greeting Card to set the correct categories
			    MyGreetingsHelper helper = new MyGreetingsHelper(true);
			    string categories = helper.MapCategories(productList);
				if (categories.Length > 0)
					productList = categories;
			}
			if (productList != null && productList.Equals("ProdCat_MyGreetingsFlat_SpecialtyProducts") && !EnablerManager.IsDeviceEnabled("MyGreetingCard"))
				productList = "ProdCat_Greeting_FlatPhoto";
			return productList;
		}
		/// <summary>
		/// Access the settings.
		/// </summary>
		/// <param name="valName">The name of the setting.</param>
		/// <returns>The setting value or null if it can't be found.</returns>
		public override string this[string valName]
		{
			get
			{
					return base[valName];
			}
		}
	}
}
