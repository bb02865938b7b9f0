// Stand-in for the document scanner server's remote object (RemoteDocumentScannerDevice, served by the scanner host over
// .NET remoting): no scanner and no scanner host are here. This object keeps the one lock on the device (a cookie for the
// client that took it) and answers a scan task as a scanner with nothing in its feeder: task started, then the error
// NoPicture. The device's own client (DocumentScanCaptureDevice) reaches it at the address its settings name.
using System;
using Velneto.RetailPlatform.DocumentScanService;

namespace Velneto.RetailPlatform.DocumentScanService
{
	public class RemoteDocumentScannerDevice : MarshalByRefObject
	{
		private readonly object _sync = new object();
		private IClientCallbackSink _lockHolder;
		private string _lockHolderUri;
		private int _cookie = -1, _lastCookie;

		public int Cookie
		{
			get { return _cookie; }
		}

		public string LastScannerDevice { get; private set; }

		public DateTime Ping()
		{
			return DateTime.Now;
		}

		public bool DoInitObject(string privateKey, string valueKey, string deviceName)
		{
			LastScannerDevice = deviceName;
			return true;
		}

		public bool DoInitDevice(ScanParameterInfo parameters)
		{
			return false;
		}

		public RemoteDeviceStatusCode ErrorStatus()
		{
			return RemoteDeviceStatusCode.Unavailable;
		}

		public bool DeviceHealthy()
		{
			return false;
		}

		public void ResetDevice()
		{
		}

		public bool Lock(IClientCallbackSink sink, string clientUri, out int cookie)
		{
			lock (_sync)
			{
				if (null != _lockHolder && clientUri != _lockHolderUri)
				{
					cookie = -1;
					return false;
				}

				_lockHolder = sink;
				_lockHolderUri = clientUri;
				_cookie = ++_lastCookie;
				cookie = _cookie;
				return true;
			}
		}

		public bool LockedByMe(IClientCallbackSink sink, string clientUri)
		{
			lock (_sync)
				return null != _lockHolder && clientUri == _lockHolderUri;
		}

		public bool UnLock(int cookie)
		{
			lock (_sync)
			{
				if (cookie != _cookie)
					return false;
				_lockHolder = null;
				_lockHolderUri = null;
				_cookie = -1;
				return true;
			}
		}

		private IClientCallbackSink Holder(int cookie)
		{
			lock (_sync)
				return cookie == _cookie ? _lockHolder : null;
		}

		public bool StartScanTask(int cookie, ScanParameterInfo parameters)
		{
			IClientCallbackSink sink = Holder(cookie);
			if (null == sink)
				return false;
			sink.OnTaskStarted();
			sink.OnTaskError((int)ErrorCode.NoPicture);
			return true;
		}

		public bool StopScanTask(int cookie)
		{
			return null != Holder(cookie);
		}

		public bool WarmupLamp(int cookie)
		{
			return null != Holder(cookie);
		}

		public bool SetStreakFilter(int cookie, bool enabled)
		{
			return null != Holder(cookie);
		}

		public bool SetStreakAggressiveness(int cookie, int aggressiveness)
		{
			return null != Holder(cookie);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
