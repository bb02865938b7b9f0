/*
 * Holds an info event and an error event, and delivers each fired message to their subscribers one
 * at a time. The two fire methods wrap the type and message in one args object and pass it to the
 * matching handler method. That method invokes each subscriber in turn and drops any subscriber
 * whose call throws, logging the removal. The count properties report how many subscribers remain,
 * or zero when there are none.
 */
using System;

using Velneto.RetailPlatform.SlotBroker.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.SlotBroker.Events
{
    [Serializable]
    public class SlotBrokerEvents : MarshalByRefObject
    {
        #region Class Member Data

        private LoggingHelper _logger;

        #endregion

        public SlotBrokerEvents()
        {
            _logger = new LoggingHelper("SlotBroker");
        }

        #region Events

        public event SlotBrokerDelegate InfoEvent;

        public event SlotBrokerDelegate ErrorEvent;

        #endregion
        #region Public Methods

        public void FireInfoEvent(SlotBrokerEventType type, string message)
        {
            SlotBrokerEventArgs args = new SlotBrokerEventArgs(type, message);
            this.InfoEventHandler(args);
        }

        public void FireErrorEvent(SlotBrokerEventType type, string message)
        {
            SlotBrokerEventArgs args = new SlotBrokerEventArgs(type, message);
            this.ErrorEventHandler(args);
        }

        public void InfoEventHandler(SlotBrokerEventArgs args)
        {
            if (null == InfoEvent)
            {
                return;
            }
            // The invocation list is copied into an array first, so removing a failing delegate
            // inside the loop does not disturb the iteration, and the remaining subscribers still
            // receive the same args.
            Delegate[] d = InfoEvent.GetInvocationList();
            foreach (Delegate del in d)
            {
                try
                {
                    object[] parms = { args };
                    // Each subscriber is called with the args as its only parameter, and one that
                    // throws does not stop the rest from being called.
                    del.Method.Invoke(del.Target, parms);
                }
                catch (Exception e)
                {
                    // Delegate.Remove returns null once the last subscriber is gone, which the
                    // null checks here and in ErrorEventCount handle.
                    InfoEvent = (SlotBrokerDelegate)System.Delegate.Remove(InfoEvent, del);
                    _logger.LogErr("Removed client subscriber from info event notification...exception {0}", e.Message);
                }
            }
        }

        public void ErrorEventHandler(SlotBrokerEventArgs args)
        {
            if (null == ErrorEvent)
            {
                return;
            }
            Delegate[] d = ErrorEvent.GetInvocationList();
            foreach (Delegate del in d)
            {
                try
                {
                    object[] parms = { args };
                    del.Method.Invoke(del.Target, parms);
                }
                catch (Exception e)
                {
                    ErrorEvent = (SlotBrokerDelegate)System.Delegate.Remove(ErrorEvent, del);
                    _logger.LogErr("Removed client subscriber from error event notification...exception {0}", e.Message);
                }
            }
        }

        #endregion
        #region Public Properties

        public int InfoEventCount
        {
            get
            {
                if (null == InfoEvent)
                {
                    return 0;
                }
                // With three subscribers, one of which then throws during a fire, this returns 3
                // before that fire and 2 after it.
                return InfoEvent.GetInvocationList().Length;
            }
        }

        public int ErrorEventCount
        {
            get
            {
                if (null == ErrorEvent)
                {
                    return 0;
                }
                return ErrorEvent.GetInvocationList().Length;
            }
        }

        #endregion
    }
}
