/*
 * Defines the cart product types used for print ordering and CD copy counts. BralarenProductInfo
 * carries creator, input source and sorting index values, mirrors the creator into a product
 * attribute, and orders products for the cart through CompareTo. BralarenCDProductInfo multiplies
 * the reported copy count by the number of physical CDs.
 */
using System;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ShoppingCart
{
	/// <summary>
	/// Exposes the values CompareTo reads from the other object; an object without this interface
	/// compares as equal.
	/// </summary>
	public interface IBralarenProductData
	{
		string ProductCreator { get; set; }

		string InputSourceCollectionName { get; set; }

		int InputSourceID { get; set; }

		int SortingIndex { get; set; }
	}

    public interface ICDProductSupport
    {
        int PhysicalCDs { get; set; }
    }

	[Serializable]
	public class BralarenProductInfo : ProductInfo, IKpkProductData, IComparable
	{
		private const string CREATOR_ID_ATTR_NAME = "creatorid";

        protected string _creatorID = null;
        protected string _inputSourceCollectionName = null;
        protected int _inputSourceID = 0;

        protected int _sortingIndex = 0;


        #region Construction

        public BralarenProductInfo()
        {
        }
        #endregion


        /// <summary>
        /// The product creator
        /// </summary>
		public string ProductCreator
		{
            get { return _creatorID; }
			set 
			{ 
                // The field is set before the attribute, so the getter returns the new value even
                // when SetAttribute throws and only a log entry is made.
                _creatorID = value; 
				try 
				{
					SetAttribute(CREATOR_ID_ATTR_NAME, _creatorID);
				}
				catch(Exception ex)
				{
					Log.LogErr("Exception caught in BralarenProductInfo.ProductCreator, when setting the creatorid: ", ex.Message);
				}
			}
		}


        public string InputSourceCollectionName
        {
            get { return _inputSourceCollectionName; }
            set { _inputSourceCollectionName = value; }
        }

        public int InputSourceID
        {
            get { return _inputSourceID; }
            set { _inputSourceID = value; }
        }

        public int SortingIndex
        {
            get { return _sortingIndex; }
            set { _sortingIndex = value; }
        }




        #region IComparable Members


        /// <summary>
        /// Used as the IComparable for the sorting function
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Default rc
            int rc = 0;

            // Cast to ourself
            IBralarenProductData pi = obj as IBralarenProductData;
            if (pi == null)
                return rc;

            // Compare our input sources
            rc = InputSourceID.CompareTo(pi.InputSourceID);
            // Within the same input source, order follows SortingIndex and the collection names
            // are ignored.
            if (rc == 0)
            {
                // Compare our sorting indexies
                rc = SortingIndex.CompareTo(pi.SortingIndex);

                // The cast requires the serviceLevel attribute to hold an int.
                int serviceLevel = (int)GetAttribute("serviceLevel");

                // This reads as (serviceLevel above 1 and a thermal destination) or a destination
                // tag of HUB. Example: indexes 1 and 4 compare as -1; when reversed this becomes
                // 1, so index 4 sorts first.
                if ((serviceLevel > 1) && DestinationMgr.Mgr.IsThermalDestination(ProductDestinationTag) || ((ProductDestinationTag != null) && (ProductDestinationTag.Equals("HUB"))))
                {
                    // negate the value
                    // S8 printers print in reverse order, so the highest index should be printed first
                    rc = -rc;
                }
                return rc;
            }

            // Different input sources are ordered by collection name. A null name sorts before a
            // non-null one. Equal names fall back to the input source ID difference, so IDs 3 and
            // 5 give -2. When both names are null the result is 0 even though the IDs differ.
            if (pi.InputSourceCollectionName != null)
            {
                if (InputSourceCollectionName == null)
                    rc = -1;
                else if (InputSourceCollectionName.CompareTo(pi.InputSourceCollectionName) == 0)
                {
                    if (pi.InputSourceID == InputSourceID)
                        rc = ProductCreator.CompareTo(pi.ProductCreator);
                    else
                        rc = InputSourceID - pi.InputSourceID;
                }
                else
                    rc = InputSourceCollectionName.CompareTo(pi.InputSourceCollectionName);
            }
            else if (InputSourceCollectionName != null)
                rc = 1;
            else
                rc = 0;

            return rc;
        }
        #endregion

    }


    /// <summary>
    /// A CD product whose reported copy count scales with its physical CD count.
    /// </summary>
    public class BralarenCDProductInfo : BralarenProductInfo, ICDProductSupport
    {
        private int _numberOfCDs = 0;

        public BralarenCDProductInfo()
        {
        }


        /// <summary>
        /// NumberOfCopies from base class
        /// </summary>
        override public int NumberOfCopies
        {
            get
            {
                // A CD count of zero or less leaves the base copy count unchanged; otherwise, for
                // example, 2 copies with 3 CDs report 6.
                if (_numberOfCDs <= 0)
                    return base.NumberOfCopies;
                else
                    return (base.NumberOfCopies * _numberOfCDs);
            }

            set
            {
                // Only the base count is stored, so after setting 2 with 3 CDs the getter returns
                // 6, not 2.
                base.NumberOfCopies = value;
            }
        }


        /// <summary>
        /// The number of phyical CD associated with queued CD product
        /// </summary>
        public int PhysicalCDs
        {
            get { return _numberOfCDs; }
            set { _numberOfCDs = value; }
        }
    }
}
