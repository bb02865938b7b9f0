using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// Holds the RenderRequests waiting to be rendered.
    ///
    /// The Queue.Add function is what's normally invoked by
    /// clients.  It adds the RenderRequest to a queue that is processed
    /// by a background thread.  The background thread also does the actual
    /// creation and execution of the rendering operation.
    ///
    /// The Queue contains RenderRequest, which are in
    /// one of 3 states: Submitted, Active, or Cancelled.  A Queue
    /// object supports a number of ways of manipulating the queue,
    /// including adding and removing specific requests and canceling
    /// all of the queued renderings.
    ///
    /// The Queue is sorted based on the render request priority.
    ///
    /// The Queue also supports the concept of a PrioritySuspendThreshold.
    /// Render requests whose priority is higher than or equal to
    /// the priority suspend threshold are not processed by the background thread
    /// until the priority suspend threshold is set to a higher value.
    ///
    /// AddAndWait() is a convenience function that adds a RenderRequest and
    /// waits for it to complete, returning the rendering result.

    public class Queue : IRenderQueue
    {
        // Indicates that the render priority is not less than the lowest priority
        // threshold to ensure that the background thread is operating.
        const uint NO_SUSPEND = uint.MaxValue;

        // Singleton so that only one queue is used for all rendering in the process
        internal static Queue Instance { get { return _instance; } }
        private static Queue _instance = new Queue();

        // A private class is used to process the rendering done event
        // and accumulated the information required for the public interface

        private class RenderCallback
        {
            private LoggingHelper mLog;
            private AutoResetEvent mRenderDone;
            private Image mImage;

            public RenderCallback(LoggingHelper log)
            {
                mLog = log;
                mRenderDone = null;
                mImage = null;
            }

            public void OnRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
            {
                mImage = renderInfo.RenderedImage;
                mRenderDone.Set();
            }

            public void SubmitAndWait(RenderRequest req, Queue queue)
            {
                if (mRenderDone != null)
                {
                    throw new Exception("Velneto.RetailPlatform.Imaging.ImageObjects.Queue.RenderCallback cannot be used for more than one request at a time");
                }

                mRenderDone = new AutoResetEvent(false);
                mImage = null;

                try
                {
                    req.OnRenderDone += new RenderRequest.RenderDoneHandler(this.OnRenderDone);
                    try
                    {
                        // submit and wait
                        queue.Add(req);

                        // Wait through the host thread, which keeps pumping messages.
                        TransformHostThread.Wait(mRenderDone);
                    }
                    catch (Exception exception)
                    {
                        mLog.LogErr("Exception caught while adding render request to queue or waiting for render request to complete: {0}", exception.ToString());
                    }
                    finally
                    {
                        req.OnRenderDone -= new RenderRequest.RenderDoneHandler(this.OnRenderDone);
                    }
                }
                catch (Exception exception)
                {
                    mLog.LogErr("Exception caught while attaching render callback to or detaching from RenderRequest: {0}", exception.ToString());
                }
                finally
                {
                    mRenderDone.Close();
                    mRenderDone = null;
                }
            }
            public Image RenderedImage
            {
                get { return mImage; }
                set { mImage = value; }
            }
        }  // end private class RenderCallback

        private int mWaitingToDeleteAll = 0;

        private LoggingHelper mEventLogger = new LoggingHelper("RenderThread.Queue");

        public Queue()
        {
        }

    #region Internal functions (used by the transform host thread)
        // The following methods are called from the host thread to get
        // work from the Queue.

        // QueueChangedEvent is signaled when changes are made to the queue
        // so that the background thread can check for priority change or
        // processing a newly added request

        internal ManualResetEvent QueueChangedEvent { get { return mQueueChangedEvent; } }

        private ManualResetEvent mQueueChangedEvent = new ManualResetEvent(false);
        private uint mPrioritySuspendThreshold = NO_SUSPEND;
        internal uint PrioritySuspendThreshold
        {
            get { return mPrioritySuspendThreshold;}
            set
            {
                lock (this)
                {
                    mPrioritySuspendThreshold = value;
                    QueueChangedEvent.Set();
                }
            }
        }

        internal RenderRequest GetNextRequestToWorkOn()
        {
            lock (this)
            {
                if (mWaitingToDeleteAll == 0)  // do nothing if everything is about to be deleted
                {
                    for (int i = 0; i < mRequestQueue.Count; i++)
                    {
                        RenderRequest req = (RenderRequest)mRequestQueue[i];
                        if (req.Priority < PrioritySuspendThreshold)
                        {
                            if (req.State == RenderRequest.RenderState.Submitted)
                            {
                                req.state = RenderRequest.RenderState.Active;
                                ++mActiveRequests;
                                return req;
                            }
                        }
                        else
                        {
                            break; // everything next will be even lower priority so none of them will run
                        }
                    }
                }
                QueueChangedEvent.Reset();
                return null;
            }
        }

        private uint mActiveRequests = 0;
        private AutoResetEvent mRequestCompleted = new AutoResetEvent(true);

        internal void DoneWithRequest(RenderRequest req)
        {
            lock (this)
            {
                RemoveRequest(req);
                --mActiveRequests;
                mRequestCompleted.Set();
            }
        }

    #endregion

    #region Public methods primarily called from the main thread
        /// Adds a RenderRequest to the queue.  This method does not wait
        /// for the rendering to complete.

        public void Add(RenderRequest req)
        {
            if (req.Renderable == null)
            {
                throw new Exception("RenderThread.Queue.Add() - RenderRequest.Renderable can't be null");
            }

            lock (this)
            {
                int index = 0;
                foreach (RenderRequest queuedReq in mRequestQueue)
                {
                    if (req.Priority >= queuedReq.Priority) index++;
                }
                req.state = RenderRequest.RenderState.Submitted;
                mRequestQueue.Insert(index, req);
                QueueChangedEvent.Set();

            }
        }

        /// Adds a RenderRequest to the queue and waits for the request to
        /// complete.  The Image returned from the rendering is passed as an
        /// output parameter.  This function returns whether the rendering
        /// succeeded (true if 'img' contains a valid value, false if 'img'
        /// is null).

        public bool AddAndWait(RenderRequest req, out Image img)
        {
            img = null;
            try
            {
                RenderCallback rcb = new RenderCallback(mEventLogger);
                rcb.SubmitAndWait(req, this);
                img = rcb.RenderedImage;
                rcb.RenderedImage = null;
            }
            catch (Exception e)
            {
                mEventLogger.LogErr("Exception caught in Velneto.RetailPlatform.Imaging.ImageObjects.Queue.AddAndWait: {0}", e.ToString());
            }

            return (img != null);
        }

        /// Removes a RenderRequest from the queue.
        public void Delete(RenderRequest req)
        {
            lock (this)
            {
                DeleteRequest(req);
            }
        }

        /// Removes a list of RenderRequests from the queue.
        public void Delete(RenderRequest[] reqs)
        {
            lock (this)
            {
                foreach (RenderRequest req in reqs)
                {
                    DeleteRequest(req);
                }
            }
        }

        /// Removes all RenderRequests whose SubmitterId property matches
        /// that passed in.
        public void Delete(string submitterId)
        {
            lock (this)
            {
                RenderRequest req = null;
                req = FindRequestWithSubmitterId(submitterId);
                while (req != null)
                {
                    DeleteRequest(req);
                    req = FindRequestWithSubmitterId(submitterId);
                }
            }
        }

        /// Removes all RenderRequests from the queue.  Requests that are
        /// Active are marked Cancelled, all others are removed.  If the
        /// 'wait' parameter is true, this method first waits until no
        /// request is active.

        public void DeleteAll(bool bWait)
        {
            if (bWait)
            {
                try
                {
                    Interlocked.Increment(ref mWaitingToDeleteAll);
                    while (true)
                    {
                        lock (this)
                        {
                            if (mActiveRequests == 0)
                            {
                                DoDeleteAll();
                                mRequestCompleted.Set();
                                return;
                            }
                        }
                        mRequestCompleted.WaitOne();
                    }
                }
                finally
                {
                    Interlocked.Decrement(ref mWaitingToDeleteAll);
                }
            }
            else
            {
                DoDeleteAll();
            }
        }

        /// Returns the next request in the queue or null if the queue is empty.
        public RenderRequest GetNextRequest()
        {
            RenderRequest req = null;
            lock (this)
            {
                if (mRequestQueue.Count > 0)
                {
                    req = (RenderRequest)mRequestQueue[0];
                }
            }
            return req;
        }

        /// Removes a RenderRequest from the queue.
        public void Remove(RenderRequest theReq)
        {
            lock (this)
            {
                RemoveRequest(theReq);
            }
        }
        /// Returns the number of RenderRequests in the Queue
        public int Count
        {
            get
            {
                int count;
                lock (this) { count = mRequestQueue.Count; }

                return count;
            }
        }
        #endregion

        #region Protected methods that access the queue

        private void RemoveRequest(RenderRequest req)
        {
            mRequestQueue.Remove(req);
        }

        private void DeleteRequest(RenderRequest req)
        {
            if (req.State != RenderRequest.RenderState.Active)
            {
                RemoveRequest(req);
            }
            else
            {
                req.state = RenderRequest.RenderState.Cancelled;
            }
        }

        private void DoDeleteAll()
        {
            lock (this)
            {
                object[] allRequests = mRequestQueue.ToArray();
                foreach (object objReq in allRequests)
                {
                    RenderRequest req = (RenderRequest)objReq;
                    DeleteRequest(req);
                }
            }
        }

        private RenderRequest FindRequestWithSubmitterId(string submitterId)
        {
            foreach (RenderRequest req in mRequestQueue)
            {
                if (req.SubmitterId == submitterId &&
                    req.State != RenderRequest.RenderState.Cancelled)
                {
                    return req;
                }
            }
            return null;
        }
        #endregion

        #region Private Data

        private ArrayList mRequestQueue = new ArrayList();
        #endregion

        public void Dump(System.IO.TextWriter tw)
        {
            lock (this)
            {
                tw.WriteLine("\n\nContents of Queue =>");
                foreach (RenderRequest req in mRequestQueue)
                {
                    tw.Write("\t");
                    req.Print(tw);
                    tw.WriteLine();
                }
            }
        }

    }  // End of Queue class definition
}  // End of Namespace declaration
