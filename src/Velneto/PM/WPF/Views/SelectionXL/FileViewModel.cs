namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A document file of the document selection screen, as its preview shows it
    /// </summary>
    public class FileViewModel
    {
        /// <summary>The file's full path</summary>
        public string FullName { get; set; }

        /// <summary>The file's name as shown</summary>
        public string Name { get; set; }

        /// <summary>The number of pages of the document</summary>
        public int NumberOfPages { get; set; }
    }
}
