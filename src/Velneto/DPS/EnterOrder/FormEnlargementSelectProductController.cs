namespace Velneto.DPS.EnterOrder
{
	#region PROTOTYPE
	#region CODESTATION
	#region Using Directives

	using Microsoft.ApplicationBlocks.UIProcess;
		using Velneto.DPS.AppObjects;            

	#endregion
	/// <summary> select Product for one page - prototype, that implements missing tags in
	/// FormGenericSelectProduct. Limits the selection to the enlargement category.
	/// </summary>
	public class FormEnlargementSelectProductController : Velneto.DPS.CommonForms.FormGenericSelectProductController, Velneto.DPS.CommonForms.FormGenericSelectProduct.IController
	{
		#region Construction
		/// <summary> constructor sets the navigator (passed by the ApplicationBlocks code) and
		/// the enlargement product category.
		/// </summary>
		/// <param name="navigator"> </param>
		public FormEnlargementSelectProductController(Navigator navigator) : 
			base(navigator)
		{
			m_log.Source = "FormEnlargementSelectProductController";
			m_Category = ProductSetupHelper.CAT_Enlargement;
		}
		#endregion
	}
	
	#endregion CODESTATION
	#endregion PROTOTYPE
}
