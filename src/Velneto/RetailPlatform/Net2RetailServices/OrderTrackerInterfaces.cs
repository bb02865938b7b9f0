using System;
using System.Collections.Generic;
using System.ServiceModel;
using Velneto.RetailPlatform.AlarmHelper;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	/// <summary>
	/// The order status the Net2Retail order download sends through the order tracker (OrderTracker), phase by phase.
	/// </summary>
	public interface IOrderTracker
	{
		ResultCode FailedToGetAssetList(string netId, string netOrderId, ResultCode resultCode);
		ResultCode NullAssetList(string netId, string netOrderId);
		ResultCode EmptyAssetList(string netId, string netOrderId);
		ResultCode NoManifestInAssetList(string netId, string netOrderId);
		ResultCode FailedToGetManifest(string netId, string netOrderId, ResultCode resultCode);
		ResultCode OrderFailedToValidateBeforeCommitToDownload(string netId, string netOrderId, string description, string manifestErrorLogFilePath);
		ResultCode CommittedToDownload(string netId, string netOrderId, string cookie, string orderManifestPath);
		ResultCode FailedToCommitToDownload(string netId, string netOrderId, ResultCode commitResult);
		ResultCode TransferStarted(string netId, string netOrderId);
		ResultCode TransferDone(string netId, string netOrderId);
		ResultCode AssetDownloadFailureWithRetry(string netId, string netOrderId, string assetId, ResultCode resultCode);
		ResultCode AssetDownloadFailure(string netId, string netOrderId, string assetId, ResultCode resultCode);
		ResultCode BadAssetType(string netId, string netOrderId, string assetId, string assetType);
		ResultCode BadAssetMimeType(string netId, string netOrderId, string assetId, string mimeType);
		ResultCode ExceptionDuringAssetDownload(string netId, string netOrderId, string assetId, Exception ex);
		ResultCode CommittedToPrint(string netId, string netOrderId);
		ResultCode FailedToCommitToPrint(string netId, string netOrderId, ResultCode commitResult);
		ResultCode ExceptionDuringOrderDownload(string netId, string netOrderId, Exception ex);
		ResultCode OrderValidated(string netId, string netOrderId);
		ResultCode OrderFailedToValidateAfterCommitToPrint(string netId, string netOrderId, string manifestErrorLogFilePath);
		ResultCode OrderCanceledByOperatorDuringDownload(string netId, string netOrderId);
		ResultCode OrderDeletedPriorToSubmission(string netId, string netOrderId);
		ResultCode OrderDeletedPriorToSubmission(string netId, string netOrderId, OrderStatusDetail reasonCode, string reasonText);
		ResultCode OrderPickedUp(string netId, string netOrderId);
	}

	/// <summary>
	/// The order tracker's service contract: a kiosk's flow events handed on to the Net2Retail machine's tracker
	/// (295 RemoteN2ROrderTracker calls it over net.tcp).
	/// </summary>
	[ServiceContract]
	public interface IOrderTrackerUpdate
	{
		[OperationContract]
		void QueueFlowNotification(FlowNotification.Event evnt, int nOrderId);
	}

	/// <summary>The RetailPlatform's bits of the Order table's Flags column beside OrderFlags (032).</summary>
	[Flags]
	public enum RP_OrderStatusFlags
	{
		ORDER_RESUBMISSION = 0x20	// a Net2Retail order sent again (a redo) after it was fulfilled before
	}

	/// <summary>
	/// The alarm sources of the Net2Retail orders: one AlarmHelper for each net order, made on first use, so that an
	/// order's alarms are raised and cleared under its own name.
	/// </summary>
	public class Net2RetailAlarmHelperDictionary
	{
		private static readonly Net2RetailAlarmHelperDictionary mInstance = new Net2RetailAlarmHelperDictionary();
		private readonly Dictionary<string, IAlarmHelper> mHelpers = new Dictionary<string, IAlarmHelper>(StringComparer.OrdinalIgnoreCase);

		public static Net2RetailAlarmHelperDictionary Instance
		{
			get { return mInstance; }
		}

		public IAlarmHelper GetAlarmHelperByNetOrderId(string netOrderId)
		{
			string key = netOrderId ?? "";
			lock (mHelpers)
			{
				IAlarmHelper helper;
				if (!mHelpers.TryGetValue(key, out helper))
				{
					helper = new Velneto.RetailPlatform.AlarmHelper.AlarmHelper();
					helper.Init("Net2Retail", key, "OrderTracker", null);
					mHelpers[key] = helper;
				}
				return helper;
			}
		}
	}
}
