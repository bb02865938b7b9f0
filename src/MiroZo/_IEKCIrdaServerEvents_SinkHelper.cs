/*
 * Receives the component's events by implementing _IEKCIrdaServerEvents and passing each call to
 * its matching public delegate field. Subscribers set the fields they need.
 * ClassInterfaceType.None means COM sees only the event interface on this object.
 */
using System.Runtime.InteropServices;

namespace MiroZo
{
	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _IEKCIrdaServerEvents_SinkHelper : _IEKCIrdaServerEvents
	{
		public _IEKCIrdaServerEvents_ObjectReceiveRequestEventHandler m_ObjectReceiveRequestDelegate;

		public _IEKCIrdaServerEvents_ObjTransferProgressUpdateEventHandler m_ObjTransferProgressUpdateDelegate;

		public _IEKCIrdaServerEvents_ObjTransferCompleteEventHandler m_ObjTransferCompleteDelegate;

		public _IEKCIrdaServerEvents_ObjReceiveRequestErrorEventHandler m_ObjReceiveRequestErrorDelegate;

		public _IEKCIrdaServerEvents_DevicesDetectedEventHandler m_DevicesDetectedDelegate;

		/// <summary>
		/// This class only sets it to zero; it is public so outside code can store an integer with
		/// the sink.
		/// </summary>
		public int m_dwCookie;

		public void ObjectReceiveRequest(string ObjectName)
		{
			// With no handler assigned, the event is dropped instead of throwing; the four methods
			// below do the same.
			if (m_ObjectReceiveRequestDelegate != null)
			{
				m_ObjectReceiveRequestDelegate(ObjectName);
			}
		}

		public void ObjTransferProgressUpdate(string ObjectName, int BytesComplete)
		{
			if (m_ObjTransferProgressUpdateDelegate != null)
			{
				m_ObjTransferProgressUpdateDelegate(ObjectName, BytesComplete);
			}
		}

		public void ObjTransferComplete(string ObjectName)
		{
			if (m_ObjTransferCompleteDelegate != null)
			{
				m_ObjTransferCompleteDelegate(ObjectName);
			}
		}

		public void ObjReceiveRequestError(int StatusCode)
		{
			if (m_ObjReceiveRequestErrorDelegate != null)
			{
				m_ObjReceiveRequestErrorDelegate(StatusCode);
			}
		}

		public void DevicesDetected(object devices)
		{
			if (m_DevicesDetectedDelegate != null)
			{
				m_DevicesDetectedDelegate(devices);
			}
		}

		/// <summary>
		/// Internal, so only this assembly creates sinks; each event is ignored until its delegate
		/// is set.
		/// </summary>
		internal _IEKCIrdaServerEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_ObjectReceiveRequestDelegate = null;
			m_ObjTransferProgressUpdateDelegate = null;
			m_ObjTransferCompleteDelegate = null;
			m_ObjReceiveRequestErrorDelegate = null;
			m_DevicesDetectedDelegate = null;
		}
	}
}
