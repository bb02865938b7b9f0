/*
 * Prepares the product list for a three-choice greeting selection screen. ShouldShowForm gets the
 * card list from MyGreetingsHelper through GetCardData, which enables each card whose product
 * query returns results; the enabled cards are then copied in order into UICardData. The
 * index-based key lookups read that array, so ShouldShowForm must run before them. With exactly
 * one enabled card the screen is skipped: the card is chosen and navigation continues, or, when
 * the user arrived by going back, navigation goes back one step further. SetMenuItem and
 * HandlePrevious set and clear CURRENTPRODUCTID in the shared State.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;    //wiz ctrl and views
using Velneto.RetailPlatform.Logging;           //logging helper
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ShoppingCart;
using System.Collections.Generic;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Products
{
    public class FormKiosk3UpMyGreetingSelectionController : KioskFormController, FormKiosk3UpSelection.IController{
        
        protected Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        CardData[] UICardData;

        int productCount;

        protected bool doubleExists;
        protected bool singleExists;

        public FormKiosk3UpMyGreetingSelectionController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormKiosk3UpMyGreetingSelectionController");
        }

        public void EnteringForm()
        {}

        public virtual ViewChange ShouldShowForm()
        {
            ViewChange retVal = ViewChange.Continue;
            productCount = 0;

            String categories = (string)State["categories"];
            String[] categoriesArray = categories.Split(',');

            CardData[] tempCardData = GetCardData();

            //Find out how many active products will show in the menu
            for (int i = 0; i < tempCardData.Length; i++)
            {
                if (tempCardData[i].Enabled)
                {
                    productCount++;

                    // These flags are only ever set to true in this loop; their public setters are
                    // the only way to turn them back to false.
                    if(tempCardData[i].IsDouble)
                        doubleExists = true;
                    else
                        singleExists = true;
                }
            }

            UICardData = new CardData[productCount];
            int iCount = 0;

            for (int i = 0; i < tempCardData.Length; i++)
            {
                if (tempCardData[i].Enabled)
                {
                    UICardData[iCount] = tempCardData[i];
                    iCount++;
                }
            }

            // Only one enabled card can meet both tests. For example, with three cards and only
            // the second enabled, UICardData holds that one card and it is chosen without showing
            // the screen. With no enabled cards, the method returns Continue.
            if (iCount <= 1 && UICardData.Length > 0)
            {
                Microsoft.ApplicationBlocks.UIProcess.VelnetoPMState kstate = Navigator.CurrentState as Microsoft.ApplicationBlocks.UIProcess.VelnetoPMState;
                // When the user came back from the next screen, moving forward again would send
                // them straight back there, so the single choice is cleared and navigation moves
                // one more step back instead.
                if (kstate != null && kstate.SourceNavigateValue == "previous")
                {
                    State.Remove("CURRENTPRODUCTID");
                    retVal = ViewChange.Display;
                    GoPrevious();

                }
                else
                {
                    State["CURRENTPRODUCTID"] = UICardData[0].ProductName;
                    retVal = ViewChange.Display;
                    GoNavigate();
                }
            }

            return retVal;
        }
        #region Stub methods
        /// <summary>
        /// Going back to this screen.  Remove the selected Product
        /// </summary>
        public override void HandlePrevious()
        {
            // The key is removed only if present, so arriving back with nothing selected is
            // harmless.
            if (State.Contains("CURRENTPRODUCTID")) 
            {
                State.Remove("CURRENTPRODUCTID");
            }
            base.HandlePrevious();
        }
        
        #endregion
        /// <summary>
        /// Move to the next screen (menu item selected
        /// </summary>
        /// <returns></returns>
        public bool GoNavigate()
        {
            this.Navigate("continue"); 
            // Always returns false whatever the navigation does.
            return false;
        }
        /// <summary>
        /// Go Back to the previous screen.
        /// </summary>
        /// <returns></returns>
        public bool GoPrevious()
        {
            this.Navigate("previous");
            return false;
        }
        /// <summary>
        /// Called to set the appropriate Menu Item based on the ID
        /// </summary>
        /// <param name="menuID"></param>
        public void SetMenuItem(String menuID)
        {
            // The loop does not stop at the first match, so if several cards share a Graphic key
            // the last one wins. If there is no match, CURRENTPRODUCTID keeps its previous value.
            for (int i = 0; i < UICardData.Length; i++)
            {
                //This is not perfect, but it is as close as we can get
                if (UICardData[i].Graphic.Equals(menuID))
                {
                    State["CURRENTPRODUCTID"] = UICardData[i].ProductName;
                }
            }
        }
        #region Database lookups
        /// <summary>
        /// The index is into the enabled cards only, so it runs from 0 to ProductCount() - 1, not
        /// over the helper's full card list.
        /// </summary>
        public String LabelDatabaseKey(int index)
        {
            return UICardData[index].Text;
        }

        public String ButtonDatabaseKey(int index)
        {
            return UICardData[index].Graphic;
        }

        public String AnimationDatabaseKey(int index)
        {
            return UICardData[index].Animation;
        }

        public String MTextDatabaseKey(int index)
        {
            return UICardData[index].MarketingText;
        }

        public String MTextDetailDatabaseKey(int index)
        {
            return UICardData[index].MarketingTextDetail;
        }

        public int ProductCount()
        {
            return productCount;
        }

        public bool DoubleExists {
            get
            {
                return doubleExists;
            }
            set
            {
                doubleExists = value;
            }
        }

        public bool SingleExists
        {
            get
            {
                return singleExists;
            }
            set
            {
                singleExists = value;
            }
        }
        #endregion

        #region Product Data Querying
        CardData[] GetCardData()
        {
            // This three-element array is replaced by the helper's CardList, so the number of
            // cards checked comes from the helper.
            CardData[] retVal = new CardData[3];
            MyGreetingsHelper handler = null;

            bool isFeatured = false;

            // A featured list is used only when the State entry equals the string "true".
            if (State.Contains("featuredGreeting") && State["featuredGreeting"].Equals("true"))
            {
                isFeatured = true;
            }

            handler = new MyGreetingsHelper(isFeatured);
			retVal = handler.CardList;

            String categories = (string)State["categories"];
            String[] categoriesArray = categories.Split(',');

            // A card with no matching products is not disabled here; it keeps whatever Enabled
            // value the helper gave it.
            for (int i = 0; i < retVal.Length; i++)
            {
                ProductSelectionList prodSelections = SizesEnabled(categoriesArray, retVal[i]);
                if (prodSelections != null && prodSelections.Count > 0)
                {
                    retVal[i].Enabled = true;
                }
            }

            return retVal;
        }

        ProductSelectionList SizesEnabled(string[] categories, CardData prodData)
        {
            // Filtering on the card's own product name makes the query answer whether this one
            // product is available for the given categories.
            String[] prodFilter =  { prodData.ProductName };

            string medTypeValue = (string)State[ShoppingCartDataIDs.DEVICE_MEDIA_TYPE];
            if (medTypeValue == null) medTypeValue = "";
            string destValue = (string)State[ShoppingCartDataIDs.EXPORT_DESTINATION];
            if (destValue == null) destValue = "";
            // The media type is added only when one is set in State, and thermal output also asks
            // for a dedicated printer.
            Hashtable extendedProps = new Hashtable(1);
			if (medTypeValue.Length > 0)
			{
				extendedProps.Add(eDestinationProperty.MediaType, medTypeValue);
			}
			if (destValue.Equals(KPhotoProductConstants.kThermalDestination))
			{
				extendedProps.Add(eDestinationProperty.DsPlNeedsDedicatedPrinter, "true");
			}

            // Get the products!
            ProductSelectionList selectedProducts = null;
            // For thermal output, the query is limited to the destinations enabled in the DPSSlot
            // head for each comma-separated media type. Any other destination passes null and does
            // not limit destinations.
            if (destValue.Equals(KPhotoProductConstants.kThermalDestination))
            {
                string[] dests = null;
                if (medTypeValue == null)
                {
                    DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, (int)MultiheadHelper.DPSSlot, out dests);
                }
                else
                {
                    string[] mTypes = medTypeValue.Split(',');
                    System.Collections.ArrayList enabledDests = new System.Collections.ArrayList();
                    string[] tempDests;
                    foreach(string curType in mTypes)
                    {
                        tempDests = null;
                        DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(curType, (int)MultiheadHelper.DPSSlot, out tempDests);
                        // Media types that return no destinations are skipped. If none return any,
                        // dests ends up as an empty array rather than null.
                        if ((tempDests != null) && (tempDests.Length > 0))
                        {
                            enabledDests.AddRange(tempDests);
                        }
                    }
                    dests = (string[])enabledDests.ToArray(typeof(string));
                }
                selectedProducts = ProductSupportMgr.Mgr.GetProducts(categories, null, null, null, 0, dests, extendedProps, prodFilter, true);
            }
            else
            {
                selectedProducts = ProductSupportMgr.Mgr.GetProducts(categories, null, null, null, 0, null, extendedProps, prodFilter, true);
            }

            return selectedProducts;
        }
        #endregion
    }
}
