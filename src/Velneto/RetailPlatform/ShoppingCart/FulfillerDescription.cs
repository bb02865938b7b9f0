using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.ShoppingCart
{
    [Serializable]
    public class FulfillerDescription : IFulfillerDescription, IConvertObject, ILoadFromBusinessObject
    {
        #region IFulfillerDescription Members
        /// <summary>
        /// Describes whether the Fulfiller is a retailer, client/spot, service hub, lab or vendor
        /// </summary>
        public string type { get; set; }
        
        /// <summary>
        /// Retailer ID guid.
        /// </summary>
        public string RetailerId { get; set; }
        
        /// <summary>
        /// Fulfiller ID guid.
        /// </summary>
        public string FulfillerId { get; set; }
        
        /// <summary>
        /// Friendly name string.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Address 1.
        /// </summary>
        public string Address1 { get; set; }
        
        /// <summary>
        /// Address 2.
        /// </summary>
        public string Address2 { get; set; }
        
        /// <summary>
        /// Address 3.
        /// </summary>
        public string Address3 { get; set; }
        
        /// <summary>
        /// City.
        /// </summary>
        public string City { get; set; }
        
        /// <summary>
        /// State/Province.
        /// </summary>
        public string StateProvince { get; set; }

        /// <summary>
        /// International postal code.
        /// </summary>
        public string PostalCode { get; set; }
        
        /// <summary>
        /// Country.
        /// </summary>
        public string Country { get; set; }
        
        /// <summary>
        /// Phone contact number.
        /// </summary>
        public string Phone { get; set; }
        
        /// <summary>
        /// Email address of contact person.
        /// </summary>
        public string Email { get; set; }
        
        /// <summary>
        /// Language the Fulfiller's application supports. This should be the language portion of 
        /// the ICULocale that is the fulfiller is setup to use. (i.e. de, en, etc.). This allows 
        /// plugins to influence order behavior depending on the language. i.e. Romanian letters
        /// like ş or ţ should not use Single Bytes but the full ASCII range for exaple to prevent
        /// text shifting. @since Order Version 640.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Shows whether customer picked up the order
        /// </summary>
        public bool? ShipToHome { get; set; }

        /// <summary>
        /// A string identifying a flavor or variation on an application (usually corresponding to a retailerID for issues lab
        /// orders produced by retail applications, but this is generic for future applications of the same kind (e.g. CIM service, etc).
        /// There is not yet a formal naming convention for this type of string value.
        /// </summary>
        public string BrandingString { get; set; }

        /// <summary>
        /// Name (type) of application which created this fulfiller projection orders. For example, this will be "Kiosk" if the Kiosk itself is 
        /// the creator of the orders; it will be "Spot" if the Kiosk produced orders for Spot via the Integration Layer and these are projection orders.
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Version string of the application that created this order.
        /// </summary>
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Causes this IIPlugin to create an appropriate data structure 
        /// which describes how to represent itself in the business
        /// object model, and then adds that structure to the business
        /// object that is passed in.
        /// </summary>
        /// <param name="order">An IBusinessObj with attributes of ObjectName = "Order", ObjectType = "Order", and (optionally)
        /// Version = a positive integer.</param>
        /// <param name="relatedObject">Can be ignored. Null if not needed by the implementation.</param>
        /// <param name="check">Periodically call ConversionCancelled() on this object, so that the conversion can be cancelled mid-flight</param>
        /// <param name="err">The error, if any, associated with the conversion</param>
        /// <returns>null on failure, the object itself on success</returns>
        /// <remarks>
        /// After adding the required information to the order structure, call your current
        /// IIPlugin to see if it has any information to add (via calling along the chain,
        /// and then do the same thing.
        /// 
        /// IMPORTANT: when an IIPlugin is attached to another, that other's ObjectDeleting()
        /// method should forward the message to the IIPlugin that it wraps, or else all the 
        /// IIPlugins down the chain won't have a chance to free cached references, etc.
        /// Sometimes an IIPlugin will be added to the middle of the chain. 
        /// </remarks>
        public BusinessObjects.IBusinessObj AddObjectToOrder(BusinessObjects.IBusinessObj order, BusinessObjects.IBusinessObj relatedObject, 
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            DumpCachedBOReferences(true);

            if ((check != null) && check.ConversionCancelled)
            {
                err = mLastErr = ConversionErrorType.USER_CANCEL;
                return mLastBO;
            }

            try
            {
                mLastBO = (BusinessObjects.IBusinessObj)((BusinessObjects.IRow)order).GetChild("Fulfiller", false);
                if (mLastBO == null)
                {
                    mLastBO = (BusinessObjects.IBusinessObj)((BusinessObjects.IRow)order).AddChild("Fulfiller");
                }
                mLastOrder = order;

                BusinessObjects.IRow row = (BusinessObjects.IRow)mLastBO;

                row["type"] = type;
                row["retailerId"] = RetailerId;
                row["fulfillerId"] = FulfillerId;
                row["name"] = Name;
                row["address1"] = Address1;
                row["address2"] = Address2;
                row["address3"] = Address3;
                row["city"] = City;
                row["stateProvince"] = StateProvince;
                row["postalCode"] = PostalCode;
                row["country"] = Country;
                row["phone"] = Phone;
                row["email"] = Email;
                row["language"] = Language;
                row["brandingstring"] = BrandingString;
                row["applicationname"] = ApplicationName;
                row["applicationversion"] = ApplicationVersion;

                // Note: We are seeing issues where shiptohome flag is added to the 
                // fulfiller node during some specific orders and this causes
                // the conversion to not clear off the FulfillerDescription (Fulfiller node)
                // causing issues with submits. If this is NULL then make sure that this is not
                // added to the order. Bug #23987
                // Ticket: ORDINTEGRATE-613 - Submits failing at Lab
                // Condition: When ShipToHome is not set.  This could be from a 
                // legacy client or some GE applications.
                if (ShipToHome.HasValue)
                {
                    row["shiptohome"] = (bool) ShipToHome;
                }
                else
                {
                    row["shiptohome"] = null;
                }

                mLastErr = ConversionErrorType.SUCCESS;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception in FulfillerDescription.AddObjectToOrder: {0}", ex.ToString());

                RemoveObjectFromOrder();
                mLastErr = ConversionErrorType.UNKNOWN_FAILURE;
            }

            err = mLastErr;
            return mLastBO;
        }

        /// <summary>
        /// Free references to any business objects you may have grabbed in the process. Called after SaveOrder and GetOrderFromBO.
        /// </summary>
        /// <param name="bForwardCallToUpstreamObjects">Called when the object is released from the IIPlugin chain. 
        /// The chain will exist on three occasions: while the object is conerting TO BOs OR FROM BOs OR is being archived.
        /// Do a check against null when doing a stacked conversion -- for example, if you CONSTRUCT with a business object when
        /// converting an object FROM a business object, and then you also call ConstructWith(upstreamObj) here, you would wrongly call
        /// into the upstream's BO and crash messily.
        /// The chain will exist on three occasions: while the object is conerting TO BOs OR FROM BOs OR is being archived </param>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastBO = null;
            mLastOrder = null;
            mLastErr = default(ConversionErrorType);
        }

        /// <summary>
        /// Read only access to the Conversion Error status
        /// </summary>
        public ConversionErrorType LastConversionError
        {
            get { return mLastErr; }
        }

        /// <summary>
        /// Attempts to remove anything that was temporarily added to the business object.
        /// This is to allow the implementation to "clean up" in the event of a conversion error.
        /// 
        /// DumpCachedBOReferences will be called after RemoveObjectFromOrder.
        /// </summary>
        public void RemoveObjectFromOrder()
        {
            try
            {
                if (mLastOrder != null)
                {
                    ((BusinessObjects.IRow)mLastOrder).DeleteChild("Fulfiller");
                }

                DumpCachedBOReferences(true);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception in FulfillerDescription.RemoveObjectFromOrder: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Causes this IIPlugin to create an appropriate implementation object and
        /// load its values from a business object.
        /// </summary>
        /// <param name="orderObj">The complete Order business object that might contain the business object specific to this IIPlugin.
        /// orderObj can also be assumed to be the parent to busObj.</param>
        /// <param name="busObj">The business object whose values will be loaded into the returned implementation object.</param>
        /// <param name="parentObj">The implmentation object that is supposed to take the object as a child. Usually, a collection.</param>
        /// <returns>Caution: do not rely on the existence of a returned implementation object. The parameter orderObj may be needed 
        /// in order to develop this object's relationship with other parts of the order. For example, the characteristics of
        /// another related part of the order may be needed to determine how to load busObj's data into this IIPlugin.
        /// Return the new implementation object, or null if the conversion failed.</returns>
        /// <remarks>
        /// After adding the required information to the order structure, call your current
        /// IIPlugin to see if it has any information to add (via calling along the chain,
        /// and then do the same thing.
        /// </remarks> 
        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            try
            {
                mLastBO = (BusinessObjects.IBusinessObj)busObj;
                mLastOrder = (BusinessObjects.IBusinessObj)orderObj;
                mLastErr = ConversionErrorType.UNKNOWN_FAILURE;

                BusinessObjects.IRow row = (BusinessObjects.IRow)busObj;

                type = row["type"] as string;
                RetailerId = row["retailerId"] as string;
                FulfillerId = row["fulfillerId"] as string;
                Name = row["name"] as string;
                Address1 = row["address1"] as string;
                Address2 = row["address2"] as string;
                Address3 = row["address3"] as string;
                City = row["city"] as string;
                StateProvince = row["stateProvince"] as string;
                PostalCode = row["postalCode"] as string;
                Country = row["country"] as string;
                Phone = row["phone"] as string;
                Email = row["email"] as string;
                Language = row["language"] as string;

                BrandingString = row["brandingstring"] as string;
                ApplicationName = row["applicationname"] as string;
                ApplicationVersion = row["applicationversion"] as string;

                ShipToHome = null;

                object bNBool = row["shiptohome"];
                if (bNBool != null)
                {
                    ShipToHome = (bool)bNBool;
                }

                mLastErr = ConversionErrorType.SUCCESS;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception in FulfillerDescription.LoadFromBusinessObject: {0}", ex.ToString());
                throw;
            }
        }

        #endregion

        #region internals
        private Velneto.RetailPlatform.Logging.LoggingHelper Log
        {
            get { if (mLog == null) { mLog = new LoggingHelper("FulfillerDescription"); } return mLog; }   
        }

        [NonSerialized]
        private BusinessObjects.IBusinessObj mLastBO = null;
        [NonSerialized]
        private BusinessObjects.IBusinessObj mLastOrder = null;
        [NonSerialized]
        private ConversionErrorType mLastErr;
        [NonSerialized]
        private LoggingHelper mLog = null;
        #endregion	

        #region For diagnostics

        /// <summary>
        /// For diagnostic access
        /// </summary>
        internal BusinessObjects.IBusinessObj LastBO
        {
            get { return mLastBO; }
        }

        #endregion 
    }
}
