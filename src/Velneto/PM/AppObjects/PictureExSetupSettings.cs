namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The Picture Exchange setup: where the picture exchange products are exported (LocationText), the path the
    /// file export device uses (its network path when set to use one, else {file-export-local-path}).
    /// </summary>
    public class PictureExSetupSettings
    {
        public string LocationText
        {
            get { return Velneto.DPS.AppObjects.FileFolderDeviceHelper.FileExportPath; }
        }
    }
}
