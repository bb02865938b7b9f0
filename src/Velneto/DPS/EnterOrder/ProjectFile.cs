using System;

namespace Velneto.DPS.EnterOrder
{
    /// <summary>
    /// A ProjectFile object represents all the information the form needs in order to display a
    /// project file and-or for the order controller to tell us which ones to add.
    /// </summary>
    public class ProjectFile
    {
        #region Project Error Definition
        //---------------------------------
        public enum ProjectErrors
        {
            None = 0,
            MissingKey,
            CantOpenFile,
            CantProduceProduct,
            ProductUnknown
        }
        #endregion

        #region Properties
        private string _strFilepath = "";   // The full path to the file...
        private string _strThumbnailpath="";
        private string _strProductID;               // The name of the image, if known...
        private DateTime _timeFile = new DateTime(0);  // The time of last modification of the file
        private bool _bSelected;            // Whether or not the project file is selected
        private ProjectErrors _eError;      // If the project file has an error that prevents it from being processed, the error is set here
        #endregion

        #region Creation and disposition
        //---------------------------------
        public ProjectFile() { }
        //---------------------------------
        public ProjectFile(string strFilepath, string strThumbnailPath, string strProductID, DateTime timeFile, ProjectErrors eError)
        {
            _strFilepath = strFilepath;
            _strThumbnailpath = strThumbnailPath;
            _strProductID = strProductID;
            _timeFile = timeFile;
            _eError = eError;
        }
        #endregion

        #region Read-only Properties
        //---------------------------------
        /// <summary>
        /// Gets the full path of the project file
        /// </summary>
        public string Filepath
        {
            get
            {
                return _strFilepath;
            }
        }
        //---------------------------------
        public string ThumbnailPath
        {
            get
            {
                return _strThumbnailpath;
            }
        }
        //---------------------------------
        /// <summary>
        /// Gets or Sets the name of the order/image associated with the project file.
        /// </summary>
        public string ProductID
        {
            get
            {
                return _strProductID;
            }
            set 
            {
                _strProductID = value;
            }
        }
        //---------------------------------
        /// <summary>
        /// Gets the last modified date and time of the project file
        /// </summary>
        public DateTime FileTime
        {
            get
            {
                return _timeFile;
            }
        }
        //---------------------------------
        /// <summary>
        /// Gets or sets whether the project file is selected for processing (into the queue or otherwise)
        /// </summary>
        public bool Selected
        {
            get
            {
                return _bSelected;
            }
            set
            {
                _bSelected = value;
            }
        }
        //---------------------------------
        /// <summary>
        /// Gets or sets whether the project file has any errors that prevent it to be processed. If this
        /// variable is set as ProjectErrors.None, then everything* is OK.
        /// </summary>
        public ProjectErrors ProjectError
        {
            get
            {
                return _eError;
            }
            set
            {
                _eError = value;
            }
        }
        #endregion
    }
}
