/*
 * Sets up session flags for the direct-print web app and decides whether the web app may launch.
 * TaskInitialize runs the base setup, looks up the task's session and its "session-state"
 * hashtable, and adds keys to that table. When the output-immediacy setting is "seconds", it sets
 * the imaging enhance mode to "None" and marks the session as direct print with the cart hidden.
 * It also copies a background bitmap key from config when one exists. CheckOther returns false
 * only when the launch name is "WebApp" and the session keyed by Guid.Empty holds a cart with
 * products.
 */
using System;
using System.Collections;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ShoppingCart;
using System.Runtime.Remoting;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class WebAppAppController : ApplicationControllerBase
    {
        //---------------------------------------------------------------------------------------
        // WebAppAppController -- Constructor
        //---------------------------------------------------------------------------------------
        public WebAppAppController()
        {
        }

        public override void TaskInitialize(Guid taskId)
        {
            // The base setup runs before anything here reads the task's session.
            base.TaskInitialize(taskId);

            ISession session = SessionManager.Instance.GetTaskSession(taskId);

            // If the session or its state table is missing, no flags are added and initialization
            // ends quietly.
            if (session != null)
            {
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

                if (sessionState != null)
                {
                    string outputImmediacy = _settings["State\\output-immediacy"];

                    // A missing setting skips this block, and lowercasing makes the match
                    // case-insensitive, so "Seconds" also qualifies.
                    if (outputImmediacy != null && outputImmediacy.ToLower().Equals("seconds"))
                    {
                        try
                        {
                            // Always use ImagingPrefsHelper.None for the current WebApp service.
                            ImageSource.OnRampEnhanceMode = "None";

                            _log.LogInfo("Direct Print Web App - Set OnRampEnhanceMode to ImagingPrefsHelper.None");

                            // Hashtable.Add throws if the key already exists; the catch logs that,
                            // but OnRampEnhanceMode has already changed by then.
                            sessionState.Add("IsDirectPrintWebApp", "true");
                            sessionState.Add("IsShoppingCartVisible", "false");
                        }
                        catch (Exception ex)
                        {
                            _log.LogErr("Direct Print Web App - An error was encountered while setting OnRampEnhanceMode to ImagingPrefsHelper.None " + ex.ToString());
                        }
                    }

                    if (Cfg.ValueExists("WebApp\\ui_override", "BackgroundBitmapKey"))
                    {
                        string bitmapKey = Cfg.GetString("WebApp\\ui_override", "BackgroundBitmapKey");

                        // Unlike the adds above, this Add sits outside the try, so an existing key
                        // here raises an exception out of TaskInitialize.
                        sessionState.Add("BackgroundBitmapKey", bitmapKey);
                    }
                }
            }
        }

        protected override bool CheckOther()
        {
            bool rtnVal = true;
            string launchUxId = _settings["LaunchName"];
            
            if (!string.IsNullOrWhiteSpace(launchUxId) && launchUxId == "WebApp")
            {
                // This reads the session keyed by Guid.Empty, not one tied to a task id.
                ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);

                if (session != null)
                {
                    Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = session.GetBusinessObject("shopping-cart") as Velneto.RetailPlatform.ShoppingCart.ShoppingCart;

                    // A missing session or cart, or a cart with zero products, leaves the result
                    // true.
                    if (cart != null && cart.NumberOfProducts > 0)
                    {
                        // For example, a cart with 2 products gives false.
                        rtnVal = false;
                    }
                }
            }

            return rtnVal;
        }
    }
}
