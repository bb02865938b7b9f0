/*
 * Declares the callback signatures, the display-count and order-field enumerations, and the
 * per-cell contracts that the preview panes work with. NumThumbnailMode values equal the cell
 * counts they name, so casting one to int gives the number of thumbnails per screen. ILabImageCell
 * is the surface a pane uses for each cell. It takes picture and text values to show, holds
 * selection, acceptance and visibility state, and raises touch events that a pane turns into its
 * own notifications.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.DPS.Preview2
{
    public delegate void ExpandGroupHandler( int identifier );
    public delegate void SelectAllHandler( int identifier );
    public delegate void GroupingEventHandler( GroupEventArgs args );
    public delegate void ThumbNailReadyHandler( Image thumbnail, int index, int pageindex, int indexonpage, int group );
    public delegate void ThumbnailFlushNeededHandler( int cellnum );


    #region enum NumThumbnailMode
    /// <summary>
    /// Represents current number of thumbs on-screen from highest number to lowest so can use
    /// casting to numbers
    /// </summary>
    public enum NumThumbnailMode
    {
        Thumbnail32 = 32,
        Thumbnail24 = 24,
        Thumbnail8 = 8,
        Thumbnail6 = 6,
        Thumbnail1 = 1,
    }
    #endregion

    #region enum OrderDetailsTextFields
    public enum OrderDetailsTextFields
    {
        /// <summary>
        /// Members number consecutively from 0, so casting to int gives a field's position:
        /// OrderSource is 16, and there are 17 fields in all.
        /// </summary>
        OrderID = 0,
        ConsumerTrackingNumber,
        WebsiteBrandingString,
        Priority,
        LastName,
        FirstName,
        PhoneNumber,
        Email,
        TotalImages,
        ImageProcessing,
        InputSource,
        WhiteBorder,
        PrintSurface,
        ClearCaption,
        PickupTime,
        EstimatedCompletionTime,
        OrderSource
    }
    #endregion

    #region interface IProvideTNDetails
    /// <summary>
    /// Interface to Provide TN details - properties about each group/thumb
    /// </summary>
    public interface IProvideTNDetails
    {
        /// <summary>
        /// Both lookups address one thumbnail by its group number and its thumbnail number within
        /// that group.
        /// </summary>
        bool CellAccepted( int groupnum, int TNnum );
        string TextIdentifier( int groupnum, int TNnum );
    }
    #endregion

    #region interface ILabImageCell
    public interface ILabImageCell
    {
        bool Accepted { get; set; }
        /// <summary>
        /// TNBasePreviewPane overwrites this with the cell's absolute position across pages, not
        /// its slot on the screen.
        /// </summary>
        int CellIndex { get; set; }
        bool IsCMYDVisible { get; set; }
        /// <summary>
        /// Picture and the Text properties are write-only, so a caller cannot read back what a cell
        /// currently shows.
        /// </summary>
        Image Picture { set; }
        bool PictureVisible { get; set; }
        bool Selectable { get; set; }
        bool Selected { get; set; }
        string TextIdentifier { set; }
        string TextProduct { set; }
        string TextRed { set; }
        string TextGreen { set; }
        string TextBlue { set; }
        string TextDensity { set; }
        string TextContrast { set; }
        void Update();
        bool Visible
        {
            get;
            set;
        }
        bool ShowErrorIcon
        {
            get;
            set;
        }
        bool ShowExplodedViewerIcon
        {
            get;
            set;
        }

        void SetPrintFullImageOn( string productid );
        void SetPrintFullImageOff();


        /// <summary>
        /// The labels are exposed so each pane layout can place, size and style the colour and
        /// density captions itself.
        /// </summary>
        Label LabelRed { get; }
        Label LabelGreen { get; }
        Label LabelBlue { get; }
        Label LabelDensity { get; }
        Label LabelContrast { get; }

        // Mouse events defined for user interface
        event EventHandler ImageCellTouched;
        event EventHandler ExplodedViewerTouched;
    }
    #endregion
}
