using System.Collections.Generic;
using Velneto.RetailPlatform.OrderAccessor;

namespace Velneto.RetailPlatform.LabMgr
{
    /// <summary>
    /// An order the lab manager's task time calculators estimate: its id and the accessor they read it through.
    /// </summary>
    public interface IOrderData
    {
        int OrderId { get; set; }
        IOrderAccessor OrderAccessor { get; set; }
    }

    /// <summary>
    /// The order data the task time estimator hands to its calculators.
    /// </summary>
    public class OrderData : IOrderData
    {
        private int _orderId;
        private IOrderAccessor _orderAccessor;

        public int OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        public IOrderAccessor OrderAccessor
        {
            get { return _orderAccessor; }
            set { _orderAccessor = value; }
        }
    }

    /// <summary>
    /// Computes the time one task (stage) of an order takes to complete. Named in configuration
    /// (LabMgrSettings\TaskNameToTaskTimeCalculatorsMap\&lt;key&gt; TypeInfo, TaskName) and made by the task time estimator;
    /// the orders it knows are added and removed as the estimator moves from order to order.
    /// </summary>
    public interface ITaskTimeCalculator
    {
        bool Init(string taskName);
        void AddOrder(IOrderData orderData);
        void RemoveOrder(int orderId);
        bool ComputeOrderCompletionTimeForTask(int orderId, IOrderAccessor orderAccessor, ref int minutes);
    }

    /// <summary>
    /// Finds the tasks that precede a stage of an order (LabMgrSettings\PredecessorTaskHelpersMap\&lt;key&gt;
    /// PredecessorTaskHelperTypeInfo; Init gets that key's path).
    /// </summary>
    public interface IPredecessorTaskHelper
    {
        bool Init(string cfgPath);
    }

    /// <summary>
    /// What the task time estimator offers its calculators: the orders being estimated.
    /// </summary>
    public interface ITaskTimeCalculatorSupport
    {
        List<IOrderData> OrdersList { get; }
    }
}
