/*
 * Builds the receipt lines for a print-kit order. DoBeginComposeReceipt reads the sample flag,
 * barcode value and printer model from _blockBuilderData into fields. AddLineHandlers then
 * registers three handlers that turn those fields into text and barcode nodes. The handlers read
 * the fields, so composition must begin before any handler runs. On a sample receipt each handler
 * returns null instead of a list.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.LabOrderIDGen;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ReceiptPrinting; 

namespace Velneto.PM.ReceiptBlockBuilders
{	
	public class PrintKitOrderBlockBuilder : KioskBlockBuilder
    {
        #region Fields
        /// <summary>
        /// Resolves text keys to strings in _languageInUse through GetTextString.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance; 
        private BlockBuilderHelper _bbhelper;
        private bool _isSample;
        private string _barcodeType;
        private string _barcodeValue;
        private string _printerModel;
        #endregion 
        public PrintKitOrderBlockBuilder()
		{ 
		}

        #region CAO block builder implementation

        protected override void DoBeginComposeReceipt()
        {
            try
            {
                // If construction throws, the exception is dropped and _bbhelper keeps its
                // previous value.
                _bbhelper = new BlockBuilderHelper(_blockBuilderData);
            }
            catch (Exception) { }


            try
            {
                // If the entry is absent or not a bool, the cast throws and the receipt is treated
                // as a non-sample one.
                _isSample = (bool)_blockBuilderData[BlockBuilderHelper.SAMPLE_RECEIPT];
            }
            catch (Exception)
            {
                _isSample = false;
            }

            // Each key is read only when present; otherwise the field keeps its earlier value,
            // which is null on a fresh instance.
            if (_blockBuilderData.ContainsKey("BarcodeType"))
            {
                _barcodeType = (string)_blockBuilderData["BarcodeType"];
            }

            if (_blockBuilderData.ContainsKey("BarcodeValue"))
            {
                _barcodeValue = (string)_blockBuilderData["BarcodeValue"];
            }

            if (_blockBuilderData.ContainsKey("PrinterModel"))
            {
                _printerModel = (string)_blockBuilderData["PrinterModel"];
            }
        }

        protected override void AddLineHandlers()
        {
            base.AddLineHandlers();
            _lineHandlerDelegates.Add("PrintKitOrderTitle", new LineHandlerDelegate(PrintKitOrderTitleLineHandler));
            _lineHandlerDelegates.Add("PrintKitOrderBarcode", new LineHandlerDelegate(PrintKitOrderBarcodeLineHandler));
            _lineHandlerDelegates.Add("PrintKitDescription", new LineHandlerDelegate(PrintKitDescriptionLineHandler));
        }

        private ArrayList PrintKitOrderTitleLineHandler(string lineName)
        {
            if (_isSample)
            {
                return null;
            }

            ArrayList list = new ArrayList();

            // _fieldList holds comma-separated text keys whose strings fill the placeholders of
            // _format. A null split returns an empty list, unlike the null returned for samples.
            string[] fields = SafeSplitTrim(_fieldList, ',');
            if (fields == null)
            {
                return list;
            }

            // Get string for the fields
            string[] args = new string[fields.Length];
            for (int i = 0; i < fields.Length; ++i)
            {
                args[i] = _mm.GetTextString(fields[i], _languageInUse);
            }
            // Split it into multiple lines using <LF> as a separator.
            try
            {
                // Any formatting failure drops all text lines, but the trailing blank line is
                // still added.
                string[] lines = FormatLineText(_textLineAttributes._format, args);
                foreach (string line in lines)
                {
                    list.Add(CreateTextNode(line));
                }
            }
            catch (Exception)
            { }
            // Add a space after the line
            list.Add(CreateTextNode(""));

            return list;
        }
        private ArrayList PrintKitOrderBarcodeLineHandler(string lineName)
        {
            if (_isSample)
            {
                return null;
            }

            ArrayList list = new ArrayList();

            try
            {
                // _barcodeValue is null when the data had no BarcodeValue key; if node creation
                // throws, an empty list is returned.
                LineNodeBase node = new GenericBarcodeLineNode(_barcodeAttributes, _barcodeValue);
                if (node != null)
                {
                    list.Add(node);
                }
            }
            catch (Exception) { }


            return list;
        }
        
        private ArrayList PrintKitDescriptionLineHandler(string lineName)
        {
            if (_isSample)
            {
                return null;
            }

            ArrayList list = new ArrayList();

            string[] fields = SafeSplitTrim(_fieldList, ',');
            if (fields == null)
            {
                return list;
            }

            // Get string for the fields
            string[] args = new string[fields.Length];
            for (int i = 0; i < fields.Length; ++i)
            {
                // The {printer_model} field takes the model from the block data instead of a text
                // lookup. For example, fields "kit_label, {printer_model}" give args of the
                // localized kit_label string and the model value.
                if (fields[i] == "{printer_model}")
                {
                    args[i] = _printerModel;
                }
                else
                {
                    args[i] = _mm.GetTextString(fields[i], _languageInUse);
                }
            }
            // Add a space before the lines
            list.Add(CreateTextNode(""));

            // Split it into multiple lines using <LF> as a separator.
            try
            {
                string[] lines = FormatLineText(_textLineAttributes._format, args);
                foreach (string line in lines)
                {
                    list.Add(CreateTextNode(line));
                }
            }
            catch (Exception)
            { }


            return list; 
        }





        #endregion
    }
}
