namespace Velneto.RetailPlatform.ProductSupport
{
	/// <summary> 
	/// 
	/// <-BEGIN DOCUMENTED PROPERTY-> ProductSelection; Category Description 
	/// 
	/// Category
	/// The Category Class lists all Categories of products. Each product within a
	/// TheProductCatalog may have a category associated with it that is used in the 
	/// user interface to group like products. Category strings are stored with the
	/// ProductCatalog object.  Some categories have a one-to-one correspondence with products
	/// within a product catalog, and some do not.
	/// This class is designed to prevent spelling mistakes when referring to the categories
	/// within the different tiers.
	/// 
	/// <-END DOCUMENTED PROPERTY->
	/// </summary> 
	public sealed class Category
	{
         
		public const string StandardPrintProducts = "ProdCat_StandardPrintProducts";
		public const string MiniPrint = "ProdCat_MiniPrint";
		public const string SpecialtyProducts = "ProdCat_SpecialtyProducts";
		public const string APSPrintProducts = "ProdCat_APSPrintProducts";
		public const string PackagePrintProducts = "ProdCat_PackagePrintProducts";
		public const string ComboPrintProducts = "ProdCat_ComboPrintProducts";

		public const string ProdCat_Calendar_SpecialtyProducts = "ProdCat_Calendar_SpecialtyProducts";
		public const string ProdCat_GreetingCard_SpecialtyProducts = "ProdCat_GreetingCard_SpecialtyProducts";
		public const string ProdCat_Invitations_SpecialtyProducts = "ProdCat_Invitations_SpecialtyProducts";

		public const string PromotionalProducts = "ProdCat_PromotionalProducts";
		public const string ProdCat_Canvas_SpecialtyProducts = "ProdCat_Canvas_SpecialtyProducts";

		//***********************************************************************
		//                        Class Implementation
		//***********************************************************************

		private Category()
		{

		}
	}
}
