using System;
using Velneto.RetailPlatform.OrderAccessor;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PickupTime
{
    /// <summary>
    /// The purpose of this class is to manage reading and writing configuration settings that the pick-up time calculator(s)
    /// can use to generates a specific pick-up time. 
    /// </summary>
    public abstract class PickupTimeCalculatorBase : IPickupTimeCalculatorBase
    {
        #region static data
        protected const int _ROUND_TIME_DEFAULT = 5;
        #endregion

        #region private data
        private DateTime _pickupTime;
        #endregion

        #region constructor
        public PickupTimeCalculatorBase()
        {
        }
        #endregion
        
        #region abstract methods
        protected abstract DateTime DoGeneratePickupTime(IOrderAccessor orderAccessor);
        #endregion

        #region protected fields
        protected int _completionTimeForOrder;
        protected LoggingHelper _log;
        #endregion

        #region protected properties
        protected DateTime STORE_CLOSED_DATE_TIME = new DateTime(2099, 12, 31, 12, 0, 0);
        #endregion
        
        #region public methods

        /// <summary>
        /// Property that returns the pick-up time.
        /// </summary>
        public DateTime PickupTime
        {
            get
            {
                return _pickupTime;
            }
            set
            {
                _pickupTime = value;
            }
        }

        /// <summary>
        /// Method for generating a pick-up time.
        /// </summary>
        /// <param name="cart"></param>
        /// <returns>DateTime representing the computed pickup time.</returns>
        public DateTime GeneratePickupTime(IShoppingCart cart)
        {
            CartOrderAccessor cartOrderAccessor = new CartOrderAccessor(cart);
            PickupTime = DoGeneratePickupTime(cartOrderAccessor);
            return PickupTime;
        }

        /// <summary>
        /// Method for generating a pick-up time.
        /// </summary>
        /// <param name="orderAccessor">An IOrderAccessor object.</param>
        /// <returns>DateTime representing the computed pickup time.</returns>
        public DateTime GeneratePickupTime(IOrderAccessor orderAccessor)
        {
            return DoGeneratePickupTime(orderAccessor);
        }
        #endregion
    }
}
