using System;
using System.Collections;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Loads a shopping cart from an order of the database on a thread of its own, reporting the end through
    /// OnLoadFromOrderEvent (LoadCompleted, or Error when the order could not be read).
    /// </summary>
    public interface ILoadFromOrder
    {
        event LoadFromOrderEventHandler OnLoadFromOrderEvent;

        /// <summary>Starts loading the cart from the order.</summary>
        void LoadFromOrder(IBusinessObj order);
    }

    /// <summary>A cart load that can be stopped: it then completes as Partial.</summary>
    public interface ILoadFromOrder2 : ILoadFromOrder
    {
        void CancelLoadFromOrder();
    }

    public delegate void LoadFromOrderEventHandler(object sender, LoadFromOrderEventArgs args);

    /// <summary>
    /// The end of a cart's load from an order: its type, how complete the cart is, and the image edits and sources
    /// the load made (by their id).
    /// </summary>
    public class LoadFromOrderEventArgs : EventArgs
    {
        public enum LoadFromOrderEventType
        {
            LoadCompleted,
            Error
        }

        public enum LoadFromOrderCompletionStatus
        {
            Complete,
            Partial
        }

        public LoadFromOrderEventArgs(LoadFromOrderEventType eventType, LoadFromOrderCompletionStatus status)
        {
            EventType = eventType;
            Status = status;
            ImageEditsObjs = new Hashtable();
            SourceObjs = new Hashtable();
        }

        public LoadFromOrderEventType EventType { get; private set; }
        public LoadFromOrderCompletionStatus Status { get; private set; }
        public IDictionary ImageEditsObjs { get; private set; }
        public IDictionary SourceObjs { get; private set; }
    }
}
