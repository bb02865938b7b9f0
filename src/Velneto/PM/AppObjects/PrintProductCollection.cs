using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.Session;

namespace Velneto.PM.AppObjects
{
    public class PrintProductCollection : ProductCollection
    {
        #region Member Variables

        private int mMaxIndividualQty;
        private int mTotalQty;
        #endregion

        #region Construction
        
        /// <summary>
        /// Internal method that creates a PrintProductCollection (alternate constructor).
        /// </summary>
        /// <remarks>
        /// This constructor is called by the CreateProduct class factory (custom Factory method).
        /// </remarks>
        /// <param name="session">
        /// The session associated with this product.
        /// </param>
        /// <param name="productID">
        /// The type of product to track in the session.
        /// </param>
        public PrintProductCollection(ISession session, string productID)
            : base(session, productID, TypeOfProduct.Print)
        {
            mMaxIndividualQty = Cfg.GetInt("Limits", "MaxPrintQuantity", 998);
            mTotalQty = 0;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Indicates that clone is supported by prints.
        /// </summary>
        public override bool CanCopy
        {
            get{ return true; }
        }

        public override int MaxIndividualQuantity
        {
            get { return mMaxIndividualQty; }
        }
        public override int TotalQuantity
        {
            get { return mTotalQty; }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Methods to set prep for order submission.
        /// </summary>
        public override void PrepForOrderSubmission()
        {
            PrepInstancesForOrderSubmissionCalls();   //  In ProductCollection.
        }


 	    /// <summary>
        /// Internal method that factory creates a single product instance.
        /// </summary>
        /// <remarks>
        /// Subclasses of the ProductCollection implement this creational method.
        /// <para>
        /// This method is called by SetCurrentQty to create a new instance.
        /// It does not itself add the new instance to the collection.
        /// </para>
        /// </remarks>
        /// <param name="session">
        /// The session containing the instance.
        /// </param>
        /// <param name="imageIndex">
        /// The session index of the image that the product is based on.
        /// </param>
        /// <param name="sequenceNumber">
        /// The index of the new instance in the collection.
        /// </param>
        /// <returns>
        /// The newly created product instance.
        /// </returns>
        protected override ProductInstance NewInstance(ISession session, int imageIndex, int sequenceNumber)
        {
            return new PrintProductInstance(ProductID, session, imageIndex, sequenceNumber, this);
        }
        
        public void UpdateTotalQty(int delta) 
        {
            mTotalQty +=  delta; 
        }

        #endregion
    }
}
