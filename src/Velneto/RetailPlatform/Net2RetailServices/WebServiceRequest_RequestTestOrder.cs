/*
 * Asks OrderServiceFS to place a test order for a retailer store, made up of product code and
 * quantity pairs. A net id is passed to the base, kept for the wrapper lookup, and passed on again
 * when a communication check is requested. MakeTheCall unwraps a two-level reply and keeps the
 * inner part. OrderId, RedoCountSpecified and RedoCount then read it, and they throw if no reply
 * has been stored.
 */
using System;
using System.ServiceModel;
using System.Text;
using Velneto.RetailPlatform.Net2RetailServices.OrderServiceFS_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   class WebServiceRequest_RequestTestOrder : WebServiceRequest
   {
      // members ...................................................................
      requestTestorderRequest1 mRequest;
      requestTestorderResponse mResponse;
      /// <summary>
      /// Kept so that MakeTheCall asks the wrapper cache for the OrderServiceFS wrapper that
      /// belongs to this net id.
      /// </summary>
      string mNetId;

      // constructors ..............................................................

      public WebServiceRequest_RequestTestOrder(string retailerId,
                                                string retailerStoreId,
                                                TestOrderItem[] testOrderItems,
                                                string netId)
         : base(WebServiceRequestType.WAITABLE,
                "OrderServiceFS",
                netId,
                "OrderServiceFS.requestTestorder(\"{0}\",\"{1}\",\"{2}\") [netid = \"{3}\"]",
                retailerId,
                retailerStoreId,
                GetTestOrderItemArrayAsString(testOrderItems),
                netId)
      {
         // The items are copied into request products here, so later changes to the caller's
         // TestOrderItem objects are not sent.
         mNetId = netId;
         requestTestorderRequest r = new requestTestorderRequest();
         r.retailerId = retailerId;
         r.retailerStoreId = retailerStoreId;
         // A null item array is sent as an empty product array; otherwise each item's ProductCode
         // and Quantity become one product, in the same order.
         if (testOrderItems == null)
         {
            r.product = new requestTestorderRequestProduct[0];
         }
         else
         {
            r.product = new requestTestorderRequestProduct[testOrderItems.Length];
            for (int i = 0; i < testOrderItems.Length; i++)
            {
               r.product[i] = new requestTestorderRequestProduct();
               r.product[i].code = testOrderItems[i].ProductCode;
               r.product[i].quantity = testOrderItems[i].Quantity;
            }
         }
         mRequest = new requestTestorderRequest1();
         mRequest.requestTestorderRequest = r;
      }

      // main entry point ..........................................................

      public override IWebServiceRequest CommunicationCheckRequest(string netId)
      {
         return new WebServiceRequest_CheckServiceStatus_OrderServiceFS(netId);
      }

      protected override ResultCode MakeTheCall()
      {
         // Get Wrapper
         string wrapperVersion;
         object wrapper;
         // Unlike the other requests, the wrapper lookup passes mNetId instead of null; a failure
         // code is returned unchanged.
         ResultCode rc = WebServiceWrapperCache.GetWrapper("OrderServiceFS", mNetId, out wrapper, out wrapperVersion);
         if (rc != ResultCode.SUCCESS)
            return rc;

         // Check wrapper version
         if (wrapperVersion != "v1_0")
            throw new System.Exception("Unsupported version of OrderServiceFS web API");

         // MAKE THE CALL ON THE WRAPPER!
         OrderServiceFS_v1_0.OrderServiceFS_v1_0 orderService = (OrderServiceFS_v1_0.OrderServiceFS_v1_0)wrapper;
         // The reply has an outer wrapper and an inner part, and each one is checked for null in
         // turn.
         requestTestorderResponse1 response1 = orderService.requestTestorder(mRequest);

         // validate results
         if (response1 == null)
         {
            Log.LogErr("Null requestTestorderResponse1 from OrderServiceFS.requestTestorder");
            return ResultCode.INTERNAL_ERROR;
         }
         // mResponse stays null if the outer reply was null, which is what makes the properties
         // below throw.
         mResponse = response1.requestTestorderResponse;
         if (mResponse == null)
         {
            Log.LogErr("Null requestTestorderResponse from OrderServiceFS.requestTestorder");
            return ResultCode.INTERNAL_ERROR;
         }

         return ResultCode.SUCCESS;
      }

      /// <summary>
      /// Static because it is called in the base-constructor argument list, where instance members
      /// cannot be used.
      /// </summary>
      private static string GetTestOrderItemArrayAsString(TestOrderItem[] testOrderItems)
      {
         StringBuilder sb = new StringBuilder("[");
         // Despite its name, the flag is false before the first item; the first item gets no comma
         // and sets it, and every later item is preceded by a comma. For example, two items give
         // "[a,b]", and a null or empty array gives "[]".
         bool firstTime = false;
         if (testOrderItems != null)
         {
            foreach (var item in testOrderItems)
            {
               if (firstTime)
                  sb.Append(",");
               else
                  firstTime = true;
               sb.Append(item.ToString());
            }
         }
         sb.Append("]");
         return sb.ToString();
      }

      /// <summary>
      /// Throws if there is no reply or if the reply has no order id, so a caller either gets a
      /// non-null id or an exception.
      /// </summary>
      public string OrderId
      {
         get
         {
            if (mResponse == null)
               throw new System.Exception("Response from previous call to RequestTestOrder is null");
            if (mResponse.orderId == null)
               throw new System.Exception("Response.orderId from previous call to RequestTestOrder is null");
            return mResponse.orderId;
         }
      }

      /// <summary>
      /// Tells whether the service supplied a redo count; RedoCount returns a value whether or not
      /// this is true.
      /// </summary>
      public bool RedoCountSpecified
      {
         get
         {
            if (mResponse == null)
               throw new System.Exception("Response from previous call to RequestTestOrder is null");
            return mResponse.redoCountSpecified;
         }
      }

      /// <summary>
      /// When RedoCountSpecified is false, this returns whatever value the reply holds, with
      /// nothing to mark it as missing.
      /// </summary>
      public int RedoCount
      {
         get
         {
            if (mResponse == null)
               throw new System.Exception("Response from previous call to RequestTestOrder is null");
            return mResponse.redoCount;
         }
      }


   }
}
