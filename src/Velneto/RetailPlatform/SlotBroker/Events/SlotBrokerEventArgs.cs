/*
 * Carries a slot broker event type and a text message as serializable event data. The
 * parameterless constructor leaves the message as an empty string, while the two-argument
 * constructor stores whatever message it is given.
 */
using System;

namespace Velneto.RetailPlatform.SlotBroker.Events
{
    /////////////////////////////////////////////////////
    /// SlotBrokerEventArgs - extend the System.EventArgs
    /////////////////////////////////////////////////////
    [Serializable]
    public class SlotBrokerEventArgs : EventArgs
    {
        private SlotBrokerEventType _type;
        private string _message = "";

        public SlotBrokerEventArgs() {}
        public SlotBrokerEventArgs(SlotBrokerEventType type, string message)
        {
            _type = type;
            _message = message;
        }

        public string Message { get { return _message; } set { _message = value; } }
        public SlotBrokerEventType Type { get { return _type; } set { _type = value; } }
    }
}
