using System;
using System.Threading;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SlotBroker.Events;

namespace Velneto.RetailPlatform.SlotBroker.Threading
{
	public class GeneralThread
	{

        /////////////////////////////////////////////////////
        /// Member Variables
        /////////////////////////////////////////////////////
        private IGeneralWorker _worker;
        private bool _shutdown;
        private Thread _thread;
        private int _workerId;

		private GeneralThread()
		{

		}

        /// <summary>
        /// Public constructor that creates the worker by reflection.
        /// Concrete type specified needs to be a derived class of IGeneralWorker
        /// </summary>
        /// <param name="workerType">System.Type that it is to be constructed by reflection</param>
        /// <param name="queue">work queue handed to the worker's constructor</param>
        public GeneralThread(Type workerType, WorkQueue queue)
        {
            _worker = (IGeneralWorker)Activator.CreateInstance(workerType, new object[]{ queue });
        }

        public bool Start(SlotBrokerEvents events)
        {
            // init the work
            if (!_worker.Init(events))
            {
                return false;
            }

            // No shutdown right now
            _shutdown = false;

            // Create and start the thread execution
            ThreadStart ts = new ThreadStart(Run);
            _thread = new Thread(ts);
            _thread.Start();

            return true;
        }

        public void Run()
        {
            bool done = false;

            // chill loop here... and make a call to the worker
            while (!done)
            {
                _worker.Process();

                // check for shutdown
                if (_shutdown == true)
                {
                    done = true;
                }
            }
        }

        public void Stop()
        {
            _shutdown = true;
        }

        public int WorkerId
        {
            get { return _workerId; }
            set { _workerId = value; }
        }

        public Thread WorkingThread
        {
            get { return _thread; }
        }
    }
}
