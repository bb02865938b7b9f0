/*
 * Downloads a file over HTTP into a local file, either blocking in Download or through chained
 * asynchronous callbacks that report through events. The asynchronous chain is AsyncDownload, then
 * RespCallback, then ReadCallBack repeating until the stream ends. Both paths size their buffer
 * between BufferSizeMin and BufferSizeMax from the response's content length. The asynchronous
 * path passes a RequestState object to every callback and guards each pending step with a
 * thread-pool wait of DefaultTimeout. When a transfer ends, fails or times out, CloseEmUp closes
 * the response stream and the output file. Callers set Url and DownloadedFile and subscribe to
 * events before starting; the virtual Raise methods let subclasses act before subscribers are
 * notified.
 */
using System;
using System.IO;
using System.Net;
using System.Messaging;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Provided a class helper to download a file from the RBM server
	/// </summary>
	public class WebDownloadHelper
	{
		public WebDownloadHelper()
		{
		}
		/// <summary>
		/// 30 * 1000 = 30000 ms. It is the read/write timeout in Download and the wait limit for
		/// each asynchronous step.
		/// </summary>
		private int readWriteTimeout = 30 * 1000; // Value is in Miliseconds.

		private string url;
		public string Url
		{
			get
			{
				return url;
			}
			set
			{
				url = value;
			}
		}
		private string downloadedFile;
		public string DownloadedFile
		{
			get
			{
				return downloadedFile;
			}
			set
			{
				downloadedFile = value;
			}
		}

		private int bufferSizeMax;
		public int BufferSizeMax
		{
			get
			{
				return bufferSizeMax;
			}
			set
			{
				bufferSizeMax = value;
			}
		}
		private int bufferSizeMin;
		public int BufferSizeMin
		{
			get
			{
				return bufferSizeMin;
			}
			set
			{
				bufferSizeMin = value;
			}
		}

		public int DefaultTimeout
		{
			get
			{
				return readWriteTimeout;
			}
			set
			{
				readWriteTimeout = value;
			}
		}

		public delegate void TransferCompleteEventHandler(Object sender, WebDownloadEventArgs a );
		public delegate void TransferErrorEventHandler(Object sender, WebDownloadEventArgs a );
		public delegate void TransferStartedEventHandler(Object sender, WebDownloadEventArgs a );
		public delegate void WebDownloadEventHandler(Object sender, WebDownloadEventArgs a );
		public event WebDownloadEventHandler ProgressEvent;  
		public event WebDownloadEventHandler TransferStartedEvent;  
		public event WebDownloadEventHandler TransferCompleteEvent;  
		public event WebDownloadEventHandler TransferErrorEvent;

		/// <summary>
		/// Falls back to Url when filename is null. Returns false if the request or response fails,
		/// and true once the stream has been read to its end.
		/// </summary>
		public bool Download(string filename)
		{
			bool status = false;
			if(filename == null)
				filename = Url;
			// Opened before the try, so an invalid DownloadedFile path throws out of this method.
			FileStream fs = new FileStream(DownloadedFile, FileMode.OpenOrCreate);
			int bytesRead = 0;
			HttpWebRequest wr = null;
			HttpWebResponse ws = null;
			Stream responseStream = null;

			try
			{
				wr = (HttpWebRequest)WebRequest.Create(filename);
				wr.ReadWriteTimeout = DefaultTimeout;
				ws = (HttpWebResponse)wr.GetResponse();
				responseStream = ws.GetResponseStream();
			}
			catch(Exception)
			{
				Console.WriteLine("Could not access Server or file does not exist: " + Url);
				if(fs != null)
				{
					fs.Close();
				}
				return status;
			}

			try
			{
				// With bounds 8192 and 65536, a length of 20000 gives a 20000-byte buffer, 100000
				// gives 65536 and 4000 gives 8192. An unknown length of -1 keeps the minimum.
				int xferSize = (int)ws.ContentLength;
				int bufferSize = BufferSizeMin;
				if(xferSize > bufferSize)
					bufferSize = (xferSize > BufferSizeMax) ? BufferSizeMax : xferSize;
				byte[] buffer = new byte[bufferSize];
				int bytes = 0;
				Console.WriteLine("Download about to start.  Size of file estimated at " + xferSize.ToString() + ".  Downloading in " +  bufferSize + " Byte chunks");
				bool got25 = false;
				bool got50 = false;
				bool got75 = false;
				while((bytes = responseStream.Read(buffer, 0, buffer.Length)) != 0)
				{
					fs.Write(buffer, 0, bytes);
					bytesRead += bytes;
					// Example: 30000 of 100000 bytes gives 30. At most one milestone prints per
					// chunk, highest first, so a jump from 20 to 80 prints 75% now and 50% and 25%
					// on the next chunks. A length of -1 makes the value negative, so no milestone
					// prints.
					int per = (int)(((double)bytesRead / (double)xferSize) * 100);
					if(per > 75 && got75 == false)
					{
						Console.WriteLine("Downloaded 75%");
						got75 = true;
					}
					else if(per > 50 && got50 == false)
					{
						Console.WriteLine("Downloaded 50%");
						got50 = true;
					}
					else if(per > 25 && got25 == false)
					{
						Console.WriteLine("Downloaded 25%");
						got25 = true;
					}
				}
				Console.WriteLine("Downloaded 100%");
				status = true;
			}
			catch(System.IO.IOException ioe)
			{
				Console.WriteLine("Exception trying to download file " + filename + "  Exception: " + ioe.Message);
				status = false;
			}
			catch(Exception ex)
			{
				Console.WriteLine("Generic Exception caught while trying to download file " + filename + "  Exception: " + ex.Message);
				status = false;
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
				}
				if(responseStream != null)
				{
					responseStream.Close();
				}
				if(ws != null)
				{
					ws.Close();
				}
			}
			return status;
		}

		/// <summary>
		/// Exceptions raised while creating the request, opening the file or beginning the response
		/// are reported through the error event.
		/// </summary>
		public void AsyncDownload()
		{
			RequestState rs = new RequestState();
			try
			{
				WebRequest wr = WebRequest.Create(Url);
				rs.request = wr;
				rs.DownloadedFile = new FileStream(DownloadedFile,FileMode.OpenOrCreate);
			
				// If the call completed synchronously, RespCallback has already run and no timeout
				// wait is registered. Otherwise TimeoutCallback fires once, when the handle
				// signals or DefaultTimeout passes.
				IAsyncResult ar = wr.BeginGetResponse(new AsyncCallback(RespCallback),rs);
				//Make sure we check State object because Request has already Completed
				if(!ar.CompletedSynchronously)
					System.Threading.ThreadPool.RegisterWaitForSingleObject(ar.AsyncWaitHandle,
						new System.Threading.WaitOrTimerCallback(TimeoutCallback),
						rs,
						DefaultTimeout,
						true);
			
			}
			catch(WebException e)
			{
				// aborting is set by TimeoutCallback, so the failure that the abort itself causes
				// does not raise a second error event.
				if(!rs.aborting)
				{
					Console.WriteLine("WebException raised!");
					Console.WriteLine("\n{0}",e.Message);
					Console.WriteLine("\n{0}",e.Status);
					CloseEmUp(rs);
					WebDownloadEventArgs wdea = new WebDownloadEventArgs(rs.PercentComplete);
					wdea.XferError = e;
					RaiseTransferErrorEvent(wdea);
				}
			}
			catch(Exception e)
			{
				if(!rs.aborting)
				{
					Console.WriteLine("Exception raised!");
					Console.WriteLine("Source : "+ e.Source);
					Console.WriteLine("Message : "+ e.Message);
					CloseEmUp(rs);
					WebDownloadEventArgs wdea = new WebDownloadEventArgs(rs.PercentComplete);
					wdea.XferError = e;
					RaiseTransferErrorEvent(wdea);
				}
			}
		}

		/// <summary>
		/// Completes the response, stores its stream and buffer size in the state, raises the
		/// started event, then starts the first read, guarded by the same timeout wait.
		/// </summary>
		private void RespCallback(IAsyncResult asynchronousResult)
		{
			RequestState rs = (RequestState) asynchronousResult.AsyncState;
			try
			{
				// State of request is asynchronous
				WebRequest wr = rs.request;
				rs.response = wr.EndGetResponse(asynchronousResult);

				Stream ReceiveStream = rs.response.GetResponseStream();
				rs.responseStream = ReceiveStream;
				rs.FileSize = (int)rs.response.ContentLength;
				int bufferSize = BufferSizeMin;
				if(rs.FileSize > bufferSize)
					bufferSize = (rs.FileSize > BufferSizeMax) ? BufferSizeMax : rs.FileSize;
				rs.BufferSize = bufferSize;
				
				// Tell the world we are about to start the transer
				this.RaiseTransferStartedEvent(new WebDownloadEventArgs(rs.PercentComplete));

				IAsyncResult ar = ReceiveStream.BeginRead(rs.bufferRead, 0, rs.BufferSize, new AsyncCallback(ReadCallBack), rs);
				//Make sure we check State object because Request has already Completed
				if(!ar.CompletedSynchronously)
					System.Threading.ThreadPool.RegisterWaitForSingleObject(ar.AsyncWaitHandle,
						new System.Threading.WaitOrTimerCallback(TimeoutCallback),
						rs,
						DefaultTimeout,
						true);
			
			}
			catch(WebException e)
			{
				if(!rs.aborting)
				{
					Console.WriteLine("WebException raised!");
					Console.WriteLine("\n{0}",e.Message);
					Console.WriteLine("\n{0}",e.Status);
					CloseEmUp(rs);
					WebDownloadEventArgs wdea = new WebDownloadEventArgs(rs.PercentComplete);
					wdea.XferError = e;
					RaiseTransferErrorEvent(wdea);
				}
			}
				catch(Exception e)
			{
				if(!rs.aborting)
				{
					Console.WriteLine("Exception raised!");
					Console.WriteLine("Source : "+ e.Source);
					Console.WriteLine("Message : "+ e.Message);
					CloseEmUp(rs);
					WebDownloadEventArgs wdea = new WebDownloadEventArgs(rs.PercentComplete);
					wdea.XferError = e;
					RaiseTransferErrorEvent(wdea);
				}
			}
		}
		
		/// <summary>
		/// Each completed read writes its bytes, adds them to BytesRead, raises progress and starts
		/// the next read with this same callback. A read of zero bytes marks the end of the stream.
		/// An exception thrown by a subscriber inside the try also ends the transfer as an error.
		/// </summary>
		private void ReadCallBack(IAsyncResult asyncResult)
		{
			RequestState rs = (RequestState) asyncResult.AsyncState;
			Stream responeStream = rs.responseStream;
			try
			{
				// Read handler for Asynchronous mode
				int read = responeStream.EndRead(asyncResult);
				if(read > 0)
				{
					rs.DownloadedFile.Write(rs.bufferRead, 0, read);
					rs.BytesRead += read;

					//Send a progress message
					this.RaiseProgressEvent(new WebDownloadEventArgs(rs.PercentComplete));

					IAsyncResult ar = responeStream.BeginRead(rs.bufferRead, 0, rs.BufferSize, new AsyncCallback(ReadCallBack), rs);
					//Make sure we check State object because Request has already Completed
					if(!ar.CompletedSynchronously)
						System.Threading.ThreadPool.RegisterWaitForSingleObject(ar.AsyncWaitHandle,
							new System.Threading.WaitOrTimerCallback(TimeoutCallback),
							rs,
							DefaultTimeout,
							true);
				}
				else
				{
					// The file is closed before the complete event, so an override can copy or
					// delete it.
					CloseEmUp(rs);
					this.RaiseTransferCompleteEvent(new WebDownloadEventArgs(rs.PercentComplete));
				}
			}
			catch(WebException e)
			{
				if(!rs.aborting)
				{
					Console.WriteLine("WebException raised!");
					Console.WriteLine("\n{0}",e.Message);
					Console.WriteLine("\n{0}",e.Status);
					CloseEmUp(rs);
					WebDownloadEventArgs wdea = new WebDownloadEventArgs(rs.PercentComplete);
					wdea.XferError = e;
					RaiseTransferErrorEvent(wdea);
				}
			}
			catch(Exception e)
			{
				if(!rs.aborting)
				{
					Console.WriteLine("Exception raised!");
					Console.WriteLine("Source : {0}", e.Source);
					Console.WriteLine("Message : {0}", e.Message);
					CloseEmUp(rs);
					WebDownloadEventArgs wdea = new WebDownloadEventArgs(rs.PercentComplete);
					wdea.XferError = e;
					RaiseTransferErrorEvent(wdea);
				}
			}
		}

		/// <summary>
		/// The Raise methods are virtual and are called by the download callbacks, so an override
		/// runs before subscribers are told.
		/// </summary>
		protected virtual void RaiseTransferStartedEvent(WebDownloadEventArgs e)
		{
			// Event will be null if there are no subscribers
			if (TransferStartedEvent != null) 
				TransferStartedEvent(this,e);
		}
		protected virtual void RaiseProgressEvent(WebDownloadEventArgs e)
		{
			// Event will be null if there are no subscribers
			if (ProgressEvent != null) 
				ProgressEvent(this,e);
		}
		protected virtual void RaiseTransferCompleteEvent(WebDownloadEventArgs e)
		{
			// Event will be null if there are no subscribers
			if (TransferCompleteEvent != null) 
				TransferCompleteEvent(this,e);
		}
		protected virtual void RaiseTransferErrorEvent(WebDownloadEventArgs e)
		{
			// Event will be null if there are no subscribers
			if (TransferErrorEvent != null) 
				TransferErrorEvent(this,e);
		}		

		/// <summary>
		/// timedOut is false when the pending step finished in time, and then nothing happens. On a
		/// timeout it closes the stream and file. For an HTTP request it also sets aborting before
		/// Abort and raises one error carrying a Timeout WebException.
		/// </summary>
		private void TimeoutCallback(object state, bool timedOut)
		{
			RequestState rs = (RequestState) state;
			if (timedOut) 
			{
				HttpWebRequest request = rs.request as HttpWebRequest;
				WebException ex = new WebException("Request Timed Out", WebExceptionStatus.Timeout);
				CloseEmUp(rs);
				if (request != null)
				{
					rs.aborting = true;
					request.Abort();
					WebDownloadEventArgs wdea = new WebDownloadEventArgs(rs.PercentComplete);
					wdea.XferError = ex;
					RaiseTransferErrorEvent(wdea);
				}
			}
		}

		/// <summary>
		/// Closes only what has been opened so far; either field may still be null.
		/// </summary>
		private void CloseEmUp(RequestState state)
		{
			if(state.responseStream != null)
				state.responseStream.Close();
			if(state.DownloadedFile != null)
				state.DownloadedFile.Close();
		}

	}
}
