/*
 * Decides whether the canvas-type selection step appears, using the category-to-product map held
 * in shared navigation state. Two or more categories show the form. Otherwise the step is passed
 * through: it goes back if the user arrived by continuing from here, or goes forward after copying
 * any preselected product into the current product id. ShouldShowForm must run before
 * EnteringForm, which reads the skip flag it sets.
 */
using System.Collections.Generic;
using Velneto.PM.Views.MainScreen;
using Microsoft.ApplicationBlocks.UIProcess;
namespace Velneto.PM.WPF.Views.ProductsXL
{
	public class CanvasTypeSelectionController : FormPaperSelectionXLController
	{
		public CanvasTypeSelectionController(Navigator navigator) : base(navigator)
		{
		}
		public override ViewChange ShouldShowForm()
		{
			ViewChange viewChange = ViewChange.DEFAULT;
			// Reset on every check so a skip decided on an earlier visit does not carry into this
			// one.
			this._skipEnteringForm = false;
			if (base.State.Contains("CategoryProductMap"))
			{
				this._categoryProductMap = (base.State["CategoryProductMap"] as Dictionary<string, ProductAttributes>);
			}
			if (this._categoryProductMap != null)
			{
				// Example: a map with two keys shows the form, while one key or an empty map
				// passes the step by.
				if (this._categoryProductMap.Keys.Count > 1)
				{
					if (this._navigatedContinue)
					{
						this._skipEnteringForm = true;
					}
					viewChange = ViewChange.ON;
				}
				else if (this._navigatedContinue)
				{
					this._navigatedContinue = false;
					base.Navigate("previous");
				}
				else
				{
					if (base.State.Contains("PreselectedProduct"))
					{
						base.State["CURRENTPRODUCTID"] = base.State["PreselectedProduct"];
					}
					base.Redirect("continue");
				}
			}
			return viewChange;
		}
		public override void EnteringForm()
		{
			if (!this._skipEnteringForm)
			{
				base.EnteringForm();
			}
		}
		public override void HandlePrevious()
		{
			this._navigatedContinue = false;
			if (base.ProductCollection != null)
			{
				base.ProductCollection.Clear();
			}
			base.HandlePrevious();
		}
		protected override void ProductSelected(object o)
		{
			this._navigatedContinue = true;
			base.ProductSelected(o);
		}
		protected override IPaperSelectionDataProvider CreateDataProvider()
		{
			return new CanvasTypeSelectionDataProvider();
		}
		private bool _navigatedContinue;

		private bool _skipEnteringForm;
	}
}
