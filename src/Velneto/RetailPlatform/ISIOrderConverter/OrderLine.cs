using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ISIXML;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class OrderLine
    {
        #region Members
        // Data member to hold a reference to the OrderLine
        protected OrderLineType mOrderLine;

        // Data member to hold the OrderLine name
        protected string mName;

        // Data member to hold the OrderLine ProductCode
        protected string mProductCode;

        // Data member to hold the OrderLine UPC
        protected string mUPC;

        // Data member to hold whether pricing data is present
        protected bool mHasPricingData;

        // Data member to hold the pre-discount unit price
        protected decimal mUnitPrice;

        // Data member to hold the pre-discount total price
        protected decimal mTotalPrice;

        // Data member to hold the OrderLine quantity
        protected int mQuantity;

        // Data member to hold the OrderLine tag (defaulted to "Custom")
        protected string mTag = "Custom";

        // Track order line IDs that refer to this order line
        protected List<string> mOrderLineIDsReferringToMe = new List<string>();
        #endregion

        #region Constructors
        // Default constructor
        public OrderLine()
        {
            return;
        }

        public OrderLine( OrderLineType orderline )
        {
            Init( orderline );
        }

        #endregion
        #region Public Methods
        // Init
        public virtual void Init( OrderLineType orderline )
        {
            if( orderline == null )
            {
                return;
            }

            // Store OrderLine reference
            mOrderLine = orderline;

            if( mOrderLine.OrderLineID == null )
            {
                // Make sure the "big switch" doesn't crash in boCheckout.AddOrderLine
                mOrderLine.OrderLineID = "missing-order-line-id";
            }

            // Use the ISI description if not null
            // Otherwise use the product code
            if( orderline.ProductCode.Description != null
                && orderline.ProductCode.Description.Length != 0 )
            {
                mName = orderline.ProductCode.Description;
            }
            else
            {
                mName = orderline.ProductCode.Value;
            }

            mProductCode = orderline.ProductCode.Value;
            mUPC = SKUAdditionalProductCode;


            mUnitPrice = new decimal( 0 );
            mTotalPrice = new decimal( 0 );
            mHasPricingData = orderline.Priceable != null && orderline.Priceable.Pricing != null;
            if( mHasPricingData )
            {
                if( orderline.Priceable.Pricing.SubTotalEachSpecified )
                {
                    mUnitPrice = orderline.Priceable.Pricing.SubTotalEach;
                }
                else if( orderline.Priceable.Pricing.TotalEachSpecified )
                {
                    mUnitPrice = orderline.Priceable.Pricing.TotalEach;
                }

                // Prices can now have SubTotal attributes
                if( orderline.Priceable.Pricing.SubTotalSpecified )
                { // Carry the SubTotal price through
                    mTotalPrice = orderline.Priceable.Pricing.SubTotal;
                }
                else
                { // No SubTotal specified, just use the Total
                    mTotalPrice = orderline.Priceable.Pricing.Total;
                }
            }

            // OrderLine quantity
            // Need to use Int.Parse to throw an exception if the input string can't parse cleanly
            mQuantity = 0;
            if( orderline.Quantity != null )
            {
                try
                {
                    mQuantity = Int32.Parse( orderline.Quantity );
                }
                catch
                {
                    throw new System.Exception(
                        string.Format(
                            "Failed to parse Quantity value \"{0}\" for OrderLine \"{1}\"",
                            orderline.Quantity,
                            orderline.OrderLineID
                        )
                    );
                }
            }
            else
            {
                throw new System.Exception(
                    string.Format(
                        "No Quantity specified for OrderLine \"{0}\"",
                        orderline.OrderLineID
                    )
                );
            }
        }
        #endregion

        #region Properties

        public virtual string OrderLineID
        {
            get
            {
                if( mOrderLine == null )
                {
                    // Can't pass a null OrderLineID
                    return "missing-order-line";
                }

                return mOrderLine.OrderLineID;
            }
        }

        public virtual string OrderLineTag
        {
            get { return mTag; }
        }

        public virtual string Name
        {
            get { return mName; }
        }

        public virtual string ProductCode
        {
            get { return mProductCode; }
        }

        public virtual string UPC
        {
            get { return mUPC; }
        }

        public virtual bool HasPricingData
        {
            get
            {
                return mHasPricingData;
            }
        }

        // Unit Price
        public virtual decimal UnitPrice
        {
            get { return mUnitPrice; }
        }

        public virtual decimal TotalPrice
        {
            get { return mTotalPrice; }
        }

        public virtual int Quantity
        {
            get { return mQuantity; }
        }

        public virtual PromotionType AssociatedPromotion
        {
            get;
            set;
        }

        public virtual void AddOrderLineIDReferringToMe( string orderLineID )
        {
            mOrderLineIDsReferringToMe.Add( orderLineID );
        }

        public virtual List<string> IDsOfReferringOrderLines
        {
            get
            {
                return mOrderLineIDsReferringToMe;
            }
        }

        #endregion

        #region BO mapping properties

        public virtual Velneto.RetailPlatform.BusinessObjects.ProductType ProductType
        {
            get
            {
                // Translate ISIXML.ProductType to RP BusinessObjects.ProductType
                BusinessObjects.ProductType prodType = BusinessObjects.ProductType.Undefined;
                if (mOrderLine != null)
                {
                    switch (mOrderLine.ProductType)
                    {
                        case ProductTypeType.Image:
                            prodType = BusinessObjects.ProductType.Image;
                            break;
                        case ProductTypeType.Media:
                            prodType = BusinessObjects.ProductType.Media;
                            break;
                        case ProductTypeType.Both:
                            prodType = BusinessObjects.ProductType.Merchandise;
                            break;
                        case ProductTypeType.Service:
                            prodType = BusinessObjects.ProductType.Service;
                            break;
                        default:
                            break;
                    }
                }
                return prodType;
            }
        }

        public virtual Velneto.RetailPlatform.BusinessObjects.ChargeType ChargeType
        {
            get
            {
                // Translate ISIXML.ProductType to RP BusinessObjects.ChargeType
                BusinessObjects.ChargeType chargeType = BusinessObjects.ChargeType.Undefined;
                if (mOrderLine != null)
                {
                    switch (mOrderLine.ProductType)
                    {
                        case ProductTypeType.ReorderSurcharge:
                            chargeType = BusinessObjects.ChargeType.ReorderSurcharge;
                            break;
                        case ProductTypeType.DeliverySurcharge:
                            chargeType = BusinessObjects.ChargeType.DeliverySurcharge;
                            break;
                        default:
                            break;
                    }
                }
                return chargeType;
            }
        }


        #endregion
        #region Protected methods

        /// <summary>
        /// If the additional product code is included
        /// return the value with the specified type
        /// </summary>
        protected virtual string SKUAdditionalProductCode
        {
            get
            {
                if( mOrderLine == null )
                {
                    return null;
                }

                if( mOrderLine.AdditionalProductCode == null
                    || mOrderLine.AdditionalProductCode.Length == 0 )
                {
                    return null;
                }

                string retValue = null;
                for( int loop = 0; loop < mOrderLine.AdditionalProductCode.Length; loop++ )
                {
                    OrderLineTypeAdditionalProductCode apc = mOrderLine.AdditionalProductCode[loop];
                    if( string.Compare( apc.Type, "SKU", true ) == 0 )
                    {
                        retValue = apc.ProductCode;
                        break;
                    }
                }
                return retValue;
            }
        }

        #endregion
    }
}
