/*
 * Exposes photo ID image settings through get and set method pairs, and keeps no state of its own.
 * Color channel, brightness and contrast levels go through a newly built BasicSettings on every
 * call. The SBA mode goes through ImagingPrefsHelper, and head size goes through the
 * ThermalSettings singleton. Crop-window limits and the ROI box flag are only read, from the
 * PhotoIDSettingsPrivate configuration section via Cfg. The head-size-enabled pair and both save
 * methods do no work.
 */
using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Added to support Photo ID settings
	/// </summary>
	public class PhotoIDSettings
	{
        /// <summary>
        /// Section name shared by every crop-window limit and by the ROI box flag read below.
        /// </summary>
        const string photoIDSettingsPrivateKey = @"PhotoIDSettingsPrivate";
        const string maxBrightnessValueString = @"Max Brightness";
        const string minBrightnessValueString = @"Min Brightness";
        const string maxColorValueString = @"Max Color";
        const string minColorValueString = @"Min Color";
        const string maxContrastValueString = @"Max Contrast";
        const string minContrastValueString = @"Min Contrast";
        const string maxHeadSizeValueString = @"Max Head Size";
        const string minHeadSizeValueString = @"Min Head Size";
        const string headSizeUnitValueString = @"Head Size Unit";
        const string showRoiBoxValueString = @"ShowRoiBox";

		public PhotoIDSettings()
		{
		}

		public int getRedValueLevel()
		{
            // A fresh BasicSettings is created per call and nothing is cached here, so each getter
            // returns whatever that object reports at the moment of the call.
            return new BasicSettings().Red;
		}

		public int getGreenValueLevel()
		{
            return new BasicSettings().Green;		
        }

		public int getBlueValueLevel()
		{
            return new BasicSettings().Blue;
		}

		public int getBrightValueLevel()
		{
            return new BasicSettings().Brightness;
		}

        public int getContrastValueLevel()
        {
            return new BasicSettings().Contrast;
        }

		// The appobjects that are built in to the framework have
		// to work across the variety of flows that we support.  This means
		// that some flows do not support SBA, so the framework can
		// only enable it if it is supported by the flow.
		public  bool getSBAEnabled()
		{
            // SBA counts as enabled only when IDImageProcessing equals "SBA" exactly, since
            // string.Equals compares ordinally and case-sensitively, so "sba" reads as disabled.
            return new ImagingPrefsHelper().IDImageProcessing.Equals("SBA");
		}

		public void setRedValueLevel(int newVal)
		{
		    // Setters also write through a throwaway BasicSettings, so no value is held in this
		    // object between calls.
		    new BasicSettings().Red = newVal;
		}

		public void setGreenValueLevel(int newVal)
		{
		    new BasicSettings().Green = newVal;
		}

		public void setBlueValueLevel(int newVal)
		{
            new BasicSettings().Blue = newVal;
		}

		public void setBrightValueLevel(int newVal)
		{
            new BasicSettings().Brightness = newVal;
		}

		public void setContrastValueLevel(int newVal)
		{
		    new BasicSettings().Contrast = newVal;
		}
		public void setSBAEnable(bool newVal)
		{
        
            // Only a true argument writes anything, so calling this with false leaves
            // IDImageProcessing at its current value.
            if (newVal)
			{
                new ImagingPrefsHelper().IDImageProcessing = "SBA";
			}
		}

		public void setHeadSizeValue(int sizeValue)
		{
            // Stored as text in ThermalSettings, so getHeadSizeValue has to parse it back.
            ThermalSettings.Instance.PrintProductsPhotoIDHeadSize = sizeValue.ToString();
		}

		public int getHeadSizeValue()
		{
			try
			{
                // int.Parse throws on null, empty, non-numeric or out-of-range text such as "abc"
                // or "99999999999", and the catch below turns each of these into 65.
                int result = int.Parse(ThermalSettings.Instance.PrintProductsPhotoIDHeadSize);
				return result;
						
			}
			catch (Exception)
			{
				// Any parse failure yields this fixed value rather than an error.
				return 65;
			}
			
		}

		/// <summary>
		/// The argument is ignored, and getHeadSizeEnabled reports true regardless.
		/// </summary>
		public void setHeadSizeEnabled(bool enabled)
		{
		}

		public bool getHeadSizeEnabled()
		{
			return true;
		}
		/// <summary>
		/// Both save methods report success without writing, since every setter above has already
		/// written through.
		/// </summary>
		public bool SaveAllColorSettings() 
		{
			return true;
		}
		public bool SaveAllSizeSettings() 
		{
			return true;
		}

        //For Cropping Window in PhoitID 082215
        public int getMaxColorValue()
        {
            // Each crop-window limit is read from the private section with 0 passed as the
            // fallback.
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, maxColorValueString, 0);
        }
        public int getMinColorValue()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, minColorValueString, 0);
        }
        public int getMaxBrightnessValue()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, maxBrightnessValueString, 0);
        }
        public int getMinBrightnessValue()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, minBrightnessValueString, 0);
        }
        public int getMaxContrastValue()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, maxContrastValueString, 0);
        }
        public int getMinContrastValue()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, minContrastValueString, 0);
        }
        public int getMaxHeadSizeValue()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, maxHeadSizeValueString, 0);
        }
        public int getMinHeadSizeValue()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, minHeadSizeValueString, 0);
        }
        public int getHeadSizeUnit()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(photoIDSettingsPrivateKey, headSizeUnitValueString, 0);
        }
        public bool ShowRoiBox()
        {
            // The ROI box flag is read from the same section, with false as its fallback.
            return Velneto.RetailPlatform.Config.Cfg.GetBool(photoIDSettingsPrivateKey, showRoiBoxValueString, false);
        }
	}
}
