/*
 * Sets up the duplex greeting-card application and remaps product categories in two places: in
 * task state when the application starts, and in the product list the base class requests through
 * OverrideProductList. Both paths apply the same rules in the same order. In featured-greeting
 * mode, categories are first mapped through MyGreetingsHelper. The specialty flat category then
 * falls back to the plain flat-photo category when the MyGreetingCard device is disabled.
 */
namespace Velneto.PM.ApplicationControllers
{
    using System;
    using System.Collections;
    using System.Linq;
    using Microsoft.ApplicationBlocks.UIProcess;

    using Velneto.PM.KioskMenuManagement;
    using Velneto.PM.Common.Session;
    using Velneto.PM.EnablerManagement;

    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.ProductSupport;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.PM.AppObjects;

    [CLSCompliant(false)]
    public class MyGreetingCardDuplexAppController : ApplicationControllerBase
	{
        public MyGreetingCardDuplexAppController()
        {
        }

        #region "protected overloads"
        /// <summary>
        /// This function is called when the application is started
        /// </summary>
        /// <param name="state">The state reference that is to be modified.</param>
        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);

            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            sessionState["bypass-white-border"] = state.TaskId;
            state["copies-grouping"] = GreetingCardsSettings.IncrementFactor;
            // Unlike the copy grouping, the minimum print count is fixed at 1 rather than read
            // from GreetingCardsSettings.
            state["minimum-print-count"] = 1;

            // Captured before the featured mapping, so the fallback check below compares the
            // original value and, when it matches, overwrites any mapped categories.
            string categories = (string)state["categories"];
            // Contains is checked first so a missing key is never dereferenced; the comparison
            // with "true" is case-sensitive.
            if (state.Contains("featuredGreeting") && state["featuredGreeting"].Equals("true"))
            {
                MyGreetingsHelper helper = new MyGreetingsHelper(true);
                string newProdCats = helper.MapCategories(categories);

                // An empty mapping result leaves the categories unchanged.
                if (newProdCats.Length > 0)
                {
                    // These prodcats contain only featured templates
                    state["categories"] = newProdCats;
                }
            }

            if ((categories != null) 
                && categories.Equals("ProdCat_MyGreetingsFlat_SpecialtyProducts") 
                && (!EnablerManager.IsDeviceEnabled("MyGreetingCard")))
            {
                state["categories"] = "ProdCat_Greeting_FlatPhoto";
            }

        }
        #endregion

        protected override string OverrideProductList(string productList, ISettingsSource settings)
        {
            // The featured flag is read from _settings under State\featuredGreeting rather than
            // from task state.
            if (_settings["State\\featuredGreeting"] != null && _settings["State\\featuredGreeting"].Equals("true"))
            {
                MyGreetingsHelper helper = new MyGreetingsHelper(true);
                string originalProdCats = productList;
                string newProdCats = helper.MapCategories(originalProdCats);

                if (newProdCats.Length > 0)
                {
                    productList = newProdCats;
                }
            }

            // Here the fallback tests the possibly mapped list, unlike SetStateValues, which tests
            // the original categories.
            if ((productList != null)
                && productList.Equals("ProdCat_MyGreetingsFlat_SpecialtyProducts")
                && (!EnablerManager.IsDeviceEnabled("MyGreetingCard")))
            {
                productList = "ProdCat_Greeting_FlatPhoto";
            }

            return productList;
        }

        public override string this[string valName]
        {
            get
            {
                return base[valName];
            }
        }

    }
}
