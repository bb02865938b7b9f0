namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// an enumeration of the types of application views
	/// </summary>
	public enum SimpleOrderView
	{
        /// <summary>
        /// none available
        /// </summary>
        None,

        /// <summary>
        /// active orders--orders that are able to be processed
        /// </summary>
        ActiveOrders,

        /// <summary>
        /// network orders--orders that require info before they can be processed
        /// </summary>
        NetworkOrders,

        /// <summary>
        /// completed orders--orders that are complete...status complete or incomplete
        /// </summary>
        CompletedOrders,

        // the simple queue screens' spellings (168): the main (active) orders, the completed orders' list
        MainOrders = ActiveOrders, Activeorder = ActiveOrders, ManageOrders = CompletedOrders,
	}
}
