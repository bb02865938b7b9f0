namespace Velneto.RetailPlatform.ProductSupport
{
	/// <summary>	
	/// <-BEGIN DOCUMENTED PROPERTY-> ProductSelection; Category Description 
	/// 
	/// ProductUsage
	/// The ProductUsage class lists all possible usages of products. Each product within a
	/// ProductCatalog has a usage string associated with it that is shown in the 
	/// SBH when selecting the product to print. Usage strings are stored with the
	/// ProductCatalog object.  
	/// This class is designed to prevent spelling mistakes when referring to the usages
	/// within the different tiers.
	/// 
	/// <-END DOCUMENTED PROPERTY->
	/// </summary>	
	public sealed class ProductUsage
	{
		//***********************************************************************
		//                         Public Constants
		//***********************************************************************
		public const string BorderPrint = "Border Print";
		public const string Calendars = "Calendars";
		public const string CD = "CD";
		public const string Disk = "Disk";
		public const string GreetingCards = "Greeting Cards";
		public const string IDPhotos = "ID Photos";
		public const string Invitations = "Invitations";
		public const string miniPrint = "mini print";
		public const string print = "print";
		public const string upload = "upload";
		
		//***********************************************************************
		//                        Class Implementation
		//***********************************************************************

		private ProductUsage()
		{

		}
	}
}
