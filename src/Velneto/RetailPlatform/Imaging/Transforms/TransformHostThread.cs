using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using EpxCoCreator;
using EPXPERSISTERLib;
using EPXINTERFACESLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXFILESOURCECTRLLib;
using IMXIMAGECHAINHOLDERLib;
using EPPFILESNOOPERLib;
using Velneto.RetailPlatform.Imaging.Common;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	public class TransformHostThread : Velneto.RetailPlatform.BusinessObjects.ISupportImageChainFields
	{
		#region Synchronization requests
		// This class forms the basis for the request objects that are put on the request queue.
		// All synchronization requests are based on an event handle.  The requesting thread creates the
		// event in an unsignalled state and then waits on it while the transform host thread gets the
		// requested service accomplished and then signals the event to wake up the requesting thread.
		private class BaseRequest 
		{
			public ManualResetEvent requestDoneEvent;	// event used to sync between threads
			public System.Object xform;

			protected BaseRequest()
			{
				requestDoneEvent = new ManualResetEvent(false);
				xform = null;
			}
		}

		// This class is used to create a new transform.
		private class NewRequest : BaseRequest
		{
			public string progid;
			public NewRequest(string progID)
			{
				progid = progID;
			}
		}

		// This class is used to get a chain of transforms from a caller that knows only how to create
		// a framework transform.
		private class GetChainRequest : BaseRequest
		{
			public IGetChains chainCreator;
			public string colorSpace;
			public ImageSize sourceRes;
			public string editExclusions;
			public bool fullChain;
			public bool keepList;
			public bool forFulfillment;
			public object trampData;

			public GetChainRequest(IGetChains creator, string outColorSpace, ImageSize res, string exclusions, bool bFullChain, bool bKeepList, bool bForFulfillment, object clientData)
			{
				chainCreator = creator;
				colorSpace = outColorSpace;
				sourceRes = res;
				editExclusions = exclusions;
				fullChain = bFullChain;
				keepList = bKeepList;
				forFulfillment = bForFulfillment;
				trampData = clientData;
			}
		}

		// This class is used to return a transform to the pool.
		private class ReturnToPoolRequest : BaseRequest
		{
			public int retval;

			public ReturnToPoolRequest(ITransformInternal xformToCall)
			{
				retval = 0;
				xform = xformToCall;
			}
		}

		// This class is used to snoop a chain for external image names.
		private class SnoopRequest : BaseRequest
		{
			public System.Object imxChain;
			public System.Object snoopResult;
			public SnoopRequest(System.Object chainToSnoop)
			{
				imxChain = chainToSnoop;
				snoopResult = null;
			}
		}

		// This class is used to persist / unpersist a chain.  A chain is persisted if the caller passes a
		// chain.  A chain is unpersisted if the caller passes a byte array and passes nulls for the chain.
		private class ChainPersistRequest : BaseRequest
		{
			public System.Object imxChain;
			public System.Object byteArray;
			public ChainPersistRequest(System.Object chain, System.Object bytes)
			{
				imxChain = chain;
				byteArray = bytes;
			}
		}

		// This class is used to ensure that all pooled transforms are released.
		private class FlushRequest : BaseRequest
		{
			public FlushRequest()
			{
			}
		}

		// This class is used to request a screenres pool token from the host thread.
		private class GetScreenResCachePoolTokenRequest : BaseRequest
		{
			public ICacheScreenResImageData holderObj;
			public bool bRetVal;
			public GetScreenResCachePoolTokenRequest(ICacheScreenResImageData holder)
			{
				holderObj = holder;
				bRetVal = false;
			}
		}

		// This class is used to tell the host thread to release a screenres pool token.
		private class ReleaseScreenResCachePoolTokenRequest : BaseRequest
		{
			public ICacheScreenResImageData holderObj;
			public ReleaseScreenResCachePoolTokenRequest(ICacheScreenResImageData holder)
			{
				holderObj = holder;
			}
		}

		// This class is used to ensure that all pooled screenres chains are released.
		private class FlushScreenResCachePoolRequest : BaseRequest
		{
			public FlushScreenResCachePoolRequest()
			{
			}
		}
		#endregion Synchronization requests

		public static void Wait(WaitHandle evnt)
		{
			if (backgroundWaitStyle < 0)
			{
				backgroundWaitStyle = Velneto.RetailPlatform.Config.Cfg.GetInt("Transforms", "BackgroundWaitStyle", 1);
				foregroundWaitStyle = Velneto.RetailPlatform.Config.Cfg.GetInt("Transforms", "ForegroundWaitStyle", 1);
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				if (backgroundWaitStyle < 0 || backgroundWaitStyle > 2)
				{
					log.LogWarn("TransformHostThread.Wait -- invalid configured background wait style ({0}) will use 1", backgroundWaitStyle);
					backgroundWaitStyle = 1;
				}
				if (foregroundWaitStyle < 0 || foregroundWaitStyle > 2)
				{
					log.LogWarn("TransformHostThread.Wait -- invalid configured foreground wait style ({0}) will use 1", foregroundWaitStyle);
					foregroundWaitStyle = 1;
				}
				switch (backgroundWaitStyle)
				{
					case 0: log.LogInfo("TransformHostThread.Wait is configured to use background wait style 0:  myEvent.WaitOne();"); break;
					case 1: log.LogInfo("TransformHostThread.Wait is configured to use background wait style 1:  while (!myEvent.WaitOne(100,false)) Application.DoEvents();"); break;
					case 2: log.LogInfo("TransformHostThread.Wait is configured to use background wait style 2:  while (!myEvent.WaitOne(100,false)) Thread.CurrentThread.Join(10);"); break;
				}
				switch (foregroundWaitStyle)
				{
					case 0: log.LogInfo("TransformHostThread.Wait is configured to use foreground wait style 0:  myEvent.WaitOne();"); break;
					case 1: log.LogInfo("TransformHostThread.Wait is configured to use foreground wait style 1:  while (!myEvent.WaitOne(100,false)) Application.DoEvents();"); break;
					case 2: log.LogInfo("TransformHostThread.Wait is configured to use foreground wait style 2:  while (!myEvent.WaitOne(100,false)) Thread.CurrentThread.Join(10);"); break;
				}
			}

			int waitStyle = (Thread.CurrentThread.IsBackground) ? backgroundWaitStyle : foregroundWaitStyle;
			switch (waitStyle)
			{
				default: return;
				case 0: evnt.WaitOne(); return;
				case 1: while (!evnt.WaitOne(100,false)) Application.DoEvents(); return;
				case 2: while (!evnt.WaitOne(100,false)) Thread.CurrentThread.Join(10); return;
			}
		}


		#region Exported entry points

		// Create any object, but if it is an IMX filter, then run the call on the host thread.
		// This method is exported for general use when a caller needs to create a transform, but that
		// detail can be handled by a server object of any flavor -- transform, framework transform, or
		// other object that encapsulates transforms.
		public static System.Object New(string progid)
		{
			if (!CurrentThreadIsHostThread)
			{
				// Port of odd transform to run on its own thread.
				NewRequest request = new NewRequest(progid);
				
				// Push a new request onto the request queue.
				bool bPushedLockAsserted = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bPushedLockAsserted);
					requestQueue.Enqueue(request);
				}
				finally
				{
					if (bPushedLockAsserted)
						Monitor.Exit(requestQueue);
				}
				
				ping.Set();
				
				Wait(request.requestDoneEvent);
				request.requestDoneEvent.Close();
				return request.xform;
			}
			
			else
				return New_internal(progid);
			
		}	// End of New()

		// Determine whether the client server call reaches a host thread
		public static bool DoesGetChain 
		{
			get
			{
				return !CurrentThreadIsHostThread;
			}
		}
		
		// Create a chain, but if any IMX filter is encountered, then run the creation on the host thread.
		// This method is exported for use when a caller needs to create a framework chain.
		public static ITransform FrameworkGetChain(IGetChains chainCreator,
												   string colorSpace,
												   ImageSize res,
												   string editExclusions,
												   bool bFullChain,
												   bool bKeepList,
												   bool bForFulfillment,
												   object clientData)
		{
			if (!CurrentThreadIsHostThread)
			{
				// Port of odd transform to run on its own thread.
				GetChainRequest request = new GetChainRequest(chainCreator, colorSpace, res, editExclusions, bFullChain, bKeepList, bForFulfillment, clientData);
				
				// Push a new request onto the request queue.
				bool bPushedLockAsserted = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bPushedLockAsserted);
					requestQueue.Enqueue(request);
				}
				finally
				{
					if (bPushedLockAsserted)
						Monitor.Exit(requestQueue);
				}
				
				ping.Set();
				
				Wait(request.requestDoneEvent);
				request.requestDoneEvent.Close();
				return (ITransform)request.xform;
			}
			
			else
				return FrameworkGetChain_internal(chainCreator, colorSpace, res, editExclusions, bFullChain, bKeepList, bForFulfillment, clientData);
			
		}	// End of FrameworkGetChain


		// Return the transform to its pool.  If it is an IMX transform then the
		// transform will be returned by the host thread to the pool whose IPool
		// belongs to the host thread.
		// This method is exported for general use when a caller needs to return
		// a pooled transform to its pool, but either the type of transform (IMX
		// or .Net), or the thread that the transform is running on is unknown.
		// It is a complement to the New() method.
		internal static int ReturnTransformToPool(ITransformInternal xform)
		{
			if (!CurrentThreadIsHostThread)
			{
				ReturnToPoolRequest request = new ReturnToPoolRequest(xform);
				
				// Push a new request onto the request queue.
				bool bPushedLockAsserted = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bPushedLockAsserted);
					requestQueue.Enqueue(request);
				}
				finally
				{
					if (bPushedLockAsserted)
						Monitor.Exit(requestQueue);
				}
				
				ping.Set();
				
				Wait(request.requestDoneEvent);
				request.requestDoneEvent.Close();
				return request.retval;
			}
			else
				return xform.ReturnToPool();
		}

		// Register a thread that will be used to host transforms.  This is used by the render
		// thread to volunteer to "become" the transform host thread.  This is early in a client's
		// run, and the request is ignored if the client is not configured to host transforms in
		// the render thread.
		public static void RegisterRenderThread(Thread thread, AutoResetEvent wakeUpEvent)
		{
			LoggingHelper log = new LoggingHelper("TransformHostThread");
			if (Velneto.RetailPlatform.Config.Cfg.GetBool("Transforms", "HostTransformsOnRenderThread", false))
			{
				// Verify input parameters
				if (thread == null || wakeUpEvent == null)
				{
					log.LogErr("Velneto.RetailPlatform.Imaging.Transforms.TransformHostThread.RegisterRenderThread passed null thread or event object.  Transforms will not be hosted on render thread");
					return;
				}

				lock(requestQueue)
				{
					// Verify that no transform host thread has been created yet
					if (theHostThread != null)
					{
						log.LogWarn("Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread called Velneto.RetailPlatform.Imaging.Transforms.TransformHostThread.RegisterRenderThread after the transform host thread spun up its own thread for hosting transforms.  Transforms will not be hosted on the render thread.");
						return;
					}

					// Verify that this method hasn't been called before
					if (hostThreadNum != 0)
					{
						log.LogWarn("Velneto.RetailPlatform.Imaging.Transforms.TransformHostThread.RegisterRenderThread called more than once.  All but the first call is ignored");
						return;
					}

					// Ok.  We're in good shape.  Register the specified thread and event.
					hostThreadNum = thread.GetHashCode();
					ping.Close();
					ping = wakeUpEvent;
					log.LogInfo("IMX transforms will be hosted on the render thread (thread number = {0})", hostThreadNum);
				}
			}
		}
		#endregion Exported chain routines

		// This Velneto.RetailPlatform.BusinessObjects.ISupportImageChainFields method has been moved here
		// from the Lab (imaging app, to be specific) so it can be used at the Framework level.  We need
		// to call it from Framework.ApplyTransformsInCurrentThread.
		public static System.Object SnoopImxChain(System.Object imxChain)
		{
			// If we are in the thread being used for IMX processing, then dispatch the operation
			if (CurrentThreadIsHostThread)
				return SnoopImxChain_internal(imxChain);
			else
			{
				// Snooping is not timing critical, so we run snooping on the host thread so as to avoid larger
				// numbers of COM object registrations and possible exhausion problems (seen on the Imaging DLL).
				SnoopRequest request = new SnoopRequest(imxChain);
				
				// Push a new request onto the request queue.
				bool bPushedLockAsserted = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bPushedLockAsserted);
					requestQueue.Enqueue(request);
				}
				finally
				{
					if (bPushedLockAsserted)
						Monitor.Exit(requestQueue);
				}
				
				ping.Set();
				
				Wait(request.requestDoneEvent);
				request.requestDoneEvent.Close();
				return request.snoopResult;
			}

		}	// End of SnoopImxChain

		// We needed to move this snooping code to a place that has access to EppFileSnoop, so we put it here.
		private static object SnoopImxChain_internal(object imxChain)
		{
			object retVal = null;
			IEppFileSnoop eppFileSnoop = null;
			try 
			{
				// Instantiate EppFileSnoop to search for external references.
				eppFileSnoop = new EppFileSnoopClass();
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when creating EppFileSnoop: {0}", e.ToString());
			}
			try
			{
				if (eppFileSnoop != null)
					retVal = eppFileSnoop.GetUserImageNames(imxChain);
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when calling IEppFileSnoop::GetUserImageNames: {0}", e.ToString());
			}
			try 
			{
				if (eppFileSnoop != null)
					while (Marshal.ReleaseComObject(eppFileSnoop) > 0);
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when releasing EppFileSnoop: {0}", e.ToString());
			}
			return retVal;
		}	// End of SnoopImxChain_internal

		// These two methods have been moved completely out of Imaging_Lab's Global.cs.  They are
		// specifically needed for use within Framework.CachingTransform.  I don't encapsulate the calls
		// inside of IImageDeviceTransform interface since that would encourage bloat.  I don't encapsulate
		// this functionality in Business Objects with some generalization like ISupportSerialization since
		// Business Objects shouldn't call into Framework, so the importing method lived here.
		//
		//
		// Serialization/deserialization of IMX chains is bundled here to ensure that transforms not
		// entering this component are used with persistence interfaces that do not enter DLLs that
		// enter this component.  This is a generalization of the snooping code that's needed since the
		// same interface was buggy for two purposes.
		public static System.Object PersistImxChain(System.Object imxChain)
		{
			// If we are in the thread being used for IMX processing, then dispatch the operation
			if (CurrentThreadIsHostThread)
				return PersistImxChain_internal(imxChain);
			else
			{
				// Persistence is not timing critical, so we run it on the host thread so as to avoid larger
				// numbers of COM object registrations and possible exhausion problems (seen on the Imaging DLL).
				ChainPersistRequest request = new ChainPersistRequest(imxChain, null);
				
				// Push a new request onto the request queue.
				bool bPushedLockAsserted = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bPushedLockAsserted);
					requestQueue.Enqueue(request);
				}
				finally
				{
					if (bPushedLockAsserted)
						Monitor.Exit(requestQueue);
				}
				
				ping.Set();
				
				Wait(request.requestDoneEvent);
				request.requestDoneEvent.Close();
				return request.byteArray;
			}
		}	// End of PersistImxChain

		// Like SnoopImxChain_internal, moved out of imaging_lab global.cs and placed here.
		private static object PersistImxChain_internal(object imxChain)
		{
			// Turn the image chain into a binary object
			object retVal = null;
			IImxImgChain3 imgChain = null;
			try 
			{
				imgChain = new ImxImgChainClass();
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when creating ImxImgChain: {0}", e.ToString());
			}
			try
			{
				if (imgChain != null)
					retVal = imgChain.ChainToBytearray(imxChain);
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when calling IImxImgChain3::ChainToBytearray: {0}", e.ToString());
			}
			try
			{
				if (imgChain != null)
					while (Marshal.ReleaseComObject(imgChain) > 0);
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when releasing ImxImgChain: {0}", e.ToString());
			}
			return retVal;
		}	// End of PersistImxChain_internal

		public static System.Object DepersistImxChain(System.Object byteArray)
		{
			// If we are in the thread being used for IMX processing, then dispatch the operation
			if (CurrentThreadIsHostThread)
				return DepersistImxChain_internal(byteArray);
			else
			{
				// Unpersistence is not timing critical, so we run it on the host thread so as to avoid larger
				// numbers of COM object registrations and possible exhausion problems (seen on the Imaging DLL).
				ChainPersistRequest request = new ChainPersistRequest(null, byteArray);
				
				// Push a new request onto the request queue.
				bool bPushedLockAsserted = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bPushedLockAsserted);
					requestQueue.Enqueue(request);
				}
				finally
				{
					if (bPushedLockAsserted)
						Monitor.Exit(requestQueue);
				}
				
				ping.Set();
				
				Wait(request.requestDoneEvent);
				request.requestDoneEvent.Close();
				return request.imxChain;
			}
		}	// End of DepersistImxChain

		// Like SnoopImxChain_internal, moved out of imaging_lab global.cs and placed here.
		private static object DepersistImxChain_internal(object byteArray)
		{
			// Turn the deserialized chain back into an image chain
			object retVal = null;
			IImxImgChain3 imgChain = null;
			try 
			{
				imgChain = new ImxImgChainClass();
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when creating ImxImgChain: {0}", e.ToString());
			}
			try
			{
				if (imgChain != null)
					retVal = imgChain.BytearrayToChain(byteArray);
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when calling IImxImgChain3::BytearrayToChain: {0}", e.ToString());
				// ICDC 05050933
				bool bFound = false;
				try
				{
					byte[] bytes = byteArray as byte[];
					if (bytes != null && bytes.Length >= 48 && IsImxComImageSourceCLSID(bytes, 4) && IsFileReaderCLSID(bytes, 20))
					{
						string filename = GetPathnameFromByteArray(bytes, 40);
						if (filename != null)
						{
							log.LogWarn("Image chain that failed to depersist appears to reference file \"{0}\", which does {1} exist", filename, (File.Exists(filename)) ? "indeed" : "not");
							bFound = true;
						}
					}
				}
				catch { }
				if (!bFound)
					log.LogWarn("Could not determine whether the image chain that failed to depersist was referencing a customer asset file");
			}
			try
			{
				if (imgChain != null)
					while (Marshal.ReleaseComObject(imgChain) > 0);
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught when releasing ImxImgChain: {0}", e.ToString());
			}
			return retVal;
		}	// End of DepersistImxChain_internal
		// ICDC 05050933
		static bool IsImxComImageSourceCLSID(byte[] bytes, int startingIndex)
		{
			return 
			bytes[startingIndex]		== 170 && 
			bytes[startingIndex+1]	== 240 && 
			bytes[startingIndex+2]	== 241 && 
			bytes[startingIndex+3]	== 150 && 
			bytes[startingIndex+4]	==  37 && 
			bytes[startingIndex+5]	==  27 && 
			bytes[startingIndex+6]	== 210 && 
			bytes[startingIndex+7]	==  17 && 
			bytes[startingIndex+8]	== 151 && 
			bytes[startingIndex+9]	==  11 && 
			bytes[startingIndex+10]	==   8 && 
			bytes[startingIndex+11]	==   0 && 
			bytes[startingIndex+12]	==   9 && 
			bytes[startingIndex+13]	== 219 && 
			bytes[startingIndex+14]	== 232 && 
			bytes[startingIndex+15]	== 233;
		}
		// ICDC 05050933
		static bool IsFileReaderCLSID(byte[] bytes, int startingIndex)
		{
			return 
			bytes[startingIndex]		== 171 && 
			bytes[startingIndex+1]	==  75 && 
			bytes[startingIndex+2]	== 186 && 
			bytes[startingIndex+3]	==   5 && 
			bytes[startingIndex+4]	==  35 && 
			bytes[startingIndex+5]	==  12 && 
			bytes[startingIndex+6]	== 210 && 
			bytes[startingIndex+7]	==  17 && 
			bytes[startingIndex+8]	== 128 && 
			bytes[startingIndex+9]	==  41 && 
			bytes[startingIndex+10]	==   0 && 
			bytes[startingIndex+11]	==  96 && 
			bytes[startingIndex+12]	==   8 && 
			bytes[startingIndex+13]	== 174 && 
			bytes[startingIndex+14]	== 200 && 
			bytes[startingIndex+15]	==  60;			
		}
		// ICDC 05050933
		static string GetPathnameFromByteArray(byte[] bytes, int startingIndex)
		{
			int cbMax = bytes[startingIndex] + bytes[startingIndex+1] * 256;
			// This is only a byte-valued number
			if (bytes[startingIndex+3] != 0)
				return null;
			// This should always be 0
			if (bytes[startingIndex+2] != 0)
				return null;
			// This buffer length value should be even
			if (cbMax % 2 != 0)
				return null;
			// This buffer length value should be at least 3 characters we we can have two, a terminator and an embedded null
			if (cbMax < 6)
				return null;
			// We should have a buffer that is long enough to match what the buffer length said it would be
			if (bytes.Length < startingIndex + 4 + cbMax)
				return null;
			// The string should be double-terminated with nulls
			int next = startingIndex + 4 + cbMax - 2;
			if (bytes[next] != 0 || bytes[next+1] != 0)
				return null;
			// We should be able to convert each pair of chars to a wchar_r
			char[] sz = new char[cbMax/2-1];
			next = startingIndex + 4;
			for (int i = 0; i < sz.Length; i++)
			{
				sz[i] = (char)(bytes[next] + bytes[next+1] * 256);
				next += 2;
			}
			// We should have a full UNC beginning or an absolute path
			if (sz[0] == '\\')
			{
				if (sz[1] != '\\')
					return null;
			}
			else
			{
				if (sz[1] != ':')
					return null;
				if (!System.Char.IsLetter(sz[0]))
					return null;
			}
			// Okay.  We have a valid MAX path that we can translate into an array of unicode chars.
			System.Text.StringBuilder sbuild = new StringBuilder();
			sbuild.Append(sz);
			return sbuild.ToString();
		}


		// Flush the pool of transforms
		public static void FlushTransformPool()
		{
			// If in the host thread, then dispatch the operation
			if (CurrentThreadIsHostThread)
				TransformPool.Flush_internal();
			else
			{
				// Pooling, for now, should only be on the host thread

				// Port of odd transform to run on its own thread.
				FlushRequest request = new FlushRequest();
				
				// Push a new request onto the request queue.
				bool bPushedLockAsserted = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bPushedLockAsserted);
					requestQueue.Enqueue(request);
				}
				finally
				{
					if (bPushedLockAsserted)
						Monitor.Exit(requestQueue);
				}
				
				ping.Set();
				
				Wait(request.requestDoneEvent);
				request.requestDoneEvent.Close();
			}
		}

		#region Screenres chain pool functions

		public static bool GetScreenResCachePoolToken(ICacheScreenResImageData holderObj)
		{
			// If we are in the proper thread then just call the internal function
			if (CurrentThreadIsHostThread)
			{
				return InternalRealScreenResCachePool.GetPoolToken(holderObj);
			}

			// else we need to initiate a Request and wait for it to be processed.
			GetScreenResCachePoolTokenRequest request = new GetScreenResCachePoolTokenRequest(holderObj);
			
			// Push a new request onto the request queue.
			bool bPushedLockAsserted = false;
			try 
			{
				Monitor.Enter(requestQueue, ref bPushedLockAsserted);
				requestQueue.Enqueue(request);
			}
			finally
			{
				if (bPushedLockAsserted)
					Monitor.Exit(requestQueue);
			}
			
			ping.Set();
			
			Wait(request.requestDoneEvent);
			request.requestDoneEvent.Close();
			return request.bRetVal;
		}

		public static void ReleaseScreenResCachePoolToken(ICacheScreenResImageData holderObj)
		{
			// If we are in the proper thread then just call the internal function
			if (CurrentThreadIsHostThread)
			{
				InternalRealScreenResCachePool.ReleasePoolToken(holderObj);
				return;
			}

			// else we need to initiate a Request and wait for it to be processed.
			ReleaseScreenResCachePoolTokenRequest request = new ReleaseScreenResCachePoolTokenRequest(holderObj);
			
			// Push a new request onto the request queue.
			bool bPushedLockAsserted = false;
			try 
			{
				Monitor.Enter(requestQueue, ref bPushedLockAsserted);
				requestQueue.Enqueue(request);
			}
			finally
			{
				if (bPushedLockAsserted)
					Monitor.Exit(requestQueue);
			}
			
			ping.Set();
			
			Wait(request.requestDoneEvent);
			request.requestDoneEvent.Close();
		}

		// Flush the screenres pool chains
		public static void FlushScreenResCachePool()
		{
			// If in the correct thread, then dispatch the operation
			if (CurrentThreadIsHostThread)
				InternalRealScreenResCachePool.FlushPool();
			else
			{
				// Screenres pooling, for now, should only be on the host thread

				// Port of odd transform to run on its own thread.
				FlushScreenResCachePoolRequest request = new FlushScreenResCachePoolRequest();

				
				// Push a new request onto the request queue.
				bool bPushedLockAsserted = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bPushedLockAsserted);
					requestQueue.Enqueue(request);
				}
				finally
				{
					if (bPushedLockAsserted)
						Monitor.Exit(requestQueue);
				}
				
				ping.Set();
				
				Wait(request.requestDoneEvent);
				request.requestDoneEvent.Close();
			}
		}
		#endregion Screenres chain pool functions

		// The bulk of transform host thread functionality occurs in this method.  This is exported as
		// public so that external threads that can call IMX code may do so.  Such a thread can become
		// the transform host thread.  So far, we have decided to make this port to occur on the host
		// thread.  This gives high-capacity clients the ability to host the transform host thread within
		// the render thread if so configured (by property key HostTransformsOnRenderThread in the transforms section).
		//
		// The dispositions are as follows:		
		// Dispatch New() calls
		// Dispatch FrameworkGetChain() calls that use framework transforms and tramps
		// Dispatch ReturnToPool() calls made to IMX transforms
		//
		public static void ProcessRequests() 
		{
			// This can be called by a client's render thread.  If so, that thread
			// will be hosting transforms.  Verify that this is the case so as to not
			// go to the trouble of acquiring locks that we don't need to acquire.
			if (!CurrentThreadIsHostThread)
				return;

			BaseRequest request;

			while (true) 
			{
				// Dequeue the next request
				request = null;

				bool bQueueLockAssert = false;
				try 
				{
					Monitor.Enter(requestQueue, ref bQueueLockAssert);
					if (requestQueue.Count == 0)
						break;
					request = (BaseRequest)requestQueue.Dequeue();
				}
				finally
				{
					if (bQueueLockAssert)
						Monitor.Exit(requestQueue);
				}

				try 
				{
					if (request is NewRequest) 
					{
						NewRequest req = (NewRequest)request;
						req.xform = New_internal(req.progid);
					}
					else if (request is ReturnToPoolRequest) 
					{
						ReturnToPoolRequest req = (ReturnToPoolRequest) request;
						req.retval = ((ITransformInternal)req.xform).ReturnToPool();
						req.xform = null;
					}
					else if (request is GetChainRequest) 
					{
						GetChainRequest req = (GetChainRequest)request;
						req.xform = FrameworkGetChain_internal(req.chainCreator, req.colorSpace, req.sourceRes, req.editExclusions, req.fullChain, req.keepList, req.forFulfillment, req.trampData);
					}
					else if (request is GetScreenResCachePoolTokenRequest)
					{
						GetScreenResCachePoolTokenRequest req = (GetScreenResCachePoolTokenRequest)request;
						req.bRetVal = InternalRealScreenResCachePool.GetPoolToken(req.holderObj);
					}
					else if (request is ReleaseScreenResCachePoolTokenRequest)
					{
						ReleaseScreenResCachePoolTokenRequest req = (ReleaseScreenResCachePoolTokenRequest)request;
						InternalRealScreenResCachePool.ReleasePoolToken(req.holderObj);
					}
					else if (request is SnoopRequest)
					{
						SnoopRequest req = (SnoopRequest)request;
						req.snoopResult = SnoopImxChain_internal(req.imxChain);
					}
					else if (request is ChainPersistRequest)
					{
						ChainPersistRequest req = (ChainPersistRequest)request;
						if (req.imxChain != null)
						{
							req.byteArray = PersistImxChain_internal(req.imxChain);
						}
						else
						{
							req.imxChain = DepersistImxChain_internal(req.byteArray);
						}
					}
					else if (request is FlushRequest)
					{
						TransformPool.Flush_internal();
					}
					else if (request is FlushScreenResCachePoolRequest)
					{
						InternalRealScreenResCachePool.FlushPool();
					}
					else 
					{
						LoggingHelper log = new LoggingHelper("TransformHostThread");
						log.LogErr("Unrecognized request type {0} in TransformHostThread's request queue", (request.ToString()));
					}
				}
				catch (Exception e)
				{
					LoggingHelper log = new LoggingHelper("TransformHostThread");
					log.LogErr("Exception caught in TransformHostThread.ProcessRequests: {0}", e.ToString());
				}

				request.requestDoneEvent.Set();
			}
		}	// End of ProcessRequests


		private static bool CurrentThreadIsHostThread 
		{
			get 
			{
				MakeSureHostThreadIsRunning();

				int threadNum = Thread.CurrentThread.GetHashCode();
				if (threadNum == hostThreadNum) 
				{
					return true;
				}
				return false;
			}
		}


		private static void MakeSureHostThreadIsRunning() 
		{
			// see If we already have a host thread to make work for us on
			if (hostThreadNum != 0)
				return;

			// Do not hold locks while launching the Render thread since that code
			// will as a leader have to call RegisterRenderThread, which is a synchronous call to
			// a method on TransformHostThread.  If the Render thread launching is deferred until 
			// the thread holds a lock and then called this method, we may wind up in a deadlock situation.
			try
			{
				System.Type type = System.Type.GetType("Velneto.RetailPlatform.Imaging.ImageObjects.RenderThreadLauncher, Velneto, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
				System.Activator.CreateInstance(type, true);
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogWarn("TransformHostThread unable to launch RenderThread => " + e.ToString());
			}
			
			lock(requestQueue) 
			{

				// Make sure that we don't already have a thread to make work for us
				// Note -- this check must be made again in case a deferred launch of
				// the RenderThread (and subsequent call to RegisterRenderThread) resulted
				// in this thread receiving that registration, and that happened after
				// we checked above.
				if (hostThreadNum != 0) return;
				
				// Create a message pump that will accept work for us.
				theHostThread = new Thread(new ThreadStart(HostThread));
				theHostThread.Name = "TransformHostThread";
				theHostThread.SetApartmentState(ApartmentState.STA);
				theHostThread.IsBackground = true;
				theHostThread.Start();
				hostThreadNum = theHostThread.GetHashCode();

				if (Velneto.RetailPlatform.Config.Cfg.GetBool("Transforms", "HostTransformsOnRenderThread", false))
				{
					LoggingHelper log = new LoggingHelper("TransformHostThread");
					log.LogWarn("TransformHostThread is configured to host IMX transforms in the render thread, but we needed to start work before the render thread called TransformHostThread.RegisterRenderThread, so we spun our own host thread.  IMX transforms will not be hosted in the render thread.");
				}
			}

		}		// End of MakeSureHostThreadIsRunning


		// This method calls into the tramp to have the tramp create a chain.  This method
		// is invoked on the host thread by virtue of the fact that the request that causes
		// it to be called is dispatched by the HostThread method.
		private static ITransform FrameworkGetChain_internal(IGetChains chainCreator,
															 string colorSpace,
															 ImageSize res,
															 string editExclusions,
															 bool bFullChain,
															 bool bKeepList,
															 bool bForFulfillment,
															 object clientData)
		{
			// Verify input parameter
			if (chainCreator == null)
			{
				// Bad guy.  Hanging up.
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("TransformHostThread.FrameworkGetChain_internal passed a null reference to IGetChains");
				return null;
			}

			ITransform retVal = null;
			try
			{
				retVal = chainCreator.FrameworkGetChain(colorSpace, res, editExclusions, bFullChain, bKeepList, bForFulfillment, clientData);
			}
			catch (Exception e)
			{
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught in TransformHostThread.FrameworkGetChain_internal: {0}", e.ToString());
			}
			return retVal;

		}	// End of FrameworkGetChain_internal


		// This method will create a new transform.  The transform will be created
		// on the transform host thread.  The method is invoked on the host thread
		// by virtue of the fact that the request queue is being dispatched by the
		// HostThread method.  This functionality is called for filters used in image
		// chains and for in-process transforms.

		private static System.Object New_internal(string progid)
		{
			// Verify input parameter
			if (progid == null)
			{
				// Sorry, Charlie -- bad parameter.
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("NULL progid passed to TransformHostThread.New_internal");
			}

			try
			{
				if (!createdXformCreator)
				{
					createdXformCreator = true;
					xformCreator = new CEpxCoCreatorClass();
				}
			}
			catch (Exception e)
			{
				// Let's not kill anyone if we can help it.  If we can't create the xform creator,
				// then we will just create control objects by their ProgIDs
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogWarn("Exception caught in TransformHostThread.New_internal when creating instance of EpxCoCreator: {0}", e.ToString());
			}

			// Create the transform
			System.Object xform = null;
			try 
			{
				if (xformCreator != null)
					xform = xformCreator.CreateObj(progid);
				else
					xform = System.Activator.CreateInstance(System.Type.GetTypeFromProgID(progid));
			}
			catch (Exception e)
			{
				// No reason to die of this.  Just mean that we don't have a transform to return.  Let the
				// callers figure out what to do about it (if anything).  This will happen in the case
				// that we are not actually configured to use a transform which does not have a licensed
				// APG instead of one that does.  We are configured to use APGUS, and in a default install,
				// when the framework tries to create said transform, since we're not licensed for it, we end up here.
				LoggingHelper log = new LoggingHelper("TransformHostThread");
				log.LogErr("Exception caught in TransformHostThread.New_internal when attempting to create \"{0}\": {1}", progid, e.ToString());
			}
			return xform;

		}	// End of New_internal
		
		// This is the transform host thread function.  The thread processes
		// requests from other threads that may make the same request of whatever object
		// it has a legal reference to, but all objects that are exercised as a
		// result of transform management are owned by the transformhostthread.
		//
		// We do not want this method to be called from the main thread
		// for the client application.  The transaction agent should (we
		// cannot assert this).

		private static void HostThread() 
		{
			for ( ; ; ) 
			{
				ping.WaitOne();
				ProcessRequests();
			}
		}	// End of HostThread

		// ISupportImageChainFields methods for the trampoline object so that it can call into the
		// snooping and (de)persistence functions.
		public object PersistChain(System.Object imxChain)
		{
			return PersistImxChain(imxChain);
		}
		public object DepersistChain(System.Object byteArray)
		{
			return DepersistImxChain_internal(byteArray);
		}
		public object Snoop(System.Object imxChain)
		{
			return SnoopImxChain(imxChain);
		}


		#region Private Data
		// Global data so we know what's going on
		private static int hostThreadNum = 0;

		// Thread that will handle all accesses to the parse transforms
		private static Thread theHostThread = null;

		// This queue manages the requests to the transform host thread
		private static Queue requestQueue = new Queue();	// Should be a synced Queue, but ran into trouble.

		// This event variable is used as far as client thread -> xform host thread communication
		private static AutoResetEvent ping = new AutoResetEvent(false);

		// The following data is use to allow the use of .Net objects like APGs, SIs, etc., but
		// also ensure that they actually run on the transform host thread.
		private static IEpxCoCreator xformCreator = null;
		private static bool createdXformCreator = false;
		#endregion Private Data

		// Static internals
		private static int backgroundWaitStyle = -1;	// -1 means not read from config yet
		private static int foregroundWaitStyle = -1;	// -1 means not read from config yet
	}
}
