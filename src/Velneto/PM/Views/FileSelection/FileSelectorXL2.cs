namespace Velneto.PM.Views.FileSelection
{
    /// <summary>The file selection control of the XL get files screen of the second kind (FormGetFilesXL2).</summary>
    public class FileSelectorXL2 : FileSelector2
    {
    }
}
