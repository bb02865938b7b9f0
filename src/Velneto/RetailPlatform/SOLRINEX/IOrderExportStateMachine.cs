namespace Velneto.RetailPlatform.SOLRINEX
{
    /// <summary>
    /// The states of an order's export: registered, its assets uploaded one by one, then submitted (or in error).
    /// The state is saved with the order's meta data, so an export resumes where it stopped.
    /// </summary>
    internal enum ExportOrderState
    {
        UPLOAD_PENDING,
        REGISTERRING_ORDER,
        UPLOADING_ASSETS,
        SUBMITTING_ORDER,
        ORDER_SUBMITTED,
        ERROR
    }

    /// <summary>
    /// Exports one order to the SOLRERIO order service.
    /// </summary>
    internal interface IOrderExportStateMachine
    {
        void ProcessOrder();
    }
}
