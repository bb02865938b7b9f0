namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// enum to used when a quantity selector control is pressed.
    /// </summary>
    public enum QuantityControlId
    {
        /// <summary>
        /// Nothing selected.
        /// </summary>
        NONE,

        /// <summary>
        /// The default control.
        /// </summary>
        DEFAULT,

        /// <summary>
        /// The favorite one control.
        /// </summary>
        FAVORITE_ONE,

        /// <summary>
        /// The favorite two control.
        /// </summary>
        FAVORITE_TWO
    }

    /// <summary>
    /// Used to represent properties that can occur in the QuantitySelectorModel. This will
    /// let the view know if any specific properties have changed in the model.
    /// </summary>
    public enum QuantitySelectorProperty
    {
        /// <summary>
        /// Nothing selected.
        /// </summary>
        NONE,

        /// <summary>
        /// The quantity property changed.
        /// </summary>
        QUANTITY,

        /// <summary>
        /// The selected size on the control was changed.
        /// </summary>
        DEFAULT_PRODUCT_SIZE,

        /// <summary>
        /// The control has been selected
        /// </summary>
        SELECTED,

        /// <summary>
        /// The product text was changed.
        /// </summary>
        PRODUCT_TEXT_KEY
    }
}
