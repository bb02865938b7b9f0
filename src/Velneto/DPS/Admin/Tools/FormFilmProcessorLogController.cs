/*
 * Backs a kiosk admin form that shows film-processor densoscan analysis results. EnteringForm gets
 * the densoscan interface, attaches Densoscan_Event and calls Init. The device then reports state
 * changes through that handler. On a successful analysis, the handler reads the named XML file
 * into _densoscanData, then marks init complete and raises StateChanged so the form can re-read
 * the read-only properties. DoneButtonClicked drops the data and the subscription before
 * navigating on.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Fx35FilmDensoscan;


namespace Velneto.DPS.Admin.Tools
{
    class FormFilmProcessorLogController : KioskFormController, FormFilmProcessorLog.IController
    {
        /// <summary>
        /// Every catch block below logs through this helper and then carries on, so no exception
        /// reaches the form.
        /// </summary>
        LoggingHelper _log = new LoggingHelper("FormFilmProcessorLog");
        
        /// <summary>
        /// Null until EnteringForm obtains it, and set back to null when getting it fails or when
        /// the user leaves through DoneButtonClicked.
        /// </summary>
        IFx35FilmDensoscan      _densoscan = null;
        /// <summary>
        /// Last analysis parsed from the device's file. While it is null, every data property below
        /// returns its default.
        /// </summary>
        DensoScanData           _densoscanData = null;
        /// <summary>
        /// Cleared on each EnteringForm and set by Densoscan_Event after any reported state change,
        /// success or not, so the form can stop waiting.
        /// </summary>
        bool                    _bInitComplete = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public FormFilmProcessorLogController(Navigator navigator) : base(navigator)
        {
            return;
        }
        
        public void EnteringForm()
        {
            // Reset first so that InitDone reads false until the device answers for this visit.
            _bInitComplete = false;

            try
            {
                if (_densoscan == null)
                    _densoscan = Fx35FilmDensoscan.GetInstance();
            }
            catch (Exception ex)
            {
                // With the reference null, the block below skips subscribing and Init, leaving
                // InitDone false and all data properties at their defaults.
                _log.LogErr("Exception occurred while initializing the IFx35FilmDensoscan interface. {0}", ex.ToString());
                _densoscan = null;
            }

            if (_densoscan != null)
            {
                try
                {
                    // The handler is attached before Init, so any state change Init reports
                    // reaches Densoscan_Event.
                    _densoscan.DensoScan_E += new DensoScan_D(Densoscan_Event);
                    _densoscan.Init();
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while initializing densoscan. {0}", ex.ToString());
                }
            }
        }
        
        /// <summary>
        /// Clearing the data makes the properties fall back to defaults, detaching stops later
        /// device events reaching this controller, and the null reference makes the next
        /// EnteringForm fetch the interface again.
        /// </summary>
        public void DoneButtonClicked()
        {
            _densoscanData = null;                      // release the data
            if (_densoscan != null)
                _densoscan.DensoScan_E -= new DensoScan_D(Densoscan_Event);
            _densoscan = null;

            // navigate the user forward
            Navigate("Continue");
        }

        // ------------- provide data to the Form --------------------------
        public bool     InitDone        { get{return _bInitComplete;} }
        /// <summary>
        /// Each getter guards on _densoscanData: before a file is parsed, densities and XbYb read
        /// 0, Date and BatchNumber read an empty string, and ProcessStatus reads -1.
        /// </summary>
        public int      DminC           { get { return (_densoscanData != null) ? _densoscanData.DMin.C : 0; } }
        public int      DminM           { get { return (_densoscanData != null) ? _densoscanData.DMin.M : 0; } }
        public int      DminY           { get { return (_densoscanData != null) ? _densoscanData.DMin.Y : 0; } }
        public int      LDC             { get { return (_densoscanData != null) ? _densoscanData.LD.C : 0; } }
        public int      LDM             { get { return (_densoscanData != null) ? _densoscanData.LD.M : 0; } }
        public int      LDY             { get { return (_densoscanData != null) ? _densoscanData.LD.Y : 0; } }
        public int      HDC             { get { return (_densoscanData != null) ? _densoscanData.HD.C : 0; } }
        public int      HDM             { get { return (_densoscanData != null) ? _densoscanData.HD.M : 0; } }
        public int      HDY             { get { return (_densoscanData != null) ? _densoscanData.HD.Y : 0; } }
        public int      DmaxC           { get { return (_densoscanData != null) ? _densoscanData.DMax.C : 0; } }
        public int      DmaxM           { get { return (_densoscanData != null) ? _densoscanData.DMax.M : 0; } }
        public int      DmaxY           { get { return (_densoscanData != null) ? _densoscanData.DMax.Y : 0; } }
        public int      Xbyb            { get { return (_densoscanData != null) ? _densoscanData.XbYb : 0; } }
        /// <summary>
        /// Formatted with the current culture's short date pattern.
        /// </summary>
        public string   Date            { get { return (_densoscanData != null) ? _densoscanData.AnalysisDate.ToShortDateString() : ""; } }
        public string   BatchNumber     { get { return (_densoscanData != null) ? _densoscanData.BatchNumber : ""; } }
        public int      ProcessStatus   { get { return (_densoscanData != null) ? _densoscanData.ProcessStatus : -1; } }
        
        
        private void Densoscan_Event(DensoscanState state, DensoscanStatus status, DensoscanStateDetail detail)
        {
            //
            // This event function only gets called when there is a change in
            // the state of the densoscan. So we only need to worry about the two
            // states that are cared about (completion and failure).
            //

            // interpret the results from the device
            switch (detail)
            {
                // Only this case loads data: the device names its analysis file, which is
                // deserialised as a DensoScanData XML document.
                case DensoscanStateDetail.ANALYSIS_SUCCESS:
                    string dataFileName = "";
                    try
                    {
                        //
                        // Get the name of the file containing the densoscan analysis data
                        //
                        dataFileName = _densoscan.GetAnalysisFileName();

                        //
                        // "Read" the file
                        //
                        XmlSerializer serializer = new XmlSerializer(typeof(DensoScanData));
                        // Any failure from here, such as a missing file or malformed XML, is
                        // logged with the file name, and _densoscanData keeps whatever it held
                        // before.
                        FileStream fs = new FileStream(dataFileName, FileMode.Open);
                        _densoscanData = (DensoScanData)serializer.Deserialize(fs);
                        fs.Close();
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("Exception while trying to deserialize the densoscan data file {0}. {1}", 
                            dataFileName, ex.ToString());
                    }

                    break;

                // A failed init is only logged; the code after the switch still marks init
                // complete, so the form stops waiting and shows the defaults.
                case DensoscanStateDetail.INIT_FAILED:
                    _log.LogErr("Densoscan component could not be initialized.");
                    break;
            }

            // Reached for every detail value, including those with no case above.
            _bInitComplete = true;
            NotifyStateChange();
        }

        private void NotifyStateChange()
        {
           // Skips raising when nothing is subscribed, since invoking a null event throws
           // NullReferenceException.
           if (StateChanged != null)
               StateChanged();
        }


        /// <summary>
        /// Unsubscribe from the event and close out communications with the component.
        /// </summary>
        private void CleanupDensoscan()
        {
            // If _densoscan is null, the unsubscribe throws, the exception is caught and logged,
            // and both fields keep their values.
            try
            {
                _densoscan.DensoScan_E -= new DensoScan_D(Densoscan_Event);
                _densoscan = null;
                _densoscanData = null;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while cleaning up the Densoscan component. {0}", e.ToString());
            }
        }

        #region IMVCController Members

        /// <summary>
        /// Raised by NotifyStateChange; handlers take no arguments and read the properties above
        /// for the new values.
        /// </summary>
        public event DensoscanEventHandler StateChanged;
    
        #endregion
    }
}
