using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Gives the screens the XL text entry dialog of the kiosk's current language (as KeyboardControlHelperXL picks the
    /// keyboard control); languages without a dialog of their own get the standard one.
    /// </summary>
    public class KeyboardFactoryXL
    {
        public static IKeyboard getKeyboardDialog()
        {
            switch (Languages.Current)
            {
                case "Arabic": return new ArabicTextEntryDialogXL();
                case "Czech": return new CzechTextEntryDialogXL();
                case "Deutsch": return new GermanTextEntryDialogXL();
                case "Greek": return new GreekTextEntryDialogXL();
                case "Hungarian": return new HungarianTextEntryDialogXL();
                case "Korean": return new KoreanTextEntryDialogXL();
                case "Russian": return new RussianTextEntryDialogXL();
                case "Chinese - Simplified": return new SimplifiedChineseTextEntryDialogXL();
                case "Chinese - Traditional": return new TraditionalChineseTextEntryDialogXL();
                case "Thai": return new ThaiTextEntryDialogXL();
                case "Turkish": return new TurkishTextEntryDialogXL();
                default: return new DialogTextEntryXL();
            }
        }
    }
}
