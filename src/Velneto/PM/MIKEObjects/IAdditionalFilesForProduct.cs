namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// interface IAdditionalFilesForProduct
    /// defines methods to hold a list of additional files to a product includes functions
    /// that would allow Add and Remove files from the list. 
    /// </summary>
    public interface IAdditionalFilesForProduct
    {
        /// <summary>
        /// Add additional file path to the list for CD product
        /// </summary>
        /// <param name="filePath">the file path to add to the list</param>
        void AddAdditionalFileForProduct(string filePath);

        /// <summary>
        /// Add additional file path to the list for CD product
        /// </summary>
        /// <param name="filePath">the file path to add to the list</param>
        /// <param name="addToExternalFileRef"></param>
        void AddAdditionalFileForProduct(string filePath, bool addToExternalFileRef);

        /// <summary>
        /// Remove the specified file path to the list for CD product
        /// </summary>
        /// <param name="filePath">the file path to remove from the list</param>
        void RemoveAdditionalFileForProduct(string filePath);

        bool FileInAdditionalFilesList(string filePath);

        /// <summary>
        /// Holds an array of file path in the list for CD product
        /// </summary>
        /// <returns> an array of string</returns>
        string[] GetAdditionalFilesForProduct();
    }
}
