/*
 * Product-selection controller that keeps the generic selection behaviour and changes only its log
 * source name and the product category it works on.
 */
using static Velneto.DPS.CommonForms.FormGenericSelectProduct;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.EnterOrder
{
	public class Form5InchPrintSelectProductController : Velneto.DPS.CommonForms.FormGenericSelectProductController, IController
	{
		public Form5InchPrintSelectProductController( Navigator navigator ) : base( navigator )
		{
			m_log.Source = "Form5InchPrintSelectProductController";
			// The category set here is the only thing that makes this controller differ from its
			// base class.
			m_Category = ProductSetupHelper.CAT_5InchPrint;
		}
	}
}
