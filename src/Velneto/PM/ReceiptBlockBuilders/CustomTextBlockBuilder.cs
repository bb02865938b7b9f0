/*
 * Turns fifteen configurable custom-text settings into receipt lines, in three groups: general,
 * offsite and onsite. DoBeginComposeReceipt reloads the three lookup tables from
 * ReceiptSettingHelper, builds the helper for this receipt and reads the sample flag.
 * AddLineHandlers maps each line name to its group's handler. Each handler looks up its text by
 * that line name and turns any non-empty text into text nodes. Offsite lines appear only for
 * orders with lab or gifting products, and onsite lines only for orders with neither; a sample
 * receipt can show either group when that group's setup-visible setting is true.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ReceiptBlockBuilders
{
    /// <summary>
    /// Custom Textblock builder.
    /// </summary>
    public class CustomTextBlockBuilder : KioskBlockBuilder
    {
		/// <summary>
		/// Created anew in each DoBeginComposeReceipt from that receipt's block data, and read only
		/// by isOffsiteOrder.
		/// </summary>
		private BlockBuilderHelper _bbhelper = null;
        /// <summary>
        /// True only when the block data holds a Boolean true under the sample-receipt key.
        /// </summary>
        protected bool _isSample;
        /// <summary>
        /// Keys are the same line names registered in AddLineHandlers, so a handler finds its text
        /// directly from the lineName it is given.
        /// </summary>
        System.Collections.Hashtable _customText = new System.Collections.Hashtable(); //field incrementer, value custom info item
        System.Collections.Hashtable _customTextOffsite = new System.Collections.Hashtable();  //field incrementer, value custom info order item
        System.Collections.Hashtable _customTextOnsite = new System.Collections.Hashtable();  //field incrementer, value custom instore item

        public CustomTextBlockBuilder() 
        { }

        #region Overriden methods

        protected override void DoBeginComposeReceipt()
        {
			_bbhelper = new BlockBuilderHelper(_blockBuilderData); 
            // Hashtable.Add throws on a duplicate key, so without this Clear a second receipt
            // composed by the same instance would fail here.
            _customText.Clear();
            _customText.Add("CustomText1", ReceiptSettingHelper.CustomInfoItem1);
            _customText.Add("CustomText2", ReceiptSettingHelper.CustomInfoItem2);
            _customText.Add("CustomText3", ReceiptSettingHelper.CustomInfoItem3);
            _customText.Add("CustomText4", ReceiptSettingHelper.CustomInfoItem4);
            _customText.Add("CustomText5", ReceiptSettingHelper.CustomInfoItem5);

            _customTextOffsite.Clear();
            _customTextOffsite.Add("CustomTextOffsite1", ReceiptSettingHelper.CustomInfoOffsiteItem1);
            _customTextOffsite.Add("CustomTextOffsite2", ReceiptSettingHelper.CustomInfoOffsiteItem2);
            _customTextOffsite.Add("CustomTextOffsite3", ReceiptSettingHelper.CustomInfoOffsiteItem3);
            _customTextOffsite.Add("CustomTextOffsite4", ReceiptSettingHelper.CustomInfoOffsiteItem4);
            _customTextOffsite.Add("CustomTextOffsite5", ReceiptSettingHelper.CustomInfoOffsiteItem5);

            _customTextOnsite.Clear();
            _customTextOnsite.Add("CustomTextOnsite1", ReceiptSettingHelper.CustomInfoOnsiteItem1);
            _customTextOnsite.Add("CustomTextOnsite2", ReceiptSettingHelper.CustomInfoOnsiteItem2);
            _customTextOnsite.Add("CustomTextOnsite3", ReceiptSettingHelper.CustomInfoOnsiteItem3);
            _customTextOnsite.Add("CustomTextOnsite4", ReceiptSettingHelper.CustomInfoOnsiteItem4);
            _customTextOnsite.Add("CustomTextOnsite5", ReceiptSettingHelper.CustomInfoOnsiteItem5);

            // If reading or casting the sample entry throws, for example because it is missing or
            // not a Boolean, the receipt is treated as a normal one.
            try
            {
                _isSample = (Boolean)_blockBuilderData[BlockBuilderHelper.SAMPLE_RECEIPT];
            }
            catch (System.Exception)
            {
                _isSample = false;
            }
        }

        /// <summary>
        /// Add handlers for all the lines this derivative is capable of
        /// </summary>
        protected override void AddLineHandlers()
        {
            // Base handlers are registered first so that this class adds to them rather than
            // replacing them.
            base.AddLineHandlers();

            //Single consolidated hanlder for common properties:

            _lineHandlerDelegates.Add("CustomText1", new LineHandlerDelegate(CustomTextHandler));
            // All five general lines share one handler, which tells them apart only by the
            // lineName key.
            _lineHandlerDelegates.Add("CustomText2", new LineHandlerDelegate(CustomTextHandler));
            _lineHandlerDelegates.Add("CustomText3", new LineHandlerDelegate(CustomTextHandler));
            _lineHandlerDelegates.Add("CustomText4", new LineHandlerDelegate(CustomTextHandler));
            _lineHandlerDelegates.Add("CustomText5", new LineHandlerDelegate(CustomTextHandler));

            _lineHandlerDelegates.Add("CustomTextOffsite1", new LineHandlerDelegate(CustomTextOffsiteHandler));
            _lineHandlerDelegates.Add("CustomTextOffsite2", new LineHandlerDelegate(CustomTextOffsiteHandler));
            _lineHandlerDelegates.Add("CustomTextOffsite3", new LineHandlerDelegate(CustomTextOffsiteHandler));
            _lineHandlerDelegates.Add("CustomTextOffsite4", new LineHandlerDelegate(CustomTextOffsiteHandler));
            _lineHandlerDelegates.Add("CustomTextOffsite5", new LineHandlerDelegate(CustomTextOffsiteHandler));

            _lineHandlerDelegates.Add("CustomTextOnsite1", new LineHandlerDelegate(CustomTextOnsiteHandler));
            _lineHandlerDelegates.Add("CustomTextOnsite2", new LineHandlerDelegate(CustomTextOnsiteHandler));
            _lineHandlerDelegates.Add("CustomTextOnsite3", new LineHandlerDelegate(CustomTextOnsiteHandler));
            _lineHandlerDelegates.Add("CustomTextOnsite4", new LineHandlerDelegate(CustomTextOnsiteHandler));
            _lineHandlerDelegates.Add("CustomTextOnsite5", new LineHandlerDelegate(CustomTextOnsiteHandler));
        }

        /// <summary>
        /// Handler for the Custom and Variated Custom line.
        /// </summary>
        /// <param name="lineName">Name of the line being handled.</param>
        ArrayList CustomTextHandler(String lineName)
        {
            ArrayList textLines = new ArrayList();

            // A line name absent from the table gives null, so the handler returns an empty list.
            String customDisplayString = (String)_customText[lineName];
            if ((customDisplayString != null) && (customDisplayString.Length > 0))
            {

                TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, customDisplayString);
                textLines.AddRange(nodes);

            }

            // The list stays empty when the setting is null or empty.
            return textLines;
        }

        ArrayList CustomTextOffsiteHandler(String lineName)
        {
            ArrayList textLines = new ArrayList();

            String customDisplayString = (String)_customTextOffsite[lineName];
            if ((customDisplayString != null) && (customDisplayString.Length > 0))
            {
                // For example, an order containing a lab product prints these lines. A sample
                // receipt for an order with neither product type prints them only when
                // CustomInfoOffsiteSetupVisible is true.
                if (isOffsiteOrder || 
					(_isSample && Velneto.PM.AppObjects.ReceiptSettingHelper.CustomInfoOffsiteSetupVisible))
                {
                    TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, customDisplayString);
                    textLines.AddRange(nodes);
                }
            }

            return textLines;
        }

        ArrayList CustomTextOnsiteHandler(String lineName)
        {
            ArrayList textLines = new ArrayList();

            String customDisplayString = (String)_customTextOnsite[lineName];
            if ((customDisplayString != null) && (customDisplayString.Length > 0))
            {
                // This mirrors the offsite rule. Orders without lab or gifting products print
                // these lines, and a sample receipt for an offsite order still prints them when
                // CustomInfoOnsiteSetupVisible is true.
                if(!isOffsiteOrder || 
					(_isSample && Velneto.PM.AppObjects.ReceiptSettingHelper.CustomInfoOnsiteSetupVisible))
                {
                    TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, customDisplayString);
                    textLines.AddRange(nodes);
                }
            }

            return textLines;
        }

		/// <summary>
		/// Recomputed on every read. Any exception, including a null _bbhelper before
		/// DoBeginComposeReceipt has run, yields false, which shows onsite lines and hides offsite
		/// ones.
		/// </summary>
		private bool isOffsiteOrder
		{
			get
			{
				bool isAnOffsiteOrder = false;
				try
				{
					isAnOffsiteOrder = _bbhelper.ExistsLabProducts || _bbhelper.ExistsGiftingProducts;
				}
				catch (System.Exception)
				{
				}

				return isAnOffsiteOrder;
			}
		}

        #endregion
		
    }
}
