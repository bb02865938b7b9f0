using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.Pricing
{
   /// <summary>
   /// Specific tax item and tax amount to override. 
   /// </summary>
   [ComVisible(false)]
   public class SpecificTaxInfo
   {
      private string mTaxItemId;
      private decimal mAmount;

      public SpecificTaxInfo(string sTaxItemId)
         : this(sTaxItemId, 0.0M)
      {
      }

      public SpecificTaxInfo(string sTaxItemId, decimal amount)
      {
         mTaxItemId = sTaxItemId;
         mAmount = amount;
      }

      ///<summary>
      /// Gets or sets the Tax Item Id whose amount will be overridden
      ///</summary>
      public string TaxItemId
      {
         get
         {
            return mTaxItemId;
         }
         set
         {
            mTaxItemId = value;
         }
      }

      ///<summary>
      ///Gets or sets the overridden amount
      ///</summary>
      public decimal Amount
      {
         get
         {
            return mAmount;
         }
         set
         {
            mAmount = value;
         }
      }
      
   }
}
