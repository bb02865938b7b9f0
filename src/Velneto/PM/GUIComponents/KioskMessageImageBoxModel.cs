using System.Windows.Input;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// What a kiosk message box with a picture shows (the data context of KioskMessageImageWindowXL): its message, the
    /// text key of its button, the graphic key of its picture, and the command its button runs.
    /// </summary>
    public class KioskMessageImageBoxModel
    {
        public string MessageText { get; set; }

        public string ButtonText { get; set; }

        public string MessageBoxGraphicKey { get; set; }

        public ICommand ContinueCommand { get; set; }
    }
}
