using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.RetailPlatform;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the BorderPrints themes.
	/// </summary>
	[System.CLSCompliant(false)]
	public class BorderPrintsAppController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public BorderPrintsAppController()
		{
		}
		#endregion
		#region ApplicationControllerBase methods
		/// <summary>
		/// This method encapsulates the setting of the state values.  Subclasses that have to
		/// us this method should override SetStateValues and not LaunchApplication ...
		/// </summary>
		/// <param name="state">The state object</param>
		protected override void SetStateValues(State state)
		{	
			base.SetStateValues(state);
	
			Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(state.TaskId);
			Hashtable sessionState = (Hashtable) session.GetBusinessObject("session-state");
			sessionState["bypass-white-border"] = state.TaskId;
			//Check if customer has selected featured greeting card product option
			if (state.Contains("featuredGreeting") && state["featuredGreeting"].Equals("true"))
			{
				MyGreetingsHelper helper = new MyGreetingsHelper(true);
    			bool size2 = false;
				//Check what the size of item is, based on size setting
    			if (state.Contains("size2") && state["size2"].Equals("true"))
				    size2 = true;
			    string category = helper.GetNewCategory(size2);
			    if (category.Length > 0)
				    state["categories"] = category;
			}
		}
		/// <summary>
		/// This method is set to determine the product categories and sizes from the session when customer uses MyGreetingCards enabler, Featured Greetingcards option.
		/// </summary>
		/// <param name="productList">List paased from the navpaths file.</param>
		/// <returns>String containing the list of product categories to be added.</returns>
		protected override string OverrideProductList(string productList, ISettingsSource settings)
		{
			string featuredGreeting = _settings["State\\featuredGreeting"];
			//Check if customer has selected featured greeting card product option
			if (featuredGreeting != null && featuredGreeting.Equals("true"))
			{
                MyGreetingsHelper helper = new MyGreetingsHelper(true);
    			string str_size2 = _settings["State\\size2"];
				//Check what the size of item is, based on size setting
			    if (str_size2 != null)
			    {
			        bool size2 = false;
			        if (str_size2.Equals("true")) 
				        size2 = true;
			        string category = helper.GetNewCategory(size2);
			        if (category.Length > 0)
			        {
			            productList = category;
			        }
			    }
			    else
			    {
			        string categories = helper.MapCategories(productList);
			        if (categories.Length > 0)
                      productList = categories;
			    }
			}
			return productList;
		}
		#endregion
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
