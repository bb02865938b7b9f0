namespace Velneto.RetailPlatform.OrderConverterInterfaces
{
    /// <summary>
    /// The result of reading an order file: of an order converter's GetFileData, and of the Zaldano order reader's
    /// OpenZaldanoFile/DecryptZaldanoFile, which answer it as a number (0 is success).
    /// </summary>
    public enum GetFileDataResult
    {
        Success = 0,
        SUCCESS = Success,
        GetFileData_no_errors = Success,
        /// <summary>The order file (a PLI file) could not be decrypted.</summary>
        PLI_DecryptionFailed = -1
    }
}
