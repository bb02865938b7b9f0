using System;
using System.Collections.Generic;
using System.Collections;

using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.PM.ReceiptBlockBuilders
{
    /// <summary>
    /// Receipt block builder for the date and time line.
    /// </summary>
    public class DateTimeBlockBuilder : KioskBlockBuilder
    {
        DateTime _timeStamp;
        public DateTimeBlockBuilder() { }

        #region Overriden Methods

        /// <summary>
        /// Add handlers for all the lines this derivative is capable of
        /// </summary>
        protected override void AddLineHandlers()
        {
            base.AddLineHandlers();

            _lineHandlerDelegates.Add("DateTime", new LineHandlerDelegate(DateTimeLineHandler));

        }

        protected override void DoBeginComposeReceipt()
        {
            _timeStamp = DateTime.Now;
        }

        private ArrayList DateTimeLineHandler(String lineName)
        {
            ArrayList textLines = new ArrayList();
            String pickUpDate = BlockBuilderHelper.GetFormattedDateString(_timeStamp, false, true, false);

            TextLineNode[] nodes = CreateTextNodes(_textLineAttributes._format, pickUpDate);
            textLines.AddRange(nodes);

            return textLines;
        }

        #endregion
    }

}
