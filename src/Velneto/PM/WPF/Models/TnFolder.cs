namespace Velneto.PM.WPF.Models
{
    using Velneto.PM.MIKEObjects;

    /// <summary>
    /// A folder of the XL prints and enlargements screen's folder tabs: a group of the customer's pictures (a group of
    /// the input source grouping, or the whole input source collection) that opens into its pictures
    /// </summary>
    public class TnFolder : TnItem
    {
        /// <summary>
        /// A folder of the pictures of an input source collection (or of a grouping's sub collection)
        /// </summary>
        /// <param name="folderName">The folder's name as shown</param>
        /// <param name="inputSourceCollection">The name of the input source collection that holds the folder's pictures</param>
        /// <param name="numberOfImages">How many pictures the folder holds</param>
        public TnFolder(string folderName, string inputSourceCollection, int numberOfImages)
        {
            ThumbNailType = TnType.FOLDER;
            FolderName = folderName;
            InputSourceCollection = inputSourceCollection;
            NumberOfImages = numberOfImages;
            // a folder shows its name and count: nothing is left to load
            ThumbnailLoaded = true;
        }

        /// <summary>
        /// A folder of a group of the input source grouping
        /// </summary>
        public TnFolder(IInputSourceGroupInfo group, string folderName)
            : this(folderName, group.SubCollectionName, group.NumberOfInputSources)
        {
            Group = group;
        }

        /// <summary>The group the folder stands for; null for the folder of a whole collection</summary>
        public IInputSourceGroupInfo Group { get; private set; }

        public string FolderName { get; private set; }

        public string InputSourceCollection { get; private set; }

        public int NumberOfImages { get; private set; }
    }
}
