using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Gives the classic screens the text entry dialog of the kiosk's current language (the language names of
    /// KeyboardControlHelperXL); languages without a dialog of their own get the standard one.
    /// </summary>
    public class KeyboardFactory
    {
        public static IKeyboard getKeyboardDialog()
        {
            switch (Languages.Current)
            {
                case "Arabic": return new ArabicTextEntryDialog();
                case "Deutsch": return new GermanTextEntryDialog();
                case "Greek": return new GreekTextEntryDialog();
                default: return new DialogTextEntry();
            }
        }
    }
}
