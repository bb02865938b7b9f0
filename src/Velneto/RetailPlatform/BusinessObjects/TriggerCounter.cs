namespace Velneto.RetailPlatform.BusinessObjects
{
	using System;
	using System.Threading;
	using System.Security.Principal;
	using System.Security.AccessControl;

	/// <summary>
	/// provides for the incrementing of inter-process trigger sequence; methods are thread-safe.
	/// </summary>
	public class TriggerCounter
	{
		public TriggerCounter(string counterName)
		{
			m_triggerCounter = new Semaphore(0, TriggerCounter.MAX_COUNT, counterName);
		}

		public int Increment()
		{
			// Lock so no one else can update the count while we are setting it
			lock (m_triggerCounter)
			{
				try
				{
					// Return new count after releasing (incrementing) the Semaphore
					return m_triggerCounter.Release() + 1;
				}
				catch (Exception)
				{
					return 0;
				}
			}
		}

		public int Count
		{
			get
			{
				try
				{
					int count = m_triggerCounter.Release();
					// If we counted off a release (resource), then wait on this resource so we are not out of sync
					if (count >= 0) m_triggerCounter.WaitOne();
					return count;
				}
				catch (Exception)
				{
					return 0;
				}
			}
		}

		/// <summary> Maximum value for the semaphore counter.
		/// </summary>
		private const int MAX_COUNT = 32767;

		private Semaphore m_triggerCounter = null;
	}
}
