/*
 * Sends clerk notifications (help calls, error, assembly, clerk-action and clear-all events) from
 * this kiosk to a cloud service, and reads and updates the store's HELP setting there. Each send
 * builds a request object, serializes it to JSON and puts it on an asynchronous message queue
 * under a command template; the caller gets only a local request id back. The synchronous
 * store-configuration methods then poll that queue by id until a JSON reply arrives, and parse it
 * with loose error handling. Each configuration fetch refreshes a cached "help enabled" flag. A
 * thread-pool timer, started by the singleton's constructor when the feature is on, fetches the
 * configuration again and again, and the UI copies the cached flag into a per-session flag only
 * when it asks to.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Web.Script.Serialization;

using Velneto.PM.EnablerManagement;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// AT THE MOMENT WE ARE USING Singleton AS THE IMPLEMENTATION FOR THIS PARTICUAL HELPER 
	/// BECUASE ALL MDIDCS NEED TO DO IS SEND THE AOPPROPRIATE MESSAGE TO THE APPROPRIATE SERVICE
	/// THIS SERVICES DICTATES TO WHO THESE MESSAGES ARE SENT....ALL THIS HELPER OBJECT NEEDS TO BE
	/// AWARE OF IS THE MESSAGE ITSEL AND THE TARGET TO WHICH IS NEEDS TO BE SENT. NOTHING ELSE.
	/// </summary>
	#region public sealed class ClerkNotificationHelper
	public sealed class ClerkNotificationHelper
	{
		#region public class Helper subclasses
		/// <summary>
		/// Holder for the single instance. The explicit static constructor keeps the type from
		/// being marked beforefieldinit, so the instance is built on the first read of Instance and
		/// not earlier; that first read runs the constructor and may start the timer.
		/// </summary>
		private class LazyInst
		{
			static LazyInst() {}
			internal static readonly ClerkNotificationHelper instance = new ClerkNotificationHelper();
		}
		
		/// <summary>
		/// Event type strings written into the request Type field and matched against EventType in
		/// the store configuration; note that ASSEMBLY is sent as "ASSEMBLE".
		/// </summary>
		private class ClerkEventTypeString
		{
			public const string REBOOT = "REBOOT";
			public const string HELP = "HELP";
			public const string ASSEMBLY = "ASSEMBLE";
			public const string CLERK_ACTION = "CLERK_ACTION";
			public const string ERROR = "ERROR";
		}
		#endregion // public class Helper subclasses
		
		#region public properties
		/// <summary>
		/// Every caller shares this one instance, so the queue, the timer and both help flags are
		/// process-wide.
		/// </summary>
		public static ClerkNotificationHelper Instance { get { return LazyInst.instance; } }
		#endregion // public properties
		
		#region Members
		// Created on ctor
		private Velneto.RetailPlatform.Logging.LoggingHelper log_;
		
		/// <summary>
		/// Turns a CommandId into the cloud command that is handed to the queue with each
		/// serialized request.
		/// </summary>
		private NotificationCommandTemplates notificationCommandTemplates_;
		/// <summary>
		/// Every request in this class goes through this queue, and replies are read back from it
		/// by the local request id it returns.
		/// </summary>
		private AsyncCloudSendMessageQueue messageQueue_;
		/// <summary>
		/// Adds the event source to messages and supplies the localized source name written to
		/// KPEXId.
		/// </summary>
		private NotificationSourceComposer nofiticationSourceComposer_;
		/// <summary>
		/// Applied to each fetched configuration before the cached help flag is worked out from it.
		/// </summary>
		private StoreConfigurationRuleApplicator storeConfigurationRuleApplicator_;

		/// <summary>
		/// Per-session snapshot shown to the UI; it changes only in
		/// UpdateCallClerkButtonVisibleForSessionState, so background refreshes don't flip the
		/// button partway through a session. It starts false.
		/// </summary>
		private bool callClerkButtonVisibleForSession_;
	
		/// <summary>
		/// Latest help state worked out from a store configuration; it is written by the timer
		/// thread as well as by the synchronous calls.
		/// </summary>
		private bool cachedCallForClerkAssistanceNotificationEnabled_;
		#endregion // Members
		
		#region private ClerkNotificationHelper()
		/// <summary>
		/// The queue and its helpers must exist before the timer is created, because the timer
		/// callback uses them straight away. The query interval is read from config into a local
		/// that hides the field of the same name, and the lambda captures that local. Period
		/// example with a 60-minute interval: 60 + rnd.Next(3540) gives 60 to 3599 seconds. With 1
		/// minute, rnd.Next(0) returns 0, so the period is 60 seconds. A configured value below 1
		/// makes the argument negative, and Random.Next throws on that inside the constructor.
		/// </summary>
		private ClerkNotificationHelper()
		{
			log_ = new LoggingHelper("ClerkNotification");

			notificationCommandTemplates_ = new NotificationCommandTemplates();
			messageQueue_ = new AsyncCloudSendMessageQueue();
			nofiticationSourceComposer_ = new NotificationSourceComposer();
			storeConfigurationRuleApplicator_ = new StoreConfigurationRuleApplicator();

			this.helpButtonEnabledQueryIntervalInMin_ = 60;

			if (IsNotificationFeatureEnabled())
			{
				// Set up timer to update the HELP button enable/disable state from the cloud store config periodically
				// Query frequency in minutes is configurable through Options Dialog
				int helpButtonEnabledQueryIntervalInMin_ = Cfg.GetInt("ClerkNotificationService\\kiosk_params", "HELP_BUTTON_ENABLED_CHECK_FREQUENCY_IN_MIN", 60);

				var rnd = new Random();

				// Initial delay: random time within the first two minutes
				int initialDelayInSeconds = rnd.Next(120);

				// Timer period until the switch to the regular interval: random time between one minute and the query interval,
				// so that the kiosks don't all send their queries at the same time
				int timerPeriodInSeconds = 60 + rnd.Next((helpButtonEnabledQueryIntervalInMin_ - 1) * 60);
		
				// The callback runs on a thread-pool thread and blocks until the cloud replies.
				// The counter is 0 on the first run and 1 on the second, so the first two queries
				// use the random period and only then does the timer move to the regular interval.
				helpButtonEnabledQueryTimer_ = new System.Threading.Timer((x) =>
				{
					_UpdateCallForClerkAssistanceNotificationEnabled_Sync();

					if (helpButtonEnabledQueryCount_++ == 1)
					{
						// After the second query, shift timer to the regular interval:
						helpButtonEnabledQueryTimer_.Change(TimeSpan.FromMinutes(helpButtonEnabledQueryIntervalInMin_),
															TimeSpan.FromMinutes(helpButtonEnabledQueryIntervalInMin_));
					}
				}, null, TimeSpan.FromSeconds(initialDelayInSeconds), TimeSpan.FromSeconds(timerPeriodInSeconds));
			}
		}
		#endregion
		
		#region helpers
		/// <summary>
		/// Master switch checked by the timer setup and by the N2R send. The other Send methods
		/// don't check it themselves.
		/// </summary>
		public bool IsNotificationFeatureEnabled()
		{
            return EnablerManager.IsDeviceEnabled("SendClerkNotifications");
		}

		/// <summary>
		/// Checks if a notification/event type is enabled otherwise skips queing the cloud event call request.
		/// Precondition is IsNotificationEnabled=true 
		/// </summary>
		/// <param name="notificationType">Notification or event type as an enumerator.</param>
		/// <returns>true if event/notification is supported, false otherwise.</returns>
		public bool IsNotificationTypeEnabled(NotificationType notificationType)
		{
			// The enum member name becomes part of the config key, e.g.
			// ...\notification_types\NetToRetailRelease. A missing key counts as enabled.
			var isNotificationTypeEnabled = Cfg.GetBool("ClerkNotificationService\\notification_types\\" + notificationType.ToString(), "Enabled", true);
			return isNotificationTypeEnabled;
		}
		#endregion
		
		#region public methods
		/// <summary>
		/// Convenience overload for callers that don't need the request id.
		/// </summary>
		public CommunicationCommandResult ClearAllEventsForThisKiosk()
		{
			ServerRequestImmediateResultData rim;
			return ClearAllEventsForThisKiosk(out rim);
		}
		
		/// <summary>
		/// Sent with the REBOOT type. It skips the message and source step that the other events
		/// get. The NoError result means only that the request was queued.
		/// </summary>
		public CommunicationCommandResult ClearAllEventsForThisKiosk(out ServerRequestImmediateResultData requestResult)
		{
			log_.LogInfo("ClerkNotificationHelper.ClearAllEventsForThisKiosk");

			var eventRequestBaseInfo = new NotificationData.ClearAllEventsData();

			_FillEventRequestBaseData(eventRequestBaseInfo, ClerkEventTypeString.REBOOT);

			requestResult = _EnqueueEventRequest(eventRequestBaseInfo, NotificationCommandTemplates.CommandId.ClearAllEvents);

			return CommunicationCommandResult.NoError;
		}
		
		public CommunicationCommandResult SendCallForClerkAssistanceRequest(string message = null)
		{
			// Only a null message is replaced with the localized help text; an empty string is
			// sent as it is.
			message = message ?? MediaSupport.Instance.GetTextString("ClerkAppNotify.Help", Languages.Primary);

			ServerRequestImmediateResultData rim;
			return SendCallForClerkAssistanceRequest(message, out rim);
		}
		
		public CommunicationCommandResult SendCallForClerkAssistanceRequest(string message, out ServerRequestImmediateResultData requestResult)
		{
			log_.LogInfo("ClerkNotificationHelper.SendCallForClerkAssistanceRequest: message:" + message);

			var eventRequestBaseInfo = new NotificationData.HelpEventData();
			_InitEventBaseData(eventRequestBaseInfo, ClerkEventTypeString.HELP, message);

			// The help value is always set to "ON"; this method has no way to send a help request
			// turned off.
			eventRequestBaseInfo.HelpData.HelpValue = "ON";

			requestResult = _EnqueueEventRequest(eventRequestBaseInfo, NotificationCommandTemplates.CommandId.CreateHelpEvent);
			
			return CommunicationCommandResult.NoError;
		}
		
		public CommunicationCommandResult SendErrorEvent(string errorCode, string deviceName, string deviceNumber, string serialNumber, string message)
		{
			ServerRequestImmediateResultData rim;
			return SendErrorEvent(errorCode, deviceName, deviceNumber, serialNumber, message, out rim);
		}
		
		public CommunicationCommandResult SendErrorEvent(string errorCode, string deviceName, string deviceNumber, string serialNumber, string message, out ServerRequestImmediateResultData requestResult)
		{
			var eventRequestBaseInfo = new NotificationData.ErrorEventData();
			// The error code goes into the message, so "Jam" with code "E12" becomes "Jam (E12)"
			// before the source is added.
			_InitEventBaseData(eventRequestBaseInfo, ClerkEventTypeString.ERROR, _AppendErrorCode(message, errorCode));
			
			eventRequestBaseInfo.ErrorData.ErrorCode = errorCode;
			eventRequestBaseInfo.ErrorData.ErrorDeviceType = deviceName;
			eventRequestBaseInfo.ErrorData.ErrorDeviceNum = deviceNumber;
			eventRequestBaseInfo.ErrorData.ErrorSerialNum = serialNumber;
			// The display text is built from the original message, not the one that carries the
			// code: "Jam", "Printer" and " 2 " give "Jam (Printer-2)".
			eventRequestBaseInfo.ErrorData.ErrorDeviceDisplayText = _AppendDeviceNameAndNumber(message, deviceName, deviceNumber);

			log_.LogInfo("ClerkNotificationHelper.SendErrorEvent");

			requestResult = _EnqueueEventRequest(eventRequestBaseInfo, NotificationCommandTemplates.CommandId.CreateErrorEvent);

			return CommunicationCommandResult.NoError;
		}
		
		public CommunicationCommandResult SendAssemblyRequiredEvent(string product, string productIdentifier, string message)
		{
			ServerRequestImmediateResultData rim;
			return SendAssemblyRequiredEvent(product, productIdentifier, message, out rim);
		}
		
		public CommunicationCommandResult SendAssemblyRequiredEvent(string product, string productIdentifier, string message, out ServerRequestImmediateResultData requestResult)
		{
			var eventRequestBaseInfo = new NotificationData.AssembleEventData();
			_InitEventBaseData(eventRequestBaseInfo, ClerkEventTypeString.ASSEMBLY, message);
	
			// A null or empty product or identifier is sent as a single space, never as an empty
			// string.
			eventRequestBaseInfo.AssembleData.Product = string.IsNullOrEmpty(product) ? " " : product;
			eventRequestBaseInfo.AssembleData.ProductIdentifier = (string.IsNullOrEmpty(productIdentifier) ? " " : productIdentifier);

			log_.LogInfo("ClerkNotificationHelper.SendAssemblyRequiredEvent: product:" + product + " message:" + message);

			requestResult = _EnqueueEventRequest(eventRequestBaseInfo, NotificationCommandTemplates.CommandId.CreateAssembleEvent);

			return CommunicationCommandResult.NoError;
		}
		
		public CommunicationCommandResult SendNetToRetailOrderNotificationToClerkIfEnabled()
		{
			var result = CommunicationCommandResult.NoError;

			var isNotificationFeatureEnabled = IsNotificationFeatureEnabled();
			// Both checks run before the branch, so the log line below can report both values.
			var isNetToRetailNotificationTypeEnabled = IsNotificationTypeEnabled(NotificationType.NetToRetailRelease);

			if (isNotificationFeatureEnabled && isNetToRetailNotificationTypeEnabled)
			{
				var message = MediaSupport.Instance.GetTextString("ClerkAppNotify.ConfirmIncomingN2R", Languages.Primary);

				// Sent as an assembly event with empty product fields, which the called method
				// turns into single spaces.
				result = SendAssemblyRequiredEvent("", "", message);
			}
			else
			{
				log_.LogInfo("ClerkNotificationHelper.SendNetToRetailOrderNotificationToClerkIfEnabled: A new net to retail (N2R) order is waiting for approval, but no clerk message has been sent."
					+ String.Format("\nisNotificationFeatureEnabled={0}", isNotificationFeatureEnabled)
					+ String.Format("\nisNetToRetailNotificationTypeEnabled={0}", isNetToRetailNotificationTypeEnabled));
			}

			return result;
		}

		public CommunicationCommandResult SendClerkActionEvent(NotificationType clerkAction, Dictionary<string, string> actionParameters, string message)
		{
			ServerRequestImmediateResultData rim;
			return SendClerkActionEvent(clerkAction, actionParameters, message, out rim);
		}
		
		public CommunicationCommandResult SendClerkActionEvent(NotificationType clerkAction, Dictionary<string, string> actionParameters, string message, out ServerRequestImmediateResultData requestResult)
		{
			var eventRequestBaseInfo = new NotificationData.ClerkActionEventData();

			_InitEventBaseData(eventRequestBaseInfo, ClerkEventTypeString.CLERK_ACTION, message);

			// The enum name upper-cased, e.g. NetToRetailRelease gives "NETTORETAILRELEASE". The
			// item is always empty.
			eventRequestBaseInfo.ClerkActionData.Action = clerkAction.ToString().ToUpper();
			eventRequestBaseInfo.ClerkActionData.ActionItem = "";
			eventRequestBaseInfo.ClerkActionData.ActionParameters = actionParameters;

			log_.LogInfo(string.Format("ClerkNotificationHelper.SendClerkActionEvent: action:{0} message:{1}", clerkAction, message));

			// Queued under the same CreateAssembleEvent command as assembly events; the request
			// Type is CLERK_ACTION.
			requestResult = _EnqueueEventRequest(eventRequestBaseInfo, NotificationCommandTemplates.CommandId.CreateAssembleEvent);

			return CommunicationCommandResult.NoError;
		}

		public StoreConfiguration.EventSetting_t GetEventTypeSetting(ClerkEventType eventType, StoreConfiguration.StoreConfigurationResponseData storeConfigurationData)
		{
			StoreConfiguration.EventSetting_t eventSetting = null;
			try
			{
				// Single throws on no match, on more than one match, and (as a
				// NullReferenceException) on null data or a null settings list. All of these are
				// caught, and the method returns null.
				eventSetting = storeConfigurationData.EventSettings.Single((s) => s.EventType == _GetEventTypeText(eventType));
			}
			catch (Exception)
			{
				// Event type not defined or not enabled in the store configuration
			}
			return eventSetting;
		}

		public ClerkHelpMode GetEventTypeSetting_Help(StoreConfiguration.StoreConfigurationResponseData storeConfigurationData)
		{
			// The default is On, so a missing, duplicated or enabled HELP setting all count as On.
			// Only a disabled setting changes the mode, and its UserData then tells permanent from
			// session-only.
			var helpMode = ClerkHelpMode.On;

			StoreConfiguration.EventSetting_t eventSetting = GetEventTypeSetting(ClerkEventType.Help, storeConfigurationData);
			if (eventSetting != null)
			{
				if (!eventSetting.Enabled)
				{
					// Help is turned off; is it off for the session or for good?
					helpMode = (eventSetting.UserData == USER_DATA_VALUE_HELP_OFF_PERMANENTLY) ? ClerkHelpMode.OffPermanently : ClerkHelpMode.OffForSession;
				}
			}

			log_.LogInfo(string.Format("ClerkNotificationHelper.GetEventTypeSetting_Help: HelpMode={0}", helpMode));
			return helpMode;
		}


		/// <summary>
		/// Blocks with no timeout, so it must not run on the GUI thread. It first sends an update
		/// holding only the HELP setting. Enabled and Notify are both true only for On, and
		/// UserData marks the permanent case.
		/// </summary>
		public CommunicationCommandResult EnableEventTypeInStore_Sync_Help(ClerkHelpMode helpMode, out StoreConfiguration.StoreConfigurationResponseData storeConfigurationData)
		{

			log_.LogInfo(string.Format("ClerkNotificationHelper.EnableEventTypeInStore_Sync_Help: HelpMode={0}", helpMode));

			storeConfigurationData = null;

			var configurationRequestBaseInfo = new StoreConfiguration.StoreConfigurationRequestData();
			
			configurationRequestBaseInfo.StoreId = NotificationCommon.GetStoreId();

			// Serialized with the request and compared again in GetEventTypeSetting_Help, so the
			// UserData text must stay the same in both places.
			var eventSetting = new StoreConfiguration.EventSetting_t
			{
				EventType = ClerkEventTypeString.HELP,
				Enabled = (helpMode == ClerkHelpMode.On),
				Notify = (helpMode == ClerkHelpMode.On),
				UserData = (helpMode == ClerkHelpMode.OffPermanently) ? USER_DATA_VALUE_HELP_OFF_PERMANENTLY : "",
			};

			configurationRequestBaseInfo.EventSettings.Add(eventSetting);

			ServerRequestImmediateResultData requestResult = _EnqueueStoreConfigurationRequest(configurationRequestBaseInfo, NotificationCommandTemplates.CommandId.UpdateStoreConfiguration);

			// With INFINITE_TIMEOUT the wait ends only on a non-empty reply, so a parsed object
			// comes back here.
			storeConfigurationData = QueryConfigurationResponse(requestResult.LocalRequestId, INFINITE_TIMEOUT);

			// On 404 the same payload is resent as a create; on 500 it is resent as a set.
			// requestResult then holds the new request's id.
			if (storeConfigurationData.ErrorCode == 404)
			{
				// No store configuration found, so create a new one
				requestResult = _EnqueueStoreConfigurationRequest(configurationRequestBaseInfo, NotificationCommandTemplates.CommandId.CreateStoreConfiguration);
			}
			else if (storeConfigurationData.ErrorCode == 500)
			{
				// The cloud isn't liking this specific StoreConfiguration Update message, probably for
				// the reason of one of the EventType strings not being acceptable to it. This is a work around
				// which should be revisited and resolved by the Cloud Team.
				requestResult = _EnqueueStoreConfigurationRequest(configurationRequestBaseInfo, NotificationCommandTemplates.CommandId.SetStoreConfiguration);
			}

			// For any other non-zero code no new request is queued and requestResult still holds
			// the update's id, so the wait is on that id again.
			if (storeConfigurationData.ErrorCode != 0)
			{
				storeConfigurationData = QueryConfigurationResponse(requestResult.LocalRequestId, INFINITE_TIMEOUT);
			}

			// Refreshes the cached flag from whichever reply was read last; a null reply leaves
			// the mode at On.
			_UpdateCachedCallForClerkAssistanceNotificationEnabled(storeConfigurationData);

			if (storeConfigurationData == null)
			{
				return CommunicationCommandResult.Failure;
			}

			return CommunicationCommandResult.NoError;
		}

		public CommunicationCommandResult GetStoreConfiguration_Sync(out StoreConfiguration.StoreConfigurationResponseData storeConfigurationData)
		{
			log_.LogInfo("ClerkNotificationHelper.GetStoreConfiguration_Sync");
			
			// The get request has an empty message body; only the command template says what to
			// fetch.
			var rim = new ServerRequestImmediateResultData();
			
			rim.LocalRequestId = messageQueue_.AddRequestToQueue("", notificationCommandTemplates_.GetCloudCommand(NotificationCommandTemplates.CommandId.GetStoreConfiguration));

			storeConfigurationData = QueryConfigurationResponse(rim.LocalRequestId, INFINITE_TIMEOUT);
			// The rules run before caching, so the cached help flag reflects the configuration
			// after the rules, not the raw reply.
			storeConfigurationRuleApplicator_.ApplyStoreConfigurationRules(ref storeConfigurationData);

			_UpdateCachedCallForClerkAssistanceNotificationEnabled(storeConfigurationData);

			// The cached flag is updated even when the reply carries an error code.
			if (storeConfigurationData.ErrorCode != 0)
			{
				return CommunicationCommandResult.Failure;
			}
			return CommunicationCommandResult.NoError;
		}

		public void UpdateCallClerkButtonVisibleForSessionState()
		{
			// Call this when a new session starts, so the button state holds steady for the whole
			// session.
			callClerkButtonVisibleForSession_ = cachedCallForClerkAssistanceNotificationEnabled_;
		}

		public bool IsCallForClerkAssistanceNotificationEnabled()
		{
			return callClerkButtonVisibleForSession_;
		}

		public string GetKioskInformationAsJson()
		{
			return _MakeJsonRegistrationInfo(GetKioskInformation());
		}
		
		public IList<NotificationCommandTemplates.CloudCommand> GetCommandTemplates()
		{
			return notificationCommandTemplates_.GetCommandTemplates();
		}
		
		public void StopSenderThread()
		{
			messageQueue_.StopThread();
		}
		
		/// <summary>
		/// Passing this as the timeout makes the query methods wait until a non-empty reply
		/// arrives.
		/// </summary>
		public static readonly int INFINITE_TIMEOUT = -1;
		
		/// <summary>
		/// Polls the queue about once a millisecond. The timeout is in milliseconds; e.g. 500 gives
		/// up once more than 500 ms have passed. The TickCount subtraction is done in int
		/// arithmetic, so elapsed time stays right across a tick-count wrap. On timeout it returns
		/// the last, empty or null, value it got from the queue.
		/// </summary>
		public string QueryServerResponse(int localRequestId, int timeout)
		{
			int startTimeInMs = Environment.TickCount;
			
			string result = null;
			
			while (true)
			{
				result = messageQueue_.GetServerResponse(localRequestId);

				if (!string.IsNullOrEmpty(result) || ((timeout != INFINITE_TIMEOUT) && (Environment.TickCount - startTimeInMs > timeout)))
				{
					break;
				}

				System.Threading.Thread.Sleep(1);
			}

			return result;
		}
		
		/// <summary>
		/// Returns null only when the wait ended without a reply; a reply that can't be read still
		/// gives a partly filled object.
		/// </summary>
		public ServerEventResponseData QueryEventResponse(int localRequestId, int timeout)
		{
			var jsonResult = QueryServerResponse(localRequestId, timeout);
			if (!string.IsNullOrEmpty(jsonResult))
			{
				return _ParseEventResponse(jsonResult);
			}
			
			return null;
		}
		
		public StoreConfiguration.StoreConfigurationResponseData QueryConfigurationResponse(int localRequestId, int timeout)
		{
			var jsonResult = QueryServerResponse(localRequestId, timeout);
			if (!string.IsNullOrEmpty(jsonResult))
			{
				return _ParseConfigurationResponse(jsonResult);
			}
			
			return null;
		}
		
		/// <summary>
		/// AssemblyRequired maps to "SendAssemblyRequiredNotification"; every other member maps to
		/// its own name, e.g. "OrderComplete".
		/// </summary>
		public string GetNotificationTypeAsFlagName(NotificationType notificationType)
		{
			string notificationTypeFlagName;

			// Correct the nonconformity that happens when mapping NotificationType.AssemblyRequired to its flag name 
			if (notificationType == NotificationType.AssemblyRequired)
			{
				notificationTypeFlagName = "SendAssemblyRequiredNotification";
			}
			else
			{
				notificationTypeFlagName = notificationType.ToString();
			}

			return notificationTypeFlagName;
		}
		#endregion // public methods
		
		#region private helper methods
		/// <summary>
		/// Each store field falls back to an empty string when its config value is missing.
		/// </summary>
		private NotificationData.KioskInfo GetKioskInformation()
		{
			var kioskInfo = new NotificationData.KioskInfo();
		
			kioskInfo.storeName = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "StoreName", "");
			kioskInfo.storeAddr1 = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "StoreAddr1", "");
			kioskInfo.storeAddr2 = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "StoreAddr2", "");
			kioskInfo.storeCity = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "StoreCity", "");
			kioskInfo.storeState = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "StoreState", "");
			kioskInfo.storePostalCode = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "StorePostalCode", "");
			kioskInfo.storeId = NotificationCommon.GetStoreId();
			kioskInfo.storePhone = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "StorePhone", "");
			kioskInfo.countryCode = Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "CountryCode", "");
			kioskInfo.kNumber = _GetKNumber();
			
			return kioskInfo;
		}
		
		private string _GetCloudServerInfoAsJson()
		{
			return "\"server-info\": {" +
				"\"mode\": \"" + NotificationCommon.GetMode() + "\"" +
				"}";
		}
		
		/// <summary>
		/// Gives {"store-info": &lt;kiosk JSON&gt;, "server-info": {"mode": "&lt;mode&gt;"}}, built
		/// by joining strings rather than through the serializer.
		/// </summary>
		private string _MakeJsonRegistrationInfo(NotificationData.KioskInfo kioskInfo)
		{
			var messageContent = "{" +
				"\"store-info\": " + kioskInfo.ToJson() + ", " +
				_GetCloudServerInfoAsJson() +
				"}";
		
			return messageContent;
		}
		
		private string _GetKNumber()
		{
			return Cfg.GetString("RetailerSettingsValues\\Kiosk", "Knumber");
		}
		
		/// <summary>
		/// Adds the event source to the message before the shared request fields are filled in.
		/// </summary>
		private void _InitEventBaseData(NotificationData.EventBaseData eventBaseData, string eventType, string eventMessage)
		{
			// Decorate the message bubble with the event source
			string eventMessageWithSource = nofiticationSourceComposer_.AddNotificationSourceToMessage(eventMessage);
			
			eventBaseData.Message = eventMessageWithSource;

			_FillEventRequestBaseData(eventBaseData, eventType);
		}
		
		/// <summary>
		/// An empty store id is logged as an error, but the request is still filled and queued.
		/// </summary>
		private void _FillEventRequestBaseData(NotificationData.EventRequestBaseData requestBaseData, string eventType)
		{
			requestBaseData.KNumber = _GetKNumber();
			requestBaseData.StoreId = NotificationCommon.GetStoreId();
			requestBaseData.Type = eventType;
			requestBaseData.KPEXId = nofiticationSourceComposer_.GetLocalizedSourceName();
			if (string.IsNullOrEmpty(requestBaseData.StoreId))
			{
				log_.LogErr("NotificationCommon.GetStoreId: Store ID is empty. Check SOLRERIO registration of this system (K#{0})", requestBaseData.KNumber);
			}
		}

		/// <summary>
		/// JavaScriptSerializer writes the request's public properties as JSON, and the queue
		/// returns the local id used later to read the reply.
		/// </summary>
		private ServerRequestImmediateResultData _EnqueueEventRequest(NotificationData.EventRequestBaseData requestData, NotificationCommandTemplates.CommandId commandId)
		{
			ServerRequestImmediateResultData rim = new ServerRequestImmediateResultData();
			
			var serializer = new JavaScriptSerializer();
			var message = serializer.Serialize(requestData);

			rim.LocalRequestId = messageQueue_.AddRequestToQueue(message, notificationCommandTemplates_.GetCloudCommand(commandId));

			return rim;
		}
		
		private ServerRequestImmediateResultData _EnqueueStoreConfigurationRequest(StoreConfiguration.StoreConfigurationRequestData requestData, NotificationCommandTemplates.CommandId commandId)
		{
			ServerRequestImmediateResultData rim = new ServerRequestImmediateResultData();
			
			var serializer = new JavaScriptSerializer();
			var message = serializer.Serialize(requestData);
			rim.LocalRequestId = messageQueue_.AddRequestToQueue(message, notificationCommandTemplates_.GetCloudCommand(commandId));
			
			return rim;
		}
		
		/// <summary>
		/// A null number is handled by the ?. call; a name with no number gives "msg (Printer)". If
		/// the name is empty, the number is ignored and the message comes back unchanged.
		/// </summary>
		private string _AppendDeviceNameAndNumber(string message, string deviceName, string deviceNumber)
		{
			string fullDeviceName = null;
			
			if (!string.IsNullOrEmpty(deviceName))
			{
				deviceNumber = deviceNumber?.Trim();
				
				if (string.IsNullOrEmpty(deviceNumber))
				{
					fullDeviceName = deviceName;
				}
				else
				{
					fullDeviceName = string.Format("{0}-{1}", deviceName, deviceNumber);
				}
			}
			
			if (!string.IsNullOrEmpty(fullDeviceName))
			{
				message = string.Format("{0} ({1})", message, fullDeviceName);
			}
			return message;
		}
		
		/// <summary>
		/// An empty or null code leaves the message as it is; otherwise the code is added in
		/// parentheses.
		/// </summary>
		private string _AppendErrorCode(string message, string errorCode)
		{
			if (!string.IsNullOrEmpty(errorCode))
			{
				message = string.Format("{0} ({1})", message, errorCode);
			}
			return message;
		}
	
		private ServerEventResponseData _ParseEventResponse(string response)
		{
			var serializer = new JavaScriptSerializer();
			// JSON objects come back as string-keyed dictionaries, read here through dynamic
			// indexing.
			dynamic serResponse = serializer.DeserializeObject(response);
			
			var result = new ServerEventResponseData();
			// A missing key throws and stops the parse there, so the fields assigned before it
			// keep their values. A reply without "Event" keeps ErrorCode and Message, and
			// ServerEventId keeps its default.
			try
			{
				result.ErrorCode = serResponse["Error"];
				result.Message = serResponse["Message"];
				result.ServerEventId = serResponse["Event"]["EventId"];
			}
			catch (Exception)
			{
				// yeah, we do nothing
			}

			return result;
		}
		
		private StoreConfiguration.StoreConfigurationResponseData _ParseConfigurationResponse(string response)
		{
			var serializer = new JavaScriptSerializer();
			dynamic serResponse = serializer.DeserializeObject(response);
			
			var result = new StoreConfiguration.StoreConfigurationResponseData();
			// Settings read before a failing entry stay in the list, and later entries are
			// dropped.
			try
			{
				result.ErrorCode = serResponse["Error"];
				result.Message = serResponse["Message"];
				result.StoreId = serResponse["StoreConfiguration"]["StoreId"];
				foreach (var evSetting in serResponse["StoreConfiguration"]["EventSettings"])
				{
					StoreConfiguration.EventSetting_t setting = new StoreConfiguration.EventSetting_t();
					setting.EventType = evSetting["EventType"];
					setting.Enabled = evSetting["Enabled"];
					setting.Notify = evSetting["Notify"];
					setting.UserData = evSetting["UserData"];
					// Modified is seconds since the Unix epoch and becomes a UTC DateTime; e.g.
					// 86400 gives 2 January 1970. A setting without it gets null.
					setting.modified = evSetting.ContainsKey("Modified") ? epoch_.AddSeconds(evSetting["Modified"]) : null;
					result.EventSettings.Add(setting);
				}
			}
			catch (Exception)
			{
				// yeah, we do nothing
			}
			
			return result;
		}
		#endregion // helpers

		#region Update cached Help Button State
		/// <summary>
		/// UTC base for the Modified seconds read in _ParseConfigurationResponse.
		/// </summary>
		private static readonly DateTime epoch_ = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		
		/// <summary>
		/// Sends a message to the cloud to get the store configuration, which updates the in-memory cached enable/disable state
		/// of the CALL Help button functionality.
		/// ** NOTE: should not be called from the main GUI thread (blocking) **
		/// </summary>
		private void _UpdateCallForClerkAssistanceNotificationEnabled_Sync()
		{
			// The returned data is dropped; the call is made for its side effect of refreshing the
			// cached help flag.
			GetStoreConfiguration_Sync(out StoreConfiguration.StoreConfigurationResponseData storeConfigurationData);
		}

		/// <summary>
		/// Maps a ClerkEventType to the event type text used in the store configuration.
		/// </summary>
		/// <param name="eventType">The ClerkEventType</param>
		private string _GetEventTypeText(ClerkEventType eventType)
		{
			// Returned for values not covered by the switch, so GetEventTypeSetting looks up an
			// empty EventType.
			var unknownString = "";
			switch (eventType)
			{
				case ClerkEventType.Reboot:
					return ClerkEventTypeString.REBOOT;
				case ClerkEventType.Help:
					return ClerkEventTypeString.HELP;
				case ClerkEventType.Assembly:
					return ClerkEventTypeString.ASSEMBLY;
				case ClerkEventType.ClerkAction:
					return ClerkEventTypeString.CLERK_ACTION;
				case ClerkEventType.Error:
					return ClerkEventTypeString.ERROR;
			}
			return unknownString;
		}

		private void _UpdateCachedCallForClerkAssistanceNotificationEnabled(StoreConfiguration.StoreConfigurationResponseData storeConfigurationData)
		{
			// A null, missing or enabled HELP setting all give true here; only OffForSession and
			// OffPermanently give false.
			cachedCallForClerkAssistanceNotificationEnabled_ = (GetEventTypeSetting_Help(storeConfigurationData)==ClerkHelpMode.On);
		}

		/// <summary>
		/// UserData value that marks HELP as turned off for good, as opposed to only for the
		/// session.
		/// </summary>
		const string USER_DATA_VALUE_HELP_OFF_PERMANENTLY = "Permanently";
		
		public enum NotificationMode : int
		{
			OneNotificationPerProduct,
			OneNotificationPerOrder,
		}

		/// <summary>
		/// Member names double as config key parts and flag names, so renaming a member changes
		/// which config entries are read.
		/// </summary>
		public enum NotificationType : int
		{
			AssemblyRequired = 0,
			PreparationRequired,
			NetToRetailRelease,
			OrderComplete,
		};
	
		/// <summary>
		/// Kept in a field so that the timer, once started, still has a reference and isn't
		/// garbage-collected.
		/// </summary>
		private System.Threading.Timer helpButtonEnabledQueryTimer_;
		private int helpButtonEnabledQueryIntervalInMin_;
		/// <summary>
		/// Counts timer callbacks; only its first two values matter, for moving the timer to the
		/// regular interval.
		/// </summary>
		private int helpButtonEnabledQueryCount_;
		#endregion
	}
	#endregion // public sealed class ClerkNotificationHelper
}
