using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// The XL border selection screen's language info: what the language marks of the border cells mean
    /// (text BorderLanguageInfoDialogue.Message), closed by OK.
    /// </summary>
    public class BorderLanguageInfoDialogueXL : KioskMessageBoxXL
    {
        public BorderLanguageInfoDialogueXL()
        {
            LabelDatabaseKeys = "Common.OK";
            ButtonDatabaseKeys = "Dialog.Button.OK";
            BackgroundDatabaseKey = "Dialog.Background.Info";
            MessageDatabaseKey = "BorderLanguageInfoDialogue.Message";
        }
    }
}
