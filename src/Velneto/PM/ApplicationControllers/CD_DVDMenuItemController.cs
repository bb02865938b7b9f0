/*
 * Supplies a kiosk menu item's text and graphic keys by choosing a category key from user-mode
 * settings, device enablers and the system model. GetAvailability stores the settings source and
 * reports Available. The indexer later reads that stored source, so GetAvailability has to run
 * before the GUI keys are requested. Both key properties call DetermineProperCategoryKey and
 * prefix its result with the GUI\TextKeys or GUI\GraphicKeys path. Any other value name is passed
 * to the base class.
 */
using System;
using Velneto.PM.KioskMenuManagement;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ApplicationControllers
{
  [CLSCompliant(false)]
  public class CD_DVDMenuItemController : ApplicationControllerBase
  {
    private Velneto.PM.AppObjects.SystemModelHelper _sysModelHelper = new SystemModelHelper();

    public CD_DVDMenuItemController()
    {
    }

    protected virtual string CD_DVDcategoryTextKey
    {
      get
      {
        return DetermineProperCategoryKey();
      }
    }
    protected virtual string CD_DVDcategoryGraphicKey
    {
      get
      {
        return DetermineProperCategoryKey();
      }
    }


    public override Availability GetAvailability(ISettingsSource settings)
    {
      // The indexer's GUI key lookups read this stored source.
      _settings = settings;

      return Availability.Available;
    }

    /// <summary>
    /// For example, with category BothDVDs, GUI\TextKey resolves to the settings value at
    /// GUI\TextKeys\BothDVDs.
    /// </summary>
    public override string this[string valName]
    {
      get
      {
        switch (valName)
        {
          case "GUI\\TextKey":
              return _settings["GUI\\TextKeys\\" + this.CD_DVDcategoryTextKey];
          case "GUI\\GraphicKey":
              return _settings["GUI\\GraphicKeys\\" + this.CD_DVDcategoryGraphicKey];
          default:
            return base[valName];
        }
      }
    }

    /// <summary>
    /// The branches are tested in order and the first match wins. When none matches, including when
    /// nothing is enabled, the result stays BothCDs.
    /// </summary>
    protected virtual string DetermineProperCategoryKey()
    {
        //
        // Retailer CD output:  retailer (other) CD models
        // Picture CD output:   standalone models
        // Movie DVD:           standalone models
        // Velneto Archive DVD:   standalone models
        //
        bool retailCDExists = UserModeSettings.IsEnabled("UM_RETAILER_CD_OUTPUT_ENABLED") && EnablerManager.IsDeviceEnabled("AnyRetailerCD");
        bool pictureCDIsEnabled = UserModeSettings.IsEnabled("UM_WPCD_PICTURE_CD_OUTPUT_ENABLED");
        bool movieDVDisEnabled  = UserModeSettings.IsEnabled("UM_MOVIE_DVD_APP_ENABLED") || UserModeSettings.IsEnabled("UM_VELNETO_ARCHIVE_DVD_APP_ENABLED");
        // Unlike movieDVDisEnabled, which needs either app mode, this needs both the movie and
        // archive modes.
        bool bothDVDisEnabled   = UserModeSettings.IsEnabled("UM_MOVIE_DVD_APP_ENABLED") && UserModeSettings.IsEnabled("UM_VELNETO_ARCHIVE_DVD_APP_ENABLED");
        bool pictureDVDisEnabled = EnablerManager.IsDeviceEnabled("PictureDVD");
        bool IsPictureDVDModeCompatible                = this._sysModelHelper.IsModelCompatible(new string[] { "BrainiacDVDSet" });
        bool IsAPEXLocalDVDEnabled                     = EnablerManager.IsDeviceEnabled("APEXLocalDVD");
        string retVal = "BothCDs";
        //
        // First see if the user modes exist to go ahead with output and if the device enabler can see the device
        //
        movieDVDisEnabled = movieDVDisEnabled && pictureDVDisEnabled;
        // Neither DVD flag survives unless the PictureDVD device is enabled.
        bothDVDisEnabled  = bothDVDisEnabled  && pictureDVDisEnabled;

        //If we are IC4 and the Apex is not enabled then disable the DVD app
        if (movieDVDisEnabled)
        {
            // On a model compatible with BrainiacDVDSet, DVD output also needs the APEXLocalDVD
            // device.
            if (IsPictureDVDModeCompatible && !IsAPEXLocalDVDEnabled)
            {
                movieDVDisEnabled = false;
            }
        }

        if (bothDVDisEnabled)
        {
            if (IsPictureDVDModeCompatible && !IsAPEXLocalDVDEnabled)
            {
                bothDVDisEnabled = false;
            }
        }
        //
        // Then build the key appropriate for the menu item being viewed
        //
        if (retailCDExists && pictureCDIsEnabled && movieDVDisEnabled)
        {
            retVal = "BothCDsAndDVD";
        }
        else if (retailCDExists && pictureCDIsEnabled)
        {
            retVal = "BothCDs";
        }
        else if (pictureCDIsEnabled && movieDVDisEnabled)
        {
            retVal = "PictureCDandDVD";
        }
        else if (retailCDExists && movieDVDisEnabled)
        {
            retVal = "RetailerCDandDVD";
        }
        else if (bothDVDisEnabled)
        {
            // Reached only when no CD combination matched. A single CD kind without a DVD matches
            // no branch and falls back to BothCDs.
            retVal = "BothDVDs";
        }

        return retVal;
    }
  }
}
