namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// How a file is copied before it is handed on (NullFileCopyStrategy copies nothing): answers the copy's name.
    /// </summary>
    public interface IFileCopyStrategy
    {
        string DoCopyOf(string originalFileName);
        string DoCopyOf(string originalFileName, string copiedFileNamePrefix);
        string DoCopyOf(string originalFileName, string copiedFileNamePrefix, string associatedFileName, out string copiedAssociatedFileName);
        void LoadConfig();
        void LoadConfig(string rootKeyPath);
    }
}
