using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class GreetingCardAppController : ApplicationControllerBase
    {
        public GreetingCardAppController()
            : base()
        {
        }  // GreetingCardAppController()


        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            sessionState["bypass-white-border"] = state.TaskId;

            state["copies-grouping"] = GreetingCardsSettings.IncrementFactor;
            state["minimum-print-count"] = GreetingCardsSettings.InitialQuantity;
        }

        /// <summary>
        /// Determines whether a specific orderable is available for purchase.  Because the greeting
        /// card orderables exist in two different catalogs, we need to take some special steps to
        /// get their availability.
        /// </summary>
        /// <param name="settings">configuration settings that are used to 
        /// determine availability</param>
        /// <param name="product">the orderable's product name</param>
        /// <param name="MMappKey">The media management application key</param>
        /// <returns>an enumeration that conveys the item's availability</returns>
        public override Availability GetAvailabilityForProduct(ISettingsSource settings,
                                                               string product,
                                                               string MMappKey)
        {
            Availability a = GetAvailabilityForProduct(settings, 
                                                       product, 
                                                       MMappKey, 
                                                       false);

            if (a != Availability.Available)
                a = GetAvailabilityForProduct(settings,
                                               product,
                                               MMappKey,
                                               true);

            return a;

        }   // GetAvailabilityForProduct

        /// <summary>
        /// determines whether an output device is enabled, thermally or traditionally
        /// </summary>
        /// <param name="dev">a device name</param>
        /// <returns>true if the device is enabled either thermally or traditionally, otherwise
        /// returns false</returns>
        protected override bool CheckOutputDevice(string dev)
        {
            return CheckOutputDevice(dev, false) ||
                    CheckOutputDevice(dev, true);
        }   // CheckOutputDevice(string dev)

        /// <summary>
        /// determines whether requisite content is available, for hub greeting cards look
        /// in the thermal catalog, for other cases check both the thermal and traditional
        /// catalogs
        /// </summary>
        /// <returns>true if the requisite content is available, otherwise false</returns>
        protected override bool CheckContent()
        {
            try
            {
                if (CachedUserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS")) 
                { 
                    ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
                    if (session != null)
                    {
                        Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                        if (sessionState.Contains("output-immediacy") && sessionState["output-immediacy"].Equals("Hub"))
                        {
                            // Hub Greeting Cards are an all or nothing deal - so if any of the greeting card
                            // products are available in the thermal catalog, then we'll consider the greeting
                            // card available.
                            bool atLeastOneProductAvailable = false;


                            string combinedProductCategories = _settings["ProductCategories"];
                            string[] categoryNames = combinedProductCategories.Trim().Split(',');
                            string[] destinations = { "HUB" };
                            
                            atLeastOneProductAvailable = ProductSupportMgr.Mgr.AnyProductAvailable(categoryNames, destinations, null, _factory);


                            return atLeastOneProductAvailable;
                        }   // if (sessionState.Contains ...
                    }   // if (session != null)
                }   // if (CachedUserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS"))

                return (CheckContent(false) || CheckContent(true));
            }
            catch (Exception e) 
            {
                _log.LogErr("Something went wrong during CheckContent() in GreetingCardAppController : " + e.ToString());
                return false;
            }
        }   // CheckContent()

        public override string this[string valName]
        {
            get
            {
                return base[valName];
            }
        }   // this

        protected override bool CheckOutputImmediacy()
        {
            if (!base.CheckOutputImmediacy())
            {
                try
                {
                    if (CachedUserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS"))
                    {
                        ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
                        if (session == null)
                        {
                            return true;
                        }
                        Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                        String source = null;
                        if (sessionState == null)
                        {
                            return true;
                        }
                        if (!sessionState.Contains("output-immediacy"))
                        {
                            source = "";
                        }
                        else
                        {
                            source = (string)sessionState["output-immediacy"];
                        }

                        // This is specific for Hub Greeting Cards
                        return (source.Equals("Hub"));
                    }

                    return false;
                }
                catch (Exception e)
                {
                    _log.LogErr("Something went wrong during CheckOutputImmediacy() in GreetingCardAppController : " + e.ToString());
                    return false;
                }
            }
            else
                return true;
        }

    }   // class GreetingCardAppController
}
