using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderConverterInterfaces;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class DuplexCalendarProduct : MultiPageProduct
    {
        public DuplexCalendarProduct()
        { }

        public override void Init(
            string rpProductIdentifier, 
            OrderLineType orderLine, 
            Order order,
            Dictionary<string,Asset> availableAssets, 
            AssetMap assetMap,
            string onRampEnhanceMode, 
            bool cropToFill, 
            string orderFileName,
            DestinationList destinationList,
            ProductUsageList productUsageList,
            MultiPageGroupNumberIssuer mpgnIssuer,
            NameMap nameMap,
            IBOFactory boFactory,
            LoggingHelper log, 
            ISIErrorHelper errorHelper)
        {
            base.Init(rpProductIdentifier,orderLine,order,availableAssets,assetMap,onRampEnhanceMode,cropToFill,
                orderFileName,destinationList,productUsageList,mpgnIssuer,nameMap,boFactory,log,errorHelper);
            try 
            {
                if (!mOK) { return; }
                if (mDestination == null) { return; }
                mOK = false;


                // For the duplex calendar, the top-left corner of the last page
                // is interpreted differently in the calendar viewer. For the last
                // page for an even number of pages, it should be right-aligned
                // rather than left.
                //
                // So, if there is a last page, and if there is an even number
                // of pages (assuming there's unlikely to ever be more than
                // one different (place holder) asset IDs that indicate
                // a place-holder last asset)
                //
                if (mAssets.Count > 0 && !mAssets[mAssets.Count - 1].IsPlaceHolder && ((mAssets.Count % 2) == 0))
                {
                    // We do this by rotating the page 180 degrees.
                    mAssets[mAssets.Count - 1].Rotate(180);
                }
                mOK = true;
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception in DuplexCalendarProduct.Init (order file = \"{0}\"): {1}", mOrderFileName ,e.ToString());
                errorHelper.AddError(ISIValidationErrors.ErrorType.CONFIGURATION_ERROR, Safe(orderLine.OrderLineID), Safe(mProductCode), null,
                    new string[] { "Exception", e.ToString()});
            }
        }
    }
}
