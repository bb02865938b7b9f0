/*
 * Prepares a document scan from the print-scan instructions screen: pressing the action button
 * marks the shared State for a document scan, replaces any earlier ScanWidth and ScanHeight with a
 * size read from configuration, then deactivates the form and navigates to "scan". The size is
 * written into State before navigating so the following view can read it. The class also overrides
 * the input-source collection name, which is settable, and the message key used when no documents
 * are found.
 */
using System;
using System.Globalization;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.MITETEC.Helpers;

namespace Velneto.PM.Views.Instructions
{
    public class DocumentPrintScanInputDeviceInstructionsController : PrintScanInputDeviceInstructionsController
    {
        #region Private Members
        private const string DOCUMENT_SOURCE_COLLECTION_STRING = "DocumentPrintScannerInputs";

        private const string DOCUMENT_SCAN_SETTINGS_CONFIG = @"DocumentScanSettingsPrivate\ScanSize";
        /// <summary>
        /// State flag that chooses Letter over A4; when present it must hold a bool, because it is
        /// cast directly.
        /// </summary>
        private const string LETTER_SIZE_STATE_KEY = "letter-size-mode";
        private string _inputSourceCollectionName = DOCUMENT_SOURCE_COLLECTION_STRING;
        #endregion Private Members

        public DocumentPrintScanInputDeviceInstructionsController(Navigator navigator)
            : base(navigator)
        {
            _EventLogger.Source = "DocumentPrintScanInputDeviceInstructionsController";
        }

        public override void ActionButtonClicked()
        {
            DoDocumentScan();
            FormActive = false;
            Navigate("scan");
        }

        private void DoDocumentScan()
        {
            // remove mutually exclusive BW key, add the DocumentScan key, then set
            // the scan size.
            if (State.Contains("ScanBlackAndWhite"))
            {
                State.Remove("ScanBlackAndWhite");
            }
            State["ScanDocument"] = true;
            SetScanProperties();
        }

        #region Insert Page Overrides

        /// <summary>
        /// This property returns the collection name of the input source.
        /// It is 'DocumentPrintScannerInputs' by default.
        /// </summary>
        protected override string InputSourceCollectionName
        {
            get
            {
                return _inputSourceCollectionName;
            }
            set
            {
                _inputSourceCollectionName = value;
            }
        }

        protected override string NoImagesFoundMessage
        {
            get
            {
                return "FormDocumentPrintScanInputDevicePrescanProgress.Failure.NoDocumentsFound";
            }
        }

        protected override void SetScanProperties()
        {
            // Both size keys are cleared first, so a malformed config value that makes the method
            // return early leaves no size from an earlier scan.
            if (State.Contains("ScanWidth"))
            {
                State.Remove("ScanWidth");
            }
            if (State.Contains("ScanHeight"))
            {
                State.Remove("ScanHeight");
            }
            string size = null;
            if(State.Contains(LETTER_SIZE_STATE_KEY) && (bool)State[LETTER_SIZE_STATE_KEY])
            {
                // Both branches read the same config path, so the flag only changes the default
                // used when that setting is absent.
                size = Cfg.GetString(DOCUMENT_SCAN_SETTINGS_CONFIG, DocumentPageSize.Letter.ToString());
            }
            else
            {
                size = Cfg.GetString(DOCUMENT_SCAN_SETTINGS_CONFIG, DocumentPageSize.A4.ToString());
            }

            if(!string.IsNullOrEmpty(size))
            {
                // The value must have the form WIDTHXHEIGHT with an uppercase X: "8.5X11" gives
                // idx 3, width 8.5 and height 11, while a lowercase x is logged as invalid.
                int idx = size.IndexOf("X");
                if(idx == -1)
                {
                    _EventLogger.LogErr("SetScanProperties - invalid fixed size scan '{0}'.", size);
                    return;
                }
                // Invariant culture fixes '.' as the decimal separator, and a non-numeric part
                // makes float.Parse throw instead of being logged.
                float width = float.Parse(size.Substring(0, idx), CultureInfo.InvariantCulture);
                float height = float.Parse(size.Substring(idx+1), CultureInfo.InvariantCulture);
                State.Add("ScanWidth", width);
                State.Add("ScanHeight", height);
            }
        }

        #endregion Insert Page Overrides
    }
}
