namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Where the write folder screen (FormWriteFolderToCD, State "WriteFolderTo") writes a saved folder: the values of
    /// its controller's Destination (0 the CD/DVD writer, 2 a USB drive).
    /// </summary>
    public enum WriteFolderDest
    {
        DestinationMedia_CDROM = 0,
        DestinationMedia_USB = 2
    }
}
