namespace Velneto.RetailPlatform.BusinessObjects
{
	using System;

	using System.Threading;
	using System.Security.Principal;
	using System.Security.AccessControl;

	/// <summary>
	/// Provides thread locking for inter-process triggers
	/// </summary>
	public class TriggerLock
	{
		public TriggerLock(string triggerLockName)
		{
			// Need these to define permissions for everyone in term of accessing the mutex. Check out:
			// http://msdn.microsoft.com/en-us/library/system.threading.mutex.mutex(VS.80).aspx
			//
			// Specifically, we need:
			//	- Mutex.Modify, so WaitOne() and ReleaseMutex() calls are allowed
			//	- Mutex.ReadPermission, because it's needed if you want to check access
			//	- Mutex.Synchronize, to use the mutex
			SecurityIdentifier everyoneName = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
			MutexAccessRule mutexRule = new MutexAccessRule(everyoneName, MutexRights.Modify | MutexRights.ReadPermissions | MutexRights.Synchronize, AccessControlType.Allow);
			MutexSecurity mutexSecurity = new MutexSecurity();
			mutexSecurity.AddAccessRule(mutexRule);

			bool createdNew = false;
			m_triggerIPLock = new Mutex(false, triggerLockName, out createdNew, mutexSecurity);
		}

		public void Lock()
		{
			try
			{
				m_triggerIPLock.WaitOne();
			}
			catch (Exception){}
		}

		public void Unlock()
		{
			try
			{
				m_triggerIPLock.ReleaseMutex();
			}
			catch (Exception){}
		}

		private Mutex m_triggerIPLock = null;
	}
}
