using System;

namespace Velneto.DPS.EnterOrder
{
    partial class FormEditFilmDropOrderController
    {
        /// <summary>
        /// Saves the edited settings into the order (its products, charges and attributes: SaveCartToOrder) and submits
        /// it to the flow again (SubmitFilmDropOrder); on success returns to the previous screen.
        /// </summary>
        /// <returns>false when the order could not be saved or submitted (logged).</returns>
        private bool SaveAndSubmitFilmDropOrder()
        {
            try
            {
                UpdateCartFromSettings();
                int orderId = _orderID;
                SaveCartToOrder(ref orderId);
                SubmitFilmDropOrder(orderId);
                ChangeMade = false;
            }
            catch (Exception ex)
            {
                _log.LogErr("Could not save and submit the edited film drop order " + _orderID + ". " + ex);
                return false;
            }
            HandlePrevious();
            return true;
        }
    }
}
