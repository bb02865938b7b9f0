/*
 * Groups order-level steps: adjusting, preparing, creating and cancelling an order, plus finding,
 * removing or rolling back products in error and cleaning up input files.
 */
namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// interface IOrderMgmt
    /// </summary>
    public interface IOrderMgmt
    {
        void AdjustOrder();
        void PrepareForOrderCreation();
        void CreateOrder();
        void CancelOrder();

        // Error management interface

        IProductInstance[] ProductsInError();

        void RemoveProductsInError();

        void RollbackProductsInOrder();
        void RollbackInputsAndProductsInOrder();
        void CleanupInputFilesUsedInOrder();
    }
}
