using System;
using System.Linq;
using System.Threading;

using System.ServiceModel;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class WebServiceRequest_GetPendingOrders : WebServiceRequest
    {
        //
        // Constructor
        //
        public WebServiceRequest_GetPendingOrders(string                   retailerId, 
                                                  string                   retailerStoreId, 
                                                  string                   netId,
                                                  Action<string, 
                                                         ResultCode, 
                                                         PendingOrder[]>   callback)
            : base(WebServiceRequestType.UPDATEABLE, // This is an updateable request, not a waitable request
                    "OrderServiceFS",
                        netId,
                        "OrderServiceFS.getPendingOrders(\"{0}\",\"{1}\") [netid = \"{2}\"]", retailerId, retailerStoreId, netId)
        {
            mNetId    = netId;
            mCallback = callback;

            // Create the base request structure
            OrderServiceFS_v1_0.getPendingOrdersRequest req = new OrderServiceFS_v1_0.getPendingOrdersRequest();

            req.retailerId      = retailerId;
            req.retailerStoreId = retailerStoreId;

            // Wrap it in the version specific container
            mRequest = new OrderServiceFS_v1_0.getPendingOrdersRequest1();
            mRequest.getPendingOrdersRequest = req;
        }

        public override IWebServiceRequest CommunicationCheckRequest(string netId)
        {
            return new WebServiceRequest_CheckServiceStatus_OrderServiceFS(netId);
        }

        protected override ResultCode MakeTheCall()
        {
            string versionString;
            object theWrapper;
            ResultCode wcResult = WebServiceWrapperCache.GetWrapper("OrderServiceFS", mNetId, out theWrapper, out versionString);
            if (wcResult != ResultCode.SUCCESS)
            {
                return wcResult;
            }

            switch (versionString)
            {
                case "v1_0":
                    OrderServiceFS_v1_0.OrderServiceFS_v1_0 theService = theWrapper as OrderServiceFS_v1_0.OrderServiceFS_v1_0;

                    mResponse = theService.getPendingOrders(mRequest);

                    if (mResponse == null)
                    {
                        Log.LogErr("Null getPendingOrderResponse from OrderServiceFS.getPendingOrders");
                        return ResultCode.INTERNAL_ERROR;
                    }

                    if (mResponse.getPendingOrdersResponse1 == null)
                    {
                        Log.LogErr("Null getPendingOrderResponse.getPendingOrderResponse1 from OrderServiceFS.getPendingOrders");
                        return ResultCode.INTERNAL_ERROR;
                    }
                    break;

                default:
                    throw new Exception("Unsupported version of OrderServiceFS web API");
            }

            return ResultCode.SUCCESS;
        }

        // For asynchronous web service method, need to implement some additional methods to check whether the request has been 
        // completed and what the result code is.  The application's "GetCompletedWaitableRequest" method will try to cast an object,
        // which is obtained from the C++ side by its index, to an IWaitableWebServiceRequest interface extracting:
        // - Whether or not request is completed
        // - What the result code is (only meaningful if request is completed, otherwise has value "PENDING" which is non-zero a
        //   and hence would trigger an exception).
        //
        // Asynchronous methods also have to implement the Wait() method required by the WebServiceRequest abstract base class, to
        // wait (blocked) for asynchronous thread to be done running.
        public override void RequestDone()
        {
            base.RequestDone();

            if (Result != ResultCode.WEB_COMMUNICATION_FAILURE && mCallback != null)
            {
                // Independent thread to launch the call back.  If we did it in line in RequestDone, when RequestDone was called from the strand
                // thread, Host;; would not recognize the situation and not set Result on the HostPendingOrder 
                Thread thread = new Thread(
                                           () => 
                                                 {
                                                     try
                                                     {
                                                         mCallback(mNetId,
                                                                    Result,
                                                                    Result == ResultCode.SUCCESS ? PendingOrders : null);
                                                     }
                                                     catch
                                                     {
                                                         // No way to log since mLog is not available during shutdown
                                                     }
                                                 });

                thread.Start();
            }
        }

        public override void Wait()
        {
            // Cannot wait on this web service since we provide our own thread
            throw new Exception("WebServiceRequest_GetPendingOrders.Wait - You cannot wait on this request");
        }

        //
        //   Accessor that lets the C++ code extract the results from the request
        //
        public PendingOrder[] PendingOrders
        {
            get 
            {
                if (mResponse == null)
                    throw new Exception("Response from previous call to GetPendingOrders is null");

                if (mResponse.getPendingOrdersResponse1 == null)
                    throw new Exception("Response.getPendingOrdersResponse1 (pending order list) from previous call to GetPendingOrders is null");

                PendingOrder[] result = new PendingOrder[mResponse.getPendingOrdersResponse1.Length];
                int nResult = 0;

                for (int i = 0; i < result.Length; i++)
                {
                    // Check data for validity.  If not, we just "Log warning" and "continue"
                    if (CheckPendingOrderEntry(mResponse.getPendingOrdersResponse1[i]))
                    {
                        result[nResult] = new PendingOrder();

                        result[nResult].NetId     = WebServiceRequest.StringOrEmpty(mResponse.getPendingOrdersResponse1[i].netId);          
                        result[nResult].NetOrderId = BuildNetOrderId( mResponse.getPendingOrdersResponse1[i].orderId, mResponse.getPendingOrdersResponse1[i].redoCountSpecified, mResponse.getPendingOrdersResponse1[i].redoCount);
                        result[nResult].Priority   = mResponse.getPendingOrdersResponse1[i].priority;
                        result[nResult].Size       = mResponse.getPendingOrdersResponse1[i].sizeSpecified ? mResponse.getPendingOrdersResponse1[i].size : 0;
                        result[nResult].Type       = GetOrderType(i);

                        // Per OrderServiceFS getPendingOrders web API, size is optional, but if provided, cannot be negative.
                        if (result[nResult].Size < 0)
                            result[nResult].Size = 0;

                        nResult++;
                    }
                }

                // Shrink result to hold only the good entries:
                if (nResult < result.Length)
                {
                    Array.Resize(ref result, nResult);
                }

                return result;
            }
        }

        private OrderType GetOrderType(int index)
        {
            // Attribute is required
            string type = mResponse.getPendingOrdersResponse1[index].type;

            // Compare with null just to be safe.  Shouldn't happen
            if (type == null)
            {
                Log.LogWarn("Null getPendingOrders order type (netId = \"{0}\") (orderId = \"{1}\") (redoCount = {2})", 
                             StringOrNull(mResponse.getPendingOrdersResponse1[index].netId),
                             StringOrNull(mResponse.getPendingOrdersResponse1[index].orderId),
                             (mResponse.getPendingOrdersResponse1[index].redoCountSpecified ? mResponse.getPendingOrdersResponse1[index].redoCount.ToString() : "not specified"));
                return OrderType.PRODUCTION;
            }

            switch (type.ToUpper())
            {
                case "PROD":
                    return OrderType.PRODUCTION;

                case "TEST":
                    return OrderType.TEST;

                case "STORETEST":
                    return OrderType.STORE_TEST;

                default:
                    Log.LogWarn("Unrecognized getPendingOrders order type \"{0}\" (netId = \"{1}\") (orderId = \"{2}\") (redoCount = {3})", 
                                 type,
                                 StringOrNull(mResponse.getPendingOrdersResponse1[index].netId),
                                 StringOrNull(mResponse.getPendingOrdersResponse1[index].orderId),
                                 (mResponse.getPendingOrdersResponse1[index].redoCountSpecified ? mResponse.getPendingOrdersResponse1[index].redoCount.ToString() : "not specified"));
                    return OrderType.PRODUCTION;
           }
        }

        private bool CheckPendingOrderEntry(OrderServiceFS_v1_0.getPendingOrdersResponseOrder order)
        {
            if (order == null)
            {
                Log.LogWarn("NUll entry in pending order list for netId = \"{0}\"", mNetId);
                return false;
            }

            if (order.netId == null)
            {
                Log.LogWarn("NUll netId in entry of pending order list for netId = \"{0}\"", mNetId);
                return false;
            }

            if (string.Compare(order.netId, mNetId, true) != 0)
            {
                Log.LogWarn("Wrong netId \"{0}\" in entry of pending order list for netId = \"{1}\"", order.netId, mNetId);
                return false;
            }

            if (order.orderId == null)
            {
                Log.LogWarn("NUll orderId in entry of pending order list for netId = \"{0}\"", mNetId);
                return false;
            }

            if (order.orderId.Length == 0)
            {
                Log.LogWarn("Empty orderId in entry of pending order list for netId = \"{0}\"", mNetId);
                return false;
            }

            // Per OrderServiceFS getPendingOrders web API, size is optional, but if provided, cannot be negative.
            if (order.sizeSpecified && order.size < 0)
            {
                // Calling code will see negative value and handle, but we should log the problem
                Log.LogWarn("Invalid order size {0} specified in entry of pending order list for netId = \"{1}\"", 
                            order.size, mNetId);
            }

            // Priority is not checked here.

            return true;
        }

        //
        // Instance data
        //
        private OrderServiceFS_v1_0.getPendingOrdersRequest1   mRequest;
        private OrderServiceFS_v1_0.getPendingOrdersResponse   mResponse;
        private string                                          mNetId;
        private Action<string, ResultCode, PendingOrder[]>      mCallback;
    }
}
