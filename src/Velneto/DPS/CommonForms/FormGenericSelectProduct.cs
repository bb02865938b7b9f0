using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;

namespace Velneto.DPS.CommonForms
{
	/// <summary>
	/// The generic product picker of the order station (its screen: FormGenericSelectProductXL): the products of a
	/// category with the quantity ordered of each; Save keeps the quantities, Cancel drops them.
	/// </summary>
	public static class FormGenericSelectProduct
	{
		public interface IController
		{
			/// <summary>The screen is shown (again): the quantities of the order being entered.</summary>
			void EnteringForm();
			ViewSettings ViewSettings { set; }
			/// <summary>The task whose tab the screen highlights.</summary>
			DPSTask DPSTaskEnum { get; }
			/// <summary>The text key of the screen's header.</summary>
			string CustomizableHeader { get; }
			List<string> ProductList { get; }
			string GetProductQty(string prodId);
			void SetProductQty(string prodId, string qty);
			string GetProductMaxQty(string prodId);
			string GetProductMinQty(string prodId);
			bool AnyPendingChanges { get; }
			void SaveClicked();
			void CancelClicked();
		}
	}

	/// <summary>
	/// A product offered by a product picker: its quantity, the most copies, and, for a picture whose products have
	/// different quantities (AmbiguousQty), the lowest and highest of them.
	/// </summary>
	public class GenericSelectProductInfo
	{
		public GenericSelectProductInfo(string productId, int prodQty, int maxQty, bool ambiguousQty, int lowestQty, int highestQty)
		{
			ProductId = productId;
			ProdQty = prodQty;
			MaxQty = maxQty;
			AmbiguousQty = ambiguousQty;
			LowestQty = lowestQty;
			HighestQty = highestQty;
		}

		public string ProductId { get; private set; }
		public int ProdQty { get; set; }
		public int MaxQty { get; private set; }
		public bool AmbiguousQty { get; private set; }
		public int LowestQty { get; private set; }
		public int HighestQty { get; private set; }
	}
}
