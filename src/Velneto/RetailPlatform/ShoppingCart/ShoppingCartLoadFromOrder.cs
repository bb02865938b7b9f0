/*
 * Loads the cart from an order on a background thread and reports the end of the load through
 * OnLoadFromOrderEvent. The worker passes the order's id, converted to int, to
 * LoadFromOrderSynchronously. It raises LoadCompleted when that returns true, and Error when the
 * order is null, the load returns false or it throws. CancelLoadFromOrder only sets a flag that
 * the worker reads after the load returns, turning a completed load's status from Complete to
 * Partial. LoadFromOrder clears that flag at each start.
 */
using System;
using System.Threading;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// The shopping cart's load from an order on a thread of its own (ILoadFromOrder2): the products and the customer, as
    /// LoadFromOrderSynchronously loads them, with their pictures; the event names no image edits or sources.
    /// </summary>
    public partial class ShoppingCart : ILoadFromOrder2
    {
        [NonSerialized]
        private bool mLoadCancelled;

        [field: NonSerialized]
        public event LoadFromOrderEventHandler OnLoadFromOrderEvent;

        /// <summary>Loads the cart from the database order <paramref name="order"/> (LoadFromOrderSynchronously by its id).</summary>
        public bool LoadFromOrderSynchronously(IBusinessObj order)
        {
            // A null order gives false without calling the overload.
            return order != null && LoadFromOrderSynchronously(Convert.ToInt32(order.Id));
        }

        public void LoadFromOrder(IBusinessObj order)
        {
            mLoadCancelled = false;
            Thread thread = new Thread(delegate()
            {
                LoadFromOrderEventArgs args;
                try
                {
                    if (order != null && LoadFromOrderSynchronously(Convert.ToInt32(order.Id)))
                    {
                        args = new LoadFromOrderEventArgs(LoadFromOrderEventArgs.LoadFromOrderEventType.LoadCompleted,
                            mLoadCancelled ? LoadFromOrderEventArgs.LoadFromOrderCompletionStatus.Partial : LoadFromOrderEventArgs.LoadFromOrderCompletionStatus.Complete);
                    }
                    else
                    {
                        args = new LoadFromOrderEventArgs(LoadFromOrderEventArgs.LoadFromOrderEventType.Error, LoadFromOrderEventArgs.LoadFromOrderCompletionStatus.Partial);
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr("ShoppingCart.LoadFromOrder failed: {0}", e.ToString());
                    args = new LoadFromOrderEventArgs(LoadFromOrderEventArgs.LoadFromOrderEventType.Error, LoadFromOrderEventArgs.LoadFromOrderCompletionStatus.Partial);
                }
                // Copying the event to a local keeps a handler that unsubscribes at this moment
                // from leaving a null delegate to call.
                LoadFromOrderEventHandler handler = OnLoadFromOrderEvent;
                // A failing handler is logged here so its exception is not left unhandled on this
                // thread.
                try
                {
                    if (handler != null)
                    {
                        handler(this, args);
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr("ShoppingCart.LoadFromOrder: a handler of the load's end failed: {0}", e.ToString());
                }
            });
            thread.Name = "ShoppingCartLoadFromOrder";
            // As a background thread, a running load does not keep the process alive at exit.
            thread.IsBackground = true;
            thread.Start();
        }

        public void CancelLoadFromOrder()
        {
            mLoadCancelled = true;
        }
    }
}
