using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.CommonForms
{
	/// <summary>
	/// Controller of the generic product picker: the displayed products of its category (m_Category, set by the
	/// category's picker, e.g. FormPosterSelectProductController) with the quantities of the order being entered
	/// (ProductSetupHelper); the quantities changed are kept until Save, and Save or Cancel return ("previous").
	/// </summary>
	public class FormGenericSelectProductController : FormDPSBaseController, FormGenericSelectProduct.IController
	{
		protected LoggingHelper m_log = new LoggingHelper("FormGenericSelectProductController");
		protected string m_Category = "";
		private readonly Dictionary<string, int> _pending = new Dictionary<string, int>();
		private ViewSettings _viewSettings;

		public FormGenericSelectProductController(Navigator navigator) : base(navigator)
		{
		}

		public virtual void EnteringForm()
		{
			_pending.Clear();
		}

		public ViewSettings ViewSettings
		{
			set { _viewSettings = value; }
		}

		public virtual DPSTask DPSTaskEnum
		{
			get { return DPSTask.DPSEnterOrder; }
		}

		public virtual string CustomizableHeader
		{
			get { return "FormGenericSelectProduct." + m_Category; }
		}

		public List<string> ProductList
		{
			get { return ProductSetupHelper.Instance.GetDisplayedProductsByCategory(m_Category); }
		}

		public string GetProductQty(string prodId)
		{
			int qty;
			if (!_pending.TryGetValue(prodId, out qty))
				qty = ProductSetupHelper.Instance.GetProductQuantity(prodId);
			return qty.ToString();
		}

		public void SetProductQty(string prodId, string qty)
		{
			_pending[prodId] = int.Parse(qty);
		}

		public string GetProductMaxQty(string prodId)
		{
			return ProductSetupHelper.Instance.MaxCopiesForProduct(prodId).ToString();
		}

		public string GetProductMinQty(string prodId)
		{
			return "0";
		}

		/// <summary>A picture's products all have one quantity here.</summary>
		public bool AmbiguousQtyEnabled(string prodId)
		{
			return false;
		}

		public bool AnyPendingChanges
		{
			get
			{
				foreach (KeyValuePair<string, int> change in _pending)
					if (change.Value != ProductSetupHelper.Instance.GetProductQuantity(change.Key))
						return true;
				return false;
			}
		}

		/// <summary>The quantities changed become the order's.</summary>
		public virtual void SaveClicked()
		{
			foreach (KeyValuePair<string, int> change in _pending)
				ProductSetupHelper.Instance.SetProductQuantity(change.Key, change.Value);
			_pending.Clear();
			HandlePrevious();
		}

		public virtual void CancelClicked()
		{
			_pending.Clear();
			HandlePrevious();
		}
	}
}
