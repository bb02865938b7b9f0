using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// This is the controller for the select index option form.
	/// The IndexPrint Product is indeed added.
	/// </summary>
	public class SelectIndexPrintOptionDialogController : KioskFormController , FormDialog.IController, FormDialog.IController4
    {
        #region Member Variables
        
        private bool mAddIndexPrint;
        private String  MessagetobeDisplayed;
        private LoggingHelper _logger = null;
        private ViewChange mVC = ViewChange.Same;
        #endregion
        
        #region Constructor
        
        /// <summary>
        /// Constructors
        /// </summary>
        /// <param name="navigator">a navigator implementation used to navigate between views</param>
        public SelectIndexPrintOptionDialogController( Navigator navigator ) : base( navigator )
        {
            _logger = new LoggingHelper("SelectIndexPrintOptionDialogController");
        }

        #endregion

        #region FormDialog & IController4 implementation
        /// <summary>
        /// Decides whether the customer is asked about the index print.
        /// </summary>
        /// <returns>Return ViewChange.Default if incrementing the views, otherwise return fixed ViewChange</returns>
        public ViewChange InitializeKioskFormView() 
        {
            string[] iLabDestination = null; 
            DestinationMgr.Mgr.GetEnabledLabDestinations(out iLabDestination);

            if (!DestinationMgr.Mgr.ThermalA6DestinationAvailable() && !DestinationMgr.Mgr.ThermalA6DestinationAvailable(true))
            {
                if (iLabDestination == null || iLabDestination.Length == 0)
                {
                    mVC = ViewChange.Same;
                    mAddIndexPrint = false;
                    return mVC;
                }
            }   

            RetailerCDHelper retailerCDHelper = new RetailerCDHelper();
            SetupPictureCD setupPictureCD = new SetupPictureCD();
            string indexOptionProp;
            if (retailerCDHelper.RetailerCDRequested(this.State.TaskId))
            {
                indexOptionProp = retailerCDHelper.MakeIndexPrint;
            }
            else
            {
                indexOptionProp = setupPictureCD.MakeIndexPrint;
            }

            if("Yes" == indexOptionProp)
            {
                mVC = ViewChange.Same;
                mAddIndexPrint = true;
                SetCDIndexPrint(true);
                return mVC;
            }
            if("No" == indexOptionProp)
            {
                mVC = ViewChange.Same;
                mAddIndexPrint = false ;
                return mVC;
            }

			mVC = ViewChange.Default;
            return mVC;
        }

        public String[] GetMessageArgs()
        {
            return null;
        }

        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            if ( mVC == ViewChange.Default )
            {
                if (buttonpressed == 0)
                {
                    SetCDIndexPrint(true);
                }
                else
                {
                    SetCDIndexPrint(false);
                }
            }
            Navigate("continue");
        }

        #endregion

        //Set the MIKE.IndexPrintsForCDProductEnabled to signal engine to make Index Print.  
        private void SetCDIndexPrint(bool enableIndexPrint)
        {
            ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            MIKE mike = session.GetBusinessObject("mike") as MIKE;

            // Get a collection of all the shoppable products in cart.
            IProductInstance[] products = mike.GetProducts(null, State["application-name"].ToString());
            for (int i=0; i<products.Length; i++)
            {
                ICDIndexPrintsSupport cdproductSupport = products[i] as ICDIndexPrintsSupport;   // Cast to the ICDIndexPrints interface  
                if (null != cdproductSupport)
                {
                    if (products[i].AllowProductInShoppingCart && products[i].Quantity > 0 )    //Make sure product is shoppable inside MIKE.
                    {
                        cdproductSupport.IndexPrintsForCDProductEnabled = enableIndexPrint;
                        mike.AdjustOrder() ;
                        return; 	//Only the shoppable product in cart gets set with the enableIndexPrint, Note there no loop thru all products.        
                    }
                }
            }
        }

        /// <summary>
        /// Property to set the message in Form to be displayed.
        /// </summary>
        public string DisplayedMessageText 
        {
            get
            {
                return (this.MessagetobeDisplayed);
            }
            set
            {
                RetailerCDHelper retailerCDHelper = new RetailerCDHelper();
                if (retailerCDHelper.RetailerCDRequested(State.TaskId))
                {
                    if (!value.EndsWith("_RetailerCD"))
                    {
                        MessagetobeDisplayed = value + "_RetailerCD";			
                    }
                    else
                    {
                        MessagetobeDisplayed = value;
                    }
                }
                else
                {
                    this.MessagetobeDisplayed = value;
                }
            }
        }
	}
}
