using System.Collections;
using System.Collections.Generic;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.ProductsXL
{

	/// <summary>
	///		This controller interacts with the PanelTypeSelection view.
	/// </summary>
	public class PanelTypeSelectionController : FormProductSelectionXLController
	{
		/// <summary>
		///   Whether entering the form should be skipped.
		/// </summary>
		protected bool _skipEnteringForm;
		/// <summary>
		/// PanelTypeSelectionController constructor
		/// </summary>
		/// <param name="navigator">Application navigator as constructed from the view.state file</param>
		public PanelTypeSelectionController(Navigator navigator)
			: base(navigator)
		{
		}

		/// <summary>
		/// Handles a request from the view.state file to determine whether or not to show this form
		/// </summary>
		/// <returns>Indication of Show</returns>
		public override ViewChange ShouldShowForm()
		{
			ViewChange result = ViewChange.DEFAULT;

			_skipEnteringForm = false;

			List<string> productIds = null;
			if (State.Contains("available-product-ids") && State["available-product-ids"] != null)
			{
				productIds = (List<string>)State["available-product-ids"];
			}
			if (productIds == null)
			{
				Hashtable sessionState = (Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state");
				if (sessionState.Contains("available-product-ids") && sessionState["available-product-ids"] != null)
				{
					productIds = (List<string>)sessionState["available-product-ids"];
				}

			}
			if (productIds != null)
			{

				if (State.Contains("panel-type"))
				{
					//remove added flag to skip if the user returns via Go Back and appropriate panel types are shown
					State.Remove("panel-type");
					_skipEnteringForm = true;
					if (productIds.Count <= 1)
					{
						this.Navigate("previous");
					}
					else
					{
						result = ViewChange.ON;
					}
				}
				else if (productIds.Count == 1)
				{
					//pre-populate the product model so we can check it after populating all products.
					PopulateProducts(null, null);
					PopulateProductsCompleted(null, null);
					if (_dataProvider.ProductModelList != null && _dataProvider.ProductModelList.Count > 1)
					{
						result = ViewChange.ON;
					}

				}
				else
				{
					result = ViewChange.ON;
				}
			}

			return result;
		}

		/// <summary>
		///		Form is appearing.
		/// </summary>
		public override void EnteringForm()
		{
			//need to clean this up before sending to next screen.
			if (State.Contains("selected-filter"))
			{
				State.Remove("selected-filter");
			}
			if (!_skipEnteringForm)
			{
				base.EnteringForm();
			}
		}
	}
}
