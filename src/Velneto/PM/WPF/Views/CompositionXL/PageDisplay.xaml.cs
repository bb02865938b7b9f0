using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// One page of the photo book review's page set (its DataContext, an IPhotoBookPageViewModel): the page's
    /// preview (the custom cover's own image for a custom cover page), its label (cover pages) or page number.
    /// </summary>
    public partial class PageDisplay : UserControl
    {
        public PageDisplay()
        {
            InitializeComponent();
            DataContextChanged += (sender, e) => ShowPage(e.NewValue as IPhotoBookPageViewModel);
        }

        private void ShowPage(IPhotoBookPageViewModel page)
        {
            bool customCover = page != null && page.IsCustomCoverImage;
            PageImage.Visibility = customCover ? Visibility.Collapsed : Visibility.Visible;
            CustomCoverImage.Visibility = customCover ? Visibility.Visible : Visibility.Collapsed;

            bool showLabel = page != null && page.ShowPageLabel && !string.IsNullOrEmpty(page.PageLabel);
            PageLabelText.Text = showLabel ? MediaSupport.Instance.GetTextString(page.PageLabel) : null;
            PageLabelGrid.Visibility = showLabel ? Visibility.Visible : Visibility.Collapsed;
            PageNumberGrid.Visibility = page != null && !string.IsNullOrEmpty(page.PageNumber) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
