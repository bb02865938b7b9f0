/*
 * A serializable order tax line; Amount and Percentage are set independently, and nothing keeps
 * them consistent.
 */
using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Serializable]
	public class OrderTax : IOrderTax
	{
		public decimal Amount { get; set; }
		public string Description { get; set; }
		public decimal Percentage { get; set; }
	}
}
