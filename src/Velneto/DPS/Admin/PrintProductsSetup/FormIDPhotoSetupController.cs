/*
 * Backs the ID photo setup form: the form calls these members to read and change the feature flag,
 * the per-country settings and which ID photo products are enabled. Every read and write goes
 * straight to the shared IDPhotoHelper and ProductSetupHelper instances, so a setter changes state
 * as soon as the form calls it. Save and Cancel both end in HandlePrevious; Save and the custom
 * passport button first call SaveData.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

using Velneto.DPS.AppObjects;


namespace Velneto.DPS.Admin.PrintProductsSetup
{
	//===================================================================

	public class FormIDPhotoSetupController : SetupKioskFormController, FormIDPhotoSetup.IController
	{
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		//---------------------------------------------------------------

		public FormIDPhotoSetupController(Navigator navigator)
			: base(navigator)
		{
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormIDPhotoSetupController");
		}

		//---------------------------------------------------------------

		public virtual void EnteringForm()
		{
		}

		//---------------------------------------------------------------
		#region FormIDPhotoSetup.IController Members

		public void SaveBtnClicked()
		{
			// SaveData runs before HandlePrevious so the form data is stored before the previous
			// screen is shown.
			SaveData();
			HandlePrevious();
		}

		//---------------------------------------------------------------

		public void CancelBtnClicked()
		{
			HandlePrevious();
		}

		//---------------------------------------------------------------

		public void CustomPassportModifyClicked()
		{
			SaveData();
			// Saves first so the edits are kept before leaving for the custom passport screen,
			// which is reached through the navigation name customPassportModify.
			Navigator.Navigate("customPassportModify");
		}

		//---------------------------------------------------------------

		public bool FeatureEnabled
		{
			get { return IDPhotoHelper.Instance.Enabled; }
			set { IDPhotoHelper.Instance.Enabled = value; }
		}

		//---------------------------------------------------------------    

		public List<string> GetCountryList()
		{
			return IDPhotoHelper.Instance.GetRoCountries(true);
		}

		//---------------------------------------------------------------    

		public string GetCountryTextKey(string country)
		{
			return IDPhotoHelper.Instance.GetCountryText(country);
		}

		//---------------------------------------------------------------    

		public bool GetCountryEnabled(string country)
		{
			return IDPhotoHelper.Instance.GetIsCountryEnabled(country);
		}

		//---------------------------------------------------------------    

		public void SetCountryEnabled(string country, bool enabled)
		{
			IDPhotoHelper.Instance.SetIsCountryEnabled(country, enabled);
		}

		//---------------------------------------------------------------    

		public List<string> GetCountryProductList(string country)
		{
			return IDPhotoHelper.Instance.GetProducts(country);
		}

		//---------------------------------------------------------------    

		public bool CustomCounrtyEnabled
		{
			// The custom country is kept as the country entry named Other, so enabling it uses the
			// same per-country flag as the listed countries.
			get { return IDPhotoHelper.Instance.GetIsCountryEnabled("Other"); }
			set { IDPhotoHelper.Instance.SetIsCountryEnabled("Other", value); }
		}

		//---------------------------------------------------------------    

		public string CustomCounrtyHeadPercent
		{
			// Appends a space and a percent sign for display, so a stored value of 70 is returned
			// as "70 %".
			get { return IDPhotoHelper.Instance.CustomHeadPercent + " %"; }
		}

		//---------------------------------------------------------------    

		public string CustomCounrtyProduct
		{
			get 
			{ 
				// Returns an empty string when Other has no product list or an empty one;
				// otherwise only the first product is shown, so for the products A and B the
				// result is A.
				string ret = "";
				List<string> products = IDPhotoHelper.Instance.GetProducts("Other");
				if (products != null && products.Count > 0)
				{
					ret = products[0];
				}
				return ret; 
			}
		}

		//---------------------------------------------------------------    

		public List<string> GetIDPhotoProductList()
		{
			// Lists only products in the ID photo category; their enabled flags are then read and
			// written through ProductSetupHelper by product ID.
			return ProductSetupHelper.Instance.GetProductsByCategory(ProductSetupHelper.CAT_IDPhoto);
		}

		//---------------------------------------------------------------    

		public bool GetIDPhotoProductEnabled(string prodId)
		{
			return ProductSetupHelper.Instance.IsProductEnabled(prodId);
		}

		//---------------------------------------------------------------    

		public void SetIDPhotoProductEnabled(string prodId, bool enabled)
		{
			ProductSetupHelper.Instance.SetProductEnabled(prodId, enabled);
		}

		//---------------------------------------------------------------    
		
		
		
		#endregion

		//---------------------------------------------------------------
		#region IController Members

		private void SaveData()
		{            
		}

		//---------------------------------------------------------------

		public virtual ViewChange ShouldShowForm()
		{
			// Always asks for no view change when the form is about to be shown.
			return ViewChange.NoViewChange;
		}

		#endregion
	}
}
