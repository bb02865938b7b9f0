/*
 * Chooses which on-screen keyboard layout to create for the current UI language.
 * GetKeyboardControl reads Languages.Current, compares it with the display-name constants below
 * and returns a new control for that language, with StandardKeyboardControlXL for any language not
 * listed.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;



namespace Velneto.PM.Views.Keyboards
{
	public class KeyboardControlHelperXL 
	{
		static IMediaSupport media = MediaSupport.Instance;
		static LoggingHelper logger = new LoggingHelper("KeyboardControlHelperXL");	

        /// <summary>
        /// These values are matched exactly against Languages.Current, accents, case and spacing
        /// included, so a language name spelled any other way gets the standard keyboard.
        /// </summary>
        public const string KOREAN   = "Korean";
        public const string SCHINESE = "Chinese - Simplified";
        public const string TCHINESE = "Chinese - Traditional";
        public const string FRENCH	 = "Français";
        public const string SPANISH  = "Español";
        public const string GREEK	 = "Greek";
        public const string RUSSIAN	 = "Russian";
        public const string TURKISH	 = "Turkish";
        public const string ARABIC   = "Arabic";
        public const string HUNGARIAN= "Hungarian";
        public const string POLISH   = "Polish";
        public const string CZECH = "Czech";
        public const string THAI = "Thai";
        public const string DEUTSCH = "Deutsch";

		public static IKeyboardControl GetKeyboardControl()
		{
            // A new control is built on every call; nothing is cached between calls.
            string currentLanguage = Languages.Current;

            if (currentLanguage.Equals(KeyboardControlHelperXL.FRENCH))
			{
                // French is split by the retailer's configured country code: "can" in any letter
                // case gives the Canadian layout, and any other code gives the European one.
                if (Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "CountryCode").ToLower().Equals("can"))
        		    return new FrenchCanadaKeyboardControlXL();
                else
        		    return new FrenchEuropeKeyboardControlXL();
			}
            switch (currentLanguage)
            {
                case KeyboardControlHelperXL.ARABIC:
                    return new ArabicKeyboardControlXL();
                case KeyboardControlHelperXL.CZECH:
                    return new CzechKeyboardControlXL();
                case KeyboardControlHelperXL.SPANISH:
                    return new SpanishKeyboardControlXL();
                case KeyboardControlHelperXL.DEUTSCH:
                    return new GermanKeyboardControlXL();
                case KeyboardControlHelperXL.GREEK:
                    return new GreekKeyboardControlXL();
                case KeyboardControlHelperXL.HUNGARIAN:
                    return new HungarianKeyboardControlXL();
                case KeyboardControlHelperXL.KOREAN:
                    return new KoreanKeyboardControlXL();
                case KeyboardControlHelperXL.POLISH:
                    return new PolishKeyboardControlXL();
                case KeyboardControlHelperXL.RUSSIAN:
                    return new RussianKeyboardControlXL();
                case KeyboardControlHelperXL.SCHINESE:
                    return new SimplifiedChineseKeyboardControlXL();
                case KeyboardControlHelperXL.TCHINESE:
                    return new TraditionalChineseKeyboardControlXL();
                case KeyboardControlHelperXL.TURKISH:
                    return new TurkishKeyboardControlXL();
                case KeyboardControlHelperXL.THAI:
                    return new ThaiKeyboardControlXL();
                // Languages without a case above, whatever their name, get the standard layout.
                default:
				    return new StandardKeyboardControlXL();
			}
		}

	}
}
