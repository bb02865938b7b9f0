/*
 * Decides whether checkout must stop for a print password and otherwise moves the task forward.
 * ShouldShowView reads the transaction-approved flag from the session-state hashtable. When print
 * passwords are enabled, it checks the service-level print thresholds first and then falls back to
 * product counts from the cached cart tally. The outcome picks a price view, a service-level view,
 * this view, or a continue navigation. The numeric keyboard reports its results through
 * IsPasswordCorrect and Cancel.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.Checkout
{
   public class PrintPasswordController : ControllerBase, NumericKeyboard.IController
   {

      #region constructor
      public PrintPasswordController(Navigator navigator) : base(navigator)
      {
      }
      #endregion // constructor

      /// <summary>
      /// Implementation of "ShouldShowView" to control whether or not the PrintPassword view is displayed.
      /// </summary>
      public ViewChange ShouldShowView()
      {
         // Either the threshold check or the product counts can set this; priceGreaterImages
         // records that the threshold check was the trigger, which selects the SL variants of the
         // next views.
         bool showthisview = false;

         bool pricingEnabled = false;
         pricingEnabled = PricingHelper.PricingEnabled;

         ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
         System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");

         // check to see if this transaction has been approved
         bool transapproved = false;
         // A missing flag unboxes null and throws, as does a non-bool value; in both cases the
         // exception is swallowed and the transaction counts as unapproved.
         try
         {
            transapproved = (bool)sessionState["transaction-approved"];
         }
         catch (Exception)
         {
         }

         PrintThresholdByServiceLevel pts = new PrintThresholdByServiceLevel();
         bool priceGreaterImages = false;

         if (!transapproved)
         {
            bool enabled = PasswordSettings.PrintPasswordEnabled;
            if (enabled)
            {
               bool labpwdenabled = PasswordSettings.PrintLabPasswordEnabled;
               bool kioskpwdenabled = PasswordSettings.PrintKioskPasswordEnabled;
               bool slpwdenabled = PasswordSettings.PrintThresholdBySLPasswordEnabled;

               // fossa item 485; check to see if we need to activate the dialog
               string sl;
               // The threshold check runs first, and when it fires the product counts below are
               // skipped; its service-level output is kept in State under PTSL.
               if (slpwdenabled && pts.PrintThresholdsExceeded(this.State, out sl))
               {
                  showthisview = true;
                  priceGreaterImages = true;

                  this.State["PTSL"] = sl;
               }

               if (!showthisview && (labpwdenabled || kioskpwdenabled))
               {
                  // check to see if the password dialog is enabled
                  ProductTally tally = PersistedProductTally.GetCartTally(this.State);

                  // Swim badges and magnets are added into the paper-print total, so they trigger
                  // the lab password, while setback, passport and StripII counts feed only the
                  // kiosk check.
                  int totalpaperprints =
                     tally.GetCount(ProductTally.ProductType.Prints, ProductTally.CountType.UnitCount);
                  int setbackprints =
                      tally.GetCount(ProductTally.ProductType.SetbackWhite, ProductTally.CountType.UnitCount) +
                      tally.GetCount(ProductTally.ProductType.SetbackWhiteNoLogo, ProductTally.CountType.UnitCount) +
                      tally.GetCount(ProductTally.ProductType.SetbackBlue, ProductTally.CountType.UnitCount) +
                      tally.GetCount(ProductTally.ProductType.SetbackBlueNoLogo, ProductTally.CountType.UnitCount) +
                      tally.GetCount(ProductTally.ProductType.Passport, ProductTally.CountType.UnitCount) +
                      tally.GetCount(ProductTally.ProductType.PassportNoLogo, ProductTally.CountType.UnitCount) +
                      tally.GetCount(ProductTally.ProductType.StripII, ProductTally.CountType.UnitCount);

                  int sports = tally.GetCount(ProductTally.ProductType.SwimBadge, ProductTally.CountType.UnitCount);
                  int misc = tally.GetCount(ProductTally.ProductType.Magnet, ProductTally.CountType.UnitCount);
                  totalpaperprints = totalpaperprints + sports + misc;
      
                  // Lab is tested first: for example, 2 prints and 1 passport with both passwords
                  // enabled takes this branch, and with lab disabled the setback count of 1 still
                  // triggers the kiosk password.
                  if ((totalpaperprints > 0) && labpwdenabled)
                  {
                     showthisview = true;
                  }
                  else if ((setbackprints > 0) && kioskpwdenabled)
                  {
                     showthisview = true;
                  }
               }
            }
         }

         if (showthisview)
         {
            // With pricing on, a price dialog replaces this view; with pricing off, a threshold
            // trigger goes to PrintPasswordSL and a product-count trigger shows this view itself.
            if (priceGreaterImages && !pricingEnabled)
            {
               Navigate("PrintPasswordSL");
               return ViewChange.Suppress;
            }
            else if (pricingEnabled)
            {
               if (priceGreaterImages)
               {
                  Navigate("PriceDialogSL");
               }
               else
               {
                  Navigate("PriceDialog");
               }
               return ViewChange.Suppress;
            }
            else
            {
               return ViewChange.Normal;
            }
         }

         // navigate forward if the password dialog is not needed
         this.State["BeyondPasswordDialog"] = true;
         Navigate("continue");
     
         return ViewChange.Suppress;
      }

      #region IController implementation
      /// <summary>
      /// Does this controller know that entered password is correct 
      /// </summary>
      /// <param name="entered">password entered to check</param>
      /// <returns>true if equal, false otherwise</returns>
      public bool IsPasswordCorrect(string entered)
      {
         // This is an exact, case-sensitive comparison against the configured password; a match
         // uses the same BeyondPasswordDialog flag and continue navigation as the no-password
         // path.
         if (PasswordSettings.PrintPassword == entered)
         {
            this.State["BeyondPasswordDialog"] = true;
            Navigate("continue");

            return true;
         }
         return false;
      }

      public void Cancel()
      {
         Navigate("cancel");
      }

      #endregion // IController implementation
   }
}
