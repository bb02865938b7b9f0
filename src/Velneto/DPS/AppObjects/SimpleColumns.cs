using System;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// This Enum holds information about each of the columns available
	/// in the application orders list
	/// </summary>
	public enum SimpleColumns
	{
		None = 0,
		OrderNumber = 1,
		NetworkID = 2,
		CustomerInfo = 3,
		TimeDate = 4,
		Priority = 5,
		Source = 6,
		Status = 7,
		// the simple queue screens' spellings (168: list rows, active and completed orders)
		ORDER_NUMBER = OrderNumber, OrderID = OrderNumber, TransReference = OrderNumber,
		NETWORK_ID = NetworkID, NetworkAccount = NetworkID,
		NAME = CustomerInfo, CustomerName = CustomerInfo,
		SUBMIT_DATE = TimeDate, OrderTime = TimeDate, Date = TimeDate,
		SOURCE = Source, OrderSource = Source, PRIORITY = Priority,
	}
}
