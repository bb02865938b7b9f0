using System;
using System.Collections;

using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.ServicePrints;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class ServicePrintMenuController : ApplicationControllerBase
    {
        public ServicePrintMenuController(): base()
        {
        }   // ServicePrintMenuController()

        /// <summary>
        /// Determines the availability of a ServicePrint menu item based
        /// on the requirements of the servie print it represents.
        /// </summary>
        /// <param name="settings">the smart-card configured settings
        /// associated with the item</param>
        /// <returns>an enumeration that indicates the item's availability</returns>
        public override Availability GetAvailability(ISettingsSource settings)
        {
            /*
                The logic below attempts to combine different forms of availability
             */

            bool availFromMethod        = false;            // available based on enabled method 
            bool intermediateMenu       = false; // if an intermediate menu ( service print delivery )
            bool hasParentDelivery      = false;          // delivery settings taken from a parent delivery menu
            bool availFromSession       = true;   //sporadic service prints to only run if they start
            bool hasSessionValue        = false;
            string[] categoryProducts   = null;            // possible products in category/destination

            _settings = settings;

            Delivery menuDelivery = (Delivery)(-1);
            ArrayList allowedDesinations = new ArrayList();
            
            // Check if we're configuring a ServicePrint Menu Item pass-through component
            // If we are (e.g. the item is underneath a parent ServicePrints Delivery item), then
            //  we want to check for a SessionState variable.  This can come from one of two places:
            //  1) a user selection from a previous run of this service print   - if any other case, we want to pass true
            //  2) a user selection from a previous service print session        -  possibly 2 cases
            if ((settings is KioskMenuItem) && 
                    ((KioskMenuItem)settings).Parent != null && 
                    ((KioskMenuItem)settings).Parent.Controller is ServicePrintDeliveryMenuController)
            {
                //instances where this is the case...This menu item could be a
                // child of a Service Print Delivery menu
                
                // Get the service's 'Delivery' and destination settings
                if (((KioskMenuItem)settings).Parent != null)
                {
                    hasParentDelivery = true;
                    ISettingsSource Parent = ((KioskMenuItem)settings).Parent;
                    string deliverySetting = Parent["GUI\\Delivery"];
                    string deliveryDestinationSetting = Parent["GUI\\ServicePrintDestination"];
                    string[] deliveryDestinationSettings = deliveryDestinationSetting.Split(',');

                    try
                    {
                        menuDelivery = (Delivery)Enum.Parse(typeof(Delivery), deliverySetting);
                        foreach (string dest in deliveryDestinationSettings)
                        {
                            try
                            {
                                ServicePrintDestination destination = 
                                    (ServicePrintDestination)Enum.Parse(typeof(ServicePrintDestination), dest);
                                allowedDesinations.Add(destination.ToString());
                            }
                            catch (Exception){}
                        }
                    }
                    catch (Exception)
                    {
                        menuDelivery = (Delivery)(-1);
                        hasParentDelivery = false;
                    }
                }
                else
                {
                    hasParentDelivery = false;
                }
            }

            if (_settings["GUI\\ServicePrint"] != null)
            {
              
                string serviceprintTestString = _settings["GUI\\ServicePrint"];
                ServicePrintID servicePrintTestId = (ServicePrintID)Enum.Parse(typeof(ServicePrintID), serviceprintTestString);

                ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
                if (session != null)
                {
                    Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                    if (sessionState != null && sessionState.Contains("service-print"))
                    {
                        hasSessionValue = true;
                        Object sessionProductObj = sessionState["service-print"];
                        string serviceprintProductName = sessionProductObj.ToString();
                        if (serviceprintProductName.Equals(servicePrintTestId.ToString()))
                        {
                            availFromSession = true;
                        }
                        else
                        {
                            availFromSession = false;
                        }
                    }
                }
                    

                if (servicePrintCol.Contains(servicePrintTestId))
                {
                    _currentServicePrint = (ServicePrint)servicePrintCol[servicePrintTestId];
                    IServicePrintSetup iss = _currentServicePrint;
                    if (((ISetup)iss).IsEnabled) 
                    {
                        if ((hasParentDelivery && iss.MyDelivery == menuDelivery &&
                                allowedDesinations.Contains(iss.MyServicePrintDestination.ToString())) ||
                            !hasParentDelivery)
                        {
                            intermediateMenu = true;
                        }
                        else
                        {
                            intermediateMenu = false;
                        }

                        // Check whether we have the appropriate device

                        if (!hasSessionValue)
                        {
                            // Here, we check the appropriate enabler for the specific device aka which physical device we
                            // are printing to.
                            if (iss.MyServicePrintDestination == ServicePrintDestination.Kiosk)
                            {
                                availFromMethod = Velneto.PM.EnablerManagement.EnablerManager.IsApplicationEnabled("ServicePrintsKiosk");
                            }
                            else if (iss.MyServicePrintDestination == ServicePrintDestination.BehindTheCounterThermal)
                            {
                                availFromMethod = Velneto.PM.EnablerManagement.EnablerManager.IsApplicationEnabled("ServicePrintsBTCThermal");
                            }
                            else if (iss.MyServicePrintDestination == ServicePrintDestination.BehindTheCounterLab)
                            {
                                availFromMethod = Velneto.PM.EnablerManagement.EnablerManager.IsApplicationEnabled("ServicePrintsBTCTLab");
                            }



                            if (availFromMethod)
                            {

                                string availkey = "ServicePrintMenu:" + iss.ServicePrintId.ToString();

                                if (AvailabilityInformationCache.Contains(availkey))
                                {
                                    availFromMethod = AvailabilityInformationCache.GetBool(availkey);
                                }
                                else
                                {
                                    availFromMethod = false;
                                    bool thermalDest = iss.MyServicePrintDestination == ServicePrintDestination.BehindTheCounterThermal;
                                    String useDestType = (iss.MyServicePrintDestination == ServicePrintDestination.BehindTheCounterThermal ||
                                                            iss.MyServicePrintDestination == ServicePrintDestination.Kiosk) ? "thermal" : "lab";

                                    ProductSupportMgr.Mgr.GetProductDestinationsAvailable(iss.ProductId,
                                                                                            useDestType,
                                                                                            thermalDest,
                                                                                            out categoryProducts);

                                    if (null != categoryProducts &&
                                        0 < categoryProducts.Length)
                                    {
                                        string testProduct = categoryProducts[0];
                                        int deliveryType = (int)iss.MyDelivery;
                                        availFromMethod = DestinationMgr.Mgr.GetFulfilledLocation(testProduct, deliveryType) >= 0;
                                    }

                                    AvailabilityInformationCache.SetBool(availkey, availFromMethod);
                                }

                            }
                        }
                        
                    }
                }

                
            }


            if ((settings is KioskMenuItem) && 
                 ((KioskMenuItem)settings).Parent != null &&
                    ((KioskMenuItem)settings).Parent.Controller is ServicePrintDeliveryMenuController)
            {
                ((KioskMenuItem)settings).UpdateItemNameAvailablitiyCacheName();
            }

                if (!intermediateMenu)
                {
                    return Availability.NotAvailable;

                }
                else if (availFromMethod || (hasSessionValue && availFromSession != false))
                {
                    return Availability.Available;
                }
                else
                {
                    return Availability.NotAvailable;
                }
            }
        

        protected override bool CheckOutputImmediacy()
        {
            // Handle BTC devices for updated Localized Release!
            bool btc_override = false;
            if (UserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS"))
                btc_override = true;
            else if (!Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("APEX"))
                btc_override = true;       // fix #1853
            btc_override = true;

            return btc_override;
        }   // CheckOutputImmediacy()

        #region public override methods
        /// <summary>
        /// Provides information about configuration settings.  If the specified <paramref name="valName"/>
        /// is null or an empty string, an <see cref="ArgumentNullException"/> is thrown.  If the controller
        /// doesn't handle the pattern, the request is deferred to the base class' implementation.  
        /// </summary>
        /// <param name="valName">the setting name or pattern for which information is being requested</param>
        /// <returns>the requested setting</returns>
        public override string this[string valName]
        {
            get
            {
                switch (valName)
                {
                    case "GUI\\TextKey":
                        return ServicePrintButtonTextKey;
                    case "GUI\\GraphicKey":
                        return _settings["GUI\\GraphicKeys\\" + ServicePrintButtonGraphicKey];
                    case "State\\output-immediacy":
                        return ("btc");
                    default:
                        return base[valName];
                }
            }
        }   // this
        #endregion public override methods

    }   // class ServicePrintMenuController
}
