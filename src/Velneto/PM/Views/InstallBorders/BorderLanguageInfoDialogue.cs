using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// The border selection screen's language info: what the language marks of the border cells mean
    /// (text BorderLanguageInfoDialogue.Message), closed by OK.
    /// </summary>
    public class BorderLanguageInfoDialogue : KioskMessageBox
    {
        public BorderLanguageInfoDialogue()
        {
            LabelDatabaseKeys = "Common.OK";
            ButtonDatabaseKeys = "Dialog.Button.OK";
            BackgroundDatabaseKey = "Dialog.Background.Info";
            MessageDatabaseKey = "BorderLanguageInfoDialogue.Message";
        }
    }
}
