/*
 * Accepts Net2Retail order status submissions and reports order completion and cancel reasons from
 * the order business objects. SubmitOrderStatus logs and delegates to DoSubmitOrderStatus, which
 * checks registration, the ids and the configured store identity, then hands a request to the
 * web-service queue manager instead of sending it. GetOrderCompletionStatus reads an order's
 * product rows and builds one completion entry per orderline, working out bundle quantities from
 * the bundle's grouped page rows through QuantityFulfilled. The logger and Net2Retail config are
 * static and created on first access, and each can be replaced through its setter; the business
 * object factory is per instance.
 */
using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.Instrumentation;

using Velneto.RetailPlatform.BusinessObjects;

using Velneto.RetailPlatform.Config;
using System.ServiceModel;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class OrderTrackerService : IOrderTrackerService3
    {
        /// <summary>
        /// Shared by every instance; read it through Log, which creates it on first use.
        /// </summary>
        private static ITraceLoggingHelper mLog = null;
        static private Net2RetailConfigData mN2RCfg = null;

        public ResultCode SubmitOrderStatus(
            bool   sendToRepository,
            string netId,
            string netOrderId,
            OrderStatusCode      status,
            OrderStatusSeverity  severity,
            OrderStatusComponent component,
            OrderStatusDetail    detail,
            string statusDescription,
            List<ProductCompletionData> productCompletionList,
            List<OrderStatusData> additionalData,
            List<OrderStatusAttachment> attachments
            )
        {
            // The "null" text replaces a missing id only in the log message; the original values,
            // nulls included, are passed on unchanged.
            string svr = (netId == null ? "null" : netId);
            string     orderId = (netOrderId == null ? "null" : netOrderId);
            // REPOSITORY in the log means the status goes to the repository instead of the net
            // named by netId.
            string destination = (sendToRepository ? "REPOSITORY" : svr);
            Log.LogDebug("Entering SubmitOrderStatus() [service = {0}] (netId = \"{1}\") (netOrderId = \"{2}\") (status = {3}) (severity = {4})",
                destination, svr, orderId, status, severity);
            ResultCode rtc;

            // All the checking and queueing happens in DoSubmitOrderStatus; this wrapper only logs
            // the entry and the result code.
            rtc = DoSubmitOrderStatus(sendToRepository, netId, netOrderId, status, severity, component, detail, statusDescription, productCompletionList, additionalData, attachments);
            Log.LogDebug("Leaving SubmitOrderStatus() (result = {0})", rtc);

            return rtc;
        }

        /// <summary>
        /// Returns null, never an empty list, when the id is null, the order or its
        /// ProductCollection can't be loaded, or no product rows pass the filter.
        /// </summary>
        public List<ProductCompletionData> GetOrderCompletionStatus(object orderId)
        {
            if (orderId == null)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus called with null orderId");
                return null;
            }

            IRow order = BusinessObjectFactory.GetBO("Order", orderId, false) as IRow;

            if (order == null)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus found no order for orderId={0}",
                    orderId.ToString());
                return null;
            }

            IRowCollection productColl = order.GetChild("ProductCollection") as IRowCollection;

            if (productColl == null)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus unable to get ProductCollection for orderId={0}",
                    orderId.ToString());
                return null;
            }

            // Keeps only rows with an orderline, drops PackageSpec rows, and drops page rows that
            // belong to a multi-page group while keeping the BundleSpec row, so a bundle is
            // reported once, through its bundle row.
            string filter = "(orderlineid IS NOT NULL)"
                            + " AND (multiPageGroupNumber IS NULL OR factoryid = 'BundleSpec')"
                            + " AND factoryid <> 'PackageSpec'";

            IRow[] products = productColl.FindRows(filter);

            if (products.Length == 0)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus found no Net2Retail products for orderId={0}",
                    orderId.ToString());
                return null;
            }

            List<ProductCompletionData> list = new List<ProductCompletionData>();
            for (int i = 0; i < products.Length; ++i)
            {
                string orderlineId = products[i]["orderlineid"].ToString();
                string externalProductName = (products[i]["externalProductName"] == null) ? null : products[i]["externalProductName"].ToString();
                // A missing copy count is reported as zero ordered; a present value must be a
                // boxed int for the cast to work.
                int quantityOrdered = (products[i]["numberofcopies"] == null) ? 0 : (int)products[i]["numberofcopies"];
                int pagesPrinted = 0;
                // pagesPrinted comes back as -1 unless grouped page rows were found;
                // IncludePagesPrinted, not this value, decides whether the receiver should use it.
                int quantityFulfilled = QuantityFulfilled(productColl, products[i], out pagesPrinted);
                string destination = (products[i]["fulfilledDestination"] == null) ? null : products[i]["fulfilledDestination"].ToString();

                list.Add(new ProductCompletionData(orderlineId, externalProductName, quantityOrdered,quantityFulfilled, destination, IncludePagesPrinted(products[i]), pagesPrinted));
            }
            return list;
        }

        /// <summary>
        /// Reads the cancel reason code and its description from the order attributes.
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="code"></param>
        /// <param name="desc"></param>
        public bool GetOrderStatusCodeViaOrderAttributes(object orderId, out OrderStatusDetail code, out string desc )
        {
            // These defaults are what the caller gets back when the method returns false before
            // the reason attribute is read.
            desc = "";

            code = OrderStatusDetail.CAN_ORDER_CANCELED_BY_USER;
            if ( orderId == null )
            {
                Log.LogErr ("OrderTrackerService.GetOrderStatusCodeViaOrderAttributes called with null orderId");
                return false;
            }
            try
            {
                IRow order = BusinessObjectFactory.GetBO("Order", orderId, false) as IRow;
                if ( order == null)
                {
                    Log.LogErr("OrderTrackerService.GetOrderStatusCodeViaOrderAttributes found no order for orderId={0}",
                        orderId.ToString());
                    return false;
                }

                IRowCollection attrColl = order.GetChild("OrderAttributeCollection") as IRowCollection;

                if (attrColl == null)
                {
                    Log.LogErr("OrderTrackerService.GetOrderStatusCodeViaOrderAttributes unable to get OrderAttributeCollection for orderId={0}",  orderId.ToString());
                    return false;
                }

                IRow[] attrs = attrColl.GetRows(true);


                //Reason code
                string filter = "(AttributeName = 'N2RCancelReasonCode')";
                // Only the first row named N2RCancelReasonCode is used; its text is parsed as an
                // OrderStatusDetail name or number.
                attrs = attrColl.FindRows(filter);

                if (attrs.Length == 0)
                {
                    Log.LogErr("OrderTrackerService.GetOrderStatusCodeViaOrderAttributes found no Net2Retail order attribute N2RCancelReasonCode for orderId={0}",  orderId.ToString());
                    return false;
                }

                OrderStatusDetail.TryParse( attrs[0]["attributeValue"].ToString() , out code );



                //Desc
                filter = "(AttributeName = 'N2RCancelReasonCodeDesc')";

                attrs = attrColl.FindRows(filter);

                // A missing description is logged but is not a failure: desc stays empty and the
                // method still returns true, because the reason code was found.
                if (attrs.Length == 0)
                {
                    Log.LogErr("OrderTrackerService.GetOrderStatusCodeViaOrderAttributes found no Net2Retail order attribute N2RCancelReasonCodeDesc for orderId={0}",  orderId.ToString());
                }

                else
                {
                    desc = attrs[0]["attributeValue"].ToString();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception from loading, filtering or reading the attributes ends here with
                // false, whichever attribute was being read.
                Log.LogException(ex, "Exception in OrderTrackerService.GetOrderStatusCodeViaOrderAttributes, when attempting to get Net2Retail order attribute N2RCancelReasonCodeDesc for orderId={0}",  orderId.ToString());
                return false;
            }
        }

        /// <summary>
        /// determine whether PagesPrinted should be included in GetOrderCompletionStatus
        /// </summary>
        private bool IncludePagesPrinted(IRow product)
        {
            // Pages printed is reported only for BundleSpec products that are not listed in the
            // PagesPrintedExclusions configuration.
            if (!IsBundleProduct(product))
            {
                // PagesPrinted is unknowable for non-bundle products because they cannot know about grouped products
                return false;
            }

            if (IgnoreBundleProductPagesPrinted(product))
            {
                // this product's pages printed cannot be determined because it may or may not have primary invisible pages that don't get printed
                return false;
            }

            return true;
        }

        private bool IgnoreBundleProductPagesPrinted(IRow product)
        {
            // A product is excluded when its fulfilledproductidentifier exists as a value name
            // under this configuration key; the cast needs that field to hold a string.
            if (Cfg.ValueExists(@"Net2RetailStatic\PagesPrintedExclusions", (string)product["fulfilledproductidentifier"]))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Created on first access; the setter lets another ITraceLoggingHelper take its place for
        /// every instance.
        /// </summary>
        internal static ITraceLoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new Logger("OrderTrackerService:");
                }
                return mLog;
            }
            set { mLog = value; }
        }

        /// <summary>
        /// Holds the registration state checked at the start of DoSubmitOrderStatus; created on
        /// first access and replaceable through the setter.
        /// </summary>
        internal static Net2RetailConfigData N2RCfg
        {
            get
            {
                if (mN2RCfg == null)
                {
                    mN2RCfg = new Net2RetailConfigData();
                }
                return mN2RCfg;
            }
            set { mN2RCfg = value; }
        }

        internal ResultCode DoSubmitOrderStatus(
            bool sendToRepository,
            string           netId,
            string           netOrderId,
            OrderStatusCode  status,
            OrderStatusSeverity  severity,
            OrderStatusComponent component,
            OrderStatusDetail detail,
            string statusDescription,
            List<ProductCompletionData> productCompletionList,
            List<OrderStatusData> additionalData,
            List<OrderStatusAttachment> attachments
            )
        {
            try
            {
                // Checks run in a fixed order (registration, net id, order id, then submitter,
                // country, retailer and store) and the first one that fails decides the result
                // code.
                if (!N2RCfg.IsRegistered)
                {
                    Log.LogErr("OrderTrackerService.DoSubmitOrderStatus called when not registered");
                    return ResultCode.NOT_REGISTERED;
                }

                if (netId == null || netId.Length == 0)
                {
                    Log.LogErr("Null or empty net id in DoSubmitOrderStatus");
                    return ResultCode.INVALID_NET_ID;
                }

                if (netOrderId == null || netOrderId.Length == 0)
                {
                    Log.LogErr("Null or empty net order id in DoSubmitOrderStatus");
                    return ResultCode.INVALID_ORDER_ID;
                }
                
                // The identity values are read from IdentityHelper on every call, so configuration
                // changes apply to the next submission.
                string submitterId  = IdentityHelper.ConfiguredSubmitterID;
                string countryCode  = IdentityHelper.ConfiguredCountryCode;
                string retailerId   = IdentityHelper.ConfiguredRetailerID;
                string retailStoreId= IdentityHelper.ConfiguredStoreID;
                
                if (submitterId == null || submitterId.Length == 0)
                {
                    Log.LogErr("Null or empty submitter id in DoSubmitOrderStatus");
                    return ResultCode.INVALID_SUBMITTER_ID;
                }
                    
                if (countryCode == null || countryCode.Length == 0)
                {
                    Log.LogErr("Null or empty country code in DoSubmitOrderStatus");
                    return ResultCode.INVALID_COUNTRY_CODE;
                }
                
                if (retailerId == null || retailerId.Length == 0)
                {   
                    Log.LogErr("Null or empty retailer id in DoSubmitOrderStatus");
                    return ResultCode.INVALID_RETAILER_ID;
                } 
                    
                if (retailStoreId == null || retailStoreId.Length == 0)
                {
                    Log.LogErr("Null or empty retailer store id in DoSubmitOrderStatus");
                    return ResultCode.INVALID_STORE_ID;
                }
                WebServiceRequest_SubmitOrderStatus req = new WebServiceRequest_SubmitOrderStatus(
                    sendToRepository,
                    submitterId,
                    countryCode,
                    retailerId,
                    retailStoreId,
                    netId,
                    netOrderId,
                    status,
                    severity,
                    component,
                    detail,
                    statusDescription,
                    productCompletionList,
                    additionalData,
                    attachments
                    );

                // SUCCESS means only that the request was added to the queue manager, not that it
                // reached the web service.
                WebServiceRequestQueueManager.Instance.Add( req );
                return ResultCode.SUCCESS;
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the INTERNAL_ERROR return below.
                Log.LogException(ex);
            }
            

            return ResultCode.INTERNAL_ERROR;
        }

        private BOFactory mFactory = null;
        /// <summary>
        /// Created on first use and kept for this instance; both order lookups load their rows
        /// through it.
        /// </summary>
        private BOFactory BusinessObjectFactory
        {
            get
            {
                if (mFactory == null)
                {
                    mFactory = new BOFactory();
                }
                return mFactory;
            }
        }

        private bool IsBundleProduct(IRow product)
        {
            if (product == null)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus.IsBundleProduct was passed a null product");
                return false;
            }

            // The comparison ignores case, so "BundleSpec" and "bundlespec" both count; a null
            // factoryid compares unequal and gives false.
            if (string.Compare("bundlespec", (string)product["factoryid"], true) != 0) //'true' means case insensitive
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Non-bundle rows return their own numberfulfilled; bundle rows return the smallest of the
        /// bundle's and its grouped pages' numberfulfilled values and total the pages in
        /// pagesPrinted. Each failed lookup falls back to the bundle's own value with pagesPrinted
        /// left at -1.
        /// </summary>
        private int QuantityFulfilled( IRowCollection productColl, IRow product, out int pagesPrinted )
        {
            pagesPrinted = -1;
            if (product == null)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus.QuantityFulfilled was passed a null product");
                return 0;
            }

            // set up default values
            int quantityFulfilled = (product["numberfulfilled"] == null) ? 0 : (int)product["numberfulfilled"];

            if (!IsBundleProduct(product))
            {
                return quantityFulfilled;
            }

            //for bundle products the quantity fulfilled is a little more involved...

            // if we can't get the product collection default to the bundle's quantity fulfilled
            if (productColl == null)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus.QuantityFulfilled was passed a null product collection...using bundle numberfulfilled");
                return quantityFulfilled;
            }

            // find the related grouped products
            string filter = "relatedid=" + product["productid"]?.ToString();
            IRow[] relatedProducts = productColl.FindRows(filter);

            if (relatedProducts.Length == 0)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus.QuantityFulfilled found no related products for what we thought was a bundle product with productId={0}",
                    product.Id.ToString());
                return quantityFulfilled;
            }

            // find a grouped product's multipage group number
            object multiPageGroupNumberObj = relatedProducts[0]["multiPageGroupNumber"];

            if (multiPageGroupNumberObj == null)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus.QuantityFulfilled found no group number for what we thought was a bundle product with productId={0}",
                    product.Id.ToString());
                return quantityFulfilled;
            }

            int multiPageGroupNumber = (int)multiPageGroupNumberObj;

            // find the grouped products
            string filter2 = "multiPageGroupNumber=" + multiPageGroupNumber + " AND factoryid <> 'BundleSpec'";
            IRow[] groupedProducts = productColl.FindRows(filter2);

            if (groupedProducts.Length == 0)
            {
                Log.LogErr("OrderTrackerService.GetOrderCompletionStatus.QuantityFulfilled found no grouped products for what we thought was a bundle product with productId={0}",
                    product.Id.ToString());
                return quantityFulfilled;
            }

            // find the group product with the smallest numberfulfilled (this prevents a quantity fulfilled of say 5 pages for a 2-page bundle being reported as 5 bundle quantity fulfilled)
            pagesPrinted = 0;
            for (int i=0; i<groupedProducts.Length; ++i)
            {
                int pagesFulfilled = (groupedProducts[i]["numberfulfilled"] == null) ? 0 : (int)groupedProducts[i]["numberfulfilled"];
                // The minimum starts from the bundle's own value, so the result never exceeds the
                // bundle's numberfulfilled.
                quantityFulfilled = (pagesFulfilled < quantityFulfilled) ? pagesFulfilled : quantityFulfilled;
                pagesPrinted += pagesFulfilled;
            }

            return quantityFulfilled;
        }

    }
}
