using System;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Summary description for ControllerBarcodeMovie.
    /// </summary>
    public class ControllerBarcodeMovie : ControllerInvoice, FormInvoice.IController2
    {
        
        private const string ConfigSetPrintRelease = "PrintReleaseSettings";
        const string CS_BarcodeMovieKey      = "BarcodeScannerMovieKey" ;
        const string CS_AlwaysShowBarcodeMovie      = "AlwaysShowBarcodeMovie" ;
        const string CS_AlwaysShowBarcodeMovieBeforeThanks = "AlwaysShowBarcodeMovieBeforeThanks";
        const string CS_ShowBarcodeMovieWithoutClaimPrint = "ShowBarcodeMovieWithoutClaimPrint";
        const string CS_PrintTowerPresent = "PrintTowerPresent";
 

        const string OCT_After = "MultiHead.CompletionText.PickupBelowScanLarge";
        private string when = null;


        public ControllerBarcodeMovie(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerBarcodeMovie");
        }

        /// <summary>
        /// Determines whether the form should be shown by examining various configuration and user mode settings.
        /// </summary>
        public override bool ShouldShowForm
        {
            get 
            {
                Logger.LogInfo("Entering ShouldShowForm");
                bool should = false;

                if (!UserModeSettings.IsEnabled("UM_PICKUP_INSTRUCTIONS_ENABLED"))
                {
                    // Don't show the barcode movie if Pickup Instructions are enabled.

                    try
                    {
                        if (PrintTowerPresent)
                        {
                            //Only to be used by Master for MF2.
                            //MF2 includes a complex print tower which does not
                            //support an immediate print release.
                            //print the screen only if we are printing something.
                            //NOTE: This use of state requires us to check in the ExitOrderSubmitted code to see if we were printing.
                            if ((!State.Contains("PickupInstructionsShown") || !(bool)State["PickupInstructionsShown"]) && ShowBarcodeMovieWithoutClaimPrint)
                            {
                                ProductTally productTally = PersistedProductTally.GetCartTally(State);
                                if (productTally != null)
                                {
                                    int numPrints = productTally.GetCount(ProductTally.ProductType.Print, ProductTally.CountType.Item);
                                    numPrints += productTally.GetCount(ProductTally.ProductType.CanvasPrint, ProductTally.CountType.Item);
                                    numPrints += productTally.GetCount(ProductTally.ProductType.PhotoGiftBook, ProductTally.CountType.Item);

                                    int numMemories = productTally.GetCount(ProductTally.ProductType.VelnetoMoment, ProductTally.CountType.Item);

                                    should = numPrints > 0 || numMemories > 0;
                                }
                            }
                        }
                        else
                        {
                            //the old way.
                            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                            Velneto.RetailPlatform.ShoppingCart.IShoppingCart cart = (Velneto.RetailPlatform.ShoppingCart.IShoppingCart)session.GetBusinessObject("shopping-cart");

                            //This is CustomerFacingShoppingCart, and it has OrderId available, but not OrderNumber.
                            System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
                            int currOrderId = (int)sessionState["CURRENTORDERID"];

                            should = (bool)State["ClaimPrinted"] &&
                            PrintReleaseHelper.PrintClaimBarcode(currOrderId); 
                        }
                        
                    }
                    catch (Exception e)
                    {
                        Logger.LogInfo("ClaimPrinted not found in State (usually NOT an error), exception {0}", e.Message);
                    }

                    should = should || AlwaysShowBarcodeMovie;
                    if (When != null)
                    {
                        bool always = AlwaysShowBarcodeMovieBeforeThanks;
                        bool before = (When == "BeforeThanks") && ((MultiHeadSettingHelper.Instance.getCompletionTextTagValue() != OCT_After) || always);
                        bool after = (When == "AfterThanks") && ((MultiHeadSettingHelper.Instance.getCompletionTextTagValue() == OCT_After) && !always);
                        should = should && (before || after);
                    }
                }
                Logger.LogInfo("ShouldShowForm returning {0}", should);
                return should;
            }
        }

        public override string Instructions
        {
            get
            {
                string tag = MultiHeadSettingHelper.Instance.getCompletionTextTagValue();
                _logger.LogInfo("tag is {0}", tag);
                return (tag == "FormThanks.Completion") ? null : tag;
            }
        }
        public override string DetailedInstructions
        {
            get
            {
                return Instructions;
            }
        }

        public override string Audio
        {
            get
            {
                string tag = MultiHeadSettingHelper.Instance.getCompletionTextTagValue();
                return (tag == "FormThanks.Completion") ? null : tag;
            }
        }

        public override string Movie
        {
            get
            {
                string path = Cfg.GetString(ConfigSetPrintRelease, CS_BarcodeMovieKey,null);
                return path;
            }
        }


        public override void LeavingForm()
        {
            Navigate("continue");
        }

        // we don't need to actually print anything -- the transaction has already been completed.
        // we can just say we've printed and advance to the continue state.

        protected override void PrintInvoice()
        {
            RaiseInvoicePrinted();
        }

        protected virtual bool AlwaysShowBarcodeMovie
        {
            get
            {
                return Cfg.GetBool(ConfigSetPrintRelease, CS_AlwaysShowBarcodeMovie, false);
            }
        }

        // MF2 scenarios:
        // Master - assume Print Release.  Only show the full experience if there are something to print.
        // MF2 - assume No immediate Print Release. Show the full experience every time.

        protected virtual bool ShowBarcodeMovieWithoutClaimPrint
        {
            get
            {
                return Cfg.GetBool(ConfigSetPrintRelease, CS_ShowBarcodeMovieWithoutClaimPrint, false);
            }
        }

        protected virtual bool AlwaysShowBarcodeMovieBeforeThanks
        {
            get
            {
                return Cfg.GetBool(ConfigSetPrintRelease, CS_AlwaysShowBarcodeMovieBeforeThanks, false);
            }
        }

        protected virtual bool PrintTowerPresent
        {
            get
            {
                return Cfg.GetBool(ConfigSetPrintRelease, CS_PrintTowerPresent, false);
            }
        }

        public void TellWhen(string when)
        {
            this.When = when;
        }

        protected string When
        {
            get
            {
                return when;
            }
            set
            {
                when = value;
            }
        }
    }
}
