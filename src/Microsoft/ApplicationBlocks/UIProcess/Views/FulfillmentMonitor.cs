/*
 * Simulates a fulfillment queue whose state cycles on a timer: one shared instance, created on
 * first access to Instance, starts a Windows Forms timer that every 15 seconds advances the state
 * and raises QueueStateChange. Handlers then read the new value from QueueState. The cycle runs
 * idle, active, error, down, then back to idle.
 */
using System;
using System.Windows.Forms;

namespace Microsoft.ApplicationBlocks.UIProcess.Views
{
    public class FulfillmentMonitor
    {
        private static FulfillmentMonitor _instance;
        private QueueState _queueState;
        Timer _t;

        protected FulfillmentMonitor()
        {
            // A Windows Forms timer raises Tick through the creating thread's message loop, so
            // state changes and event handlers run on that thread.
            _t = new Timer();
            _t.Interval = 15 * 1000; //15 seconds 
            _t.Tick += new EventHandler(StateChange);
            _t.Enabled = true;
        }

        public event EventHandler QueueStateChange;

        private QueueState _QueueState
        {
            set
            {
                _queueState = value;
                if (QueueStateChange != null)
                {
                    // The event arguments are null, so handlers must read QueueState to learn the
                    // new state.
                    QueueStateChange(this, null);
                }
            }
        }

        private void StateChange(object sender, EventArgs args)
        {
            if (this.QueueState == QueueState.idle)
            {
                _QueueState = QueueState.active;
            }
            else if (this.QueueState == QueueState.active)
            {
                _QueueState = QueueState.error;
            }
            else if (this.QueueState == QueueState.error)
            {
                _QueueState = QueueState.down;
            }
            else
            {
                // Any other state, including down, returns to idle.
                _QueueState = QueueState.idle;
            }
        }

        public static FulfillmentMonitor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FulfillmentMonitor();
                }
                return _instance;
            }
        }

        public QueueState QueueState
        {
            get
            {
                return _queueState;
            }
        }
    }
}
