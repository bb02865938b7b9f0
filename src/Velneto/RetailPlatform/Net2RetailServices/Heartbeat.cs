/*
 * Sends periodic heartbeats to a web service on a worker thread, either after a configured wait or
 * sooner when Beat wakes it, and offers a one-shot Pulse for instances that own no thread. Each
 * successful beat returns outstanding orders and commands. Orders are filtered against the last
 * change time already notified per id and raised through OrdersAvailable. Commands are fetched
 * with a cached GetCommands request only when the reported total differs from the local
 * CommandQueue count. Failed beats raise a counter that fires DoSlowPulse at a configured
 * threshold, and Start and Stop share a lock and the mStopping flag with the worker loop.
 */
using Velneto.RetailPlatform.Instrumentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
  public class Heartbeat : IHeartbeat
  {
    #region delegates
    public delegate void HeartbeatDoSlowPulseEventHandler(object source);

    public delegate void HeartbeatOrdersAvailableEventHandler(object source, List<OutstandingHeartbeatResponseObject> orders);
    #endregion

    #region events
    public event HeartbeatDoSlowPulseEventHandler DoSlowPulse;
    public event HeartbeatOrdersAvailableEventHandler OrdersAvailable;
    #endregion

    #region private members
    /// <summary>
    /// Wakes the worker from its wait, either for an early beat or so Stop ends the loop quickly;
    /// being auto-reset, several Sets before one wait collapse into a single wake-up.
    /// </summary>
    private AutoResetEvent mBeatEvent = new AutoResetEvent(false);
    private object mStartStopLock = new object();
    /// <summary>
    /// Read by the worker loop on each pass and changed only inside Stop under mStartStopLock.
    /// </summary>
    private bool mStopping = false;
    private Net2RetailConfigData Cfg { get; set; }
    private CommandQueue mCommandQueue = null;
    private ITraceLoggingHelper Log { get; set; }
    private int NumUnsuccessfulTries { get; set; }
    private WebClient WebClient { get; set; }
    private Thread WorkerThread { get; set; }
    private WebServiceRequest_GetCommands mGetCommands = null;
    /// <summary>
    /// Maps each order NetId to the last Changed time passed to OrdersAvailable; it is rebuilt from
    /// every notified response.
    /// </summary>
    private Dictionary<string, DateTime> mMostRecentOrdersChangeNotified;
    #endregion

    #region constructors
    public Heartbeat() : this(new WebClient())
    {
    }

    public Heartbeat(bool runnable) : this(new WebClient(), runnable)
    {
    }

    public Heartbeat(WebClient webClient) : this(webClient, true)
    {
    }

    /// <summary>
    /// Constructor, taking a specific WebClient and thread-ness
    /// </summary>
    /// <param name="webClient">A web client specified by the caller</param>
    /// <param name="runnable">true if this instance is to manage a worker thread, false if it only provides a Pulse method</param>
    public Heartbeat(WebClient webClient, bool runnable)
    {
      Cfg = new Net2RetailConfigData();
      Log = new Logger("Net2RetailServices.Heartbeat");
      // NetIds differing only in letter case share one entry.
      mMostRecentOrdersChangeNotified = new Dictionary<string, DateTime>(StringComparer.CurrentCultureIgnoreCase);
      NumUnsuccessfulTries = 0;
      WebClient = webClient;
      Runnable = runnable;
      // Only runnable instances get a thread and are wired to the global status events; a
      // non-runnable instance can only Pulse.
      if (Runnable)
      {
        WorkerThread = new Thread(DoWork);
        Automatic = true;
      }
    }
    #endregion

    #region public properties
    public bool IsAlive
    {
      get
      {
        // A non-runnable instance has no WorkerThread, so this answers false instead of
        // dereferencing null.
        if (!Runnable) return false;
        else return WorkerThread.IsAlive;
      }
    }

    public bool Runnable { get; private set; }

    private bool mAutomatic = false;
    public bool Automatic
    {
      get { return mAutomatic; }
      set
      {
        if (!Runnable)
        {
          throw new InvalidOperationException("You cannot set Heartbeat.Automatic on a non-runnable Heartbeat instance");
        }

        // Subscribing or unsubscribing only on a real transition keeps setting the same value
        // twice from adding a second handler, which would run Start or Stop twice per status
        // event.
        if (mAutomatic && !value)
        {
          mAutomatic = false;
          Net2RetailStatus.Instance.Resume -= new StatusEventHandler(this.Start);
          Net2RetailStatus.Instance.Pause -= new StatusEventHandler(this.Stop);
          Net2RetailStatus.Instance.Stop -= new StatusEventHandler(this.Stop);
        }
        else if (!mAutomatic && value)
        {
          mAutomatic = true;
          Net2RetailStatus.Instance.Resume += new StatusEventHandler(this.Start);
          Net2RetailStatus.Instance.Pause += new StatusEventHandler(this.Stop);
          Net2RetailStatus.Instance.Stop += new StatusEventHandler(this.Stop);
        }                
      }
    }
    #endregion

    #region public methods
    public void Start()
    {
      if (!Runnable)
      {
        throw new InvalidOperationException("You cannot call Start against a non-runnable instance of Heartbeat");
      }

      lock (mStartStopLock)
      {
        // An unregistered configuration makes Start stop any running thread instead of starting
        // one.
        if (!Cfg.IsRegistered)
        {
          Stop();
        }
        else if (!WorkerThread.IsAlive)
        {
          // Clears a Beat signalled while stopped, so the new thread's first wait is not cut short
          // by it.
          mBeatEvent.Reset();
          WorkerThread.Start();
          // Spins until the thread reports alive before the lock is released, so a following Start
          // sees IsAlive and does not start the same Thread again.
          do { } while (!WorkerThread.IsAlive); //do nothing while waiting for the thread to start, but ONLY deal with one thread start event
        }
      }
    }

    public void Beat()
    {
      if (!Runnable)
      {
        throw new InvalidOperationException("You cannot call Beat against a non-runnable instance of Heartbeat");
      }

      // The worker runs Send as soon as its current wait ends, instead of after the full sleep
      // time.
      mBeatEvent.Set();
    }

    public void Stop()
    {
      if (!Runnable)
      {
        throw new InvalidOperationException("You cannot call Stop against a non-runnable instance of Heartbeat");
      }

      lock (mStartStopLock)
      {
        //This method is called more than once so we need to protect against this
        if (!IsAlive) return;

        //set flag and pulse it so we can terminate gracefully and quickly and join and wait for it to finish up
        mStopping = true;
        mBeatEvent.Set();
        WorkerThread.Join();
        // A Thread object cannot be started twice, so a fresh one is prepared for the next Start;
        // mStopping is cleared only after Join so the new thread's loop runs.
        WorkerThread = new Thread(DoWork);
        mStopping = false;
      }
    }

    /// <summary>
    /// Works on either kind of instance and blocks until the queued request completes; exceptions
    /// become INTERNAL_ERROR, and neither the failure counter nor any event is touched.
    /// </summary>
    public ResultCode Pulse()
    {
      try
      {
        WebServiceRequest_Heartbeat request = new WebServiceRequest_Heartbeat(IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode, WebClient);
        WebServiceRequestQueueManager.Instance.AddAndWait(request);
        return request.Result;
      }
      catch (Exception ex)
      {
        Log.LogException(ex, "Heartbeat.Pulse caught an exception", new object[] { });
        return ResultCode.INTERNAL_ERROR;
      }
    }
    #endregion

    #region internal methods
    /// <summary>
    /// Where the worker thread starts out
    /// </summary>
    private void DoWork()
    {
      try
      {
        // Read once per thread start, so a changed setting applies after the next Stop and Start;
        // for example 30 gives a wait of 30000 ms.
        int sleepTime = Cfg.SecondsToSleepBetweenHeartbeats();
        Log.LogInfo("Heartbeat worker thread starting with configured sleep = {0} seconds.", sleepTime);

        // Sends before waiting, so a beat goes out as soon as the thread starts.
        while (!mStopping)
        {
          try
          {
            Send();
          }
          catch (Exception ex)
          {
            // Catching per iteration keeps one failed Send from ending the thread.
            Log.LogException(ex, "Heartbeat.DoWork caught an exception when calling Send", new object[] { } );
          }

          //Wait for the configured sleep time, or until the AutoResetEvent gets set.
          Sleeper.Wait(mBeatEvent, sleepTime * 1000);         
        }

        Log.LogInfo("Heartbeat worker thread terminating gracefully.");
      }
      catch (Exception e)
      {
        if (Log != null)
        {
          Log.LogErr("BACKGROUND THREAD - DoWork - Exception Thrown: ", Environment.NewLine, e);
        }
      }
    }

    /// <summary>
    /// Sends the next heartbeat.
    /// </summary>
    private void Send()
    {
      WebServiceRequest_Heartbeat request = null;

      try
      {
        request = new WebServiceRequest_Heartbeat(IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode, WebClient);
      }
      catch (Exception ex)
      {
        // A request that cannot even be built counts as a failed beat toward DoSlowPulse.
        MarkUnsuccessful();
        Log.LogErr("Exception caught during initialization of WebServiceRequest_Heartbeat({0}, {1}, {2})\n  EXC = {3}",
          IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode, (WebClient == null) ? "<null>" : WebClient.ToString(), ex.ToString());
        return;
      }

      WebServiceRequestQueueManager.Instance.AddAndWait(request);
      if (request.Result == ResultCode.SUCCESS)
      {
        // Orders and commands are handled in separate try blocks so a failure in one does not skip
        // the other.
        try
        {
          MarkOrdersSuccessful(request.OutstandingOrders);
        }
        catch (Exception ex)
        {
          Log.LogException(ex, "Heartbeat.Send caught an exception when calling MarkOrdersSuccessful", new object[] { });
        }

        try
        {
          GetChangedCommands(request.OutstandingCommands);
        }
        catch (Exception ex)
        {
          Log.LogException(ex, "Heartbeat.Send caught an exception when calling GetChangedCommands", new object[] { });
        }
      }
      else
      {
        MarkUnsuccessful();
      }
    }

    private void GetChangedCommands(List<OutstandingHeartbeatResponseObject> outstandingCommands)
    {
      // Only the total count is compared: entries with counts 2 and 3 give 5, and a queue already
      // holding 5 skips the fetch while a queue holding 4 triggers it.
      if (outstandingCommands.Count == 0) return;
      int numberOfCommands = 0;

      foreach (OutstandingHeartbeatResponseObject outstandingCommand in outstandingCommands)
      {
        numberOfCommands += outstandingCommand.Count;
      }
      if (numberOfCommands == CommandQueue.Count)
      {
        return;
      }

      WebServiceRequest_GetCommands getCommands;
      try
      {
        // The getter builds the request lazily, so a constructor failure surfaces here and is
        // logged without fetching.
        getCommands = GetCommandsRequest;
      }
      catch (Exception ex)
      {
        Log.LogErr("Exception caught during construction of WebServiceRequest_GetCommands({0}, {1})\n  EXC = {2}",
          IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode, ex.ToString());
        return;
      }

      WebServiceRequestQueueManager.Instance.AddAndWait(getCommands);
      Command[] cmds = getCommands.Commands;

      // On an empty result the cached request is kept, so the next beat reuses it.
      if ((cmds == null) || (cmds.Length == 0))
      {
        Log.LogErr("The heartbeat response told us we had {0} commands to get, but the call to the repository to get them returned none ({1}, {2})",
          numberOfCommands, IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode);
        return;
      }
      else if (cmds.Length != numberOfCommands)
      {
        Log.LogWarn("The heartbeat response told us we had {0} commands to get, but the call to the repository to get them returned {1} ({2}, {3})",
          numberOfCommands, cmds.Length, IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode);
      }

      foreach (Command cmd in cmds)
      {
        CommandQueue.Add(cmd);
      }


      // Dropping the cached request makes the next fetch build a new one.
      GetCommandsRequest = null;
    }

    private void MarkOrdersSuccessful(List<OutstandingHeartbeatResponseObject> outstandingOrders)
    {
      // With no subscribers or no orders the notified map is left as is, but the failure counter
      // below is still reset.
      if ((OrdersAvailable != null) && (outstandingOrders.Count > 0))
      {
        // Copying and then clearing drops ids missing from this response, so such an order is
        // notified again if it reappears. Example: A last notified at T1; A arriving at T1 is
        // skipped, A arriving at a later T2 is notified.
        Dictionary<string, DateTime> previouslyNotified = new Dictionary<string, DateTime>(mMostRecentOrdersChangeNotified);

        mMostRecentOrdersChangeNotified.Clear();

        List<OutstandingHeartbeatResponseObject> toNotify = new List<OutstandingHeartbeatResponseObject>();
        foreach (OutstandingHeartbeatResponseObject nextOrder in outstandingOrders)
        {
          if ((!previouslyNotified.ContainsKey(nextOrder.NetId)) || (nextOrder.Changed > previouslyNotified[nextOrder.NetId]))
          {
            toNotify.Add(nextOrder);
          }
          // Recorded even when not notified, so the map mirrors exactly the ids in this response.
          mMostRecentOrdersChangeNotified[nextOrder.NetId] = nextOrder.Changed;
        }

        if (toNotify.Count > 0)
        {
          OrdersAvailable(this, toNotify);
        }
      }
      // Any successful beat resets the consecutive failure count.
      NumUnsuccessfulTries = 0;
    }

    private void MarkUnsuccessful()
    {
      try
      {
        NumUnsuccessfulTries++;
        Log.LogErr("An unsuccessful heartbeat occurred. NumUnsuccessfulTries = {0}", NumUnsuccessfulTries);

        // With a threshold of 3 the third consecutive failure fires and resets to 0; without
        // subscribers the count keeps rising, so the first failure after a subscription fires at
        // once.
        if (DoSlowPulse != null && NumUnsuccessfulTries >= Cfg.NumUnsuccessfulHeartbeatTriesBeforeSlowPulse())
        {
          Log.LogErr("Firing the DoSlowPulse event to our listeners. NumUnsuccessfulTries reset to 0.");
          DoSlowPulse(this);
          NumUnsuccessfulTries = 0;
        }
      }
      catch (Exception ex)
      {
        Log.LogException(ex, "Exception in Heartbeat.MarkUnsuccessful", new object[] { } );
      }
    }
    #endregion

    #region Member Properties
    /// <summary>
    /// Lazily created and reused across beats until set to null, which forces a new request on the
    /// next access.
    /// </summary>
    internal WebServiceRequest_GetCommands GetCommandsRequest
    {
      get
      {
        if (mGetCommands == null)
        {
          mGetCommands = new WebServiceRequest_GetCommands(IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode);
        }
        return mGetCommands;
      }
      set
      {
        mGetCommands = value;
      }
    }

    internal CommandQueue CommandQueue
    {
      get
      {
        if (mCommandQueue == null)
        {
          mCommandQueue = new CommandQueue(false);
        }
        return mCommandQueue;
      }
      set
      {
        mCommandQueue = value;
      }
    }
    #endregion
  }

  public class OutstandingHeartbeatResponseObject
  {
    public OutstandingHeartbeatResponseObject(DateTime changed, int count, string netId)
    {
      this.Changed = changed;
      this.Count = count;
      this.NetId = netId;
    }

    public DateTime Changed { get; private set; }
    public int Count { get; private set; }
    public string NetId { get; private set; }

    /// <summary>
    /// Equal only when Changed, Count and NetId all match, with NetId compared case-sensitively,
    /// unlike the case-insensitive notified map.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (!(obj is OutstandingHeartbeatResponseObject)) return false;
      OutstandingHeartbeatResponseObject ohro = (OutstandingHeartbeatResponseObject)obj;

      return (this.Changed == ohro.Changed) && (this.Count == ohro.Count) && (this.NetId == ohro.NetId);
    }

    public override int GetHashCode()
    {
      // Combines the same three fields as Equals with seed 7 and multiplier 31, so equal objects
      // hash alike; in the default unchecked context the multiplication wraps on overflow.
      int hash = 7;
      hash = 31 * hash + Changed.GetHashCode();
      hash = 31 * hash + Count.GetHashCode();
      hash = 31 * hash + ((NetId == null) ? 0 : NetId.GetHashCode());
      return hash;
    } 
  }
}
