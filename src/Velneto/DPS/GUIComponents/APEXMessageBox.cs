using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.GUIComponents
{
    /// <summary>
    /// The DPS (APEX) message box of the XL views: the kiosk's XL message box, with its message, its buttons
    /// (ButtonDatabaseKeys, labelled by LabelDatabaseKeys) and the index of the pressed one (ButtonPressed).
    /// </summary>
    public class APEXMessageBox : KioskMessageBoxXL
    {
    }
}
