using System;
using System.Collections;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Pricing
{

   //This class helps hold the pricing for any given code in the system.
   //NOTICE that this class holds info that goes far beyond just hold vanilla items
   //like closets, boxes... it also holds the bundles and things in bundles since
   //these items will be bound to a code for pricing purposes.  The same basic data
   //structure except for the info only a bundle has is suited well to hold any
   //sort of code.
   internal class PricingLineItem : IComparable, IComparer
   {
      //Methods cause the objects should provide sensitive access to operations on their members.

      //Check if this item is a parent item of pliChild.
      public bool IsParent(PricingLineItem pliChild)
      {
         if (String.Compare(this.priceableItemId, pliChild.parentPriceableItemId, true) == 0 &&
             String.Compare(this.name, pliChild.parentName, true) == 0)
         {
            return true;
         }

         return false;
      }

      // The sort order should be (1) low sortValue (2) low name, so that within the same sortValue, you get alpha sorted list
      #region IComparable Members

      public int CompareTo(object _rhs)
      {
         PricingLineItem rhs = _rhs as PricingLineItem;
         if (rhs == null)
         {
            return 0;
         }

         int nCompareTo = sortValue.CompareTo(rhs.sortValue);
         if (nCompareTo != 0)
         {
            return nCompareTo;
         }

         return mCaseInsensitiveComparer.Compare(this.name, rhs.name);
      }

      #endregion

      #region IComparer Members

      int IComparer.Compare(object x, object y)
      {
         PricingLineItem lhs = x as PricingLineItem;
         if (lhs == null)
         {
            return 0;
         }
         
         PricingLineItem rhs = y as PricingLineItem;
         if (rhs == null)
         {
            return 0;
         }

         int nCompare = mCaseInsensitiveComparer.Compare(lhs.name, rhs.name);
         if (nCompare != 0)
         {
            return nCompare;
         }

         return mCaseInsensitiveComparer.Compare(lhs.priceableItemId, rhs.priceableItemId);
      }

      #endregion

      //The default object method must be overridden in order to allow object comparisons to work
      //as expected.
      public override bool Equals(object o)
      {
         PricingLineItem rhs = o as PricingLineItem;
         if (rhs == null)
         {
            return false;
         }

         int nCompare = mCaseInsensitiveComparer.Compare(this.name, ((PricingLineItem)o).name);

         if (nCompare != 0)
         {
            return false;
         }

         nCompare = mCaseInsensitiveComparer.Compare(this.priceableItemId, ((PricingLineItem)o).priceableItemId);

         return (nCompare == 0);
      }


      //Members

      public eLineType type;
      public eLineItemSubType subtype;
      internal string parentPriceableItemId;  //This is only used as a member for confirming my parent
      internal string parentName;  //This is only used as a member for confirming my parent
      public bool bIsForACreative; //This is true only if the item is not for a placeholder like in the
      //case of a multifile bundle.  It is set at the same time that the other things like priceabletype are assigned.

      public string id;
      public string name;
      public string priceableItemId;
      public string dest;

      public int sortValue;  //Used for sorting the line items by the desired creative first, then by the desired border, then by size
      public string UPC;
      public int quantity;
      public decimal solePrice;
      public decimal soleRate;
      public eValueType soleType;

      public ArrayList arrBundleGroupIds = new ArrayList();  //"0"-based array of ids in a bundle group which if non empty define what bundle
      //the line item represents... if the bundle group id is "-1" then the line item is not a bundle definition item.  Why this part of the
      //line item?  Since the line item is used to hold the bundle info it needs this extra parameter to correspond the OBJECT that holds the
      //bundle.  Since a line item could contain more than one bundle a list is kept that relate to the arrBundleAccessor
      public ArrayList arrBundleObjAccessor = new ArrayList(); //The ordered bundle info

      public decimal bandPrice;
      public decimal amount;
      public List<UsageInfo> arrUsageInfo = new List<UsageInfo>();
      public int serviceLevel = -1; //This is used for comparing shipping options

      private static System.Collections.CaseInsensitiveComparer mCaseInsensitiveComparer = new System.Collections.CaseInsensitiveComparer();
   }



   /// <summary>
   /// Class UsageInfo equates to 
   /// a) creatives in a creative group or 
   /// b) items (keycodes and products) in a keycode or bundle
   /// It does not equate to services as services are never children of anything.
   /// </summary>
   public class UsageInfo : IComparable, IComparer
   {
      public int parentId = -1;
      public int uniqueIdNum;
      public int qty;
      public decimal unitPrice;
      public decimal contributionToLineItemAmt;
      public int revenue;

      public UsageInfo(int _uniqueIdNum, int _qty)
         : this(_uniqueIdNum, _qty, 0, 0)
      {
      }

      public UsageInfo(int _uniqueIdNum, int _qty, decimal _unitPrice, decimal _contributionToLineItemAmt)
         : this(_uniqueIdNum, _qty, _unitPrice, _contributionToLineItemAmt, -1)
      {
      }

      public UsageInfo(int _uniqueIdNum, int _qty, decimal _unitPrice, decimal _contributionToLineItemAmt, int _parentId)
      {
         uniqueIdNum = _uniqueIdNum;
         qty = _qty;
         unitPrice = _unitPrice;
         contributionToLineItemAmt = _contributionToLineItemAmt;
         parentId = _parentId;
      }

      #region IComparable Members

      public int CompareTo(object _rhs)
      {
         UsageInfo rhs = _rhs as UsageInfo;
         if (rhs == null)
         {
            return 0;
         }

         return uniqueIdNum.CompareTo(rhs.uniqueIdNum);
      }

      #endregion

      #region IComparer Members

      int IComparer.Compare(object x, object y)
      {
         UsageInfo lhs = x as UsageInfo;
         if (lhs == null)
         {
            return 0;
         }

         UsageInfo rhs = y as UsageInfo;
         if (rhs == null)
         {
            return 0;
         }

         return lhs.uniqueIdNum.CompareTo(rhs.uniqueIdNum);
      }

      #endregion
   }
}
