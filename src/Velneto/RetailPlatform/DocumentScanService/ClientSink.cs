/*
 * Receives scan callbacks through IClientCallbackSink and passes each one unchanged to the capture
 * device given at construction; as a MarshalByRefObject, remoting callers reach it by reference.
 */
using System;

namespace Velneto.RetailPlatform.DocumentScanService
{
	public class ClientSink : MarshalByRefObject, IClientCallbackSink
	{
		public ClientSink(DocumentScanCaptureDevice cd)
		{
			this.mDevice = cd;
		}

		public void OnPageEnded(string filename)
		{
			this.mDevice.OnPageEnded(filename);
		}

		public void OnTaskEnded()
		{
			this.mDevice.OnTaskEnded();
		}

		public void OnTaskError(int error)
		{
			this.mDevice.OnTaskError(error);
		}

		public void OnTaskStarted()
		{
			this.mDevice.OnTaskStarted();
		}

		public bool OnPing(string msg)
		{
			return this.mDevice.OnPing(msg);
		}

		/// <summary>
		/// A null lease means remoting never expires this sink, so callbacks keep arriving however
		/// long a scan runs.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		private DocumentScanCaptureDevice mDevice;
	}
}
