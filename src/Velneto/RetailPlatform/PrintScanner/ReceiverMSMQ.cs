/*
 * Listens on this client's status queue, keeping one asynchronous receive pending at a time. Each
 * completed receive starts the next one before OnStatusReceived is raised for the message it read.
 * _lockQueue guards _queue and _receiving across BeginReceivingStatus, the receive callback and
 * Dispose. Once Dispose clears _receiving, no new receive is started.
 */
using System;
using System.Messaging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PrintScanner
{
	/// <summary>
	/// Receives the ScannerServer's status messages (heartbeat, scan start, progress and end) from this client's
	/// message queue and raises OnStatusReceived for each. The queue's path (PrintScanner\client statusqueuepath)
	/// is handed to the server when the client takes the scanner's lock.
	/// </summary>
	public class ReceiverMSMQ : IDisposable
	{
		private const string _CFG_CLIENT_ROOT = "PrintScanner\\client", _CFG_VALUE_STATUS_QUEUE_PATH = "statusqueuepath";
		private const string _DEFAULT_STATUS_QUEUE_PATH = ".\\private$\\printscannerclientstatus";

		private MessageQueue _queue;
		private bool _receiving;
		private readonly object _lockQueue = new object();
		private static ILoggingHelper _log;

		public event EventHandler<ScannerServerStatusEventArgs> OnStatusReceived;

		private static ILoggingHelper Log
		{
			get
			{
				if (null == _log)
					_log = new LoggingHelper("PrintScannerClient");
				return _log;
			}
		}

		/// <summary>
		/// The path is read from configuration on every access. It falls back to a private queue on
		/// the local machine.
		/// </summary>
		public string QueuePath
		{
			get { return Cfg.GetString(_CFG_CLIENT_ROOT, _CFG_VALUE_STATUS_QUEUE_PATH, _DEFAULT_STATUS_QUEUE_PATH); }
		}

		public void BeginReceivingStatus()
		{
			lock (_lockQueue)
			{
				// A second call while already receiving does nothing.
				if (_receiving)
					return;

				try
				{
					// If the queue is missing, it is created with default settings before it is
					// opened.
					if (!MessageQueue.Exists(QueuePath))
						MessageQueue.Create(QueuePath);

					_queue = new MessageQueue(QueuePath);
					// The formatter knows only ScannerServerStatus. A body of any other type fails
					// in EndReceive and is logged in the callback.
					_queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(ScannerServerStatus) });
					_queue.ReceiveCompleted += new ReceiveCompletedEventHandler(Queue_ReceiveCompleted);
					_queue.BeginReceive();
					_receiving = true;
				}
				catch (Exception e)
				{
					Log.LogErr("ReceiverMSMQ.BeginReceivingStatus - the status queue '{0}' cannot be read; no scanner status will be received.{1}{1}{2}", QueuePath, Environment.NewLine, e);
					// After a failure the queue is closed and _receiving stays false, so a later
					// call can try again.
					CloseQueue();
				}
			}
		}

		private void Queue_ReceiveCompleted(object sender, ReceiveCompletedEventArgs e)
		{
			ScannerServerStatus status = null;
			try
			{
				// If the read fails, status stays null: no event is raised, but the next receive
				// is still started below.
				status = (ScannerServerStatus)((MessageQueue)sender).EndReceive(e.AsyncResult).Body;
			}
			catch (Exception ex)
			{
				Log.LogWarn("ReceiverMSMQ - exception reading a status message.{0}{0}{1}", Environment.NewLine, ex);
			}

			lock (_lockQueue)
			{
				// Once Dispose has run, _receiving is false, so the pending receive that completes
				// is not followed by another.
				if (_receiving)
				{
					try
					{
						_queue.BeginReceive();
					}
					catch (Exception ex)
					{
						Log.LogErr("ReceiverMSMQ - exception waiting for the next status message.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}

			// The handler is copied to a local first, so an unsubscribe between the check and the
			// call cannot null it. It is raised outside the lock, so a slow handler does not hold
			// up Dispose.
			EventHandler<ScannerServerStatusEventArgs> handler = OnStatusReceived;
			if (null != status && null != handler)
			{
				ScannerServerStatusEventArgs args = new ScannerServerStatusEventArgs();
				args.Status = status;
				handler(this, args);
			}
		}

		private void CloseQueue()
		{
			_receiving = false;
			if (null != _queue)
			{
				// A new delegate for the same method compares equal to the one added, so this
				// detaches the handler.
				_queue.ReceiveCompleted -= new ReceiveCompletedEventHandler(Queue_ReceiveCompleted);
				_queue.Close();
				_queue.Dispose();
				_queue = null;
			}
		}

		public void Dispose()
		{
			lock (_lockQueue)
			{
				CloseQueue();
			}
		}
	}
}
