using System;
using System.Windows.Forms;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Interface defines data hepler functionality - used in UIProcess during our data workflow processing.
    /// </summary>
    public interface IDataHelper
    {
        /// <summary>
        /// property to define the source folder.
        /// </summary>
        string SourceFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Method to invoke the open_write_drawer command on the media device
        /// </summary>
        /// <returns>
        /// Returns true for success, false if any error/exception occurs
        /// </returns>
        bool OpenDrawer();

        /// <summary>
        /// Method to invoke the close_write_drawer command on the media device
        /// </summary>
        /// <returns>
        /// Returns true for success, false if any error/exception occurs
        /// </returns>
        bool CloseDrawer();

        /// <summary>
        /// Closes the drawer without looking at the disc loaded (CloseDrawer also looks at it)
        /// </summary>
        /// <returns>
        /// Returns true for success, false if any error/exception occurs
        /// </returns>
        bool CloseDrawerOnly();

        /// <summary>
        /// property that defines if a disc is loaded
        /// </summary>
        bool IsDiscLoaded
        {
            get;
        }

        /// <summary>
        /// property that defines if the disc is empty
        /// </summary>
        /// <value>True if the Media is blank; else False</value>
        bool IsDiscBlank
        {
            get;
        }

        /// <summary>
        /// property that defines whether writing to disc is possible
        /// </summary>
        bool CanWriteToDisc
        {
            get;
        }

        /// <summary>
        /// property that defines if the disc has sufficient space
        /// </summary>
        bool DiscHasSufficientSpace
        {
            get;
        }

        /// <summary>
        /// get or set parent window
        /// </summary>
        IntPtr ParentWindow
        {
            get;
            set;
        }

        /// <summary>
        /// Method to initiate writing the data to the disc through CD authoring code.
        /// </summary>
        bool AsyncWriteDisc();

        /// <summary>
        /// Event that indicates that writing to the CD completed with an ERROR.
        /// </summary>
        event EventHandler OnWriteCompletedWithError;

        /// <summary>
        /// Event that indicates that writing to the CD initiated successfully, but nothing has been verified, that's not possible right now.
        /// </summary>
        event EventHandler OnWriteCompletedSuccessfully;
    }
}
