using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Windows.Forms; // Imaging.Image
using Velneto.RetailPlatform.Logging; // For logging.
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion; // For summarization.
using Velneto.RetailPlatform.Imaging.Common;
using IMXCROPOPERATIONCTRLLib;
using IMXRESAMPLEOPERATIONCTRLLib;
using IMXDIWUSERIMAGEAGGLib;
using IMXDIWBGSCENECOMPOSEAGGLib;
using IMXDIWGRAPHICCOMPOSEAGGLib;
using IImxTransform = IMXCROPOPERATIONCTRLLib.IImxTransform;
using ImxSpatialUnit = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit;

namespace Velneto.RetailPlatform.Imaging.ImageObjects 
{
  public class RenderThread : IRenderThread
  {
    private static int mRenderCount = 0;
    private static RenderThread _instance; // Static instance of *A* render thread.
    private Queue mRequestQueue;
    private Thread mRenderThread;
    private AutoResetEvent mTransformHostThreadPing;
    private ManualResetEvent mShutdownEvent = new ManualResetEvent(false);
    private bool mFailRequestsOnShutdown;

    private LoggingHelper mEventLogger = new LoggingHelper("RenderThread");

    static RenderThread() 
    {
      _instance = new RenderThread(
        Queue.Instance,
        true); 
    }
    public RenderThread()
      : this(new Queue())
    {

    }
    public RenderThread(Queue queue) : this(queue, false)
    {

    }
    private RenderThread(Queue queue, bool staticInstance)
    {
      if (!staticInstance && HostTransformsOnStaticRenderThread)
      {
        throw new System.Exception("The configuration value Transforms\\HostTransformsOnRenderThread must be false, if you want to create your own RenderThread's");
      }
      mRequestQueue = queue;
      mRenderThread = new Thread(new ParameterizedThreadStart(DoTheWork));
      mRenderThread.Name = "RenderThread thread";
      mRenderThread.SetApartmentState(ApartmentState.STA);
      mRenderThread.IsBackground = true;
      mRenderThread.Priority = ThreadPriority.BelowNormal;
      if (staticInstance && HostTransformsOnStaticRenderThread)
      {
        mTransformHostThreadPing = new AutoResetEvent(false);
      }
      mRenderThread.Start(this);

      if (mTransformHostThreadPing != null)
      {
        TransformHostThread.RegisterRenderThread(mRenderThread, mTransformHostThreadPing);
      }
    }
    public static RenderThread Instance
    {
      get { return _instance; }
    }
    public static Queue Queue
    {
      get { return _instance.RequestQueue;  }
    }
    public Queue RequestQueue
    {
      get { return mRequestQueue; }
    }

    public static uint PrioritySuspendThreshold
    {
      get { return _instance.RequestPrioritySuspendThreshold; }
      set { _instance.RequestPrioritySuspendThreshold = value; }
    }
    public uint RequestPrioritySuspendThreshold
    {
      get { return mRequestQueue.PrioritySuspendThreshold; }
      set { mRequestQueue.PrioritySuspendThreshold = value; }
    }
    public static int ThreadNum
    {
      get { return _instance.MyThreadNum; }
    }
    public int MyThreadNum
    {
      get { return (mRenderThread != null) ? mRenderThread.GetHashCode() : 0; }
    }
    public static bool IsCurrentThread
    {
      get { return _instance.CurrentThread; }
    }
    public bool CurrentThread
    {
      get { return Thread.CurrentThread.GetHashCode() == this.MyThreadNum; }
    }
    public void Shutdown(bool dumpRequests)
    {
      if(HostTransformsOnStaticRenderThread && object.ReferenceEquals(this, _instance))
      {
        throw new Exception("You cannot shutdown the static instance of RenderThread when configured to host transforms on that thread!");
      }
      mFailRequestsOnShutdown = dumpRequests;
      mShutdownEvent.Set(); // Abort everything!
    }
    public bool IsShutdown
    {
      get
      {
        return mShutdownEvent.WaitOne(0);
      }
    }
    public void Join()
    {
      mRenderThread.Join();
    }
    private static void DoTheWork(object param)
    {
      bool sawShutdown = false;
      RenderThread me =  (RenderThread)param;
      LoggingHelper log = me.Log;
      Queue queue = me.RequestQueue;

      // In the wait-but-not-work-cases, we need to wait for one of two things:
      WaitHandle[] waitHandles = null;
      if (me.mTransformHostThreadPing != null)
      {
        waitHandles = new WaitHandle[]
        { 
          queue.QueueChangedEvent,
          me.mTransformHostThreadPing,
          me.mShutdownEvent 
        };
      }
      else
      {
        waitHandles = new WaitHandle[]
        { 
          queue.QueueChangedEvent,
          me.mShutdownEvent 
        };
      }

      // Initialize variables used out side the loop:
      RenderRequest req = null;

      // Work forever, waiting for work when things are inactive.
      while (true)
      {
        System.Windows.Forms.Application.DoEvents();

        if (me.mTransformHostThreadPing != null)
        {
          TransformHostThread.ProcessRequests(); // COM STA requests for transforms must be processed on THIS thread
        }

        // Process a Live Request waiting on the queue when it becomes available:
        req = queue.GetNextRequestToWorkOn();
        if (req != null)
        {
          try
          {
            try
            {
              Image img = null;
              Transform renderChain = null;
              bool renderSizeCalculated = false;
              int nRenderWidth = 0;
              int nRenderHeight = 0;

              try
              {
                try
                {
                  // If we're shutting down
                  if (sawShutdown)
                  {
                    log.LogWarn("Marking RenderRequest 'failed' as part of RenderThread shutdown");
                    req.state = RenderRequest.RenderState.RenderFailed;
                  }

                  if (req.Renderable == null)
                  {
                    HandleNullRenderable(req, log);
                    // img remains == null...
                  }

                    // If this request does not supply its own chain, let it render the image itself...
                  else if (!req.SuppliesChain)
                  {
                    img = req.GetImage(req.MaxSize);
                  }

                    // If this request supplies its own chain, prep and render that chain...
                  else
                  {

                    // If the request is an IRenderableNeedsABoost, fetch up the asset so that when the graph is built the call to
                    // CalcInputSize can succeed.
                    var renderableNeedsABoost = req.Renderable as IRenderableNeedsABoost;
                    if (renderableNeedsABoost != null)
                    {
                        renderableNeedsABoost.Fetch(req.InputRes); 
                    }

                    renderChain = (Transform)req.GetChain(ColorSpaceNames.Monitor, req.InputRes, req.EditExclusions);

                    // Add a resample to the chain if we're rendering an image.  For the composite renders, the zoomed to fit
                    // text indicator in the composite does not zoom the image so there is no need for a resample.
                    //
                    if (req.ImageType == RenderRequest.RenderImageType.ImaView)
                    {
                        // Make a crop based on the requested ROI.
                        AppendCrop(req, ref renderChain);
                        AppendResample(req, ref renderChain, log);
                    }

                    ITransform lastXform = renderChain; // So exceptions can reference the chain even if we're in a finally
                    try
                    {
                      CalcRenderResolution(lastXform, req.MaxSize, out nRenderWidth, out nRenderHeight);
                      renderSizeCalculated = true;

                      int number = 0;
                      number = Interlocked.Increment(ref mRenderCount);
                      HandleDebugDumpChain(number, req.Renderable, renderChain, req.EditExclusions, true);

                      switch (req.ImageType)
                      {
                        case RenderRequest.RenderImageType.CompositeView:
                          img = RenderCompositeImage(lastXform, nRenderWidth, nRenderHeight, false);
                          break;
                        case RenderRequest.RenderImageType.CompositeViewBaseline:
                          img = RenderCompositeImage(lastXform, nRenderWidth, nRenderHeight, true);
                          break;
                        default:
                          img = RenderImage(lastXform, nRenderWidth, nRenderHeight);
                          break;
                      }
                      HandleDebugDumpChain(number, req.Renderable, renderChain, req.EditExclusions, false);
                    }
                    catch (System.Exception)
                    {
                      DumpChainAfterRenderFailure(lastXform, log);
                      throw;
                    }
                  }

                  // Signal that our render thread is done with this request (so the client can get back at any output collections
                  // to "collect" the information vended, including an image and/or output property set information, if any):
                  if (!sawShutdown && req.State != RenderRequest.RenderState.Cancelled)
                  {
                    req.state = RenderRequest.RenderState.RenderSuccessful;
                  }
                }
                catch (System.Exception e)
                {
                  if (renderSizeCalculated)
                  {
                    log.LogErr("Exception caught in RenderThread.DoTheWork, some time after calculating render size of {0} x {1} (req.MaxSize = {2}): {3}",
                               nRenderWidth, nRenderHeight, req.MaxSize, e.ToString());
                  }
                  else
                  {
                    log.LogErr("Exception caught in RenderThread.DoTheWork before calculating render size (req.MaxSize = {0}): {1}",
                               req.MaxSize, e.ToString());
                  }
                  req.state = RenderRequest.RenderState.RenderFailed;
                }
              }
              finally
              {
                ReleaseTransform(ref renderChain);
              }

              SignalRenderDone(req, img, log);
            }
            catch (System.Exception ex)
            {
              log.LogErr("Exception caught in outer exception handler of RenderThread.DoTheWork: {0}", ex.ToString());
            }
          }
          finally
          {
            queue.DoneWithRequest(req);
          }
         

        }
        else // We're going to wait when there's no work for us to do.
        {
            if (sawShutdown)
            {
              log.LogInfo("RenderThread shutdown completed.");
              return;
            }
            log.LogInfo("RenderThread is waiting until there are new requests or the PrioritySuspendThreshold ({0}) changes",
                        me.RequestPrioritySuspendThreshold);
            int event_ = WaitHandle.WaitAny(waitHandles);
            sawShutdown = me.IsShutdown;
            if (sawShutdown)
            {
                log.LogInfo("RenderThread is shutting down.");
                if (!me.mFailRequestsOnShutdown)
                {
                  log.LogInfo("RenderThread shutdown completed.");
                  return;
                }
                queue.PrioritySuspendThreshold = uint.MaxValue; // Unlock the queue!
            }
         }
      }
    }
    private static void HandleNullRenderable(RenderRequest req, LoggingHelper log)
    {
      // This shouldn't happen, since the Queue.Add method checks for this condition:
      log.LogWarn("Logic Error: RenderThread.Queue.Add() is not suppose to add requests with Renderable==null!");
      throw new System.Exception("RenderThread received a request for which the Renderable object is null");
    }
    private static void CalcRenderResolution(ITransform xform, uint nMaxSize, 
                                             out int nRenderWidth, out int nRenderHeight)
    {

      nRenderWidth = 0;
      nRenderHeight = 0;

      double imageW = 0;
      double imageH = 0;
      IImxTransform xformIn = xform.Xform as IImxTransform;
      if (xformIn != null)
      {
        imageW = xformIn.GetWidth(0);
        imageH = xformIn.GetHeight(0);
      }
      else
      {
        IImxSource src = xform.Xform as IImxSource;
        if(src != null)
        {
          // Special hack for the composite images, since they don't return the "just pixels" resolution.
          imageW = src.GetHorzResolution(0, 0);
          imageH = src.GetVertResolution(0, 0);
        }
        else
        {
          return;
        }
      }
      double w = nMaxSize;
      double h = ((int)w * imageH) / imageW;
      if (h > nMaxSize)
      {
        h = nMaxSize;
        w = ((int)h * imageW) / imageH;
      }
      nRenderWidth = (int)w;
      nRenderHeight = (int)h;
    }

    private static void AppendCrop(RenderRequest req, ref Transform chain)
    {
      Transform roiCrop = null;

      try
      {
        // Make a crop based on the requested ROI.
        if (req.ROI != null && (req.ROI.XLoc != 0.0 || req.ROI.YLoc != 0.0 || req.ROI.Width != 1.0 || req.ROI.Height != 1.0))
        {
          try
          {
            roiCrop = (Transform)TransformPool.CheckOut("RT_RoiCrop");
            if (roiCrop != null)
            {
              IImxCropOperation cropOp = (IImxCropOperation)roiCrop.Xform;
              if (cropOp != null)
              {
                cropOp.UnitOfMeasure = ImxSpatialUnit.ImxMeasuredUnits;
                cropOp.Xorigin = (double)req.ROI.XLoc;
                cropOp.Yorigin = (double)req.ROI.YLoc;
                cropOp.ImageWidth = (double)req.ROI.Width;
                cropOp.ImageHeight = (double)req.ROI.Height;
              }

              roiCrop.SetSource(chain);
              // note: Roi Crop xform takes ownership of chain, this avoids it
              //       from being putback into the pool when releasing the 'chain'
              //       transform
              chain.Release();
              chain = roiCrop;
              roiCrop = null;
            }
          }
          catch (System.Exception e)
          {
            throw new System.Exception("Exception caught when adding ROI crop to chain: " + e.ToString());
          }
        }
      }
      finally
      {
        ReleaseTransform(ref roiCrop);
      }
    }

    private static void AppendResample(RenderRequest req, ref Transform chain, LoggingHelper log)
    {
      Transform resample = null;

      try
      {
        bool goodAttachment = true;

        // Add a resample to the end of the chain
        try
        {
          resample = (Transform)TransformPool.CheckOut("RT_Resample");
          IImxResampleOperation reOp =  (IImxResampleOperation)resample.Xform;
          reOp.FixedScaling = false;
          reOp.Type = ImxResamplingType.ImxQuincunx; // Appears to smoothen?
                    
          resample.SetSource(chain);
        }
        catch (System.Exception e)
        {
          log.LogWarn("Exception caught in RenderThread when adding a resample to the end of the chain: {0}", e.ToString());
          goodAttachment = false;
        }

        // Did we have exception?  Because some tranforms can not operate on high-resolution
        // images, we can just catch the exception and move forward with the lower-resolution image:
        if (goodAttachment)
        {
            chain.Release();
            chain = resample;
            resample = null;
        }
      }
      catch (System.Exception e)
      {
        throw new System.Exception("Exception caught when adding resample to chain: " + e.ToString());
      }
      finally
      {
        ReleaseTransform(ref resample);
      }
    }

    private static Image RenderImage(ITransform xform, int nRenderWidth, int nRenderHeight)
    {
      return RenderUtilities.GetImage(xform, nRenderWidth, nRenderHeight);
    }


    private static Image RenderCompositeImage(ITransform xform, int nRenderWidth, int nRenderHeight, bool bBaseline)
    {
      if (xform.Xform is IImxSource)
      {
        // The shared template case has a shared template object that has already
        // been calculated and does not need any other help.
        //
        return RenderImage(xform, nRenderWidth, nRenderHeight);
      }

      if (xform.Xform as IMXDIWGRAPHICCOMPOSEAGGLib.IImxForegroundImage != null)
      {
        // Don't respect any pre-mult or alpha stuff for this case.
        return RenderUtilities.GetForegroundImage(xform, nRenderWidth, nRenderHeight);
      }
      return RenderUtilities.GetARGBImage(xform, nRenderWidth, nRenderHeight, bBaseline);
    }

    private static void SignalRenderDone(RenderRequest req, Image img, LoggingHelper log)
    {
      try
      {
        // If the request has a callback, call it!
        if (req.onRenderDone != null)
        {
            if (req.State != RenderRequest.RenderState.Cancelled)
            {
                RenderDoneEventArgs args = new RenderDoneEventArgs(req.State, img);
                img = null; // Transfer ownership/don't free below

                req.onRenderDone(req, args);
            }
        }
        else
        {
          log.LogWarn("No callback in RenderRequest - no way to return image to the client or notify it that the render is complete!");
        }
      }
      catch (System.Exception e)
      {
          log.LogWarn("Exception caught in RenderThread.SignalRenderDone: {0}", e.ToString());
      }
        finally
        {
            // Release the image if not null...
            if (img != null)
            {
                img.Dispose();
            }
        }        
    }
    private static void ReleaseTransform(ref Transform transform)
    {
      if (transform != null)
      {
        Transform xform = transform;
        transform = null; // Clear early on so we don't release twice, no matter what happens
        try
        {
          xform.Release();
        }
        catch
        {
        }
      }
    }

    // --- Helpers:
    private Velneto.RetailPlatform.Logging.LoggingHelper Log
    {
      get { return mEventLogger; }
    }
    private bool HostTransformsOnStaticRenderThread
    {
      get
      {
        return Cfg.GetBool("Transforms", "HostTransformsOnRenderThread", false);
      }
    }

    private static void DumpChainAfterRenderFailure(ITransform xform, LoggingHelper log)
    {
      try
      {
        IImxTransform imxTransform = xform.Xform as IImxTransform;
        if (imxTransform != null)
        {
          if (Cfg.GetBool("ImagingDebug\\DiagnosticSettings", "DumpRenderFailures", true))
          {
            string dir = PathAccessor.Qualify(Cfg.GetString("ImagingDebug\\DiagnosticSettings", "DumpDirectory", "C:\\Temp")); // Where we want to dump our files
            if (!Directory.Exists(dir)) // If the user's directory is not found, try to create the dir
            {
              Directory.CreateDirectory(dir);
            }

            string fileName = dir + "\\RenderFailure-" + DateTime.Now.ToString("ddMMyyyy-HHmmss-fffffff") + ".txt";
            imxTransform.DumpGraph(fileName);

            log.LogErr("Render Failure Dump Graph Written To: \"{0}\"", fileName);
          }
        }
      }
      catch (System.Exception e)
      {
        log.LogWarn("Exception caught when trying to dump graph after render failure: {0}", e.ToString());
      }
    }

    private static void HandleDebugDumpChain(
      int renderNum,
      IRenderable renderable,
      ITransform chain,
      string editExclusions,
      bool beforeRender
      )
    {
      try // Dumping the chain does not depend on whether or not we can talk to the GED.
      {
        string dump_file = null;

        if (beforeRender)
        {
          if (Cfg.GetBool("Transforms", "DumpChainBeforeRender", false))
          {
            dump_file = @"C:\Temp\renderthread-beforechain-" + renderNum.ToString("D6") + ".txt";
          }
        } else
        {
          if (Cfg.GetBool("Transforms", "DumpChainAfterRender", false))
          {
             dump_file = @"C:\Temp\renderthread-afterchain-" + renderNum.ToString("D6") + ".txt";
          }
        }

      
        if (dump_file != null)
        {
          string summary = null;

          // put the editExclusions string in the chain summary
          if (editExclusions != null)
          {                
            summary = "\n";
            summary += "====================================\n";
            summary += "Edit Exclusions\n";
            summary += "====================================\n";
            summary += "\n";
            summary += editExclusions;
            summary += "\n";
          }


          if (renderable as ISummarize != null)
          {
            if (summary == null)
            {
              summary = "";
            }

            summary += "\n";
            summary += "====================================\n";
            summary += "Velneto.RetailPlatform.Imaging Summary\n";
            summary += "====================================\n";
            summary += "\n";
            summary += ((ISummarize)renderable).GetSummary(4);
          }

          // replace all new line with return-newline otherwise the text would appear all on one
          // line when opened in notepad
          if (summary != null)
          {
            summary = summary.Replace("\n", "\r\n");
          }

          chain.DumpGraph(dump_file, summary);
        }
      } catch
      {
        // Could not pull chain details, try to continue anyhow.
      }
    }

    private static bool PretendToDoWork(RenderRequest req)
    {
      System.Console.WriteLine("\n\nRenderThread: Processing req");
      System.Console.WriteLine("\tSubmitterId is {0}", req.SubmitterId);
      Thread.Sleep(200);
      System.Console.WriteLine("\tRenderState is {0}", req.State);
      return true; 
    }


    // --- IRenderThread Interface
    public void RenderAsync(RenderRequest req) 
    {
      this.RequestQueue.Add(req);
    }
    public bool RenderSync(RenderRequest req, out Image img) 
    {
      return this.RequestQueue.AddAndWait(req, out img);
    }
  }

  public class RenderThreadLauncher
  {
      public int RenderThreadNum { get; set; }
      public RenderThreadLauncher()
      {
          RenderThreadNum = RenderThread.ThreadNum;
      }
  }


}
