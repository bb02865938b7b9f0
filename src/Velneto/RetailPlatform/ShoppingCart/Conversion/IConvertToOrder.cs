using System;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Writes a shopping cart into an order of the database, reporting its progress through OnConvertToOrderEvent
    /// (Begin, Progress for each product added, Completed or Error).
    /// </summary>
    public interface IConvertToOrder
    {
        event ConvertToOrderEventHandler OnConvertToOrderEvent;

        /// <summary>Starts writing the cart's products, inputs and charges into the order.</summary>
        void ConvertToOrder(IBusinessObj order);

        /// <summary>Stops a conversion in progress; it completes with CompletedByCancel.</summary>
        void CancelConversion();

        /// <summary>Takes the products the cart wrote out of the order again.</summary>
        void RemoveProductsFromOrder();

        /// <summary>Takes the products and the inputs the cart wrote out of the order again.</summary>
        void RemoveProductsAndInputsFromOrder();

        /// <summary>Takes the charges the cart wrote out of the order again.</summary>
        void RemoveChargesFromOrder();
    }

    /// <summary>
    /// A cart that converts "lite": it writes its serialized form to a file for the order instead of each product.
    /// </summary>
    public interface IConvertToOrder3 : IConvertToOrder
    {
        void ConvertToOrderLite(IBusinessObj order);

        /// <summary>The file the lite conversion wrote the cart to.</summary>
        string SerializedCartFilename { get; }
    }

    public delegate void ConvertToOrderEventHandler(object sender, ConvertToOrderEventArgs args);

    /// <summary>
    /// One step of a cart's conversion into an order (the event types keep the spellings their handlers use).
    /// </summary>
    public class ConvertToOrderEventArgs : EventArgs
    {
        public enum ConvertToOrderEventType
        {
            Begin,
            Progress,
            Completed,
            Error,
            TransferFile,

            ConvertToOrderProgress = Progress,
            OnConvertProduct = Progress,
            Complete = Completed,
            ConvertCompleted = Completed,
            ConvertToOrderComplete = Completed,
            OnConvertToOrderCompleted = Completed,
            Finished = Completed,
            ConvertToOrderError = Error
        }

        public enum ConvertToOrderCompletionStatus
        {
            Success,
            CompletedByCancel,
            Failed
        }

        public ConvertToOrderEventArgs(ConvertToOrderEventType eventType, int orderID)
        {
            EventType = eventType;
            OrderID = orderID;
        }

        public ConvertToOrderEventType EventType { get; private set; }
        public int OrderID { get; private set; }
        /// <summary>How the conversion ended (Completed events).</summary>
        public ConvertToOrderCompletionStatus CompletionStatus { get; set; }
        /// <summary>The error of an Error event; 0 for none.</summary>
        public int ErrorCode { get; set; }
        public int ProductsAdded { get; set; }
        public int TotalProductsToAdd { get; set; }
    }
}
