using System;
using System.Drawing;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A thumbnail cell of the image-selection screens (TN8, TN15, TN32 cells): the picture, its quantity,
    /// its selection and expansion state and its video glyphs.
    /// </summary>
    public interface IBatchSelectionImageCell
    {
        int CellIndex { get; set; }
        bool Visible { get; set; }
        void Update();
        bool PleaseWaitVisible { set; }
        bool Selectable { get; set; }
        bool ToggleMode { get; set; }
        bool Expanded { get; set; }
        bool PictureVisible { get; set; }
        bool WarningVisible { get; set; }
        bool EditsButtonVisible { get; set; }
        bool QuantityControlsVisible { get; set; }
        bool MinimizedSelection { get; set; }
        string ImageID { get; set; }
        string Filename { get; set; }
        string ProductInfo { get; set; }
        bool UseAlternateProductText { get; set; }
        string AlternateProductText { get; set; }
        string RegularBackgroundDatabaseKey { get; set; }
        int Quantity { get; set; }
        int MaximumQuantity { get; set; }
        Image Picture { set; }
        bool VideoMode { get; set; }
        bool VideoSelectable { get; set; }
        string VideoTime { get; set; }
        bool ShowVideoGlyph { get; set; }
        bool ShowVideoTimeLabel { get; set; }
        bool ShowProductLabel { get; set; }
        event EventHandler ImageCellTouched;
    }

    /// <summary>A cell that can draw a frame around its picture.</summary>
    public interface IBatchSelectionImageCell2 : IBatchSelectionImageCell
    {
        bool ShowFrame { get; set; }
    }

    /// <summary>A cell with its buttons: edits, rotate, video extraction and quantity.</summary>
    public interface IBatchSelectionImageCell3 : IBatchSelectionImageCell2
    {
        string Name { get; set; }
        object Tag { get; set; }
        string EditsButtonDatabaseKey { get; set; }
        string EditsButtonLabelDatabaseKey { get; set; }
        event EventHandler QuantityChanged;
        event EventHandler EditsButtonClicked;
        event EventHandler RotateButtonClicked;
        event EventHandler ExtractVideoButtonClicked;
    }

    /// <summary>A cell with a title.</summary>
    public interface IBatchSelectionImageCell4 : IBatchSelectionImageCell3
    {
        string Title { get; set; }
    }

    /// <summary>A cell whose first quantity and quantity step are set by the screen.</summary>
    public interface IBatchSelectionImageCell5 : IBatchSelectionImageCell4
    {
        int InitialQuantity { get; set; }
        int IncrementQuantity { get; set; }
    }
}
