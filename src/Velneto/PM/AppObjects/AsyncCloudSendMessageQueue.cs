/*
 * Queues outgoing cloud notification requests and sends them from one background thread, retrying
 * failed sends on a timer. Callers add a request string and command, get back a local id, and can
 * later look up the server's reply by that id in the result sink. The constructor reads the URL
 * and retry settings from configuration and starts the sender thread at once. The pending list is
 * shared between callers and the sender and is accessed under queuedRequestMutex_, while attempt
 * times and responses are written by the sender thread. StopThread sets an abort flag and waits
 * for the loop to end.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    internal class AsyncCloudSendMessageQueue
    {
        /// <summary>
        /// One pending request plus its send timing; kept in the queue until it is sent
        /// successfully or times out.
        /// </summary>
        public class RequestQueueData
        {
            public int localRequestId;
            public string requestString;
            public NotificationCommandTemplates.CloudCommand cloudCommand;
            /// <summary>
            /// TickCount at creation; used to measure the total retry window.
            /// </summary>
            public int timeAdded;
            /// <summary>
            /// Zero means no attempt has been made yet (matches NOT_YET_SENT); any other value is
            /// the TickCount of the last attempt.
            /// </summary>
            public int lastAttemptTime;

            /// <summary>
            /// Set from the server reply on success, or to an error response with code -1 when the
            /// send throws.
            /// </summary>
            public string serverResponse_;

            internal RequestQueueData(int _localRequestId, string _requestString, NotificationCommandTemplates.CloudCommand _cloudCommand)
            {
                localRequestId = _localRequestId;
                requestString = _requestString;
                cloudCommand = _cloudCommand;

                timeAdded = Environment.TickCount;
                lastAttemptTime = 0;
            }

            /// <summary>
            /// TickCount can legitimately be 0, so it is bumped to 1 to keep 0 reserved as the
            /// never-attempted marker.
            /// </summary>
            internal void UpdateAttemptTime()
            {
                lastAttemptTime = Environment.TickCount;
                if (lastAttemptTime == 0)
                    ++lastAttemptTime;
            }
        }

        private LoggingHelper log_;
        private const int NOT_YET_SENT = 0;
        /// <summary>
        /// Incremented before use, so the first request gets id 112.
        /// </summary>
        private int lastLocalRequestId_ = 111;
        private int NUMBER_OF_REQUEST_RESULTS_TO_KEEP;
        private int MIN_TIME_BETWEEN_RETRIES_IN_MS;
        private int MAX_RETRY_TIME_IN_MS;

        private object queuedRequestMutex_ = new object();
        private List<RequestQueueData> queuedRequests_ = new List<RequestQueueData>();

        private MobileAppCloudCommunication cloudCommunicator_;
        private bool mustAbort_ = false;

        private RequestResultSink requestResults_;

        private System.Threading.Thread senderThread_;

        public AsyncCloudSendMessageQueue()
        {
            log_ = new LoggingHelper("ClerkNotification");

            string appName = "KAClerkApp";
            string appToken = "<APP_TOKEN>";
            string mode = NotificationCommon.GetMode();
            string protocol = Cfg.GetString("ClerkNotificationService\\base_url\\" + mode, "protocol");
            string baseURL = protocol + Cfg.GetString("ClerkNotificationService\\base_url\\" + mode, "domain");

            NUMBER_OF_REQUEST_RESULTS_TO_KEEP = Cfg.GetInt("ClerkNotificationService\\sender_queue_params", "NUMBER_OF_REQUEST_RESULTS_TO_KEEP", 10);
            MIN_TIME_BETWEEN_RETRIES_IN_MS = Cfg.GetInt("ClerkNotificationService\\sender_queue_params", "MIN_TIME_BETWEEN_RETRIES_IN_MS", 10000);
            MAX_RETRY_TIME_IN_MS = Cfg.GetInt("ClerkNotificationService\\sender_queue_params", "MAX_RETRY_TIME_IN_MS", 600000);

            requestResults_ = new RequestResultSink(NUMBER_OF_REQUEST_RESULTS_TO_KEEP);

            cloudCommunicator_ = new MobileAppCloudCommunication(appName, appToken, baseURL);
            senderThread_ = new System.Threading.Thread(new ThreadStart(SenderLoop));

            senderThread_.Start();
        }

        /// <summary>
        /// Safe to call from any thread: the id comes from an atomic increment and the add is
        /// locked. The returned id is the key for GetServerResponse.
        /// </summary>
        public int AddRequestToQueue(String requestString, NotificationCommandTemplates.CloudCommand cloudCommand)
        {
            log_.LogInfo(String.Format("AsyncCloudSendMessageQueue.AddRequestToQueue: " +
                "Adding new request to queue: Command:{0} Request:{1}", cloudCommand.commandId.ToString(), requestString));

            int newRequestId = System.Threading.Interlocked.Increment(ref lastLocalRequestId_);
            var newRequestData = new RequestQueueData(newRequestId, requestString, cloudCommand);

            lock (queuedRequestMutex_)
            {
                queuedRequests_.Add(newRequestData);
            }
            return newRequestId;
        }

        public String GetServerResponse(int localRequestId)
        {
            return requestResults_.GetServerResponse(localRequestId);
        }

        /// <summary>
        /// The loop checks the flag once per pass, so Join can wait for in-flight sends plus up to
        /// one 1-second sleep.
        /// </summary>
        public void StopThread()
        {
            mustAbort_ = true;
            senderThread_.Join();
        }

        private void SenderLoop()
        {
            try
            {
                var requestIdsSent = new List<int>();
                while (!mustAbort_)
                {
                    List<RequestQueueData> queuedRequestsCopy;

                    lock (queuedRequestMutex_)
                    {
                        // Sending works on a snapshot so network calls happen outside the lock;
                        // requests added mid-pass are picked up on the next pass.
                        queuedRequestsCopy = new List<RequestQueueData>(queuedRequests_);
                    }

                    requestIdsSent.Clear();
                    foreach (RequestQueueData eventQueueData in queuedRequestsCopy)
                    {
                        try
                        {
                            // The throttle and timeout checks apply only after at least one
                            // attempt, so a new request is sent on its first pass.
                            if (eventQueueData.lastAttemptTime != 0)
                            {
                                // Int subtraction of TickCount values still gives the right
                                // elapsed time across the TickCount wrap.
                                if (Environment.TickCount - eventQueueData.lastAttemptTime < MIN_TIME_BETWEEN_RETRIES_IN_MS)
                                {
                                    continue;
                                }
                                else if (Environment.TickCount - eventQueueData.timeAdded > MAX_RETRY_TIME_IN_MS)
                                {
                                    requestIdsSent.Add(eventQueueData.localRequestId);

                                    log_.LogErr("AsyncCloudSendMessageQueue.SenderLoop: Removing clerk notification event from sender queue due to too many failed attempts (timeout):\n" +
                                        eventQueueData.requestString);

                                    continue;
                                }
                            }

                            // Stamped before sending, so a send that throws still waits out the
                            // retry gap.
                            eventQueueData.UpdateAttemptTime();

                            eventQueueData.serverResponse_ = cloudCommunicator_.SendRequestAndGetResponse(
                                eventQueueData.cloudCommand, eventQueueData.requestString);

                            requestResults_.AddResult(eventQueueData);
                            requestIdsSent.Add(eventQueueData.localRequestId);

                            log_.LogInfo("AsyncCloudSendMessageQueue.SenderLoop: Successfully sent clerk notification event:\n" +
                                eventQueueData.requestString);
                        }
                        catch (System.Exception ex)
                        {
                            // The request stays in the queue and is retried on a later pass.
                            eventQueueData.serverResponse_ = NotificationCommon.BuildErrorResponse(-1, ex.ToString());
                        }
                    }

                    if (requestIdsSent.Count > 0)
                    {
                        lock (queuedRequestMutex_)
                        {
                            // Removal is by id, not by position, because callers may have appended
                            // entries since the snapshot was taken.
                            queuedRequests_.RemoveAll(eventQueueData => requestIdsSent.Contains(eventQueueData.localRequestId));
                        }
                    }
                    Thread.Sleep(1000);
                }
            }
            catch (System.Exception e)
            {
                if (this.log_ != null)
                {
                    this.log_.LogErr("BACKGROUND THREAD - SenderLoop - Exception Thrown: ", System.Environment.NewLine, e);
                }
            }
        }

        private void _RemoveFirstEventInQueue()
        {
            lock (queuedRequestMutex_)
            {
                queuedRequests_.RemoveAt(0);
            }
        }
    }

    public class ServerRequestImmediateResultData
    {
        public int LocalRequestId;
    }

    public class ServerEventResponseData
    {
        public int ErrorCode;
        public string Message;
        public string ServerEventId;
    }
}
