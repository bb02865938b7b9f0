/*
 * Exposes canvas print options as static properties that keep no state of their own. Each getter
 * reads through Cfg on every call, and each setter writes straight back through Cfg. All of them
 * share one key path and differ only by setting name. The literal after the name is the fallback
 * each getter hands to Cfg.
 */
using System.Data;
using System.Xml.XPath;
using System.Data.Odbc;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;

using CONFIGLIBINTLib;

namespace Velneto.PM.AppObjects
{
    // CanaaPrintSettings

    // Most of the following settings are used also as the defaults in case of error in reading the 'getcanvassettings'

	public class CanvasPrintsSettings
	{
        // Static Strings
        
        // Names
        private const string nameValueString = "Value";
		/// <summary>
		/// Each getter and its setter use the same name constant, so a value written is read back
		/// under that name.
		/// </summary>
		private const string galleryWrapEnabledString = "galleryWrapEnabled";
		private const string fullBleedEnabledString = "fullBleedEnabled";
		private const string borderEnabledString = "borderEnabled";
		private const string galleryWrapString = "galleryWrap";
		private const string maxIncrementString = "MaxIncrement";
		private const string minIncrementString = "MinIncrement";
		private const string borderString = "borderSize";

		//Keyvalues
		private const string CanvasSettingsValuesKey = "CanvasSettingsValues\\CanvasSettingsValues\\";
        
        /// <summary>
        /// An explicit static constructor stops the type being marked beforefieldinit, though the
        /// const members here need no initialization.
        /// </summary>
        static CanvasPrintsSettings()
        {
        }

		/// <summary>
		/// Without a stored border size, the getter passes 1 to Cfg.
		/// </summary>
		public static double borderSize
		{
			get
			{
				return Cfg.GetDouble(CanvasSettingsValuesKey, borderString, 1);
			}
			set
			{
				Cfg.SetDouble(CanvasSettingsValuesKey, borderString, value);
			}
		}
		public static double galleryWrap
		{
			get
			{
				return Cfg.GetDouble(CanvasSettingsValuesKey, galleryWrapString, 1);
			}
			set
			{
				Cfg.SetDouble(CanvasSettingsValuesKey, galleryWrapString, value);
			}
		}
		/// <summary>
		/// The three flags below are stored separately, so setting one to true leaves the others as
		/// they were.
		/// </summary>
		public static bool galleryWrapEnabled
		{
			get
			{
				return Cfg.GetBool(CanvasSettingsValuesKey, galleryWrapEnabledString, false);
			}
			set
			{
				Cfg.SetBool(CanvasSettingsValuesKey, galleryWrapEnabledString, value);
			}
		}
		public static bool  fullBleedEnabled
		{
			get
			{
				return Cfg.GetBool(CanvasSettingsValuesKey, fullBleedEnabledString, false);
			}
			set
			{
				Cfg.SetBool(CanvasSettingsValuesKey, fullBleedEnabledString, value);
			}
		}
		public static bool borderEnabled
		{
			get
			{
				return Cfg.GetBool(CanvasSettingsValuesKey, borderEnabledString, false);
			}
			set
			{
				Cfg.SetBool(CanvasSettingsValuesKey, borderEnabledString, value);
			}
		}

		/// <summary>
		/// MaxIncrement falls back to 25 and MinIncrement to 1, and neither setter compares against
		/// the other.
		/// </summary>
		public static double MaxIncrement
		{
			get
			{
				return Cfg.GetDouble(CanvasSettingsValuesKey, maxIncrementString, 25);
			}
			set
			{
				Cfg.SetDouble(CanvasSettingsValuesKey, maxIncrementString, value);
			}
		}

		public static double MinIncrement
		{
			get
			{
				return Cfg.GetDouble(CanvasSettingsValuesKey, minIncrementString , 1);
			}
			set
			{
				Cfg.SetDouble(CanvasSettingsValuesKey, minIncrementString, value);
			}
		}
	}
}
