namespace Velneto.RetailPlatform.BusinessObjects
{
	using System;
	using System.Threading;
	using System.Collections.Specialized;
	using System.Security.AccessControl;
	using System.Security.Principal;

	/// <summary>
	/// This class is used to communicate between processes
	/// by the use of a named event.
	/// </summary>
	public class InterProcessTrigger : IInterProcessTrigger
	{
		/// <summary>
		/// Constructor, only initialize the trigger names.
		/// </summary>
		/// <param name="TriggerBaseName"></param>
		public InterProcessTrigger(string triggerBaseName)
		{
			m_triggerName = new TriggerName(triggerBaseName);
			m_triggerLock = new TriggerLock(triggerBaseName + "IPTLock");
			m_triggerLocal = new EventWaitHandle(false, EventResetMode.ManualReset);
			m_triggerThreadStarted = new EventWaitHandle(false, EventResetMode.ManualReset);
			m_triggerThreadExited = new EventWaitHandle(false, EventResetMode.ManualReset);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~InterProcessTrigger()
		{
		}

		public bool IgnoreMyOwnTrigger
		{
			get
			{
				return m_ignoreMyOwnTrigger;
			}
			set
			{
				m_ignoreMyOwnTrigger = value;
			}
		}

		public bool TriggerThreadIsBackground
		{
			get
			{
				return m_threadIsBackground;
			}
			set
			{
				m_threadIsBackground = value;
			}
		}

		/// <summary>
		/// Return true if watching an inter-process trigger.
		/// </summary>
		public bool IsStarted
		{
			get
			{
				return m_started;
			}
		}
		/// <summary>
		/// Start waiting on the named trigger, calling the provided handler.
		/// </summary>
		public bool Start(TriggerHandler clientHandler)
		{
			// Already started, returning true.
			if (m_started)
				return true;

			m_clientHandler = clientHandler;

			m_triggerLock.Lock();

			bool createNew;

			try
			{
				// Establish Inter-Process Trigger to handle (current) name
				m_triggerIPNameToHandle = m_triggerName.CurrentName;
				m_triggerIPToHandle = new EventWaitHandle(false, EventResetMode.ManualReset, m_triggerIPNameToHandle, out createNew);

				// Ready now to receive trigger, so start watch thread for IPTrigger
				Thread triggerThread = new Thread(new ThreadStart(InterProcessTriggerHandler));
				triggerThread.Name = m_triggerBaseName + "IPTThread";
				triggerThread.IsBackground = m_threadIsBackground; // default true
				m_triggerThreadExited.Reset();
				triggerThread.Start();
				m_triggerThreadStarted.WaitOne();
				m_started = true;
			}
			catch (Exception)
			{
				// Doesn't matter what happened, report as unable to start
				m_triggerIPToHandle = null;
				m_clientHandler = null;
			}

			m_triggerLock.Unlock();

			return m_started;
		}

		/// <summary>
		/// Send an inter-process trigger, which will be received by every started trigger with the same name.
		/// This is "local" to this machine only.
		/// </summary>
		public void SendTrigger()
		{
			// Nothing to send if not started
			if (!m_started)
				return;

			m_triggerLock.Lock();

			bool createNew;

			string triggerIPNameToSend = m_triggerName.CurrentName;

			// Remember name of Inter-Process Trigger we are sending if set to ignore our own
			if (m_clientHandler != null && m_ignoreMyOwnTrigger)
				m_triggerIPNamesToIgnore[triggerIPNameToSend] = triggerIPNameToSend;

			EventWaitHandle IPToSend = new EventWaitHandle(false, EventResetMode.ManualReset, triggerIPNameToSend, out createNew);

			// Send Inter-Process Trigger message
			IPToSend.Set();

			// Get new Inter-Process Trigger to handle for next time
			triggerIPNameToSend = m_triggerName.NewName;

			m_triggerLock.Unlock();
		}

		/// <summary>
		/// Stop receiving inter-process triggers.
		/// </summary>
		public bool Stop()
		{
			// If not started, then we already stopped
			if (!m_started)
				return true;

			// Setting this will indicate not to send this trigger missed notice to our client.
			m_started = false;

			// Tell Trigger thread to stop
			bool setOK = m_triggerLocal.Set();

			// If we couldn't "Set", then the Trigger thread has in fact apparently exited already.
			if (!setOK)
				return false;

			// Wait for trigger thread to receive trigger and exit; don't wait more than 5 seconds.
			m_triggerThreadExited.WaitOne(5000, true);

			return true;
		}

		/// <summary>
		/// Thread method waiting for either the local stop event or the inter-process trigger.
		/// </summary>
		private void InterProcessTriggerHandler()
		{
			// Let Start() know the thread is running
			m_triggerThreadStarted.Set();

			while (true)
			{
				int signaled = WaitHandle.WaitAny(new WaitHandle[] { m_triggerLocal, m_triggerIPToHandle });

				// Local event means stop
				if (signaled == 0)
					break;

				if (signaled == 1)
				{
					Logger.LogDebug(String.Format("Received trigger {0}", m_triggerIPNameToHandle));

					// Skip our own trigger, otherwise notify the client
					m_triggerLock.Lock();
					bool ignoreThis = m_triggerIPNamesToIgnore.Contains(m_triggerIPNameToHandle);
					if (ignoreThis)
						m_triggerIPNamesToIgnore.Remove(m_triggerIPNameToHandle);
					m_triggerLock.Unlock();
					if (!ignoreThis && m_clientHandler != null)
					{
						try
						{
							m_clientHandler();
						}
						catch
						{
						}
					}

					try
					{
						// Watch the next Inter-Process Trigger in sequence
						m_triggerIPNameToHandle = m_triggerName.NextName(m_triggerIPNameToHandle);
						bool createNew;
						m_triggerIPToHandle = new EventWaitHandle(false, EventResetMode.ManualReset, m_triggerIPNameToHandle, out createNew);
					}
					catch (Exception e)
					{
						Logger.LogWarning("InterProcess trigger encountered an error; this may occur if this system or the one we are communicating with is being shut down.  Exception:" + e.ToString());
					}
				}
			}

			m_triggerLock.Lock();
			m_triggerIPNamesToIgnore.Clear();
			m_triggerLock.Unlock();
			m_triggerIPToHandle = null;
			m_triggerLocal.Reset();
			m_triggerThreadStarted.Reset();
			m_clientHandler = null;
			m_started = false;
			m_triggerThreadExited.Set();
			Logger.LogDebug("Trigger Thread exited");
		}

		/// <summary>
		/// Delegate for processing trigger
		/// </summary>
		public delegate void TriggerHandler();

		// For ignoring our own IP Trigger
		private HybridDictionary m_triggerIPNamesToIgnore = new HybridDictionary();

		// Thread safety
		TriggerLock m_triggerLock = null;

		// Used for generating unique names for Inter-Process Triggers
		TriggerName m_triggerName = null;

		private string m_triggerIPNameToHandle;	// name of IPEvent handling/listening for now

		private bool m_started = false;

		private bool m_threadIsBackground = true;

		private bool m_ignoreMyOwnTrigger = true;

		private string m_triggerBaseName = null;

		// Process Event used to tell our own process to quit.
		EventWaitHandle m_triggerLocal = null;

		// Event used to see the trigger thread has started.
		EventWaitHandle m_triggerThreadStarted = null;

		// Event used to see the trigger thread has actually exited.
		EventWaitHandle m_triggerThreadExited = null;

		/// <summary>
		/// Triggers are used with Inter-Process communications.
		/// </summary>
		EventWaitHandle m_triggerIPToHandle = null;

		/// <summary>
		/// Client handler to be invoked upon receiving an Inter-Process Trigger
		/// </summary>
		TriggerHandler m_clientHandler = null;
	}
}
