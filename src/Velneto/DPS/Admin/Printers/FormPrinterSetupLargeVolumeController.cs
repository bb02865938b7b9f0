/*
 * Carries the large-volume threshold between the setup form and a PrinterAttributesHelper. The
 * helper is taken lazily from the shared navigation State under "PRINTER-ATTS-OBJ", or created
 * when absent. EnteringForm loads the threshold, the form's Save writes it through the property,
 * and SaveBtnClicked writes it back before navigating to the previous view. Exceptions during load
 * or save are logged and swallowed, so navigation continues either way.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
   /// Controller for printer large volume threshold setup
	/// </summary>
	public class FormPrinterSetupLargeVolumeController : SetupKioskFormController, FormPrinterSetupLargeVolume.IController
	{
      private LoggingHelper _logger;
      private PrinterAttributesHelper _attsHelper;
      private bool _bSettingsChanged;
      /// <summary>
      /// Stays 150 if EnteringForm's read fails on first entry.
      /// </summary>
      private int _nLargeVolumeThreshold = 150;

      public FormPrinterSetupLargeVolumeController(Navigator navigator) : base(navigator)
      {
         _logger = new LoggingHelper("FormPrinterSetupLargeVolumeController");
      }

      #region FormPrinterSetupLargeVolume.IController Members
      public virtual void EnteringForm()
      {
         try
         {
            // If MyPrinterAttsObj returns null, this throws and is caught below, leaving the
            // previous threshold in place.
            _nLargeVolumeThreshold = MyPrinterAttsObj.LargeVolumeThreshold;
            _bSettingsChanged = false;
         }
         catch(Exception ex)
         {
            _logger.LogErr("Exception occurred while initializing the form. {0}", ex.ToString());
         }
      }

      public void SaveBtnClicked()
      {
         // A failed save is only logged, so the view still returns to the previous screen.
         this.SaveData();
         base.HandlePrevious();
      }

      public void CancelBtnClicked()
      {
         base.HandlePrevious();
      }

      public int LargeVolumeThreshold
      {
         get
         {
            return _nLargeVolumeThreshold;
         }
         set
         {
            // Setting 150 when 150 is held changes nothing; setting 200 stores it and raises the
            // changed flag.
            if (_nLargeVolumeThreshold != value)
            {
               _nLargeVolumeThreshold = value;
               _bSettingsChanged = true;
            }
         }
      }
      #endregion

      private void SaveData()
      {
         try
         {
            // Writes the held value whether or not it changed.
            MyPrinterAttsObj.LargeVolumeThreshold = _nLargeVolumeThreshold;
         }
         catch(Exception ex)
         {
            _logger.LogErr("Exception occurred while saving the large volume print threshold. {0}", ex.ToString());
         }
      }

      private PrinterAttributesHelper MyPrinterAttsObj
      {
         get
         {
            // Cached after the first successful lookup, so State is not read again for this
            // controller.
            if (_attsHelper == null)
            {
               try
               {
                  // An entry stored as null falls through to a new helper, which is not put back
                  // into State; an entry of another type makes the cast throw.
                  if (State.Contains("PRINTER-ATTS-OBJ"))
                  {
                     _attsHelper = (PrinterAttributesHelper)State["PRINTER-ATTS-OBJ"];
                  }

                  if (_attsHelper == null)
                  {
                     _attsHelper = new PrinterAttributesHelper();
                  }
               }
               catch(Exception ex)
               {
                  _logger.LogErr("Exception occurred while getting the printer attributes helper. {0}", ex.ToString());
                  // Left null so the next access retries the lookup.
                  _attsHelper = null;
               }
            }
            return _attsHelper;
         }
      }
	}
}
