/*
 * Sends one order-status update to either a repository or a net order-tracking web service, chosen
 * by a flag fixed at construction. The constructor stores the status fields, appends an EVENTTIME
 * entry to the additional data and registers any attachments under new names in a persistent
 * folder. When the call runs, MakeTheCall gets a cached wrapper, requires version "v1_0" and sends
 * the proxy that BuildRequest assembles from the stored properties. Most builders come in
 * repository and net pairs that must stay in step. Execute deletes the attachment files after
 * every outcome except a communication failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.Instrumentation;

// These application block namespaces are defined in the NET2RETAIL project.

using Velneto.RetailPlatform.Logging;
using System.Runtime.Serialization;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	/// <summary>
	/// State lives in [DataMember] properties with private setters, assigned only in the
	/// constructor and in SaveAttachments, so the serialized form holds everything BuildRequest
	/// later reads.
	/// </summary>
	[DataContract]
	internal class WebServiceRequest_SubmitOrderStatus : WebServiceRequest
	{
		/// <summary>
		/// Decides the service name and whether a NetId goes to the base class. It also sets the
		/// log tag and which proxy and wrapper types BuildRequest and MakeTheCall use.
		/// </summary>
		[DataMember]
		public bool SendToRepository { get; private set; }

		[DataMember]
		public string SubmitterId { get; private set; }

		[DataMember]
		public string CountryCode { get; private set; }

		[DataMember]
		public string RetailerId { get; private set; }

		[DataMember]
		public string RetailerStoreId { get; private set; }

		/// <summary>
		/// Holds the constructor's netId as given, which may be null; the base class receives it
		/// with null replaced by the text "null".
		/// </summary>
		[DataMember]
		public string OrderNetId { get; private set; }

		/// <summary>
		/// BuildRequest splits this into an order id and an optional redo count. It also forms part
		/// of each attachment's new file name.
		/// </summary>
		[DataMember]
		public string NetOrderId { get; private set; }

		[DataMember]
		public OrderStatusCode Status { get; private set; }

		[DataMember]
		public OrderStatusComponent Component { get; private set; }

		[DataMember]
		public OrderStatusDetail Detail { get; private set; }

		/// <summary>
		/// Set once from Status in the constructor, so a status code with no mapping throws during
		/// construction rather than at send time.
		/// </summary>
		[DataMember]
		public string StatusString { get; private set; }

		[DataMember]
		public string StatusDescription { get; private set; }

		/// <summary>
		/// Stays null when no completion list is passed; the completion builders then send an empty
		/// array.
		/// </summary>
		[DataMember]
		public ProductCompletionData[] CompletionData { get; private set; }

		/// <summary>
		/// After construction this is never null and always ends with the EVENTTIME entry.
		/// </summary>
		[DataMember]
		public OrderStatusData[] StatusData { get; private set; }

		/// <summary>
		/// Stays null when the caller passes no attachments or an empty list.
		/// </summary>
		[DataMember]
		public OrderStatusAttachment[] Attachments { get; private set; }

		/// <summary>
		/// When this is the enum's zero value, CallDescriptionFormat leaves both severity and
		/// detail code out of the call description.
		/// </summary>
		[DataMember]
		public OrderStatusSeverity Severity { get; private set; }

        /// <summary>
        /// The base call needs a static helper for its description because instance members can't
        /// be used before the base constructor runs. For the repository target the base NetId is
        /// null, and null ids are passed on as the text "null".
        /// </summary>
        public WebServiceRequest_SubmitOrderStatus
				(
				bool sendToRepository,
				string submitterId,
				string countryCode,
				string retailerId,
				string retailerStoreId,
				string netId,
				string netOrderId,
				OrderStatusCode status,
				OrderStatusSeverity severity,
				OrderStatusComponent component, 
				OrderStatusDetail detail,
				string statusDescription,
                List<ProductCompletionData> productCompletionList,
				List<OrderStatusData> additionalData,
				List<OrderStatusAttachment> attachments
				)
            : base
                    (
                    WebServiceRequestType.MUST_DELIVER, 
                    sendToRepository ? "RepositoryOrderTrackerService" : "NetOrderTrackerService",
                    sendToRepository ? null : netId,
                    CallDescriptionFormat(sendToRepository, status, severity, component, detail),
                    netId != null ? netId : "null", 
                    netOrderId != null ? netOrderId : "null"
                    )
		{
			SendToRepository = sendToRepository;
			SubmitterId = submitterId;
			CountryCode = countryCode;
			RetailerId = retailerId;
			RetailerStoreId = retailerStoreId;
			OrderNetId = netId;
			NetOrderId = netOrderId;
			Status = status;
			Severity = severity;
			StatusString = OrderStatusCode2String(Status);
			Component = component;
			Detail = detail;
			StatusDescription = statusDescription;
            
			// A null list leaves CompletionData null; otherwise the entries are copied into a new
			// array.
			if (productCompletionList != null)
			{
                CompletionData = productCompletionList.ToArray();
			}

			// When a list is passed, EVENTTIME is added to that same list object, so the caller
			// sees the extra entry.
			if (additionalData == null)
			{
				additionalData = new List<OrderStatusData>();
			}
			// The event time is local time when the request is constructed, not when it is sent.
			additionalData.Add(new OrderStatusData( "EVENTTIME", DateTime.Now));
			this.StatusData = additionalData.ToArray();

			// This must come after OrderNetId, NetOrderId and StatusString are assigned, because
			// TempAttachmentName builds file names from them.
			this.SaveAttachments(attachments);
		}

		/// <summary>
		/// For example, a net target with status PRINTED and a zero severity gives [NET]
		/// OrderTrackerService.submitOrderStatus("{0}","{1}",O600_CMP). A non-zero severity adds
		/// ",", the severity's enum name, "," and the detail code before the closing parenthesis.
		/// </summary>
		public static string CallDescriptionFormat(bool sendToRepository, OrderStatusCode status, OrderStatusSeverity severity, OrderStatusComponent component, OrderStatusDetail detail)
		{
			StringBuilder format = new StringBuilder();
			format.Append("[");
			format.Append(sendToRepository ? "REP" : "NET");
			format.Append("] OrderTrackerService.submitOrderStatus(\"{0}\",\"{1}\",");
			format.Append(OrderStatusCode2String(status));
			// The zero value of OrderStatusSeverity counts as no severity here, but BuildRequest
			// still translates and sends it.
			if (severity != default(OrderStatusSeverity))
			{
				format.Append(",");
				format.Append(severity);
				format.Append(",");
				format.Append(MakeStatusDetailCode(component, detail));
			}
			format.Append(")");
			return format.ToString();
		}

		// WebServiceRequest overrides 

		public override ResultCode Execute()
		{
			// Result is read only after base.Execute() has run.
			base.Execute();

			// Attachment files are kept only after WEB_COMMUNICATION_FAILURE. Any other failure
			// deletes them just like a success does, and the zero ResultCode only picks the debug
			// message instead of the warning.
			if (this.Result != ResultCode.WEB_COMMUNICATION_FAILURE && this.Attachments != null)
			{
				if (this.Result != default(ResultCode))
				{
					Log.LogWarn("Deleting OrderStatusRequest attachments after unsuccessful web service call");
				}
				else
				{
					Log.LogDebug("Deleting OrderStatusRequest attachments after successful web service call");
				}
				this.DeleteAttachments();
			}

			return this.Result;
		}

		/// <summary>
		/// The proxy is built first, so every attachment file is read before the version check,
		/// even when that check then throws. A null or different version number throws, and SUCCESS
		/// is returned only when the service call raises no exception.
		/// </summary>
		protected override ResultCode MakeTheCall()
		{
			object proxy = this.BuildRequest();
			object wrapper = null;
			string versionNumber = null;
			WebServiceWrapperCache.GetWrapper(this.ServiceName, this.NetId, out wrapper, out versionNumber);
			if (versionNumber != "v1_0")
			{
				throw new Exception(String.Format("Unsupported web service version number {0}", versionNumber));
			}

			if (this.SendToRepository)
			{
				OrderTrackerService_v1_0repository.OrderTrackingService_v1_0 wrapperRepository = wrapper as OrderTrackerService_v1_0repository.OrderTrackingService_v1_0;
				if (wrapperRepository == null)
				{
					throw new Exception("Web service wrapper does not implement Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0repository.OrderTrackingService_v1_0");
				}
				// This cast matches because BuildRequest branches on the same SendToRepository
				// flag to pick the proxy type.
				wrapperRepository.submitOrderStatus((OrderTrackerService_v1_0repository.submitOrderStatusRequest1)proxy);
			}
			else
			{
				OrderTrackerService_v1_0net.OrderTrackingService_v1_0 wrapperNet = wrapper as OrderTrackerService_v1_0net.OrderTrackingService_v1_0;
				if (wrapperNet == null)
				{
					throw new Exception("Web service wrapper does not implement Velneto.RetailPlatform.Net2RetailServices.OrderTrackerService_v1_0net.OrderTrackingService_v1_0");
				}
				wrapperNet.submitOrderStatus((OrderTrackerService_v1_0net.submitOrderStatusRequest1)proxy);
			}

			return ResultCode.SUCCESS;
		}

		// Methods:  

		public static string OrderStatusCode2String(OrderStatusCode code)
		{
			// from Section 7.3 of the Velneto Network(21) System Architecture Guide
			switch (code)
			{
				// Any code not listed throws ArgumentException. Since the constructor calls this,
				// a request can't be built with such a status.
				case OrderStatusCode.DOWNLOAD_NOTIFY:
					return "O400_DEV";
				case OrderStatusCode.COMMITTED_TO_DOWNLOAD:
					return "O410_COD";
				case OrderStatusCode.TRANSFER_STARTED:
					return "O450_TRS";
				case OrderStatusCode.TRANSFER_COMPLETE:
					return "O450_TRC";
				case OrderStatusCode.COMMITTED_TO_PRINT:
					return "O560_COP";
				case OrderStatusCode.PREP_NOTIFY:
					return "O500_DEV";
				case OrderStatusCode.VALIDATED:
					return "O500_ACK";
				case OrderStatusCode.PICKUP_TIME_ESTIMATED:
					return "O550_EPT";
				case OrderStatusCode.FULFILLMENT_NOTIFY:
					return "O600_DEV";

                //
				// The following two STATUS codes differ only in the SEVERITY of the status message.
				//
				// If a print order was printed successfully then the SEVERITY field should be set to NOTIFY
				// and the status code should be set to O600_CMP
				//
				// If a print order was partially printed then the SEVERITY field should be set to WARNING
				// and the status code should be set to O600_PCM
				//
				case OrderStatusCode.PRINTED:
					return "O600_CMP";
				case OrderStatusCode.PRINTED_WITH_FAILURES:
					return "O600_PCM";
				case OrderStatusCode.MAKE_OVER:
					return "O600_MKO";
				case OrderStatusCode.PACKAGED:
					return "O610_PCK";
				case OrderStatusCode.PICKED_UP:
					return "O620_CHK";
				case OrderStatusCode.PICKED_UP_FOR_SHIPMENT:
					return "O602_SHP";
				case OrderStatusCode.DELETED:
					return "O700_DEL";
				case OrderStatusCode.CANCELED:
					return "O710_CAN";
				case OrderStatusCode.REJECTED:
					return "O720_REJ";
				default:
					throw new ArgumentException("Unrecognized OrderStatusCode in WebServiceRequest_SubmitOrderStatus.OrderStatusCode2String()", "code");
			}
		}

		/// <summary>
		/// A non-empty caller description always wins; otherwise a fixed text is chosen per code.
		/// PICKED_UP_FOR_SHIPMENT has no case and gets "No Description Available", so the result is
		/// never null or empty.
		/// </summary>
		private string MakeNonEmptyStatusDescription(OrderStatusCode code)
		{
			if (this.StatusDescription != null && this.StatusDescription.Length > 0)
			{
				return this.StatusDescription;
			}

			switch (code)
			{
				case OrderStatusCode.DOWNLOAD_NOTIFY:
					return "Something happened while downloading the order";
				case OrderStatusCode.COMMITTED_TO_DOWNLOAD:
					return "Order Committed For Download";
				case OrderStatusCode.TRANSFER_STARTED:
					return "Order Transfer Started";
				case OrderStatusCode.TRANSFER_COMPLETE:
					return "Order Transfer Completed";
				case OrderStatusCode.COMMITTED_TO_PRINT:
					return "Order Committed For Fulfillment";
				case OrderStatusCode.PREP_NOTIFY:
					return "Something happened while preparing the order for fulfillment";
				case OrderStatusCode.VALIDATED:
					return "Order Validated";
				case OrderStatusCode.PICKUP_TIME_ESTIMATED:
					return "Order Pick-Up Time Estimated";
				case OrderStatusCode.FULFILLMENT_NOTIFY:
					return "Something happened while fulfilling or packaging the order";
				case OrderStatusCode.PRINTED:
					return "Fulfillment Of Order Completed";
				case OrderStatusCode.PRINTED_WITH_FAILURES:
					return "Fulfillment Of Order Completed With Some Errors";
				case OrderStatusCode.MAKE_OVER:
					return "Fulfillment has initiated a make-over";
				case OrderStatusCode.PACKAGED:
					return "Order Packaged And Ready For Pick-Up";
				case OrderStatusCode.PICKED_UP:
					return "Order Picked-Up";
				case OrderStatusCode.DELETED:
					return "Order Deleted Prior To Fulfillment";
				case OrderStatusCode.CANCELED:
					return "Order Canceled By Operator";
				case OrderStatusCode.REJECTED:
					return "Order Failed To Fulfill";
				default:
					return "No Description Available";
			}
		}

		/// <summary>
		/// Copies each StatusData entry to a key/value pair in order. The null branch applies only
		/// when StatusData was not set by the constructor.
		/// </summary>
		private OrderTrackerService_v1_0repository.submitOrderStatusRequestAdditionalData[] 
				BuildRepositoryAdditionalData()
		{
			if (this.StatusData == null)
			{
				return new OrderTrackerService_v1_0repository.submitOrderStatusRequestAdditionalData[0];
			}
			var holder = new OrderTrackerService_v1_0repository.submitOrderStatusRequestAdditionalData[this.StatusData.Length];
			for (int i = 0 ; i < this.StatusData.Length ; ++i)
			{
				holder[i] = new OrderTrackerService_v1_0repository.submitOrderStatusRequestAdditionalData();
				holder[i].key = this.StatusData[i].Name;
				holder[i].value = this.StatusData[i].Value;
			}
			return holder;
		}

		/// <summary>
		/// Same mapping as BuildRepositoryAdditionalData but for the net proxy types; change both
		/// together.
		/// </summary>
		private OrderTrackerService_v1_0net.submitOrderStatusRequestAdditionalData[] 
				BuildNetAdditionalData()
		{
			if (this.StatusData == null)
			{
				return new OrderTrackerService_v1_0net.submitOrderStatusRequestAdditionalData[0];
			}
			var holder = new OrderTrackerService_v1_0net.submitOrderStatusRequestAdditionalData[this.StatusData.Length];
			for (int i = 0 ; i < this.StatusData.Length ; ++i)
			{
				holder[i] = new OrderTrackerService_v1_0net.submitOrderStatusRequestAdditionalData();
				holder[i].key = this.StatusData[i].Name;
				holder[i].value = this.StatusData[i].Value;
			}
			return holder;
		}

		/// <summary>
		/// Each attachment's file is read whole into metadata. A missing or unreadable file throws
		/// from ReadFile and stops the whole request build.
		/// </summary>
		private OrderTrackerService_v1_0repository.submitOrderStatusRequestAttachment[] BuildRepositoryAttachments()
		{
			if (this.Attachments == null)
			{
				return new OrderTrackerService_v1_0repository.submitOrderStatusRequestAttachment[0];
			}
			var holder = new OrderTrackerService_v1_0repository.submitOrderStatusRequestAttachment[this.Attachments.Length];
			for (int i = 0 ; i < this.Attachments.Length ; ++i)
			{
				holder[i] = new OrderTrackerService_v1_0repository.submitOrderStatusRequestAttachment();
				holder[i].name = this.Attachments[i].Name;
				holder[i].type = this.Attachments[i].MimeType;
				holder[i].metadata = this.ReadFile(this.Attachments[i].Path);
			}
			return holder;
		}

		/// <summary>
		/// Net twin of BuildRepositoryAttachments with the same field mapping.
		/// </summary>
		private OrderTrackerService_v1_0net.submitOrderStatusRequestAttachment[] BuildNetAttachments()
		{
			if (this.Attachments == null)
			{
				return new OrderTrackerService_v1_0net.submitOrderStatusRequestAttachment[0];
			}
			var holder = new OrderTrackerService_v1_0net.submitOrderStatusRequestAttachment[this.Attachments.Length];
			for (int i = 0 ; i < this.Attachments.Length ; ++i)
			{
				holder[i] = new OrderTrackerService_v1_0net.submitOrderStatusRequestAttachment();
				holder[i].name = this.Attachments[i].Name;
				holder[i].type = this.Attachments[i].MimeType;
				holder[i].metadata = this.ReadFile(this.Attachments[i].Path);
			}
			return holder;
		}

		/// <summary>
		/// The path is qualified first, and the buffer is sized from the stream length and filled
		/// by a single Read call. The using block disposes the stream even if Read throws.
		/// </summary>
		private byte[] ReadFile(string pathname)
		{
			byte[] data = null;

			using (var stream = new FileStream(PathAccessor.Qualify(pathname, true), FileMode.Open, FileAccess.Read))
			{
				data = new byte[stream.Length];
				stream.Read(data, 0, data.Length);
				stream.Close();
			}

			return data;
		}

		/// <summary>
		/// Lines with a null OrderLineId are ignored, and both counters count lines, not units. For
		/// lines A ordered 5 fulfilled 5, B ordered 3 fulfilled 1 and C ordered 2 fulfilled 0, the
		/// counts are 2 and 2. The CMP group is A qty 5 and B qty 1; the REJ group is B qty 2 and C
		/// qty 2.
		/// </summary>
		private OrderTrackerService_v1_0repository.submitOrderStatusRequestStatus[] BuildRepositoryCompletionData()
		{
			if (this.CompletionData == null)
			{
				// The data is optional 
				return new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatus[0];
			}

			// Both filling passes below test the same conditions as this counting pass; if they
			// differ, the sized orderLine arrays are overfilled or left with null slots.
			int qtyFulfilled = 0, qtyRejected = 0;
			foreach (var product in this.CompletionData)
			{
				if (product.OrderLineId != null)
				{
					if (product.QtyFulfilled > 0)
					{
						qtyFulfilled += 1;
					}
					if (product.QtyFulfilled < product.QtyOrdered)
					{
						qtyRejected += 1;
					}
				}
			}

			// This is reached when every line has a null OrderLineId or has nothing fulfilled and
			// nothing short, such as ordered 0 and fulfilled 0.
			if ((qtyFulfilled == 0) && (qtyRejected == 0))
			{
				return new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatus[0];
			}

			// The array holds one group for fulfilled lines and one for short lines, in that
			// order, so it has one or two entries.
			var statusList = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatus[
				(qtyFulfilled > 0 ? 1 : 0) +
				(qtyRejected > 0 ? 1 : 0)];
			int ix = 0;
			if (qtyFulfilled > 0)
			{
				statusList[ix] = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatus();
				statusList[ix].status = "CMP";
				statusList[ix].orderLine = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatusOrderLine[qtyFulfilled];
				int ix2 = 0;
				foreach (var product in this.CompletionData)
				{
					if (product.OrderLineId != null)
					{
						int qty = product.QtyFulfilled;
						if (qty > 0)
						{
							var lineOut = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatusOrderLine();
							statusList[ix].orderLine[ix2] = lineOut;
							lineOut.id = product.OrderLineId;
							lineOut.qty = qty.ToString();
							lineOut.productCode = product.ProductCode;
							// Only repository CMP lines carry per-line data: Destination when
							// present and PagesPrinted when IncludePagesPrinted is set. Otherwise
							// data stays null.
							Dictionary<string, string> exceptions = new Dictionary<string, string>();
							if (product.Destination != null) { exceptions["Destination"] = product.Destination; }
							if (product.IncludePagesPrinted) { exceptions["PagesPrinted"] = product.PagesPrinted.ToString(); }
							if (exceptions.Count > 0)
							{
								lineOut.data = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatusOrderLineData[exceptions.Count];
								int ix3 = 0;
								foreach (string tag in exceptions.Keys)
								{
									lineOut.data[ix3] = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatusOrderLineData();
									lineOut.data[ix3].key = tag;
									lineOut.data[ix3].Value = exceptions[tag];
									ix3 += 1;
								}
							}
							else
							{
								lineOut.data = null;
							}
							ix2 += 1;
						}
					}
				}
				ix += 1;
			}

			if (qtyRejected > 0)
			{
				statusList[ix] = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatus();
				statusList[ix].status = "REJ";
				statusList[ix].orderLine = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatusOrderLine[qtyRejected];
				int ix2 = 0;
				foreach (var product in this.CompletionData)
				{
					if (product.OrderLineId != null)
					{
						// A line fulfilled beyond its ordered quantity gives a negative value here
						// and is skipped. This matches the counting pass, which counts a line only
						// when fulfilled is less than ordered.
						int qty = product.QtyOrdered - product.QtyFulfilled;
						if (qty > 0)
						{
							var lineOut = new OrderTrackerService_v1_0repository.submitOrderStatusRequestStatusOrderLine();
							statusList[ix].orderLine[ix2] = lineOut;
							lineOut.id = product.OrderLineId;
							lineOut.qty = qty.ToString();
							lineOut.productCode = product.ProductCode;
							lineOut.data = null;
							ix2 += 1;
						}
					}
				}
				ix += 1;
			}

			return statusList;
		}

		/// <summary>
		/// Net twin of BuildRepositoryCompletionData. It groups lines the same way, but its CMP
		/// lines never carry Destination or PagesPrinted data.
		/// </summary>
		private OrderTrackerService_v1_0net.submitOrderStatusRequestStatus[] BuildNetCompletionData()
		{
			if (this.CompletionData == null)
			{
				// The data is optional 
				return new OrderTrackerService_v1_0net.submitOrderStatusRequestStatus[0];
			}

			int qtyFulfilled = 0, qtyRejected = 0;
			foreach (var product in this.CompletionData)
			{
				if (product.OrderLineId != null)
				{
					if (product.QtyFulfilled > 0)
					{
						qtyFulfilled += 1;
					}
					if (product.QtyFulfilled < product.QtyOrdered)
					{
						qtyRejected += 1;
					}
				}
			}

			if ((qtyFulfilled == 0) && (qtyRejected == 0))
			{
				return new OrderTrackerService_v1_0net.submitOrderStatusRequestStatus[0];
			}

			var statusList = new OrderTrackerService_v1_0net.submitOrderStatusRequestStatus[
				(qtyFulfilled > 0 ? 1 : 0) +
				(qtyRejected > 0 ? 1 : 0)];
			int ix = 0;
			if (qtyFulfilled > 0)
			{
				statusList[ix] = new OrderTrackerService_v1_0net.submitOrderStatusRequestStatus();
				statusList[ix].status = "CMP";
				statusList[ix].orderLine = new OrderTrackerService_v1_0net.submitOrderStatusRequestStatusOrderLine[qtyFulfilled];
				int ix2 = 0;
				foreach (var product in this.CompletionData)
				{
					if (product.OrderLineId != null)
					{
						int qty = product.QtyFulfilled;
						if (qty > 0)
						{
							var lineOut = new OrderTrackerService_v1_0net.submitOrderStatusRequestStatusOrderLine();
							statusList[ix].orderLine[ix2] = lineOut;
							lineOut.id = product.OrderLineId;
							lineOut.qty = qty.ToString();
							lineOut.productCode = product.ProductCode;
							lineOut.data = null;
							ix2 += 1;
						}
					}
				}
				ix += 1;
			}

			if (qtyRejected > 0)
			{
				statusList[ix] = new OrderTrackerService_v1_0net.submitOrderStatusRequestStatus();
				statusList[ix].status = "REJ";
				statusList[ix].orderLine = new OrderTrackerService_v1_0net.submitOrderStatusRequestStatusOrderLine[qtyRejected];
				int ix2 = 0;
				foreach (var product in this.CompletionData)
				{
					if (product.OrderLineId != null)
					{
						int qty = product.QtyOrdered - product.QtyFulfilled;
						if (qty > 0)
						{
							var lineOut = new OrderTrackerService_v1_0net.submitOrderStatusRequestStatusOrderLine();
							statusList[ix].orderLine[ix2] = lineOut;
							lineOut.id = product.OrderLineId;
							lineOut.qty = qty.ToString();
							lineOut.productCode = product.ProductCode;
							lineOut.data = null;
							ix2 += 1;
						}
					}
				}
				ix += 1;
			}

			return statusList;
		}


		//Translate2RepositorySeverity
		private OrderTrackerService_v1_0repository.submitOrderStatusRequestSeverity Translate2RepositorySeverity(OrderStatusSeverity severity)
		{
			switch (severity)
			{
				case OrderStatusSeverity.ERROR:
					return OrderTrackerService_v1_0repository.submitOrderStatusRequestSeverity.ERROR;
				case OrderStatusSeverity.FATAL:
					return OrderTrackerService_v1_0repository.submitOrderStatusRequestSeverity.FATAL;
				case OrderStatusSeverity.NOTIFY:
					return OrderTrackerService_v1_0repository.submitOrderStatusRequestSeverity.INFO;
				case OrderStatusSeverity.WARNING:
					return OrderTrackerService_v1_0repository.submitOrderStatusRequestSeverity.WARNING;
				default:
					Log.LogWarn("Unrecognized OrderStatusSeverity value {0} in Translate2RepositoryStatus", severity);
					return OrderTrackerService_v1_0repository.submitOrderStatusRequestSeverity.INFO;
			}

		}
		//Translate2NetSeverity
		private OrderTrackerService_v1_0net.submitOrderStatusRequestSeverity Translate2NetSeverity(OrderStatusSeverity severity)
		{
			switch (severity)
			{
				case OrderStatusSeverity.ERROR:
					return OrderTrackerService_v1_0net.submitOrderStatusRequestSeverity.ERROR;
				case OrderStatusSeverity.FATAL:
					return OrderTrackerService_v1_0net.submitOrderStatusRequestSeverity.FATAL;
				case OrderStatusSeverity.NOTIFY:
					return OrderTrackerService_v1_0net.submitOrderStatusRequestSeverity.INFO;
				case OrderStatusSeverity.WARNING:
					return OrderTrackerService_v1_0net.submitOrderStatusRequestSeverity.WARNING;
				default:
					Log.LogWarn("Unrecognized OrderStatusSeverity value {0} in Translate2RepositoryStatus", severity);
					return OrderTrackerService_v1_0net.submitOrderStatusRequestSeverity.INFO;
			}

		}


		/// <summary>
		/// Joins the first three characters of each enum's ToString(). A name shorter than three
		/// characters, or an undefined value whose number has fewer than three digits, makes
		/// Substring throw ArgumentOutOfRangeException.
		/// </summary>
		private static string MakeStatusDetailCode(OrderStatusComponent component, OrderStatusDetail detail)
		{
			return component.ToString().Substring(0, 3) + detail.ToString().Substring(0, 3);
		}

		/// <summary>
		/// BreakDownNetOrderId turns NetOrderId into the orderId and redo count fields. Both
		/// branches fill the same fields, and both call the attachment builders, which read the
		/// files from disk.
		/// </summary>
		private object BuildRequest()
		{
			string orderId;
			bool redoCounSpecified;
			int redoCount;
			BreakDownNetOrderId(this.NetOrderId, out orderId, out redoCounSpecified, out redoCount);

			if (this.SendToRepository)
			{
				var orderStatusTemp = new OrderTrackerService_v1_0repository.submitOrderStatusRequest();
				orderStatusTemp.additionalData = this.BuildRepositoryAdditionalData();
				orderStatusTemp.attachment = this.BuildRepositoryAttachments();
				orderStatusTemp.country = this.CountryCode;
				orderStatusTemp.description = this.MakeNonEmptyStatusDescription(this.Status);
				orderStatusTemp.detailCode = MakeStatusDetailCode(this.Component, this.Detail);
				orderStatusTemp.netId = this.OrderNetId;
				orderStatusTemp.orderId = orderId;
				orderStatusTemp.redoCountSpecified = redoCounSpecified;
				orderStatusTemp.redoCount = redoCount;
				orderStatusTemp.orderLineStatus = this.BuildRepositoryCompletionData();
				orderStatusTemp.retailerId = this.RetailerId;
				orderStatusTemp.retailerStoreId = this.RetailerStoreId;
				orderStatusTemp.status = this.StatusString;
				orderStatusTemp.severity = this.Translate2RepositorySeverity(this.Severity);
				orderStatusTemp.submitterId = this.SubmitterId;

				return new OrderTrackerService_v1_0repository.submitOrderStatusRequest1 { submitOrderStatusRequest = orderStatusTemp };
			}
			else
			{
				var orderStatusTemp = new OrderTrackerService_v1_0net.submitOrderStatusRequest();
				orderStatusTemp.additionalData = this.BuildNetAdditionalData();
				orderStatusTemp.attachment = this.BuildNetAttachments();
				orderStatusTemp.country = this.CountryCode;
				orderStatusTemp.description = this.MakeNonEmptyStatusDescription(this.Status);
				orderStatusTemp.detailCode = MakeStatusDetailCode(this.Component, this.Detail);
				orderStatusTemp.netId = this.OrderNetId;
				orderStatusTemp.orderId = orderId;
				orderStatusTemp.redoCountSpecified = redoCounSpecified;
				orderStatusTemp.redoCount = redoCount;
				orderStatusTemp.orderLineStatus = this.BuildNetCompletionData();
				orderStatusTemp.retailerId = this.RetailerId;
				orderStatusTemp.retailerStoreId = this.RetailerStoreId;
				orderStatusTemp.status = this.StatusString;
				orderStatusTemp.severity = this.Translate2NetSeverity(this.Severity);
				orderStatusTemp.submitterId = this.SubmitterId;

				return new OrderTrackerService_v1_0net.submitOrderStatusRequest1 { submitOrderStatusRequest = orderStatusTemp};
			}
		}

		/// <summary>
		/// A null entry can occur when SaveAttachments throws partway, because the array is
		/// allocated at full length before it is filled. Entries already marked PathDeleted are
		/// skipped.
		/// </summary>
		private void DeleteAttachments()
		{
			if (this.Attachments == null)
			{
				return;
			}

			foreach (var attachment in this.Attachments)
			{
				if ((attachment != null) && !attachment.PathDeleted)
				{
					Log.LogDebug("Deleting File: \"{0}\"", attachment.Path);
					attachment.DeletePath();
				}
			}
		}

		// This okay, since under some circumstances a Stage prioritization can piggyback a OrderStatusRequest and this
		// is in the peristent data folder.

		private string AttachmentsFolder
		{
			// Each read re-reads the PersistentDataFolder setting and creates the OrderStatusData
			// subfolder if it is missing. The trailing backslash lets callers append a file name
			// directly.
			get
			{
				string pf = Cfg.GetString("Net2RetailDynamic", "PersistentDataFolder", "{system-base-root}\\Net2Retail");
				pf = PathAccessor.Qualify(pf, true) + "\\OrderStatusData";
				if (!Directory.Exists(pf))
				{
					Directory.CreateDirectory(pf);
				}
				return pf + "\\";
			}
		}

		/// <summary>
		/// The name is folder, OrderNetId, NetOrderId, StatusString and a number, joined by
		/// hyphens, plus the original extension. For example folder F\, ids N1 and O2, status
		/// O600_CMP, index 0 and a.jpg give F\N1-O2-O600_CMP-0.jpg. A null id appends nothing.
		/// </summary>
		private string TempAttachmentName(string folder, int attachmentIndex, string origFileName)
		{
			string extension = Path.GetExtension(origFileName);
			if (extension == null)
			{
				extension = "";
			}

			var tempFileName = new StringBuilder(folder);
			tempFileName.Append(this.OrderNetId);
			tempFileName.Append("-");
			tempFileName.Append(this.NetOrderId);
			tempFileName.Append("-");
			tempFileName.Append(this.StatusString);
			tempFileName.Append("-");
			int base_len = tempFileName.Length;
			// If the candidate name exists, the numeric suffix is trimmed off and the next index
			// is tried. Indices go 0, 1, 2 until an unused name is found.
			do
			{
				if (tempFileName.Length > base_len)
				{
					// Trim back to base length the tempFileName StringBuilder object
					tempFileName.Remove(base_len, tempFileName.Length - base_len);
				}
				tempFileName.Append(attachmentIndex++);
				tempFileName.Append(extension);
			}
			while (File.Exists(tempFileName.ToString()));

			return tempFileName.ToString();
		}

		/// <summary>
		/// A null or empty list leaves Attachments null. Otherwise the attachments folder is
		/// resolved once, and each entry gets a new name based on its list index.
		/// </summary>
		private void SaveAttachments(List<OrderStatusAttachment> attachments)
		{
			if (attachments == null)
			{
				// Missing data is okay, empty data okay, non empty data is required
				return;
			}
			if (attachments.Count == 0)
			{
				return;
			}

			try
			{
				var folder = this.AttachmentsFolder;
				this.Attachments = new OrderStatusAttachment[attachments.Count];
				for(int i = 0 ; i < this.Attachments.Length ; ++i)
				{
					var originalFileName = PathAccessor.Qualify(attachments[i].Path, true);
					var tempFileName = this.TempAttachmentName(folder, i, originalFileName);
					this.Attachments[i] = new OrderStatusAttachment(attachments[i], tempFileName);
				}
			}
			catch
			{
				this.DeleteAttachments();
				throw;
			}
		}
	}
}
