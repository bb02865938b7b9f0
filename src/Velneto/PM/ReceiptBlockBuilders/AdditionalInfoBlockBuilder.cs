/*
 * Prints up to five free-text lines taken from the receipt's block data, and holds back blank
 * spacer lines until one of them has printed. DoBeginComposeReceipt copies the five values into a
 * table at the start of each receipt. All five AdditionalInfo line names share one handler, which
 * prints the line's value and sets a flag. BlankLineHandler reads that flag, so a blank line
 * appears only after an earlier info line in the same receipt produced text.
 */
using System.Collections;

using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.ReceiptBlockBuilders
{
	public class AdditionalInfoBlockBuilder : KioskBlockBuilder
	{
        private IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        /// <summary>
        /// Shared by the info handler and BlankLineHandler, so the order in which lines are handled
        /// decides whether blanks print.
        /// </summary>
        bool _hasAdditionalInfo = false;
        Hashtable _additionalInfo = new Hashtable();

        public AdditionalInfoBlockBuilder()
            : base()
        {
        }

        protected override void DoBeginComposeReceipt()
        {
            _hasAdditionalInfo = false;
            _additionalInfo.Clear();

            // Values are copied into the table again for each receipt, so no text from a previous
            // receipt carries over.
            _additionalInfo.Add("AdditionalInfo1", _blockBuilderData["AdditionalInfo1"]);
            _additionalInfo.Add("AdditionalInfo2", _blockBuilderData["AdditionalInfo2"]);
            _additionalInfo.Add("AdditionalInfo3", _blockBuilderData["AdditionalInfo3"]);
            _additionalInfo.Add("AdditionalInfo4", _blockBuilderData["AdditionalInfo4"]);
            _additionalInfo.Add("AdditionalInfo5", _blockBuilderData["AdditionalInfo5"]);
        }

        protected override void AddLineHandlers()
        {
            base.AddLineHandlers();
            this._lineHandlerDelegates.Add("AdditionalInfo1", new LineHandlerDelegate(AdditionalInfoLineHandler));
            this._lineHandlerDelegates.Add("AdditionalInfo2", new LineHandlerDelegate(AdditionalInfoLineHandler));
            this._lineHandlerDelegates.Add("AdditionalInfo3", new LineHandlerDelegate(AdditionalInfoLineHandler));
            this._lineHandlerDelegates.Add("AdditionalInfo4", new LineHandlerDelegate(AdditionalInfoLineHandler));
            this._lineHandlerDelegates.Add("AdditionalInfo5", new LineHandlerDelegate(AdditionalInfoLineHandler));
        }

        private System.Collections.ArrayList AdditionalInfoLineHandler(string lineName)
        {
            ArrayList list = new ArrayList();

            // A null or empty value prints nothing and leaves the flag as it was.
            if (_additionalInfo[lineName] != null && (string)_additionalInfo[lineName] != "")
            {
                _hasAdditionalInfo = true;
                list.Add(this.CreateTextNode((string)_additionalInfo[lineName]));
            }

            return list;
        }

        protected override ArrayList BlankLineHandler(string lineName)
        {
            ArrayList list = new ArrayList();

            // Until some info text has printed, a blank line gives an empty list instead of the
            // base spacer.
            if (_hasAdditionalInfo)
            {
                list = base.BlankLineHandler(lineName);
            }

            return list;
        }

	}
}
