using System;
using System.Collections.Generic;
using System.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
  /// <summary>
  /// A sequential queue of command objects to process.
  /// </summary>
  class CommandQueue
  {
    private Thread mThread;
    private Repository mRespository;

    internal object mQueueLock = new object();
    private ManualResetEvent mQueueEmptyEvent = new ManualResetEvent(true);
    private AutoResetEvent mWorkAvailableEvent = new AutoResetEvent(false);
    private List<Command> mCommands = new List<Command>();
    private LoggingHelper _logger = new LoggingHelper("CommandQueue");

    #region Constructors
    public CommandQueue(bool delayStart)
    {
      if (!delayStart)
      {
        Start();
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Start the command queue if not already running.
    /// Once started, the queue can never be stopped!
    /// </summary>
    public void Start()
    {
      if (mThread == null)
      {
        mThread = new Thread(ProcessingThread);
        mThread.SetApartmentState(ApartmentState.STA);
        mThread.IsBackground = true;
        mThread.Name = "Net2RetailCommandQueue";
        mThread.Start();
      }
    }

    // add command to queue
    public bool Add(Command cmd)
    {
      lock (mQueueLock)
      {
        if (Contains(cmd.CommandId))
          return false;

        mCommands.Add(cmd);
        
        mQueueEmptyEvent.Reset();
        mWorkAvailableEvent.Set();
        
        return true;
      }
    }

    // remove all commands from queue
    public void Clear()
    {
      lock (mQueueLock)
      {
        mCommands.Clear();
      }
    }

    // remove specified command from queue
    public void Remove(Command cmd)
    {
      lock (mQueueLock)
      {
        mCommands.Remove(cmd);
      }
    }

    public bool Contains(string commandId)
    {
      lock (mQueueLock)
      {
        bool contains = false;
        foreach (Command c in mCommands)
        {
          if (string.Compare(commandId, c.CommandId, true) == 0)
          {
            contains = true;
            break;
          }
        }

        return contains;
      }
    }
    public int Count
    {
      get
      {
        lock (mQueueLock)
        {
          return mCommands.Count;
        }
      }
    }
    #endregion

    #region Member Properties
    internal ManualResetEvent QueueEmptyEvent
    {
      get { return mQueueEmptyEvent;  }
    } 

    internal Repository Repository
    {
      get
      {
        if (mRespository == null)
        {
          mRespository = new Repository();
        }
        return mRespository;
      }
      set
      {
        mRespository = value;
      }
    }
    #endregion 

    #region Internal Methods
    void ProcessingThread()
    {
      try
      {
        while (true)
        {
          // wait until work is available
          mWorkAvailableEvent.WaitOne();

          Command cmd = null;
          do
          {
            cmd = null;
            lock (mQueueLock)
            {
              if (mCommands.Count > 0)
              {
                cmd = mCommands[0];
              }
              else
              {
                mQueueEmptyEvent.Set();
              }

            }
            if (cmd != null)
            {
              cmd.Execute();
              Remove(cmd);
            }

          } while (cmd != null);
          // one command come and we handle all of the command until queue empty
          // we may re-new this loop again
          // this handle all available new commands, not only that last signal commands
        }
      }
      catch (Exception e)
      {
        if (_logger != null)
        {
          _logger.LogErr("BACKGROUND THREAD - ProcessingThread - Exception Thrown: ", Environment.NewLine, e);
        }
      }
    }
    #endregion

  }
}
