using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// The nine-button colour choice screen (a button a colour, its tag the colour's key; the screen is not in the first
    /// commit): its contract with the controllers that offer colours (FormSelectCollageBackgroundColorController).
    /// </summary>
    public static class FormSelectManualColorController
    {
        public interface IController
        {
            void EnteringForm();
            void ButtonSelected(string tag);
            void ButtonSelected(string tag, string app);
            void Applications(string[] apps);
            ViewChange ShouldShowForm();
        }
    }
}
