/*
 * Contract for a worker that processes one order by id and loads configuration from a key path.
 */
namespace RpOrderMassagerWorker
{
    public interface IMassageOrders
    {
		void DoWork(int orderId);
        void LoadTaskConfiguration(string keyPath);
    }
}
