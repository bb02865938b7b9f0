/*
 * Reports the statuses of Net2Retail orders to two kinds of order tracking destination: a
 * repository tracker and a per-network tracker chosen by netId. It also turns flow controller
 * events into fulfillment statuses. Each public download-phase method maps one situation to a
 * status code, severity, component, detail and description, then calls SendStatus, which sends to
 * the repository first, then to the network, and merges both results. Flow events are queued by
 * QueueFlowNotification and drained on a background thread, which loads the Order business object
 * and dispatches Net2Retail orders by event type. mOrdersPrinted, mOrdersCanceled and the order's
 * NetStatus column are the shared state that stops duplicate or contradictory reports.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.IO;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.BusinessObjects;

using CyteRa;
using ALARMOBJECTSLib;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public partial class OrderTracker :
	IOrderTracker,
	IOrderTrackerUpdate
	{
		// STATUS FILE ATTACHMENTS

		public const string MANIFEST_NAME = "MANIFEST";
		/// <summary>
		/// Sent verbatim as the attachment Name for a manifest validation error log; both
		/// validation-failure methods use it together with MANIFEST_TYPE.
		/// </summary>
		public const string MANIFEST_ERROR_LOG_NAME = "MAINFEST_ERROR_LOG";
		public const string MANIFEST_TYPE = "application/xml";

		// ORDER STATUS DATA

		public const string COMMIT_COOKIE_NAME = "COOKIE";
		/// <summary>
		/// Name of the status datum that carries an exception's full ToString() text in the
		/// exception-reporting methods.
		/// </summary>
		public const string EXCEPTION_NAME = "EXCEPTION";


		// ORDER TRACKER SERVICE NAMES

		public const string REPOSITORY_TRACKER = "RepositoryOrderTrackerService";
		/// <summary>
		/// The two tracker names are looked up in the Net2Retail configuration: the repository name
		/// on its own, the network name together with a netId.
		/// </summary>
		public const string NET_TRACKER = "NetOrderTrackerService";


		// API ERROR STRINGS

		public const string NULL_TOKEN_ERR = "commitOrder returned null or empty token";


		// NET-TO-RETAIL STATIC CONFIG

		private Instrumentation.ITraceLoggingHelper mLog;
		/// <summary>
		/// Created lazily through the TrackerService property; every submission and completion
		/// query goes through this one instance.
		/// </summary>
		private IOrderTrackerService3 mTrackerService;
		private Net2RetailConfigData mN2RCfg;


		// business objects factory reference

        private IBOFactory mBOFactory;

		/// <summary>
		/// Name of the order attribute that counts how many times an order completed with nothing
		/// fulfilled; it drives the resubmit-or-reject choice.
		/// </summary>
		private const string OrderAttr_N2RFailedOrderRetryCount = "N2RFailedOrderRetryCount";


		/// <summary>
		/// Created on first use, so every logging call can go through this property without any
		/// prior setup.
		/// </summary>
		private Instrumentation.ITraceLoggingHelper Log
		{
			get
			{
				if (mLog == null)
				{
					mLog = new Logger("OrderTracker: ");
				}
				return mLog;
			}
		}

		/// <summary>
		/// Lazily creates the tracker service on first use; the object keeps this instance for its
		/// lifetime.
		/// </summary>
		private IOrderTrackerService3 TrackerService
		{
			get
			{
				if (mTrackerService == null)
				{
					mTrackerService = new OrderTrackerService();
				}
				return mTrackerService;
			}
		}

		/// <summary>
		/// Network configuration is created on first access and then reused for registration checks
		/// and destination lookups.
		/// </summary>
		private Net2RetailConfigData N2RCfg
		{
			get
			{
				if (mN2RCfg == null)
				{
					mN2RCfg = new Net2RetailConfigData();
				}
				return mN2RCfg;
			}
		}

        /// <summary>
        /// Lazily created factory used to load the Order business object for each queued flow
        /// notification.
        /// </summary>
        private IBOFactory BOfactory
        {
            get
            {
                if (mBOFactory == null)
                {
                    mBOFactory = new BOFactory();
                }
                return mBOFactory;
            }
        }


		/// <summary>
		/// Read from configuration on every access, falling back to "Packaging"; flow task names
		/// are compared to it exactly (case-sensitive).
		/// </summary>
		private string PackagingTaskName
		{
			get
			{
				return Config.Cfg.GetString("Net2RetailStatic", "PackagingTaskName", "Packaging");
			}
		}


		/// <summary>
		/// Keeps log and description formatting readable: a null string shows as the text "null"
		/// rather than as nothing.
		/// </summary>
		private string Safe(string s)
		{
			return (s == null) ? "null" : s;
		}

		/// <summary>
		/// Combines two send results, preferring the first failure. For example, (INTERNAL_ERROR,
		/// SUCCESS) gives INTERNAL_ERROR, and (SUCCESS, NOT_AVAILABLE) gives NOT_AVAILABLE. If both
		/// failed, only the first one is kept.
		/// </summary>
		private ResultCode WorstCase(ResultCode result1, ResultCode result2)
		{
			return ((result1 != ResultCode.SUCCESS) ? result1 : result2);
		}


		/// <summary>
		/// Adds a file attachment only when the path is non-empty and the file exists, and creates
		/// the list on demand. A null list stays null when nothing is added, so callers can pass
		/// null straight to SendStatus. It never throws; problems are only logged.
		/// </summary>
		private List<OrderStatusAttachment> AddAttachment(List<OrderStatusAttachment> attachments, string name, string path, string mimeType, string netId, string netOrderId)
		{
			try
			{
				if ((path != null) && (path.Length > 0))
				{
					// The fully qualified path is stored in the attachment, not the path the
					// caller passed in.
					string fqpath = PathAccessor.Qualify(path, true);

					if (File.Exists(fqpath))
					{
						if (attachments == null)
						{
							attachments = new List<OrderStatusAttachment>();
						}
						// The attachment references the file in place; no copy is made here.
						attachments.Add(new OrderStatusAttachment(name, fqpath, mimeType));
					}
					else
					{
						Log.LogWarn
						(
							"Path \"{0}\" passed to AddAttachment does not exist (netId = \"{1}\") (netOrderId = \"{2}\") (attachment name = \"{3}\") (attachment type = \"{4}\")",
							path,
							Safe(netId),
							Safe(netOrderId),
							Safe(name),
							Safe(mimeType)
						);
					}
				}
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception when creating/populating List<OrderStatusAttachment> (netId = \"{0}\") (netOrderId = \"{1}\") (attachment path = \"{2}\") (attachment name = \"{3}\") (attachment type = \"{4}\"): {5}",
					Safe(netId),
					Safe(netOrderId),
					Safe(path),
					Safe(name),
					Safe(mimeType),
					ex.ToString()
				);
			}

			return attachments;
		}

		/// <summary>
		/// String overload: a null value adds nothing and returns the list unchanged, so optional
		/// data such as a missing cookie is just left out.
		/// </summary>
		private List<OrderStatusData> AddOrderStatusData(List<OrderStatusData> data, string name, string val, string netId, string netOrderId)
		{
			if (val == null)
			{
				return data;
			}

			OrderStatusData datum = null;

			try
			{
				datum = new OrderStatusData(name, val);
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception creating OrderStatusData (name = \"{0}\") (val = \"{1}\") (netId = \"{2}\") (netOrderId = \"{3}\"): {4}",
					Safe(name),
					Safe(val),
					Safe(netId),
					Safe(netOrderId),
					ex.ToString()
				);
			}

			// Every overload ends in the OrderStatusData overload below, which ignores a null
			// datum left by a failed construction.
			return AddOrderStatusData(data, datum, netId, netOrderId);
		}

		/// <summary>
		/// The DateTime constructor formats the value as an XML date-time in local mode; any
		/// conversion exception is logged and the datum is skipped.
		/// </summary>
		private List<OrderStatusData> AddOrderStatusData(List<OrderStatusData> data, string name, DateTime val, string netId, string netOrderId)
		{
			OrderStatusData datum = null;

			try
			{
				datum = new OrderStatusData(name, val);
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception creating OrderStatusData (name = \"{0}\") (val = \"{1}\") (netId = \"{2}\") (netOrderId = \"{3}\"): {4}",
					Safe(name),
					Safe(val.ToString()),
					Safe(netId),
					Safe(netOrderId),
					ex.ToString()
				);
			}

			return AddOrderStatusData(data, datum, netId, netOrderId);
		}

		/// <summary>
		/// The numeric overloads differ only in type: each value is formatted with the invariant
		/// culture by the OrderStatusData constructor, so decimal separators do not depend on the
		/// device locale.
		/// </summary>
		private List<OrderStatusData> AddOrderStatusData(List<OrderStatusData> data, string name, Int32 val, string netId, string netOrderId)
		{
			OrderStatusData datum = null;

			try
			{
				datum = new OrderStatusData(name, val);
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception creating OrderStatusData (name = \"{0}\") (val = \"{1}\") (netId = \"{2}\") (netOrderId = \"{3}\"): {4}",
					Safe(name),
					Safe(val.ToString()),
					Safe(netId),
					Safe(netOrderId),
					ex.ToString()
				);
			}

			return AddOrderStatusData(data, datum, netId, netOrderId);
		}

		private List<OrderStatusData> AddOrderStatusData(List<OrderStatusData> data, string name, Int16 val, string netId, string netOrderId)
		{
			OrderStatusData datum = null;

			try
			{
				datum = new OrderStatusData(name, val);
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception creating OrderStatusData (name = \"{0}\") (val = \"{1}\") (netId = \"{2}\") (netOrderId = \"{3}\"): {4}",
					Safe(name),
					Safe(val.ToString()),
					Safe(netId),
					Safe(netOrderId),
					ex.ToString()
				);
			}

			return AddOrderStatusData(data, datum, netId, netOrderId);
		}

		private List<OrderStatusData> AddOrderStatusData(List<OrderStatusData> data, string name, float val, string netId, string netOrderId)
		{
			OrderStatusData datum = null;

			try
			{
				datum = new OrderStatusData(name, val);
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception creating OrderStatusData (name = \"{0}\") (val = \"{1}\") (netId = \"{2}\") (netOrderId = \"{3}\"): {4}",
					Safe(name),
					Safe(val.ToString()),
					Safe(netId),
					Safe(netOrderId),
					ex.ToString()
				);
			}

			return AddOrderStatusData(data, datum, netId, netOrderId);
		}

		private List<OrderStatusData> AddOrderStatusData(List<OrderStatusData> data, string name, double val, string netId, string netOrderId)
		{
			OrderStatusData datum = null;

			try
			{
				datum = new OrderStatusData(name, val);
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception creating OrderStatusData (name = \"{0}\") (val = \"{1}\") (netId = \"{2}\") (netOrderId = \"{3}\"): {4}",
					Safe(name),
					Safe(val.ToString()),
					Safe(netId),
					Safe(netOrderId),
					ex.ToString()
				);
			}

			return AddOrderStatusData(data, datum, netId, netOrderId);
		}

		private List<OrderStatusData> AddOrderStatusData(List<OrderStatusData> data, string name, decimal val, string netId, string netOrderId)
		{
			OrderStatusData datum = null;

			try
			{
				datum = new OrderStatusData(name, val);
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception creating OrderStatusData (name = \"{0}\") (val = \"{1}\") (netId = \"{2}\") (netOrderId = \"{3}\"): {4}",
					Safe(name),
					Safe(val.ToString()),
					Safe(netId),
					Safe(netOrderId),
					ex.ToString()
				);
			}

			return AddOrderStatusData(data, datum, netId, netOrderId);
		}

		/// <summary>
		/// Common tail of all AddOrderStatusData overloads. It creates the list on first use and
		/// appends the datum, so chained calls can start with a null list.
		/// </summary>
		private List<OrderStatusData> AddOrderStatusData(List<OrderStatusData> data, OrderStatusData datum, string netId, string netOrderId)
		{
			// A null datum means construction failed in the caller; the list is returned untouched
			// and is not created.
			if (datum == null)
			{
				return data;
			}

			try
			{
				if (data == null)
				{
					data = new List<OrderStatusData>();
				}
				data.Add(datum);
			}
			catch (Exception ex)
			{
				Log.LogWarn
				(
					"Exception adding datum to OrderStatusData list (name = \"{0}\") (val = \"{1}\") (netId = \"{2}\") (netOrderId = \"{3}\"): {4}",
					Safe(datum.Name),
					Safe(datum.Value),
					Safe(netId),
					Safe(netOrderId),
					ex.ToString()
				);
			}

			return data;
		}


		/// <summary>
		/// Sends one status to the repository and to the network destination, both always
		/// attempted, and returns the worse result. When an order row is given, a DeviceOrderId
		/// datum is added and the detail is saved as the order's NetStatus.
		/// NotifyOrderFulfillmentStarted later reads that column to tell a first start from a
		/// restart.
		/// </summary>
		private ResultCode SendStatus(string netId, string netOrderId, OrderStatusCode status, OrderStatusSeverity severity, OrderStatusComponent component, OrderStatusDetail detail, string statusDescription, List<ProductCompletionData> productCompletionList, List<OrderStatusData> additionalData, List<OrderStatusAttachment> attachments, IRow order)
		{
			if (order != null)
			{
				OrderStatusData orderIdData = new OrderStatusData("DeviceOrderId", (order.Id).ToString());
				// A new list is built so the caller's additionalData list is never changed by
				// adding DeviceOrderId.
				List<OrderStatusData> data = new List<OrderStatusData>();
				if (additionalData != null)
				{
					data.AddRange(additionalData);
				}
				data.Add(orderIdData);
				additionalData = data;
			}

			// Repository first, then network; the network send still happens when the repository
			// send fails.
			ResultCode repositoryResult = SendStatus(true, netId, netOrderId, status, severity, component, detail, statusDescription, productCompletionList, additionalData, attachments);
			ResultCode netResult = SendStatus(false, netId, netOrderId, status, severity, component, detail, statusDescription, productCompletionList, additionalData, attachments);

			// If the order was provided, save the detail (aka "Net Status") in the Order BO.

			if (order != null)
			{
				try
				{
					// Stores the detail enum's name, for example "FST_FULFILLMENT_START". Once any
					// order-linked status is sent, NetStatus is no longer null.
					order["NetStatus"] = detail.ToString();
					order.Update();
				}
				catch
				{
					Log.LogWarn("Failed to update \"NetStatus\" (value = \"{0}\") in BO database.", detail.ToString());
				}
			}

			return WorstCase(repositoryResult, netResult);
		}


		/// <summary>
		/// Sends to one destination. A destination that is not configured counts as SUCCESS, so it
		/// never makes WorstCase report a failure. Any exception from the tracker service is logged
		/// and turned into INTERNAL_ERROR.
		/// </summary>
		private ResultCode SendStatus(bool sendToRepository, string netId, string netOrderId, OrderStatusCode status, OrderStatusSeverity severity, OrderStatusComponent component, OrderStatusDetail detail, string statusDescription, List<ProductCompletionData> productCompletionList, List<OrderStatusData> additionalData, List<OrderStatusAttachment> attachments)
		{
			try
			{
				if (sendToRepository)
				{
					// The repository is enabled by whether its service name is known at all,
					// regardless of netId.
					if (!N2RCfg.KnownServiceName(REPOSITORY_TRACKER))
					{
						Log.LogWarn("No OrderTrackerService configured for REPOSITORY");
						return ResultCode.SUCCESS;
					}
				}
				else if (!N2RCfg.KnownNetId(NET_TRACKER, netId))
				{
					Log.LogWarn("No OrderTrackerService configured for netId = \"{0}\"", Safe(netId));
					return ResultCode.SUCCESS;
				}
				return TrackerService.SubmitOrderStatus(sendToRepository, netId, netOrderId, status, severity, component, detail, statusDescription, productCompletionList, additionalData, attachments);
			}
			catch (Exception ex)
			{
				Log.LogException
				(
					ex,
					"Exception when sending {0} order status to \"{1}\" (netId = \"{2}\") (netOrderId = \"{3}\")",
					status,
					(sendToRepository ? "REPOSITORY" : Safe(netId)),
					Safe(netId),
					Safe(netOrderId)
				);
			}
			// Reached only from the catch block, because both checks and the submission return
			// directly.
			return ResultCode.INTERNAL_ERROR;
		}


		// IOrderTracker INTERFACE (SENDING ORDER STATUS)

		public static void Start()
		{
			// Creates the single fulfillment tracker on the first call; later calls do nothing, so
			// tracking is set up only once.
			if (mFulfillmentTracker == null)
			{
				mFulfillmentTracker = new OrderTracker();
				mFulfillmentTracker.TrackFulfillment();
			}
		}

		/// <summary>
		/// Returns null until Start has been called.
		/// </summary>
		public static IOrderTrackerUpdate Instance
		{
			get
			{
				return mFulfillmentTracker;
			}
		}

		// order download phase 1

		public ResultCode FailedToGetAssetList(string netId, string netOrderId, ResultCode resultCode)
		{
			// Each download-phase method below fixes one code, severity, component and detail, and
			// passes no order row, so NetStatus is not written for these statuses.
			return SendStatus(netId, netOrderId, OrderStatusCode.DOWNLOAD_NOTIFY, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.DLF_ASSET_LIST_FAILURE, string.Format("getAssetList failed with error {0}", resultCode), null, null, null, null);
		}

		public ResultCode NullAssetList(string netId, string netOrderId)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.DOWNLOAD_NOTIFY, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.EAL_EMPTY_ASSET_LIST, "Null asset list", null, null, null, null);
		}

		/// <summary>
		/// Shares the EAL detail with NullAssetList; only the description tells the null and empty
		/// cases apart.
		/// </summary>
		public ResultCode EmptyAssetList(string netId, string netOrderId)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.DOWNLOAD_NOTIFY, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.EAL_EMPTY_ASSET_LIST, "Empty asset list", null, null, null, null);
		}

		public ResultCode NoManifestInAssetList(string netId, string netOrderId)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.DOWNLOAD_NOTIFY, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.NOM_NO_ORDER_MANIFEST, "No order manifest in asset list", null, null, null, null);
		}

		// order download phase 2

		public ResultCode FailedToGetManifest(string netId, string netOrderId, ResultCode resultCode)
		{
			ResultCode returnValue = ResultCode.INTERNAL_ERROR;

			// A checksum failure gets its own detail; every other result is reported as a generic
			// manifest download failure that includes the result code in the text.
			if (resultCode == ResultCode.ASSET_CHECKSUM_FAILURE)
			{
				returnValue = SendStatus(netId, netOrderId, OrderStatusCode.DOWNLOAD_NOTIFY, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.MCF_MANIFEST_CHECKSUM_FAILURE, string.Format("Download of order manifest failed with checksum error"), null, null, null, null);
			}
			else
			{
				returnValue = SendStatus(netId, netOrderId, OrderStatusCode.DOWNLOAD_NOTIFY, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.DMF_DOWNLOAD_MANIFEST_FAILURE, string.Format("Download of order manifest failed with error {0}", resultCode), null, null, null, null);
			}

			return returnValue;
		}

		public ResultCode OrderFailedToValidateBeforeCommitToDownload(string netId, string netOrderId, string description, string manifestErrorLogFilePath)
		{
			List<OrderStatusAttachment> attachmentList = null;
			// Attaches the manifest error log only when the file exists. AddAttachment checks
			// again and also qualifies the path.
			if (File.Exists(manifestErrorLogFilePath))
			{
				attachmentList = AddAttachment(attachmentList, MANIFEST_ERROR_LOG_NAME, manifestErrorLogFilePath, MANIFEST_TYPE, netId, netOrderId);
			}
			return SendStatus(netId, netOrderId, OrderStatusCode.DOWNLOAD_NOTIFY, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.MVF_MANIFEST_VALIDATION_FAILURE, description, null, null, attachmentList, null);
		}

		// order download phase 3

		public ResultCode CommittedToDownload(string netId, string netOrderId, string cookie, string orderManifestPath)
		{
			// add manifest

			List<OrderStatusAttachment> attachmentList = null;

			// Attaching the manifest is on by default and can be turned off by configuration; the
			// commit cookie is still sent either way.
			if (Config.Cfg.GetBool("Net2RetailDynamic", "SendManifestToRepositoryWhenCommittedToDownload", true))
			{
				attachmentList = AddAttachment(attachmentList, MANIFEST_NAME, orderManifestPath, MANIFEST_TYPE, netId, netOrderId);
			}

			// add commit cookie

			List<OrderStatusData> statusData = null;

			// A null cookie adds no data, so statusData can remain null.
			statusData = AddOrderStatusData(statusData, COMMIT_COOKIE_NAME, cookie, netId, netOrderId);

			// Only the repository receives the manifest and cookie; the network send that follows
			// carries neither.
			ResultCode repositoryResult = SendStatus(true, netId, netOrderId, OrderStatusCode.COMMITTED_TO_DOWNLOAD, OrderStatusSeverity.NOTIFY, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.INF_INFORMATION, "Commit to download accepted", null, statusData, attachmentList);

			// send notice to customer print service

			ResultCode netResult = SendStatus(false, netId, netOrderId, OrderStatusCode.COMMITTED_TO_DOWNLOAD, OrderStatusSeverity.NOTIFY, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.INF_INFORMATION, "Commit to download accepted", null, null, null);

			// Same merge rule as the combined SendStatus: a repository failure takes precedence
			// over a network failure.
			return WorstCase(repositoryResult, netResult);
		}

		public ResultCode FailedToCommitToDownload(string netId, string netOrderId, ResultCode commitResult)
		{
			ResultCode returnValue = ResultCode.INTERNAL_ERROR;

			// NOT_AVAILABLE is a rejection, not an error: it goes only to the repository, as a
			// WARNING with the CDJ detail.
			if (commitResult == ResultCode.NOT_AVAILABLE)
			{
				returnValue = SendStatus(true, netId, netOrderId, OrderStatusCode.COMMITTED_TO_DOWNLOAD, OrderStatusSeverity.WARNING, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.CDJ_COMMIT_DOWNLOAD_REJECTED, "commitOrder rejected (order not available)", null, null, null);
			}
			else
			{
				// SUCCESS here means the commit call succeeded but gave no usable token, which is
				// reported as a fatal CDF with NULL_TOKEN_ERR.
				if (commitResult == ResultCode.SUCCESS)
				{
					returnValue = SendStatus(netId, netOrderId, OrderStatusCode.COMMITTED_TO_DOWNLOAD, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.CDF_COMMIT_DOWNLOAD_FAILED, NULL_TOKEN_ERR, null, null, null, null);
				}
				else
				{
					returnValue = SendStatus(netId, netOrderId, OrderStatusCode.COMMITTED_TO_DOWNLOAD, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.CDF_COMMIT_DOWNLOAD_FAILED, string.Format("commitOrder failed with error {0}", commitResult), null, null, null, null);
				}
			}

			return returnValue;
		}

		// order download phase 5

		public ResultCode TransferStarted(string netId, string netOrderId)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.TRANSFER_STARTED, OrderStatusSeverity.NOTIFY, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.INF_INFORMATION, "Order transfer started", null, null, null, null);
		}

		public ResultCode TransferDone(string netId, string netOrderId)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.TRANSFER_COMPLETE, OrderStatusSeverity.NOTIFY, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.INF_INFORMATION, "Order transfer complete", null, null, null, null);
		}

		public ResultCode AssetDownloadFailureWithRetry(string netId, string netOrderId, string assetId, ResultCode resultCode)
		{
			// The asset failures below all use the TRANSFER_COMPLETE code; severity and detail
			// tell a pending retry (WARNING) from a final failure (FATAL).
			return SendStatus(netId, netOrderId, OrderStatusCode.TRANSFER_COMPLETE, OrderStatusSeverity.WARNING, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.DFR_DOWNLOAD_ASSET_FAILURE_DELAYED_RETRY, string.Format("Delayed order retry is pending after asset \"{0}\" downlaod failed with error {1}. ", Safe(assetId), resultCode), null, null, null, null);
		}

		public ResultCode AssetDownloadFailure(string netId, string netOrderId, string assetId, ResultCode resultCode)
		{
			ResultCode returnValue = ResultCode.INTERNAL_ERROR;

			// A checksum failure gets the ACF detail; any other result code gets DAF, with the
			// code included in the text.
			if (resultCode == ResultCode.ASSET_CHECKSUM_FAILURE)
			{
				returnValue = SendStatus(netId, netOrderId, OrderStatusCode.TRANSFER_COMPLETE, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.ACF_ASSET_CHECKSUM_FAILURE, string.Format("Download of asset \"{0}\" failed with checksum error", Safe(assetId)), null, null, null, null);
			}
			else
			{
				returnValue = SendStatus(netId, netOrderId, OrderStatusCode.TRANSFER_COMPLETE, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.DAF_DOWNLOAD_ASSET_FAILURE, string.Format("Download of asset \"{0}\" failed with error {1}", Safe(assetId), resultCode), null, null, null, null);
			}

			return returnValue;
		}

		public ResultCode BadAssetType(string netId, string netOrderId, string assetId, string assetType)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.TRANSFER_COMPLETE, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.UAT_UNSUPPORTED_ASSET_TYPE, string.Format("Asset \"{0}\" is of unrecognized type \"{1}\"", Safe(assetId), Safe(assetType)), null, null, null, null);
		}

		public ResultCode BadAssetMimeType(string netId, string netOrderId, string assetId, string mimeType)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.TRANSFER_COMPLETE, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.UAT_UNSUPPORTED_ASSET_TYPE, string.Format("Asset \"{0}\" is of unsupport mime-type \"{1}\"", Safe(assetId), Safe(mimeType)), null, null, null, null);
		}

		public ResultCode ExceptionDuringAssetDownload(string netId, string netOrderId, string assetId, Exception ex)
		{
			List<OrderStatusData> statusData = null;

			// The full exception text, including its stack trace, goes in an EXCEPTION datum,
			// while the description only names the asset.
			statusData = AddOrderStatusData(statusData, EXCEPTION_NAME, ex.ToString(), netId, netOrderId);

			return SendStatus(netId, netOrderId, OrderStatusCode.TRANSFER_COMPLETE, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.DAX_ASSET_DOWNLOAD_EXCEPTION, string.Format("Exception during dowload of asset \"{0}\"", Safe(assetId)), null, statusData, null, null);
		}

		// order download phase 6

		public ResultCode CommittedToPrint(string netId, string netOrderId)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.COMMITTED_TO_PRINT, OrderStatusSeverity.NOTIFY, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.INF_INFORMATION, "Commit to print accepted", null, null, null, null);
		}

		public ResultCode FailedToCommitToPrint(string netId, string netOrderId, ResultCode commitResult)
		{
			ResultCode returnValue = ResultCode.INTERNAL_ERROR;

			// Same split as FailedToCommitToDownload: NOT_AVAILABLE is a repository-only warning.
			// There is no separate null-token case here, so SUCCESS would be reported as a failure
			// with that code in the text.
			if (commitResult == ResultCode.NOT_AVAILABLE)
			{
				returnValue = SendStatus(true, netId, netOrderId, OrderStatusCode.COMMITTED_TO_PRINT, OrderStatusSeverity.WARNING, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.CPJ_COMMIT_PRINT_REJECTED, "commitOrder rejected (order not available)", null, null, null);
			}
			else
			{
				returnValue = SendStatus(netId, netOrderId, OrderStatusCode.COMMITTED_TO_PRINT, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.CPF_COMMIT_PRINT_FAILURE, string.Format("commitOrder failed with error {0}", commitResult), null, null, null, null);
			}

			return returnValue;
		}

		public ResultCode ExceptionDuringOrderDownload(string netId, string netOrderId, Exception ex)
		{
			List<OrderStatusData> statusData = null;

			statusData = AddOrderStatusData(statusData, EXCEPTION_NAME, ex.ToString(), netId, netOrderId);

			return SendStatus(netId, netOrderId, OrderStatusCode.DOWNLOAD_NOTIFY, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.DOX_EXCEPTION_DURING_DOWNLOAD, "Fatal exception during download", null, statusData, null, null);
		}

		// crib-side order download phase 5

		public ResultCode OrderValidated(string netId, string netOrderId)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.VALIDATED, OrderStatusSeverity.NOTIFY, OrderStatusComponent.CRB_CRIB, OrderStatusDetail.INF_INFORMATION, "Order validated", null, null, null, null);
		}

		/// <summary>
		/// Same attachment handling as the pre-commit validation failure, but reported as
		/// VALIDATED/FATAL from the crib component.
		/// </summary>
		public ResultCode OrderFailedToValidateAfterCommitToPrint(string netId, string netOrderId, string manifestErrorLogFilePath)
		{
			List<OrderStatusAttachment> attachmentList = null;

			if (File.Exists(manifestErrorLogFilePath))
			{
				attachmentList = AddAttachment(attachmentList, MANIFEST_ERROR_LOG_NAME, manifestErrorLogFilePath, MANIFEST_TYPE, netId, netOrderId);
			}

			return SendStatus(netId, netOrderId, OrderStatusCode.VALIDATED, OrderStatusSeverity.FATAL, OrderStatusComponent.CRB_CRIB, OrderStatusDetail.MVF_MANIFEST_VALIDATION_FAILURE, "Order validation failed", null, null, attachmentList, null);
		}

		// order canceled by operator during download (phase 3*)

		public ResultCode OrderCanceledByOperatorDuringDownload(string netId, string netOrderId)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.CANCELED, OrderStatusSeverity.FATAL, OrderStatusComponent.OIS_ORDER_IMPORT_SOURCE, OrderStatusDetail.DCA_DOWNLOAD_CANCELED_BY_USER, "Order canceled by operator during download", null, null, null, null);
		}

		// order canceled by crib during download (phase 3**)

		public ResultCode OrderDeletedPriorToSubmission(string netId, string netOrderId)
		{
			// Default reason for a crib-side deletion; the overload below lets callers pick any
			// detail and text.
			return OrderDeletedPriorToSubmission(netId, netOrderId, OrderStatusDetail.DEL_ORDER_DELETED_BY_CRIB, "Deleted By CRIB");
		}

		public ResultCode OrderDeletedPriorToSubmission(string netId, string netOrderId, OrderStatusDetail reasonCode, string reasonText)
		{
			return SendStatus(netId, netOrderId, OrderStatusCode.DELETED, OrderStatusSeverity.FATAL, OrderStatusComponent.CRB_CRIB, reasonCode, reasonText, null, null, null, null);
		}

		// order picked up

		public ResultCode OrderPickedUp(string netId, string netOrderId)
		{
			// Defaults to a plain pickup. A netOrderId starting with "KPMHUBSPOKE" is reported as
			// picked up for shipment instead. netOrderId must not be null, or StartsWith throws.
			OrderStatusCode statusCode = OrderStatusCode.PICKED_UP;
			OrderStatusDetail statusDetail = OrderStatusDetail.PKU_ORDER_PICKED_UP;
			string description = "Order Picked Up";
			if (netOrderId.StartsWith("KPMHUBSPOKE"))
			{
				statusCode = OrderStatusCode.PICKED_UP_FOR_SHIPMENT;
				statusDetail = OrderStatusDetail.SHP_ORDER_PICKED_UP_FOR_SHIPMENT;
				description = "Order Shipped";
			}

			return SendStatus(netId, netOrderId, statusCode, OrderStatusSeverity.NOTIFY, OrderStatusComponent.FUL_FULFILLMENT, statusDetail, description, null, null, null, null);
		}


		// FULFILLMENT TRACKING

		private static OrderTracker mFulfillmentTracker = null;

		/// <summary>
		/// The fields below belong to the single instance created by Start and are used by the flow
		/// event handlers and the tracking thread.
		/// </summary>
		private Thread mFulfillmentTrackingThread;
		private FlowNotificationQueue mFlowNotifications;
		/// <summary>
		/// Orders whose completion was already reported when packaging started; a later
		/// ORDER_COMPLETE does not report it again.
		/// </summary>
		private OrderIdCollection mOrdersPrinted;
		/// <summary>
		/// Orders already reported as canceled; later completion and packaging notifications for
		/// them are suppressed.
		/// </summary>
		private OrderIdCollection mOrdersCanceled;
		private _ICalbelorFlowControllerEvents_Event mFlowEvents;


		/// <summary>
		/// Logs only when registered, but always queues: unregistered orders are still drained and
		/// logged as skipped during processing.
		/// </summary>
		public void QueueFlowNotification(FlowNotification.Event evnt, int nOrderId)
		{
			if (N2RCfg.IsRegistered)
			{
				Log.LogDebug("Flow Event: {0} (orderId = {1})", evnt, nOrderId);
			}
			mFlowNotifications.Add(evnt, nOrderId);
		}


		private void FlowEvents_OrderStarted(int nOrderId)
		{
			QueueFlowNotification(FlowNotification.Event.ORDER_STARTED, nOrderId);
		}

		/// <summary>
		/// Only the task whose name equals PackagingTaskName is queued; every other queued task is
		/// ignored.
		/// </summary>
		private void FlowEvents_TaskQueued(int nOrderId, string bstrServiceProvider, string bstrTaskName)
		{
			if (bstrTaskName == PackagingTaskName)
			{
				QueueFlowNotification(FlowNotification.Event.PACKAGING_STARTED, nOrderId);
			}
		}

		/// <summary>
		/// As with TaskQueued, only completion of the packaging task becomes a notification.
		/// </summary>
		private void FlowEvents_TaskComplete(int nOrderId, string bstrServiceProvider, string bstrTaskName)
		{
			if (bstrTaskName == PackagingTaskName)
			{
				QueueFlowNotification(FlowNotification.Event.PACKAGING_COMPLETE, nOrderId);
			}

		}

		private void FlowEvents_OrderCancelling(int nOrderId)
		{
			QueueFlowNotification(FlowNotification.Event.ORDER_CANCELLING, nOrderId);
		}

		private void FlowEvents_OrderCompleted(int nOrderId)
		{
			QueueFlowNotification(FlowNotification.Event.ORDER_COMPLETE, nOrderId);
		}



		private void FulfillmentTrackingThread()
		{
			try
			{
				// Waits until notifications are available, then drains everything queued.
				// Exceptions for individual orders are caught inside ProcessFlowNotifications, so
				// only a failure in the queue itself ends this loop and the thread.
				while (true)
				{
					mFlowNotifications.Wait();
					ProcessFlowNotifications();
				}
			}
			catch (Exception ex)
			{
				if (Log != null)
				{
					Log.LogErr("BACKGROUND THREAD - FulfillmentTrackingThread - Exception Thrown: ", System.Environment.NewLine, ex);
				}
			}
		}

		/// <summary>
		/// Handles queued notifications one at a time until Next returns null. Each one is isolated
		/// in its own try, so a missing order, a bad column or a send failure affects only that
		/// notification.
		/// </summary>
		private void ProcessFlowNotifications()
		{
			FlowNotification notification;

			notification = mFlowNotifications.Next();
			while (notification != null)
			{
				try
				{
					IRow order = (IRow)(BOfactory.GetBO("Order", notification.OrderId));
					if (order == null)
					{
						if (N2RCfg.IsRegistered)
						{
							Log.LogWarn("Could not find Order object with id {0}", notification.OrderId);
						}
					}
					else
					{
						// The cast throws if the column is null; that exception is caught below,
						// like any other per-notification failure.
						bool isNet2Retail = (bool)(order["Net2Retail"]);
						if (!isNet2Retail)
						{
							if (N2RCfg.IsRegistered)
							{
								Log.LogDebug("BO Order with id {0} is not a Net2RetailOrder", notification.OrderId);
							}
						}
						else
						{
							// Net2Retail orders are still looked up while unregistered, but they
							// are only logged as skipped.
							if (!N2RCfg.IsRegistered)
							{
								SkipFlowNotification(order, notification);
							}
							else
							{
								ProcessFlowNotification(order, notification);
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Exceptions are logged only when registered, which keeps an unregistered
					// device from filling the log.
					if (N2RCfg.IsRegistered)
					{
						Log.LogException(ex, "Exception Processing Flow Event: {0} (order id = {1})", notification.EventType, notification.OrderId);
					}
				}
				notification = mFlowNotifications.Next();
			}
		}

		/// <summary>
		/// Logs the ignored notification with the partner identifiers read from the order; nothing
		/// is sent.
		/// </summary>
		private void SkipFlowNotification(IRow order, FlowNotification notification)
		{
			string partnerId = order["NetPartnerId"] as string;
			string partnerOrderId = order["NetPartnerOrderId"] as string;

			Log.LogWarn
			(
				"Ignoring Flow Notification {0} for Net2Retail order with BO OrderID {1} (netId = \"{2}\") (netOrderId = \"{3}\"), because we are not registered with Net2Retail",
				notification,
				order.Id,
				Safe(partnerId),
				Safe(partnerOrderId)
			);
		}

		/// <summary>
		/// Reads the partner identifiers and the previous NetStatus, stops with a warning if either
		/// identifier is missing, and skips partners listed under the DoNotReportToSOLRERIO
		/// configuration key. Otherwise it sends the statuses for the event type and updates the
		/// printed and canceled sets.
		/// </summary>
		private void ProcessFlowNotification(IRow order, FlowNotification notification)
		{
			string partnerId = order["NetPartnerId"] as string;
			string partnerOrderId = order["NetPartnerOrderId"] as string;
			string prevStatus = order["NetStatus"] as string;

			string logString = string.Format("BO OrderID {0} = \"{1}\" \"{2}\" (prevStatus = {3})", notification.OrderId, Safe(partnerId), Safe(partnerOrderId), Safe(prevStatus));
			if ((partnerId == null) || (partnerOrderId == null))
			{
				Log.LogWarn(logString);
				return;
			}

			Log.LogInfo(logString);

			// The check is per partner: if partnerId is a value under that key, no status is sent
			// for any event.
			if (!Config.Cfg.ValueExists("Net2RetailStatic\\DoNotReportToSOLRERIO", partnerId))
			{
				switch (notification.EventType)
				{
					case FlowNotification.Event.ORDER_STARTED:
						NotifyOrderFulfillmentStarted(order, partnerId, partnerOrderId);
						return;
					// Completion is reported when packaging starts, then the order is marked
					// printed. Because NotifyFulfillmentComplete returns early for printed orders,
					// the later ORDER_COMPLETE sends nothing more.
					case FlowNotification.Event.PACKAGING_STARTED:
						NotifyFulfillmentComplete(order, partnerId, partnerOrderId);
						mOrdersPrinted.Add(order);
						return;
					case FlowNotification.Event.PACKAGING_COMPLETE:
						NotifyPackagingComplete(order, partnerId, partnerOrderId);
						return;
					// After the cancel report, membership in mOrdersCanceled suppresses later
					// completion and packaging statuses for this order.
					case FlowNotification.Event.ORDER_CANCELLING:
						NotifyCanceled(order, partnerId, partnerOrderId);
						mOrdersCanceled.Add(order);
						return;
					// Reports completion unless it was already reported or the order was canceled,
					// then clears both sets so they do not grow with finished orders.
					case FlowNotification.Event.ORDER_COMPLETE:
						NotifyFulfillmentComplete(order, partnerId, partnerOrderId);
						mOrdersPrinted.Remove(order);
						mOrdersCanceled.Remove(order);
						return;
					default:
						Log.LogWarn("Unrecognized FlowNotification.Event {0} in ProcessFlowNotification (order id = {1})", notification.EventType, order.Id);
						return;
				}
			}
		}

		/// <summary>
		/// NetStatus is written by every order-linked SendStatus, so null means nothing has been
		/// reported for this order yet. A first start sends makeover (if originalorderid is set),
		/// then fulfillment start, then the pickup estimate. Any later start is reported as a
		/// restart only.
		/// </summary>
		private void NotifyOrderFulfillmentStarted(IRow order, string netId, string netOrderId)
		{
			if (order["NetStatus"] == null)
			{
				// A non-null originalorderid marks this order as a makeover, which is announced
				// before the normal start status.
				if (order["originalorderid"] != null)
				{
					SendStatus(netId, netOrderId, OrderStatusCode.MAKE_OVER, OrderStatusSeverity.NOTIFY, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.MKO_MAKE_OVER_STARTED, string.Format("Makeover started (id = {0})", order.Id), null, null, null, order);
				}
				SendStatus(netId, netOrderId, OrderStatusCode.FULFILLMENT_NOTIFY, OrderStatusSeverity.NOTIFY, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.FST_FULFILLMENT_START, string.Format("Fulfillment started (id = {0})", order.Id), null, null, null, order);
				NotifyEstimatedPickupTime(order, netId, netOrderId);
			}
			else
			{
				SendStatus(netId, netOrderId, OrderStatusCode.FULFILLMENT_NOTIFY, OrderStatusSeverity.NOTIFY, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.FRS_FULFILLMENT_RESTART, string.Format("Fulfillment restarted (id = {0})", order.Id), null, null, null, order);
			}
		}

		/// <summary>
		/// Reports the estimated pickup time from the order's time1 column. A null value is sent as
		/// a WARNING with NEP and no data; otherwise a PICKUPTIME datum with NOTIFY and EPT is
		/// sent.
		/// </summary>
		private void NotifyEstimatedPickupTime(IRow order, string netId, string netOrderId)
		{
			string pickupTimeStr = null;
			List<OrderStatusData> statusData = null;
			OrderStatusSeverity severity;
			OrderStatusDetail detail;

			object pickupTime = order["time1"];
			if (pickupTime == null)
			{
				Log.LogDebug("No pick-up time for order {0} (netId = \"{1}\") (netOrderId = \"{2}\")", order.Id, Safe(netId), Safe(netOrderId));
				statusData = null;
				severity = OrderStatusSeverity.WARNING;
				detail = OrderStatusDetail.NEP_NO_PICKUP_TIME_ESTIMATE;
				pickupTimeStr = "No pick-up time estimate";
			}
			else
			{
				// time1 is assumed to hold a DateTime; the cast throws otherwise, and that
				// exception reaches the per-notification catch.
				OrderStatusData pickupTimeDatum = new OrderStatusData("PICKUPTIME", (DateTime)pickupTime);
				statusData = AddOrderStatusData(null, pickupTimeDatum, netId, netOrderId);
				severity = OrderStatusSeverity.NOTIFY;
				detail = OrderStatusDetail.EPT_PICKUP_TIME_ESTIMATED;
				// The description reuses the datum's XML-formatted string, so text and data show
				// the same value.
				pickupTimeStr = string.Format("Estimated pick-up time: {0}", pickupTimeDatum.Value);

			}

			SendStatus(netId, netOrderId, OrderStatusCode.PICKUP_TIME_ESTIMATED, severity, OrderStatusComponent.FUL_FULFILLMENT, detail, pickupTimeStr, null, statusData, null, order);
		}

		/// <summary>
		/// Reports fulfillment results once per order, unless completion was already reported or
		/// the order was canceled. The result chooses the status: results unavailable, all
		/// fulfilled, nothing fulfilled (resubmit or reject, with an alarm), or partly fulfilled
		/// (an alarm and PRINTED_WITH_FAILURES). The resubmission flag is cleared first and set
		/// again only in the resubmit path.
		/// </summary>
		private void NotifyFulfillmentComplete(IRow order, string netId, string netOrderId)
		{
			if (mOrdersPrinted.Contains(order))
			{
				return;
			}

			if (mOrdersCanceled.Contains(order))
			{
				return;
			}

			// when we finish fulfilling an order, we want it to go down into the processing state, where
			// retries still occur.
			// this function is here because it's common to all the order completion scenarios

			SetOrderResumbissionFlag(false, order);

			List<ProductCompletionData> completionList = null;
			bool nothingFulfilled = true;
			bool everythingFulfilled = true;

			// Example: lines of (ordered 2, fulfilled 2) and (ordered 3, fulfilled 0) give
			// nothingFulfilled false and everythingFulfilled false, which leads to the
			// partial-failure branch.
			completionList = GetOrderCompletionStatus(order.Id, out nothingFulfilled, out everythingFulfilled);

			const string DEBUG_FAIL_ORDER_FILE = @"C:\temp\N2RTest\FailOrderFulfillment.txt";

			// When this file exists, the order is treated as having fulfilled nothing, which
			// drives the retry path below.
			if (File.Exists(DEBUG_FAIL_ORDER_FILE))
			{
				Log.LogWarn(string.Format("*** CAUSING FAKE FULFILLMENT FAILURE for orderID {0} as per debug file {1}", order["orderId"], DEBUG_FAIL_ORDER_FILE));
				nothingFulfilled = true;
				everythingFulfilled = false;
			}

			// Checked first, so a null list is always reported as results unavailable, whatever
			// the flags say.
			if (completionList == null)
			{
				SendStatus(netId, netOrderId, OrderStatusCode.PRINTED, OrderStatusSeverity.WARNING, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.HUH_FAILED_TO_GET_FULFILL_QTYS, "Order printed (results not available)", null, null, null, order);
			}
			else if (everythingFulfilled)
			{
				// An empty completion list leaves everythingFulfilled true, so it also ends up
				// here.
				SendStatus(netId, netOrderId, OrderStatusCode.PRINTED, OrderStatusSeverity.NOTIFY, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.AOK_ALL_PRODUCTS_FULFILLED, "Order printed successfully", completionList, null, null, order);
			}
			else if (nothingFulfilled)
			{
				// Stays null if the collection cannot be read; the GetRows call below then throws,
				// is caught, and leaves the retry count at 0.
				IRowCollection orderAttribs = null;

				try
				{
					orderAttribs = order.GetChild(@"OrderAttributeCollection") as IRowCollection;
				}
				catch (Exception ex)
				{
					Log.LogErr(@"Exception while getting OrderAttributeCollection for order {0}. Exception: {1}", order["orderId"], ex.Message);
				}

				// Counts previous all-failed completions. The first time, the attribute is created
				// with "0"; each later time, the stored value is incremented and written back. A
				// value that cannot be parsed counts as 0 and becomes 1.
				Int32 nRetryFulfillmentCount = 0;
				try
				{
					IRow[] nFailedOrderRetryCount = orderAttribs.GetRows(true, @"attributeName = 'N2RFailedOrderRetryCount'");
					if ((nFailedOrderRetryCount == null) || (nFailedOrderRetryCount.Length == 0))
					{
						IRow orderAttrib = orderAttribs.AddRow();
						orderAttrib[@"attributename"] = OrderAttr_N2RFailedOrderRetryCount;
						orderAttrib[@"attributevalue"] = (nRetryFulfillmentCount.ToString());
						orderAttrib.Update();
					}
					else
					{
						Int32.TryParse((string)(nFailedOrderRetryCount[0][@"attributeValue"]), out nRetryFulfillmentCount);
						nRetryFulfillmentCount++;                           // incream to indicate this retry count
						nFailedOrderRetryCount[0][@"attributeValue"] = nRetryFulfillmentCount.ToString();
						nFailedOrderRetryCount[0].Update();
					}
				}
				catch (Exception ex)
				{
					Log.LogErr(@"Exception during get/set order attribute (N2RFailedOrderRetryCount) for order {0}. Exception: {1}", order["orderId"], ex.Message);
				}

				// With the default limit of 3, the stored count goes 0, 1, 2 on the first three
				// all-failed completions, each one resubmitted; the fourth reaches 3 and the order
				// is rejected.
				if (nRetryFulfillmentCount >= MaxOrderFulfillmnetRetries)
				{
					try
					{
						// The alarm is raised inside its own try, so an alarm failure does not
						// stop the REJECTED status from being sent.
						RaiseAlarm(netOrderId, @"26-11", order);
					}
					catch (Exception ex)
					{
						Log.LogErr(@"Exception while RaiseAlarm(RP_ALARM_ID_N2R_ORDER_COMPLETE_WITH_ALL_PRODUCTS_FAILED) for order {0}. Exception: {1}", order["orderId"], ex.Message);
					}
					Log.LogErr(@"Order completed with all products not being fulfilled. Alarm raised. OrderId:{0} NetOrderId:{1} OrderRetriedCount:{2} MaxOrderFulfillmentRetryCount:{3}", order["orderId"], netOrderId, nRetryFulfillmentCount, MaxOrderFulfillmnetRetries);

					SendStatus(netId, netOrderId, OrderStatusCode.REJECTED, OrderStatusSeverity.FATAL, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.NIL_NO_PRODUCTS_FULFILLED, "No products printed", null, null, null, order);
				}
				else
				{
					// Only this path sets the flag; every other completion leaves it cleared by
					// the call at the start of this method. No status is sent here, only an alarm
					// and a log entry.
					SetOrderResumbissionFlag(true, order);      // resubmit the order only when no products were fulfilled

					try
					{
						RaiseAlarm(netOrderId, @"26-13", order);
					}
					catch (Exception ex)
					{
						Log.LogErr(@"Exception while RaiseAlarm (RP_ALARM_ID_N2R_ORDER_COMPLETE_WITH_ALL_PRODUCTS_FAILED_PENDING_RETRY) for order {0}. Exception: {1}", order["orderId"], ex.Message);
					}
					Log.LogErr(@"Order completed with all products not being fulfilled. Alarm raised. RETRY pending. OrderId:{0} NetOrderId:{1} OrderRetriedCount:{2} MaxOrderFulfillmentRetryCount:{3}", order["orderId"], netOrderId, nRetryFulfillmentCount, MaxOrderFulfillmnetRetries);
				}
			}
			else
			{
				try
				{
					// Partial fulfillment raises an alarm and sends PRINTED_WITH_FAILURES with the
					// completion list, without retrying.
					RaiseAlarm(netOrderId, @"26-10", order);
				}
				catch (Exception ex)
				{
					Log.LogErr(@"Exception while RaiseAlarm (RP_ALARM_ID_N2R_ORDER_COMPLETE_WITH_SOME_PRODUCTS_FAILED) for order {0}. Exception: {1}", order["orderId"], ex.Message);
				}
				Log.LogErr(@"Order completed with some products not being fulfilled. Alarm raised. OrderId:{0} NetOrderId:{1} ", order["orderId"], netOrderId);
				SendStatus(netId, netOrderId, OrderStatusCode.PRINTED_WITH_FAILURES, OrderStatusSeverity.WARNING, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.UGH_SOME_PRODUCTS_FAILED, "Some products not printed", completionList, null, null, order);
			}
		}

        /// <summary>
        /// Sets or clears only the resubmission bit in the order's Flags column. It writes and logs
        /// only when the bit actually changes, and logs any failure, including a non-int Flags
        /// value, instead of throwing.
        /// </summary>
        private void SetOrderResumbissionFlag(bool bOrderResubmission, IRow order)
        {
            try
            {
                //Get the old flags:

                int oldFlags = (int)(order[@"Flags"]);

                //Set the  bit for the flag we want:
                if (bOrderResubmission)
                {
                    // then set the flag if not already set prior
                    if ((oldFlags & (Int32)RP_OrderStatusFlags.ORDER_RESUBMISSION) == 0)
                    {
                        // OR adds the bit and keeps all other bits as they were.
                        Int32 newFlags = oldFlags | (Int32)RP_OrderStatusFlags.ORDER_RESUBMISSION;
                        order[@"Flags"] = newFlags;
                        order.Update();

                        Log.LogInfo(@"SetOrderResumbissionFlag (true)  OrderId:{0} UpdatedOrderFlags:{1} ", order[@"orderId"], newFlags);
                    }
                }
                else
                {
                    //If the flag is set, we reset it
                    if ((oldFlags & (Int32)RP_OrderStatusFlags.ORDER_RESUBMISSION) != 0)
                    {
                        // XOR is used only after confirming the bit is set, so it clears exactly
                        // that bit; for example, flags holding the resubmission bit plus one other
                        // bit end up with just the other bit.
                        Int32 newFlags = oldFlags ^ (Int32)RP_OrderStatusFlags.ORDER_RESUBMISSION;
                        order[@"Flags"] = newFlags;
                        order.Update();

                        Log.LogInfo(@"SetOrderResumbissionFlag (false)  OrderId:{0} UpdatedOrderFlags:{1} ", order[@"orderId"], newFlags);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr(@"Exception during set/remove order flag (RESUBMIT_ORDER) for order {0}. Exception: {1}", order[@"orderId"], ex.Message);
            }
        }

        /// <summary>
        /// Packaging is reported for any order not canceled, independent of the printed set.
        /// </summary>
        private void NotifyPackagingComplete(IRow order, string netId, string netOrderId)
		{
			if (mOrdersCanceled.Contains(order))
			{
				return;
			}

			SendStatus(netId, netOrderId, OrderStatusCode.PACKAGED, OrderStatusSeverity.NOTIFY, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.PCK_ORDER_PACKAGED, "Order packaged", null, null, null, order);
		}

		/// <summary>
		/// Reports a cancellation according to what was already fulfilled. If results are
		/// unavailable, or everything was fulfilled, a PRINTED warning is sent. Otherwise the
		/// tracker service may give a detail from the order attributes: OC1 becomes
		/// COMPLETED_BUT_WAS_CANCELED, any other detail CANCELED; with no such detail, a generic
		/// CAN cancellation is sent.
		/// </summary>
		private void NotifyCanceled(IRow order, string netId, string netOrderId)
		{
			bool nothingFulfilled = true;
			bool everythingFulfilled = true;

			if (GetOrderCompletionStatus(order.Id, out nothingFulfilled, out everythingFulfilled) == null)
			{
				SendStatus(netId, netOrderId, OrderStatusCode.PRINTED, OrderStatusSeverity.WARNING, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.HUH_FAILED_TO_GET_FULFILL_QTYS, "Order printed (results not available)", null, null, null, order);
			}
			else if (everythingFulfilled)
			{
				// No completion list is attached here, unlike the normal all-fulfilled report.
				SendStatus(netId, netOrderId, OrderStatusCode.PRINTED, OrderStatusSeverity.WARNING, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.AOK_ALL_PRODUCTS_FULFILLED, "Order canceled at fulfillment location after all products were printed", null, null, null, order);
			}
			else
			{
				OrderStatusDetail detail;
				string desc;
				// The detail and text from the order attributes are passed through unchanged as
				// the status detail and description.
				if (TrackerService.GetOrderStatusCodeViaOrderAttributes(order.Id, out detail, out desc))
				{
					if (detail.Equals(OrderStatusDetail.OC1_ORDER_CANCELED_BUT_COMPLETED))
					{
						SendStatus(netId, netOrderId, OrderStatusCode.COMPLETED_BUT_WAS_CANCELED, OrderStatusSeverity.WARNING, OrderStatusComponent.FUL_FULFILLMENT, detail, desc, null, null, null, order);
					}
					else
					{
						SendStatus(netId, netOrderId, OrderStatusCode.CANCELED, OrderStatusSeverity.WARNING, OrderStatusComponent.FUL_FULFILLMENT, detail, desc, null, null, null, order);
					}
				}
				else
				{
					SendStatus(netId, netOrderId, OrderStatusCode.CANCELED, OrderStatusSeverity.WARNING, OrderStatusComponent.FUL_FULFILLMENT, OrderStatusDetail.CAN_ORDER_CANCELED_BY_USER, "Order canceled at fulfillment location", null, null, null, order);
				}
			}
		}

		/// <summary>
		/// Asks the tracker service for per-line results and derives the two flags from them. Both
		/// flags start true, so a null or empty list leaves both true. A service exception is
		/// logged and gives null, which callers treat as results unavailable.
		/// </summary>
		private List<ProductCompletionData> GetOrderCompletionStatus(object orderId, out bool nothingFulfilled, out bool everythingFulfilled)
		{
			nothingFulfilled = true;
			everythingFulfilled = true;

			List<ProductCompletionData> completionList = null;
			try
			{
				// The as-cast yields null when the service returns anything other than a
				// List<ProductCompletionData>.
				completionList = TrackerService.GetOrderCompletionStatus(orderId) as List<ProductCompletionData>;
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Exception when calling GetOrderCompletionStatus");
			}

			if (completionList != null)
			{
				foreach (ProductCompletionData d in completionList)
				{
					// Any line with at least one fulfilled unit means something was fulfilled.
					if (d.QtyFulfilled > 0)
					{
						nothingFulfilled = false;
					}
					// Any line fulfilled below its ordered quantity means not everything was
					// fulfilled; overfulfilled lines count as complete.
					if (d.QtyFulfilled < d.QtyOrdered)
					{
						everythingFulfilled = false;
					}
				}
			}

			return completionList;
		}

		/// <summary>
		/// Raises an attention-class alarm through the helper registered for this netOrderId, with
		/// a single "OK" response and the order id as the "ordernumber" parameter when an order is
		/// given. Callers wrap each call in try/catch.
		/// </summary>
		private static void RaiseAlarm(string netOrderId, string alarmId, IRow order)
		{
			IAlarmHelper alarmHelper = Net2RetailAlarmHelperDictionary.Instance.GetAlarmHelperByNetOrderId(netOrderId);
			string[] paramNames = ((order == null) ? null : new string[] { @"ordernumber" });
			object[] paramValues = ((order == null) ? null : new object[] { order.Id });
			alarmHelper.RaiseAlarm(alarmId, new string[] { @"OK" }, tagAlarmClass.ALARM_CLASS_ATTENTION, paramNames, paramValues);
		}
		/// <summary>
		/// Read from configuration on each access, falling back to 3. It is the stored retry count
		/// at which an all-failed order is rejected instead of resubmitted.
		/// </summary>
		private static Int32 MaxOrderFulfillmnetRetries
		{
			get
			{
				return Config.Cfg.GetInt(@"Net2RetailDynamic", @"OrderFulfillmentRetries", 3); // default set to 3
			}
		}
	}
}
