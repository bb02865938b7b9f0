/*
 * Runs render requests against a WPFLayoutRenderLayers object on one dedicated STA worker thread,
 * and makes each request look synchronous to the caller. A caller stores the request's inputs and
 * sets its bool flag on this object, resets the matching completion event, sets
 * ProcessRequestSignal and waits up to 10 seconds for the completion event. The worker wakes, runs
 * the first flagged request, clears that flag, stores the result in bStatus and sets the
 * completion event. StartGenerate must come first, since it creates both the thread and the
 * renderer, and the other requests are skipped while layoutRender is null. DisposeGenerate ends
 * the worker loop and then aborts the thread if it is still alive.
 */
using System;
using Velneto.RetailPlatform.Imaging;
using System.Threading;
using Velneto.RetailPlatform.Imaging.Common;
using System.Diagnostics;


namespace Velneto.RetailPlatform.NGLU
  
{
  public class WPFRenderThread
  {
    /// <summary>
    /// The worker thread, replaced by a new one on each StartGenerate call.
    /// </summary>
    private Thread                _renderThread = null;
    public WPFLayoutRenderLayers  layoutRender { get; set; }
    public INGLUPageLayout        layout { get; set; }
    public Roi                    LayerRoi { get; set; }
    public NGLURegion             Region { get; set; }
    public string                 FilePath { get; set; }
    public int                    Dpi { get; set; }


    /// <summary>
    /// ProcessRequestSignal wakes the worker; each of the other four events is set by the worker
    /// when the request of the same name has finished.
    /// </summary>
    public ManualResetEvent  ProcessRequestSignal { get; set; }
    public ManualResetEvent  StartGenerateSignal { get; set; }
    public ManualResetEvent  DisposeGenerateSignal { get; set; }
    public ManualResetEvent  GenerateBackgroundGraphicFileSignal { get; set; }
    public ManualResetEvent  GenerateMaskFileSignal { get; set; }

    /// <summary>
    /// The worker tests these flags in the fixed order start, dispose, background graphic, mask.
    /// bStatus carries the result of the last request back to the waiting caller.
    /// </summary>
    public bool              bStartGenerate { get; set; }
    public bool              bDisposeGenerate { get; set; }
    public bool              bGenerateBackgroundGraphicFile { get; set; }
    public bool              bGenerateMaskFile { get; set; }
    public bool              bStatus { get; set; }
    
    
    public WPFRenderThread( INGLUPageLayout pagelayout )
    {
      ProcessRequestSignal = new ManualResetEvent( false );
      StartGenerateSignal = new ManualResetEvent( false );
      DisposeGenerateSignal = new ManualResetEvent( false );
      GenerateBackgroundGraphicFileSignal = new ManualResetEvent( false );
      GenerateMaskFileSignal = new ManualResetEvent( false );

      layout = pagelayout;

      // The events were just created unsignaled, so these resets change nothing, and the worker
      // does not exist until StartGenerate runs.
      StartGenerateSignal.Reset();
      DisposeGenerateSignal.Reset();
      GenerateBackgroundGraphicFileSignal.Reset();
      GenerateMaskFileSignal.Reset();
      ProcessRequestSignal.Reset();
    }


    /// <summary>
    /// Clears every flag and event, aborts any live earlier worker, then starts a fresh worker with
    /// bStartGenerate already set. Returns the renderer's StartGenerate result, or the previous
    /// bStatus if the 10 second wait runs out.
    /// </summary>
    public bool StartGenerate(int dpi)
    {
      StartGenerateSignal.Reset();
      DisposeGenerateSignal.Reset();
      GenerateBackgroundGraphicFileSignal.Reset();
      GenerateMaskFileSignal.Reset();
      ProcessRequestSignal.Reset();

      bStartGenerate = false;
      bDisposeGenerate = false;
      bGenerateBackgroundGraphicFile = false;
      bGenerateMaskFile = false;

      if ( _renderThread != null )
      {
        Console.WriteLine("_renderThread is NOt null");
        if ( _renderThread.IsAlive == true )
        {
          _renderThread.Abort();
        }
      }

      // The lambda passes this instance, which RenderThread casts back, so p and this are the same
      // object.
      _renderThread = new Thread( ()=>this.RenderThread( this ));
      
      Dpi = dpi;
      bStartGenerate = true;

      // WPF objects need an STA thread, and the apartment state can only be chosen before Start.
      _renderThread.SetApartmentState( ApartmentState.STA );
      _renderThread.Name = "WPFLayoutRenderLayersThread";
      StartGenerateSignal.Reset();
      // Setting the signal before Start means the worker's first WaitOne returns at once and
      // handles the start request.
      ProcessRequestSignal.Set();
      _renderThread.Start();

      GC.Collect();
      GC.WaitForPendingFinalizers();

      // On a timeout this only logs the caller's stack frames and still returns bStatus.
      if (  StartGenerateSignal.WaitOne( 10000 ) == false )
      {
          Console.WriteLine("if( !_StartGenerateSignal.WaitOne(10000) ) FAILED!");
          StackTrace trace = new StackTrace( true );
          for ( int ctr = 0; ctr < trace.FrameCount; ctr++ )
          {
            StackFrame frame = trace.GetFrame( ctr );
            Console.WriteLine("Method: {0}", frame.GetMethod());
          }
      }
      ProcessRequestSignal.Reset();
      return bStatus;
    }


    /// <summary>
    /// Worker loop that handles one request per wake-up until a dispose request has been processed.
    /// </summary>
    public void RenderThread(object parameterObject)
    {
      WPFRenderThread  p = parameterObject as WPFRenderThread;

      if ( p != null )
      {
        bool  bRunThread = true;

        while (bRunThread)
        {
          p.ProcessRequestSignal.WaitOne(); // Sleep until ProcessRequestSignal is set
          // ProcessRequestSignal is a manual-reset event, so without this reset the next WaitOne
          // would return immediately and the loop would spin.
          p.ProcessRequestSignal.Reset();
          try
          {
            DateTime DT1 = DateTime.Now;
            bStatus = false;

            // Only one branch runs per wake-up. If a request's flag is set but layoutRender is
            // null, no branch matches, its completion event is never set, and the caller waits the
            // full 10 seconds.
            if (p.bStartGenerate)
            {
              try
              {
                // A new renderer is built for the current layout on every start request.
                p.layoutRender = new WPFLayoutRenderLayers(p.layout);
                p.bStatus = p.layoutRender.StartGenerate(p.Dpi);
                DateTime DT99 = DateTime.Now;
                TimeSpan TSX = (DT99 - DT1);
              }
              catch (Exception e1) { Console.WriteLine("StartGenerate() threw exception: " + e1.ToString());  }
              finally
              {
                p.bStartGenerate = false;
                // Set in finally so the caller's wait ends even when the renderer throws; bStatus
                // then stays false.
                p.StartGenerateSignal.Set();
              }
            }  // if ( p.bStartGenerate)
            else
              if (p.bDisposeGenerate && p.layoutRender != null)
              {
                try
                {
                  p.bStatus = p.layoutRender.DisposeGenerate();
                  // Dropping both references lets the renderer and layout be collected once
                  // DisposeGenerate has released its handles.
                  p.layoutRender = null; // the WPFRenderLayer will be destroyed after the DisposeGenerate() has been processed and able to release handles.
                  p.layout = null;
                  DateTime DT99 = DateTime.Now;
                  TimeSpan TSX = (DT99 - DT1);
                }
                catch (Exception e2) { Console.WriteLine("DisposeGenerate() threw exception: " + e2.ToString()); }
                finally
                {
                  // The loop ends after a dispose attempt even if DisposeGenerate threw.
                  bRunThread = false;
                  p.bDisposeGenerate = false;
                  p.DisposeGenerateSignal.Set();
                }
              }  //if (p.bDisposeGenerate)
              else
                if (p.bGenerateBackgroundGraphicFile && p.layoutRender != null)
                {
                  try
                  {
                    p.bStatus = p.layoutRender.GenerateBackgroundGraphicFile(p.Region, p.FilePath, p.LayerRoi);
                    DateTime DT99 = DateTime.Now;
                    TimeSpan TSX = (DT99 - DT1);
                  }
                  catch (Exception e3) { Console.WriteLine("GenerateBackgroundGraphicFile() threw exception: " + e3.ToString()); }
                  finally
                  {
                    p.bGenerateBackgroundGraphicFile = false;
                    p.GenerateBackgroundGraphicFileSignal.Set();
                  }
                }  // if (p.bGenerateBackgroundGraphicFile)
                else
                  if (p.bGenerateMaskFile && p.layoutRender != null)
                  {
                    try
                    {
                      p.bStatus = p.layoutRender.GenerateMaskFile(p.Region, p.FilePath, p.LayerRoi);
                      DateTime DT99 = DateTime.Now;
                      TimeSpan TSX = (DT99 - DT1);
                    }
                    catch (Exception e4) { Console.WriteLine("GenerateMaskFile() threw exception: " + e4.ToString()); }
                    finally
                    {
                      p.bGenerateMaskFile = false;
                      p.GenerateMaskFileSignal.Set();
                    }
                  }  // if (p.bGenerateMaskFile)

            // Leaves ProcessRequestSignal set as the loop exits; DisposeGenerate resets it after
            // its wait.
            if ( !bRunThread )
            {
              p.ProcessRequestSignal.Set();
            }
          }
          catch (Exception e5)
          {
            // Catching here keeps the loop alive after an unexpected error, so later requests can
            // still be served.
            Console.WriteLine("Exception thrown in _renderThread: " + e5.Message);
          }
        }  //while(bRunThread)

        Console.WriteLine("Thread about to exit... ");
      }  //if( p != null )
    }


    /// <summary>
    /// Requests disposal on the worker, waits up to 10 seconds, then aborts the thread if it has
    /// not exited. Exceptions from Abort are ignored.
    /// </summary>
    public bool DisposeGenerate()
    {
      bDisposeGenerate = true;
      DisposeGenerateSignal.Reset();
      ProcessRequestSignal.Set();

      if (DisposeGenerateSignal.WaitOne(10000) == false)
      {
        Console.WriteLine("if( !_DisposeGenerateSignal.WaitOne(10000) ) FAILED!");
        StackTrace trace = new StackTrace(true);
        for (int ctr = 0; ctr < trace.FrameCount; ctr++)
        {
          StackFrame frame = trace.GetFrame(ctr);
          Console.WriteLine("Method: {0}", frame.GetMethod());
        }
      }

      ProcessRequestSignal.Reset();
      if (_renderThread.IsAlive == true)
      {
        try
        {
          _renderThread.Abort();
        }
        catch (System.Exception)
        {
        }
      }

      return bStatus;
    }


    /// <summary>
    /// The inputs are stored before the flag and signal so that the worker reads this call's
    /// region, path and ROI.
    /// </summary>
    public bool GenerateBackgroundGraphicFile(NGLURegion region, string filePath, Roi layerRoi)
    {
      Region = region;
      FilePath = filePath;
      LayerRoi = layerRoi;

      bGenerateBackgroundGraphicFile = true;
      GenerateBackgroundGraphicFileSignal.Reset();
      ProcessRequestSignal.Set();

      // A timeout, for example before StartGenerate has created the renderer, logs the stack and
      // returns the previous bStatus.
      if ( GenerateBackgroundGraphicFileSignal.WaitOne( 10000 ) == false )
      {
          Console.WriteLine("if( !_GenerateBackgroundGraphicFileSignal.WaitOne(10000) ) FAILED!");
          StackTrace trace = new StackTrace( true );
          for ( int ctr = 0; ctr < trace.FrameCount; ctr++ )
          {
            StackFrame frame = trace.GetFrame( ctr );
            Console.WriteLine("Method: {0}", frame.GetMethod());
          }
      }
      ProcessRequestSignal.Reset();

      return bStatus;
    }


    /// <summary>
    /// Uses the same handshake as GenerateBackgroundGraphicFile, but with its own flag and
    /// completion event.
    /// </summary>
    public bool GenerateMaskFile(NGLURegion region, string filePath, Roi layerRoi)
    {
      Region = region;
      FilePath = filePath;
      LayerRoi = layerRoi;

      bGenerateMaskFile = true;
      GenerateMaskFileSignal.Reset();
      ProcessRequestSignal.Set();

      if ( GenerateMaskFileSignal.WaitOne( 10000 ) == false )
      {
        Console.WriteLine("if( !_GenerateMaskFileSignal.WaitOne(10000) ) FAILED!");
        StackTrace trace = new StackTrace( true );
        for ( int ctr = 0; ctr < trace.FrameCount; ctr++ )
        {
          StackFrame frame = trace.GetFrame( ctr );
          Console.WriteLine("Method: {0}", frame.GetMethod());
        }
      }
      ProcessRequestSignal.Reset();

      return bStatus;
    }
  
  }  // end class
}  //end namespace
