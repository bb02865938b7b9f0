/*
 * Declares a callback type that takes one image data view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.SelectionXL

{
    /// <summary>
    /// Handlers return nothing, so any result must come through the passed model.
    /// </summary>
    public delegate void PictureRefreshHandler(Models.ImageDataViewModel pictureModel);

}
