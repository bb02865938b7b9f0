/*
 * Draws a workflow tile's face from the TileButtonViewModel in its DataContext. A star-sized top
 * row holds the uniformly scaled picture, and an auto-height row below holds the wrapped, centred
 * text. Every DataContext change redraws both parts through ShowTile.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The face of a workflow tile button (the collage layout menu): the tile's picture above its text, both from
    /// the media keys of the TileButtonViewModel it shows (its DataContext).
    /// </summary>
    public class WorkflowButtonTileContent : UserControl
    {
        private readonly Image _tileImage = new Image { Stretch = System.Windows.Media.Stretch.Uniform };
        private readonly RpTextBlock _tileText = new RpTextBlock { TextWrapping = TextWrapping.Wrap, HorizontalAlignment = HorizontalAlignment.Center };

        public WorkflowButtonTileContent()
        {
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(_tileText, 1);
            grid.Children.Add(_tileImage);
            grid.Children.Add(_tileText);
            Content = grid;
            // Anything that is not a TileButtonViewModel, including null, arrives here as null and
            // blanks both the text and the picture.
            DataContextChanged += (sender, e) => ShowTile(e.NewValue as TileButtonViewModel);
        }

        private void ShowTile(TileButtonViewModel tile)
        {
            _tileText.Text = tile == null || string.IsNullOrEmpty(tile.TextKey) ? null : MediaSupport.Instance.GetTextString(tile.TextKey);
            string imagePath = tile == null || string.IsNullOrEmpty(tile.ImageKey) ? null : MediaSupport.Instance.GetBitmapPath(tile.ImageKey);
            // The picture is loaded only when the media path is non-empty and the file exists;
            // otherwise the previous picture is cleared rather than kept. The path has to be
            // absolute, because the Uri is built with UriKind.Absolute.
            _tileImage.Source = string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath) ? null : new BitmapImage(new Uri(imagePath, UriKind.Absolute));
        }
    }
}
