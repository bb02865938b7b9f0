using System;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The order station's pickup options (service levels): an order's priority is one of DPSPriority; each has its
	/// display text under PickupOptions.NAME in the text database.
	/// </summary>
	public class PickupOptionsHelper
	{
		/// <summary>The display text of an order's priority (a DPSPriority value), as the order lists show it; none for an order without one.</summary>
		public string GetPriorityString(int priority)
		{
			if (!Enum.IsDefined(typeof(DPSPriority), priority))
				return "";
			return MediaSupport.Instance.GetTextString("PickupOptions." + (DPSPriority)priority);
		}
	}
}
