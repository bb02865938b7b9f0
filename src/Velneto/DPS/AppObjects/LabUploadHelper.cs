using System;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// The upload of the order station's orders to a lab (LabUpload\Settings: EnableLabUpload, WhichLabEnabled, e.g.
	/// "DLS", FilmDropAlternateSurface): film drop orders of a DLS lab may go on another surface, and the lab manager's
	/// order list shows the DLS columns while that lab is enabled.
	/// </summary>
	public static class LabUploadHelper
	{
		private const string Settings = "LabUpload\\Settings";

		public static bool EnableLabUpload
		{
			get { return Cfg.GetBool(Settings, "EnableLabUpload", false); }
			set { Cfg.SetBool(Settings, "EnableLabUpload", value); }
		}

		/// <summary>The lab orders go to ("" when none).</summary>
		public static string WhichLabEnabled
		{
			get { return Cfg.GetString(Settings, "WhichLabEnabled", ""); }
			set { Cfg.SetString(Settings, "WhichLabEnabled", value); }
		}

		public static bool IsFilmDropAlternateSurfaceEnabled
		{
			get { return EnableLabUpload && Cfg.GetBool(Settings, "FilmDropAlternateSurface", false); }
		}

		/// <summary>Shows the DLS columns of the lab manager's order list (LMSetup\Settings\Current ShowDLSColumns) while
		/// the orders go to a DLS lab.</summary>
		public static void CheckToEnableDLSColumns()
		{
			Cfg.SetBool("LMSetup\\Settings\\Current", "ShowDLSColumns", EnableLabUpload && WhichLabEnabled.Equals("DLS"));
		}
	}

	/// <summary>
	/// The kind of picture CD the station writes (PictureCDSetup\Settings TypeOfCD, a DPSCDType; PictureCD when unset)
	/// and how much it writes on one.
	/// </summary>
	public class PictureCDHelper
	{
		private const string Settings = "PictureCDSetup\\Settings";

		public static DPSCDType TypeOfCD
		{
			get
			{
				try
				{
					return (DPSCDType)Enum.Parse(typeof(DPSCDType), Cfg.GetString(Settings, "TypeOfCD", DPSCDType.PictureCD.ToString()));
				}
				catch (ArgumentException)
				{
					return DPSCDType.PictureCD;
				}
			}
			set { Cfg.SetString(Settings, "TypeOfCD", value.ToString()); }
		}

		/// <summary>The most megabytes the station writes on one picture CD (PictureCDSetup\Settings MaxMBUpperLimit).</summary>
		public string MaxMBUpperLimit
		{
			get { return Cfg.GetString(Settings, "MaxMBUpperLimit", ""); }
		}
	}
}
