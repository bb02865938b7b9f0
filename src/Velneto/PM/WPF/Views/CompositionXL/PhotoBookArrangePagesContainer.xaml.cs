/*
 * Implements a two-tap move. The first tap on a standard page picks it, and the next tap on a
 * standard page asks the controller to move the picked page to that page's index. The pick is
 * cleared after the second tap whether or not a move happens. Only one page is picked at a time,
 * held in _pickedPage, and SetPickedPage keeps its IsSelected flag in step.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The photo book's arrange pages screen (FormPhotoBookArrangePagesXL): the page sets' thumbnails; a tap on a
    /// standard page picks it, a tap on another standard page moves the picked page there.
    /// </summary>
    public partial class PhotoBookArrangePagesContainer : UserControl
    {
        private PhotoBookPageViewModel _pickedPage;

        public PhotoBookArrangePagesContainer()
        {
            InitializeComponent();
            // A new DataContext brings other pages, so any pick from the old one is dropped and
            // its highlight removed.
            DataContextChanged += (sender, e) => SetPickedPage(null);
        }

        private FormPhotoBookArrangePagesXL.IController MyController
        {
            get { return DataContext as FormPhotoBookArrangePagesXL.IController; }
        }

        private void Page_Click(object sender, RoutedEventArgs e)
        {
            PhotoBookPageViewModel page = ((FrameworkElement)sender).DataContext as PhotoBookPageViewModel;
            if (page == null || !page.IsStandardPage || MyController == null)
                return;

            if (_pickedPage == null)
            {
                SetPickedPage(page);
            }
            else
            {
                int oldIndex = _pickedPage.Page.PageIndex;
                int newIndex = page.Page.PageIndex;
                SetPickedPage(null);
                // Tapping the picked page again gives the same index, so it is only unpicked and
                // MovePage is not called.
                if (oldIndex != newIndex)
                {
                    MyController.MovePage(oldIndex, newIndex);
                }
            }
        }

        private void SetPickedPage(PhotoBookPageViewModel page)
        {
            if (_pickedPage != null)
                _pickedPage.IsSelected = false;
            _pickedPage = page;
            if (_pickedPage != null)
                _pickedPage.IsSelected = true;
        }
    }
}
