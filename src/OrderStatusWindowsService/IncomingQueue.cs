/*
 * Drains an MSMQ queue of order status messages, uploading each one and removing it from the queue
 * only after the upload succeeds or fails in a way not worth retrying. Start opens the queue, arms
 * an asynchronous peek whose completion wakes a background worker, and starts that worker. Stop
 * disposes the queue under _lockQueue, so the worker's next check finds it null and leaves its
 * loop. The worker peeks rather than receives, so a failed upload leaves the message at the head;
 * a 30-second timer then wakes the worker to retry that same message.
 */
using Velneto.RetailPlatform.Instrumentation;
using OrderStatusService;
using System;
using System.Messaging;
using System.Net;
using System.Threading;

namespace OrderStatusWindowsService
{
    public class IncomingQueue
    {
        private const string _CFG_QUEUED_FILES_DIRECTORY = "QueuedFilesDirectory";

        private ITraceLoggingHelper _log = null;
        /// <summary>
        /// Set by the peek completion handler, the retry timer and Stop; the worker blocks on it
        /// while the queue is empty.
        /// </summary>
        private AutoResetEvent _waitTrigger = new AutoResetEvent(false);
        /// <summary>
        /// The worker blocks on this after a failed upload; only the retry timer and Stop set it.
        /// </summary>
        private AutoResetEvent _retryTrigger = new AutoResetEvent(false);
        private MessageQueue _incomingMsmq = null;

        private Thread _workThread = null;
        /// <summary>
        /// Guards _incomingMsmq so Stop cannot dispose the queue while the worker or the peek
        /// handler is using it.
        /// </summary>
        private object _lockQueue = new object();

        private Timer _retryTimer = null;
        private object _lockTimer = new object();

        public void Start()
        {
            // Tears down any earlier queue, handler and worker, so calling Start twice does not
            // leave two workers running.
            Stop();

            // initialize the incoming message msmq
            _incomingMsmq = OrderStatusMessage.GetQueue(true);
            BeginPeek();

            _workThread = new Thread(DoWork);
            // Background, so the thread does not keep the process alive if Stop is never called.
            _workThread.IsBackground = true;
            _workThread.Start();
        }

        public void Stop()
        {
            lock (_lockQueue)
            {
                if (_incomingMsmq != null)
                {
                    _incomingMsmq.PeekCompleted -= new PeekCompletedEventHandler(PeekCompletedHandler);
                    _incomingMsmq.Dispose();
                    _incomingMsmq = null;
                }
            }

            if (_workThread != null)
            {
                // signal the wait trigger so the thread stops waiting for messages and leaves the loop
                _waitTrigger.Set();
                // Both triggers are set because the worker may be blocked on either one; once it
                // wakes, it loops back, sees the null queue and breaks. The sleep gives it time to
                // do so, since the thread is never joined.
                _retryTrigger.Set();
                Thread.Sleep(500);

                // don't call Abort on the thread, it stops on its own once the queue is gone
                _workThread = null;
            }

            StopRetryTimer();
        }

        private ITraceLoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new SimpleTraceLoggingHelper("IQ");
                }
                return _log;
            }
        }

        private void StartRetryTimer()
        {
            lock (_lockTimer)
            {
                // Only one timer exists at a time, so repeated upload failures do not stack up
                // timers.
                if (_retryTimer != null)
                {
                    return;
                }

                Log.LogDebug("StartRetryTimer - starting timer.");
                // First fires after 30 s and then every 30 s until StopRetryTimer disposes it,
                // waking the worker whether it waits for new messages or for a retry.
                _retryTimer = new Timer((object notUsed) =>
                {
                    _waitTrigger.Set();
                    _retryTrigger.Set();
                }, null, 30000, 30000);
            }
        }

        private void StopRetryTimer()
        {
            lock (_lockTimer)
            {
                if (_retryTimer == null)
                {
                    return;
                }

                Log.LogDebug("StopRetryTimer - stopping timer.");
                _retryTimer.Dispose();
                _retryTimer = null;
            }
        }

        private void DoWork()
        {
            IOrderStatusMessage message = null;

            do
            {
                // get the next message
                message = null;

                // The lock covers only the peek and deserialize, so a slow upload does not block
                // Stop.
                lock (_lockQueue)
                {
                    if (_incomingMsmq == null)
                    {
                        break;
                    }

                    message = GetNextMessageFromQueue();
                }

                if (message == null)
                {
                    _waitTrigger.WaitOne();
                    continue;
                }

                // The failed message is still at the head, so after the timer fires the loop peeks
                // and uploads it again.
                if (!UploadMessage(message))
                {
                    // wait for the retry timer before uploading the message again
                    _retryTrigger.WaitOne();
                }
            } while (true);
        }

        private IOrderStatusMessage GetNextMessageFromQueue()
        {
            OrderStatusMessage message = null;
            try
            {
                // On an empty queue this throws MessageQueueException with IOTimeout after 100 ms,
                // which makes the method return null.
                Message msg = _incomingMsmq.Peek(new TimeSpan(0, 0, 0, 0, 100));
                msg.Formatter = new BinaryMessageFormatter();
                string messageBody = "";
                // The body is read as raw text and deserialized as XML; the formatter set above is
                // not used to read it.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(msg.BodyStream))
                {
                    messageBody = sr.ReadToEnd();
                }

                Log.LogDebug("GetNextMessageFromQueue - status message.{0}{1}", Environment.NewLine, messageBody);
                using (System.IO.StringReader sr = new System.IO.StringReader(messageBody))
                {
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(OrderStatusMessage));
                    message = (OrderStatusMessage)x.Deserialize(sr);
                }
            }
            catch (MessageQueueException msmqEx)
            {
                // Any other MSMQ error, or any failure to parse the body, removes the head message
                // so that one unreadable message cannot block the queue forever.
                if (msmqEx.MessageQueueErrorCode != MessageQueueErrorCode.IOTimeout)
                {
                    Log.LogErr("GetNextMessageFromQueue - MessageQueueException peeking the message body from the MSMQ. Removing the message from the MSMQ. {0}", msmqEx);
                    _incomingMsmq.Receive();
                }
                else
                {
                    Log.LogDebug("GetNextMessageFromQueue - no more messages in the queue.");
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("GetNextMessageFromQueue - exception peeking the message body from the MSMQ. Removing the message from the MSMQ. {0}", ex);
                _incomingMsmq.Receive();
            }

            return message;
        }

        private bool UploadMessage(IOrderStatusMessage message)
        {
            // Starts true, so an exception other than WebException thrown by Upload leaves it true
            // and the message is dropped.
            bool removeMessage = true;
            try
            {
                removeMessage = ((IOrderStatusMessageNetwork)message).Upload();
            }
            catch (WebException webEx)
            {
                Log.LogErr("UploadStatusFileToServer - WebException uploading the status message. {0}", webEx);
                removeMessage = false;
                // HTTP 408, 500, 503 and 504 count as temporary and are retried; any other status,
                // such as 400, drops the message. WebExceptions that are not protocol errors, such
                // as connection failures, stay false and are retried.
                if (webEx.Status == WebExceptionStatus.ProtocolError)
                {
                    switch ((webEx.Response as HttpWebResponse).StatusCode)
                    {
                        case HttpStatusCode.RequestTimeout:
                        case HttpStatusCode.InternalServerError:
                        case HttpStatusCode.ServiceUnavailable:
                        case HttpStatusCode.GatewayTimeout:
                            removeMessage = false;
                            break;
                        default:
                            removeMessage = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("UploadStatusFileToServer - Exception uploading the status message. {0}", ex);
            }

            if (removeMessage)
            {
                Log.LogInfo("UploadStatusFileToServer - uploaded status message.");
                lock (_lockQueue)
                {
                    // Stop may have disposed the queue during the upload, and then there is
                    // nothing to receive.
                    if (_incomingMsmq != null)
                    {
                        _incomingMsmq.Receive();
                    }
                }
            }
            else
            {
                Log.LogWarn("UploadStatusFileToServer - failed to upload status message.");
                StartRetryTimer();
            }
            return removeMessage;
        }

        private void PeekCompletedHandler(object source, PeekCompletedEventArgs args)
        {
            // The handler can still run after Stop has cleared the queue.
            if (_incomingMsmq == null)
            {
                return;
            }

            lock (_lockQueue)
            {
                // EndPeek is followed by BeginPeek under the lock, so each completed peek wakes
                // the worker and re-arms the next peek before Stop can dispose the queue.
                _incomingMsmq.EndPeek(args.AsyncResult);
                _waitTrigger.Set();
                _incomingMsmq.BeginPeek();
            }
        }

        private void BeginPeek()
        {
            // Removing the handler before adding it keeps exactly one subscription.
            _incomingMsmq.PeekCompleted -= new PeekCompletedEventHandler(PeekCompletedHandler);
            _incomingMsmq.PeekCompleted += new PeekCompletedEventHandler(PeekCompletedHandler);
            _incomingMsmq.BeginPeek();
        }
    }
}
