/*
 * Chooses which on-screen keyboard control to create from the current language, and also supplies
 * the arrow-key control. GetKeyboardControl reads Languages.Current and compares it with the
 * display names held in the constants. French is split by the configured retailer country code
 * into the Canadian or the European keyboard, and each other listed language maps to its own
 * control. Any language that matches no constant gets the standard keyboard.
 */
using System;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for KeyboardControlHelper.
	/// </summary>
	public class KeyboardControlHelper
	{
		private static Velneto.RetailPlatform.Media.IMediaSupport media =
			Velneto.RetailPlatform.Media.MediaSupport.Instance;

		private static Velneto.RetailPlatform.Logging.LoggingHelper logger = 
			new Velneto.RetailPlatform.Logging.LoggingHelper("KeyboardControlHelper");

		#region Language Constants

		public const String KOREAN = "Korean";
		public const String SCHINESE = "Chinese - Simplified";
		public const String TCHINESE = "Chinese - Traditional";
		public const String FRENCH = "Français";
		public const String SPANISH = "Español";
		public const String GREEK = "Greek";
		public const String RUSSIAN = "Russian";
		public const String TURKISH = "Turkish";
		public const String ARABIC = "Arabic";
		public const String HUNGARIAN = "Hungarian";
		public const String POLISH = "Polish";
		public const String CZECH = "Czech";
		public const String THAI = "Thai";
		public const String DEUTSCH = "Deutsch";

		#endregion

		public KeyboardControlHelper()
		{
		}
		
		public static IKeyboardControl GetKeyboardControl() 
		{
			// Matching uses String.Equals and switch, both exact and case-sensitive, so for
			// example "deutsch" does not match DEUTSCH and falls through to the standard keyboard.
			String language = Languages.Current;
			
			if (language.Equals(FRENCH))
			{
				// The code is lowercased before comparing, so "CAN", "Can" and "can" all pick the
				// Canadian layout, while any other value, for example "FRA", picks the European
				// one.
				String countryCode = Cfg.GetString(@"RetailerSettingsValues\RetailerInfo\", "CountryCode");
				if (countryCode.ToLower().Equals ("can"))
				{                    
					return new FrenchCanadaKeyboardControl();
				}
				else
				{
					return new FrenchEuropeKeyboardControl();
				}
			}
			else
			{
				// FRENCH has no case here because it is handled above, so each remaining constant
				// appears once and every other value reaches default.
				switch (language)
				{
					case ARABIC: 
						return new ArabicKeyboardControl();
					case CZECH:
						return new CzechKeyboardControl();
					case SPANISH:
						return new SpanishKeyboardControl();
					case DEUTSCH:
						return new GermanKeyboardControl();
					case GREEK:
						return new GreekKeyboardControl();
					case HUNGARIAN:
						return new HungarianKeyboardControl();
					case KOREAN:
						return new KoreanKeyboardControl();
					case POLISH:
						return new PolishKeyboardControl();
					case RUSSIAN:
						return new RussianKeyboardControl();
					case SCHINESE:
						return new SimplifiedChineseKeyboardControl();
					case TCHINESE:
						return new TraditionalChineseKeyboardControl();
					case TURKISH:
						return new TurkishKeyboardControl();
					case THAI:
						return new ThaiKeyboardControl();
					default:
						return new StandardKeyboardControl();
				}
			}

		}
		
		/// <summary>
		/// This control does not depend on the current language or configuration.
		/// </summary>
		public static IKeyboardControl GetArrowControl() 
		{
			return new KeyboardControls();
		}
	}
}
