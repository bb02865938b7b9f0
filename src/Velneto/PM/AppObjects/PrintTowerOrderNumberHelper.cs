/*
 * Decides whether a print tower is available and stamps a shopping cart with a print tower order
 * number. PrintTowerPresent works out the answer once and caches it in a static field shared by
 * every instance. SetPTOrderNumber depends on that answer, then takes an order id from the
 * direct-print session state when one is there, otherwise asks the remote order number service for
 * a new one, and writes it to the cart attributes.
 */
using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MH2OrderNumberService;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ShoppingCart;
using System.Collections;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.AppObjects
{
    public class PrintTowerOrderNumberHelper
    {
        /// <summary>
        /// Static, so one known answer serves every instance; null means not yet determined.
        /// </summary>
        private static bool? _isPrintTowerPresent;
        RemoteMH2OrderNumberService _orderNumberService = new RemoteMH2OrderNumberService();
        LoggingHelper _log=new LoggingHelper("PrintTowerOrderNumberHelper");

        public PrintTowerOrderNumberHelper()
        {
        }

        public bool PrintTowerPresent
        {
            get
            {
                if (_isPrintTowerPresent != null)
                    return (bool)_isPrintTowerPresent;

                // Defaults to false so a non-DPS setup without the config value reports no tower.
                _isPrintTowerPresent = false;
                if (MultiheadHelper.IsDPS)
                {
                    try
                    {
                        // On DPS the check uses up a real order number from the service; a null or
                        // empty reply counts as no tower.
                        string nextOrderNumber = _orderNumberService.GetNextOrderNumber();

                        _isPrintTowerPresent = !string.IsNullOrEmpty(nextOrderNumber);
                    }
                    catch(Exception exc)
                    {
                        _log.LogErr("Exception occurred while getting an order number from the print tower. {0}",exc.ToString());
                        // Reset to null so the next read tries the service again instead of
                        // caching a failure, while this read still reports false.
                        _isPrintTowerPresent = null;
                        return false;
                    }
                }
                else
                {
                    if (Cfg.ValueExists("PrintReleaseSettings", "PrintTowerPresent"))
                        _isPrintTowerPresent = Cfg.GetBool("PrintReleaseSettings",
                                                           "PrintTowerPresent");
                }
                return (bool)_isPrintTowerPresent;
            }
        }

        /// <summary>
        /// Each read calls the service, so two reads give two separate numbers.
        /// </summary>
        public string NextOrderNumber
        {
            get
            {
                return _orderNumberService.GetNextOrderNumber();
            }
        }

        public void SetPTOrderNumber(IShoppingCart cart, ISession session)
        {
            if (!PrintTowerPresent)
                return;

            try
            {
                // An existing id is kept, so calling this again does not replace a number already
                // assigned to the cart.
                string PT_OrderId = cart.GetAttribute("PT_OrderId") as string;
                // only set if not already existing
                if (PT_OrderId == null || PT_OrderId.Length == 0)
                {
                    var strOrderNumber = string.Empty;
                    if (session != null)
                    {
                        var htSessionState = session.GetBusinessObject("session-state") as Hashtable;
                        if (htSessionState != null)
                        {
                            // The session id is used only when session state flags
                            // IsDirectPrintWebApp as "true" in any letter case, such as "True".
                            if (htSessionState.Contains("IsDirectPrintWebApp") &&
                                htSessionState["IsDirectPrintWebApp"] != null &&
                                ((string)htSessionState["IsDirectPrintWebApp"]).ToLower().Equals("true"))
                            {
                                if (htSessionState.Contains("PrintTowerOrderId") &&
                                    htSessionState["PrintTowerOrderId"] != null)
                                    strOrderNumber = (string)htSessionState["PrintTowerOrderId"];
                            }
                        }
                    }

                    // Falls back to the service when there is no session, no flag, or no stored
                    // id.
                    if (string.IsNullOrEmpty(strOrderNumber))
                        strOrderNumber = NextOrderNumber;

                    cart.SetAttribute("PT_OrderId", strOrderNumber); // set the new ID

                    // set ordernumber only if the retailer-specific device is not enabled
                    if (!EnablerManager.IsDeviceEnabled("TelroVioAustralia"))
                        cart.SetAttribute("ordernumber", strOrderNumber);
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and swallowed; the cart keeps whatever attributes were set
                // before the failure.
                _log.LogErr("Unable to create and add new print tower order id to Order table:  " + exc);
            }
        }
    }
}
