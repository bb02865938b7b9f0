namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    ///  Class that represents a single element of installed content.
    /// </summary>
    public class ContentInfo
    {
        private int _nBorderCollectionIndex = 0;

        private bool _bSelected = false;
        
        private string _strDesc = "";
        private string _strCategory = "";
        private string _strApplication = "";
        private string _strLanguage = "";
        private string _strProductSize = "";
        private string _strCollection = "";
        private bool _bDisplayed = true;

        public ContentInfo(string strDesc, string strCategory, string strApplication, string strLanguage, string strProductSize, string strCollection, int iBorder)
        {
            _strDesc = strDesc;
            _strCategory = strCategory;
            _strApplication = strApplication;
            _strLanguage = strLanguage;
            _strProductSize = strProductSize;
            _strCollection = strCollection;
            _nBorderCollectionIndex = iBorder;
        }

        /// <summary>
        ///  Get the description
        /// </summary>
        public string Description
        {
            get { return _strDesc; }
        }

        /// <summary>
        ///  Get the category.
        /// </summary>
        public string Category
        {
            get { return _strCategory; }
        }

        /// <summary>
        ///  Get the application.
        /// </summary>
        public string Application
        {
            get { return _strApplication; }
        }

        /// <summary>
        ///  Get the language.
        /// </summary>
        public string Language
        {
            get { return _strLanguage; }
        }

        /// <summary>
        ///  Get the product size.
        /// </summary>
        public string ProductSize
        {
            get { return _strProductSize; }
        }

        /// <summary>
        ///  Get the collection.
        /// </summary>
        public string Collection
        {
            get { return _strCollection; }
        }

        /// <summary>
        ///  Get the border collection index.
        /// </summary>
        public int BorderIndex
        {
            get { return _nBorderCollectionIndex; }
        }

        /// <summary>
        ///  Get/Set the "Displayed" state. true = displayed, false = not displayed
        /// </summary>
        public bool Displayed
        {
            get { return _bDisplayed; }
            set { _bDisplayed = value; }
        }

        /// <summary>
        ///  Get/Set the "Selected" state. true = selected, false = not selected
        /// </summary>
        public bool Selected
        {
            get { return _bSelected; }
            set { _bSelected = value; }
        }
    }
}
