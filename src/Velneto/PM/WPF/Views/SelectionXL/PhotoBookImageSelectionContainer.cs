/*
 * Adds a progress control to the main panel of the shared image-selection container: 600 by 105,
 * centred horizontally and set at the top. On request it shows a best-fit model in a modal window.
 */
using System.Windows;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class PhotoBookImageSelectionContainer : CommonImageSelectionContainer
    {
        public PhotoBookImageSelectionContainer()
        {
            SelectionProgressControl progressControl = new SelectionProgressControl();
            progressControl.Width = 600d;
            progressControl.Height = 105d;
            progressControl.HorizontalAlignment = HorizontalAlignment.Center;
            progressControl.VerticalAlignment = VerticalAlignment.Top;
            MainPanel.Children.Add(progressControl);
        }

        public void ShowBestFitWindow(BestFitModel model)
        {
            // ShowDialog blocks the caller until the window closes. A null model opens nothing and
            // returns at once.
            DisplayMessageBox(model);
        }

        private void DisplayMessageBox(BestFitModel model)
        {
            if (model != null)
            {
                PhotoBookBestFitWindow window = new PhotoBookBestFitWindow
                {
                    DataContext = model,
                    AutoDismissSeconds = 120
                };
                window.ShowDialog();
            }
        }
    }
}
