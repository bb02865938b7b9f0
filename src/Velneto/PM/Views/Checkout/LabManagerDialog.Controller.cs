/*
 * Decides whether a checkout dialog about pickup and completion times should appear, and builds
 * its message text. InitializeKioskFormView reads the task session's shopping cart and sets three
 * per-instance flags: lab or BTC products, gifting products, and kiosk thermal products. It also
 * records the expected lab time and the gifting time, and returns Normal to show the dialog or
 * Suppress to skip it. GetMessageArgs reads those flags and times, so it depends on initialization
 * having run first. ThinkAndNavigate maps the pressed button to a navigation value and, when the
 * user does not continue, undoes the lab order and the gifting time set during initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.PickupTime;

using Velneto.RetailPlatform.Media;
using Velneto.PM.EnablerManagement;

using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.ShoppingCart;
using static Velneto.PM.CommonForms.FormDialogTall;


namespace Velneto.PM.Views.Checkout
{
   ///<summary>
   /// Note: this controller should not be shared between views.
   ///</summary>
   public class LabManagerDialogController : KioskFormController, IController, IController2
   {
      /// <summary>
      /// Supplies the lab manager enabled check, the BTC test, the expected completion time, lab
      /// order ID generation and order cancellation.
      /// </summary>
      private LabManagerHelper _lmHelper = null;
      private GiftingPickupTimeHelper _giftHelper = null;
      /// <summary>
      /// True only when a lab or BTC product was found and a valid estimated time came back; it is
      /// cleared at the start of each initialization.
      /// </summary>
      private bool _labProducts = false;
      private bool _orderIncludesGiftingProducts = false;
      private bool _orderIncludesKioskProducts = false;
      /// <summary>
      /// Starts as DateTime.MinValue, which IsValidEstimatedTime treats as invalid; it is assigned
      /// only when a lab product is found.
      /// </summary>
      private DateTime _expectedtime = new DateTime();
      /// <summary>
      /// Assigned only when the gifting helper is enabled and gifting products are present without
      /// the DMCLO device.
      /// </summary>
      private DateTime _giftingtime = new DateTime();
      /// <summary>
      /// Suppress skips the dialog; a valid lab estimate or qualifying gifting products switch it
      /// to Normal.
      /// </summary>
      private ViewChange _vc = ViewChange.Suppress;
      // --------------------------------------------------------------------------
      public LabManagerDialogController(Navigator navigator) : base ( navigator )
      {
         // Each controller builds its own helpers, which matches the note that a controller is not
         // shared between views.
         _lmHelper = new LabManagerHelper();
         _giftHelper = new GiftingPickupTimeHelper();
      }

      // --------------------------------------------------------------------------
      private bool IsValidEstimatedTime
      {
         get
         {
            // Two values count as "no estimate": midnight 1970-01-01 and DateTime.MinValue. For
            // example, if the helper returns 1970-01-01, this is false, the lab flag is cleared
            // and the view stays suppressed.
            return(!_expectedtime.Equals(new DateTime(1970,1,1)) && !_expectedtime.Equals(DateTime.MinValue));
         }
      }

      // --------------------------------------------------------------------------
      public ViewChange InitializeKioskFormView()
      {
         // Clearing the flags here keeps a second initialization from inheriting results from an
         // earlier cart.
         _labProducts = false;
         _orderIncludesGiftingProducts = false;
         _orderIncludesKioskProducts = false;
         _vc = ViewChange.Suppress;

         // Session objects are looked up by the task ID: the session-state hashtable and the cart;
         // a cart of another type becomes null through "as".
         ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
         System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");

         Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = session.GetBusinessObject("shopping-cart") as Velneto.RetailPlatform.ShoppingCart.ShoppingCart;
         // Only the exact string "false" disables the lab scan; a missing key gives null, and the
         // scan still runs.
         string applicabledialog = (string)sessionState["FormLabManagerDialog.DisplayRequired"];

         if (_lmHelper.LabManagerEnabled && applicabledialog != "false" && cart != null)
         {
            // look at products and see which need labmgr
            for (int i = 0; i < cart.NumberOfProducts; i++)
            {
               string productDestination = "";
               int numberOfCopies = 0;
               string productTag = "";
               // When the indexer yields null, the item is read through GetItemAt instead.
               if (cart[i] != null)
               {
                  productDestination = cart[i].ProductDestinationTag;
                  numberOfCopies = cart[i].NumberOfCopies;
                  productTag = cart[i].ProductTag;
               }
               else
               {
                  IShoppingCart5 newcart = (IShoppingCart5)cart;
                  IShoppingCartItem product = cart.GetItemAt(i);
                  productDestination = product.ProductDestinationTag;
                  numberOfCopies = product.NumberOfCopies;
                  productTag = product.ProductTag;
               }

               Logger.LogDebug("Checking product at index {0}, dest={1} copies={2} id={3}", i, productDestination, numberOfCopies, productTag);

               // Items with zero copies are never treated as lab products.
               if (numberOfCopies > 0)
               {
                  if (cart[i] != null)
                  {
                     // An item qualifies when its destination is non-empty and an enabled lab
                     // manager destination, or when the helper marks it BTC; the first match ends
                     // the scan.
                     if (((productDestination != null) && (0 < productDestination.Length) && DestinationMgr.Mgr.IsEnabledLabManagerDestination(productDestination)) || (_lmHelper.IsBTC(cart[i])))
                     {
                        Logger.LogDebug("Found labmgr/BTC product: dest={0} IsEnabledLabManagerDestination={1}", productDestination, DestinationMgr.Mgr.IsEnabledLabManagerDestination(productDestination));
                        _labProducts = true;
                        break;	// don't want to display this dialog twice
                     }

                  }
                  else
                  {
                     IShoppingCart5 newcart = (IShoppingCart5)cart;
                     IShoppingCartItem product = cart.GetItemAt(i);
                     if (((productDestination != null) && (0 < productDestination.Length) && DestinationMgr.Mgr.IsEnabledLabManagerDestination(productDestination)) || (_lmHelper.IsBTC(product)))
                     {
                        Logger.LogDebug("Found labmgr/BTC product: dest={0} IsEnabledLabManagerDestination={1}", productDestination, DestinationMgr.Mgr.IsEnabledLabManagerDestination(productDestination));
                        _labProducts = true;
                        break;	// don't want to display this dialog twice
                     }
                  }
               }
            }

            if (_labProducts)
            {
               // show please wait msg
               KioskMessageBox pleaseWaitBox = new KioskMessageBox();
               pleaseWaitBox.MessageDatabaseKey = "LabManagerDialog.PleaseWaitEstimatedTime";
               pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Info";
               pleaseWaitBox.Show();
               pleaseWaitBox.BringToFront();

               MIKE mike = null;
               mike = (MIKE)session.GetBusinessObject("mike");
               if (mike != null)
               {
                  mike.PrepareForOrderCreation();
               }
               // An invalid estimate clears the lab flag, so lab products alone will not show the
               // dialog.
               _expectedtime = _lmHelper.GetExpectedOrderCompletionTime(this.State.TaskId);
               // quickly check to see if our time is valid
               if (!IsValidEstimatedTime)
               {
                  _labProducts = false;
               }
               else
               {
                  _vc = ViewChange.Normal;
               }

               pleaseWaitBox.Hide();
               pleaseWaitBox.Dispose();

            }
         }

         // Null indexer items are skipped in this scan. Once the gifting flag is set, the
         // short-circuit skips the destination lookup for the rest of the cart.
         for (int i = 0; cart != null && i < cart.NumberOfProducts; i++)
         {
            if (cart[i] != null)
            {
               if (!_orderIncludesGiftingProducts && 
                   ( DestinationMgr.Mgr.GetPropertyForDestination(cart[i].ProductDestinationTag, "MediaType" ) == "gifting" ) )
               {
                  try
                  {
                     // A failed cast or a failing no-pickup lookup is logged, and the item is
                     // still counted as gifting.
                     BralarenProductInfo pi = (BralarenProductInfo)cart[i];
                     if (pi != null && !_giftHelper.IsAppInNoPickupList(pi.ProductCreator))
                     {
                        _orderIncludesGiftingProducts = true;
                     }
                  }
                  catch (Exception ex)
                  {
                     Logger.LogWarn("problem with IsAppInNoPickupList() : {0}", ex.Message);
                     _orderIncludesGiftingProducts = true;
                  }

               }
            }
         }

         // Gifting shows the dialog unless DMCLO is enabled. With the helper enabled, the pickup
         // time is computed and written to the cart, and ThinkAndNavigate reverts it if the user
         // does not continue.
         if (_orderIncludesGiftingProducts && !EnablerManager.IsDeviceEnabled("DMCLO"))
         {
            _vc = ViewChange.Normal;
            if (_giftHelper.Enabled)
            {
               // first calculate our timedate
               GiftingPickupTimeCalculator gptc = new GiftingPickupTimeCalculator();
               _giftingtime = gptc.GeneratePickupTime((IShoppingCart)cart);
               // this is called in conjunction with the in-store calculation so this should be ok
               _giftHelper.SetTimeCompletion((IShoppingCart)cart, _giftingtime);
            }
         }

         // The kiosk flag only changes the message wording, never _vc. Carts implementing
         // IProductInfo are read through the indexer; other carts are read through GetItemAt.
         for (int i = 0; cart != null && i < cart.NumberOfProducts; i++)
         {
            if (cart is IProductInfo)
            {
               IProductInfo5 pInfo = (IProductInfo5)cart[i];
               if (this.IsKiosk(pInfo))
               {
                  _orderIncludesKioskProducts = true;
               }
            }
            else
            {
               IShoppingCart5 newcart = (IShoppingCart5)cart;
               IShoppingCartItem pInfo = cart.GetItemAt(i);
               if (this.IsKiosk(pInfo))
               {
                  _orderIncludesKioskProducts = true;
               }
               
            }
         }

         // When the dialog will not be shown, the lab order ID is requested here.
         if ( _vc == ViewChange.Suppress )
         {
            // fetch the Lab Order ID
            _lmHelper.GenerateLabOrderID(this.State.TaskId);
         }

         return (_vc);
      }

      /// <summary>
      /// Joins the store, lab and gift parts in that order, each followed by a newline, then
      /// appends the Continue text, and returns the result as a one-element array.
      /// </summary>
      public string[] GetMessageArgs()
      {
         string storemessage = "";
         string labmessage = "";
         string giftmessage = "";
         List<string> args = new List<string>();
         string nlpad = "\n";
         // With all three kinds present, each date is prefixed by a space instead of a newline to
         // keep the text shorter.
         if (_orderIncludesKioskProducts && _orderIncludesGiftingProducts && _labProducts)
         {
            // this needs tighter spacing
            nlpad = " ";
         }

         if (_orderIncludesKioskProducts)
         {
            storemessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormLabManager.KioskOrder");
         }

         // Uses the same DMCLO condition as initialization, so the gift text appears exactly when
         // gifting could have set the view to Normal.
         if (_orderIncludesGiftingProducts && !Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("DMCLO"))
         {
            if ( _giftHelper.Enabled )
            {
               args.Clear();
               args.Add(nlpad + getFormattedDateString(_giftingtime, false));
               giftmessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormLabManager.GiftingMessageEst", args.ToArray<string>());
            }
            else
            {
               giftmessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormLabManager.GiftingMessage");
            }
         }

         if (_labProducts)
         {
            // For the no-estimate wording, kiosk products take precedence over gifting, and
            // gifting over the plain message.
            if (!IsValidEstimatedTime)
            {
               if (_orderIncludesKioskProducts)
               {
                  labmessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormLabManager.NoEstimatedTimeInStore");
               }
               else if (_orderIncludesGiftingProducts)
               {
                  labmessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormLabManager.NoEstimatedTimeAndGifting");
               }
               else
               {
                  labmessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormLabManager.NoEstimatedTime");
               }
            }
            else
            {
               args.Clear();
               // A valid lab time is formatted with both date and time; the in-store variant is
               // chosen when kiosk products are present.
               args.Add(nlpad + getFormattedDateString(_expectedtime, true));
               if (_orderIncludesKioskProducts)
               {
                  labmessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormLabManager.MessageNoCostInStore", args.ToArray<string>());
               }
               else
               {
                  labmessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormLabManager.MessageNoCost", args.ToArray<string>());
               }
            }
         }

         string rslt = "";
         if (storemessage.Length > 0)
         {
            rslt += storemessage + "\n";
         }
         if (labmessage.Length > 0)
         {
            rslt += labmessage + "\n";
         }
         if (giftmessage.Length > 0)
         {
            rslt += giftmessage + "\n";
         }

         // If no part applied, the no-estimate text is used. For example, with only kiosk products
         // the result is the store text, a newline, then the Continue text.
         if (rslt.Length == 0)
         {
            rslt = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormLabManager.NoEstimatedTime");
         }
         rslt += Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormLabManager.Continue");

         string[] results = { rslt };
         return (results);
      }

      /// <summary>
      /// Formats as "Month Day, Year", with the month name looked up from localized keys. For
      /// example, Month 3 gives index 2, which is Common.Month03. When time is true, hour and
      /// minute are appended.
      /// </summary>
      private string getFormattedDateString(DateTime dt, bool time)
      {
         string dtstr = "";
         const string months_key_string = "Common.Month01," +
                                   "Common.Month02," +
                                   "Common.Month03," +
                                   "Common.Month04," +
                                   "Common.Month05," +
                                   "Common.Month06," +
                                   "Common.Month07," +
                                   "Common.Month08," +
                                   "Common.Month09," +
                                   "Common.Month10," +
                                   "Common.Month11," +
                                   "Common.Month12";
         string[] months_keys = months_key_string.Split(',');
         string monthstring = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(months_keys[dt.Month - 1]);
         dtstr = monthstring + " " + dt.Day.ToString() + ", " + dt.Year.ToString();
         if (time)
         {
            // ampm
            string middaystr = "";
            int hournum = dt.Hour;
            // Only the "English - US" language gets a 12-hour clock with AM/PM; other languages
            // keep the 24-hour hour with no suffix. For example, 0 gives 12 AM, 9 gives 9 AM, 12
            // gives 12 PM and 15 gives 3 PM.
            if (Velneto.RetailPlatform.Media.Languages.Current.Equals("English - US"))
            {
               if (hournum > 12)
               {
                  hournum -= 12;
                  if (hournum == 12)
                  {
                     middaystr = "AM";
                  }
                  else
                  {
                     middaystr = "PM";
                  }
               }
               else if (hournum == 12)
               {
                  middaystr = "PM";
               }
               else
               {
                  middaystr = "AM";
                  if (hournum == 0)
                  {
                     hournum = 12;
                  }
               }
            }
            dtstr += " " + hournum.ToString() + ":";
            // Minutes below ten are zero-padded, so 15:07 in US English becomes "3:07 PM".
            if (dt.Minute < 10)
            {
               dtstr += "0";
            }
            dtstr += dt.Minute.ToString();
            if (middaystr.Length > 0)
            {
               dtstr += " " + middaystr;
            }
         }
         return (dtstr);
      }

      public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
      {
         string[] navigationValues;
         // NavigationValues is a comma-separated list indexed by the pressed button, so
         // buttonpressed must fall inside it. A missing or empty attribute means "continue".
         string navvalues = settings.Navigator.GetAttribute("NavigationValues", "");
         if (navvalues != null && navvalues.Length > 0)
         {
            navigationValues = navvalues.Split(',');
            navvalues = navigationValues[buttonpressed];
         }
         else
         {
            navvalues = "continue";
         }

         // this is the return to product strategy, and assumes that this is not the first view
         if ( _lmHelper.LabManagerEnabled && !navvalues.ToLower().Equals("continue") )
         {
            _lmHelper.CancelOrder(this.State.TaskId);
         }

         // Writes 1970-01-01 back as the cart's gifting completion time, undoing the
         // SetTimeCompletion call made during initialization.
         if (!navvalues.ToLower().Equals("continue") && _orderIncludesGiftingProducts && _giftHelper.Enabled)
         {
            // not continuing, so we need to set the gifting calculation back to what it was. 
            ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
            Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = session.GetBusinessObject("shopping-cart") as Velneto.RetailPlatform.ShoppingCart.ShoppingCart;

            // this is called in conjunction with the in-store calculation so this should be ok
            _giftHelper.SetTimeCompletion((IShoppingCart)cart, new DateTime(1970,1,1));
         }

         // Navigation runs last, after any cancellation or reset, with the chosen value.
         Navigate(navvalues);
      }
      #region helper functions
      /// <summary>
      /// A missing serviceLevel counts as kiosk. Level 1 counts as kiosk only with a thermal
      /// MediaType destination. Any other level, or a failed conversion, returns false; for
      /// example, "2" gives false.
      /// </summary>
      private bool IsKiosk(IProductInfo5 pi)
      {
         try
         {
            object att = ((IShoppingCartItem)pi).GetAttribute("serviceLevel");
            if (att == null)
            {
               return true;
            }

            int servlevel = Convert.ToInt32(att);
            if (1 == servlevel)  // kiosk
            {

               if (DestinationMgr.Mgr.GetPropertyForDestination(pi.ProductDestinationTag, "MediaType") == "thermal")
               {
                  return true;
               }
            }
            return false;
         }
         catch (Exception)
         {
            return false;
         }
      }

      /// <summary>
      /// Same rules as the IProductInfo5 overload, applied to a cart item read through GetItemAt.
      /// </summary>
      private bool IsKiosk(IShoppingCartItem pi)
      {
         try
         {
            object att = pi.GetAttribute("serviceLevel");
            if (att == null)
            {
               return true;
            }

            int servlevel = Convert.ToInt32(att);
            if (1 == servlevel)  // kiosk
            {

               if (DestinationMgr.Mgr.GetPropertyForDestination(pi.ProductDestinationTag, "MediaType") == "thermal")
               {
                  return true;
               }
            }
            return false;
         }
         catch (Exception)
         {
            return false;
         }
      }
      #endregion // helper functions

      #region initialization shim expected by Kiosk executable
      /// <summary>
      /// Required by the kiosk executable: entering does nothing, and every button is shown.
      /// </summary>
      public void EnteringForm()
      {
      }

      public bool ShouldShowButton(int index, string labelKey)
      {
         return (true);
      }
      #endregion

      #region Logging
      private LoggingHelper _logger = null;
      /// <summary>
      /// Created on first use with the controller's name, then reused for every later log call.
      /// </summary>
      protected LoggingHelper Logger
      {
         get
         {
            if (_logger == null)
            {
               _logger = new LoggingHelper("LabManagerDialogController");
            }
            return _logger;
         }
      }
      #endregion

   }
}
