/*
 * Shows a set of picture background color options plus a tints panel, PictureTintsGrid, which is
 * shown when the Custom color type is selected and hidden otherwise. On first load the DataContext
 * is read as SelectionXL.IBackgroundPicture to set the panel's starting state. Clicking an option
 * repeats that choice from the option's own view model and then raises ColorOptionTapped. Tapping
 * a tint raises TintTapped. Both routed events bubble, so ancestors can handle them.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class PictureBackgroundColorOptionsControl : UserControl
    {
        public static readonly RoutedEvent ColorOptionTappedEvent =
            EventManager.RegisterRoutedEvent("ColorOptionTapped", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(PictureBackgroundColorOptionsControl));

        public static readonly RoutedEvent TintTappedEvent =
            EventManager.RegisterRoutedEvent("TintTapped", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(PictureBackgroundColorOptionsControl));


        /// <summary>
        /// Passed to every fade call, so all tints panel transitions last the same length.
        /// </summary>
        private const double PICTURE_TINT_PANEL_FADE_DURATION = 150;

        public PictureBackgroundColorOptionsControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PictureBackgroundColorOptionsControl_Loaded);
        }

        void PictureBackgroundColorOptionsControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to the visual tree; unsubscribing
            // keeps this initial setup to a single run.
            this.Loaded -= PictureBackgroundColorOptionsControl_Loaded;

            // If the DataContext is null or not this interface, picture is null and the else
            // branch hides the tints.
            SelectionXL.IBackgroundPicture picture = this.DataContext as SelectionXL.IBackgroundPicture;

            if (picture != null && picture.SelectedPictureBackgroundColorType == SelectionXL.CollagePictureBackgroundColorType.Custom)
            {
                // Visibility is changed only in the completion handler, after the fade has run.
                WpfGuiUtils.FadeUIElementWithCompletionHandler(PictureTintsGrid, 1, PICTURE_TINT_PANEL_FADE_DURATION, delegate(object ss, System.EventArgs ee)
                {
                    PictureTintsGrid.Visibility = Visibility.Visible;

                }); 
            }
            else
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(PictureTintsGrid, 0, PICTURE_TINT_PANEL_FADE_DURATION, delegate(object ss, System.EventArgs ee)
                    {
                        PictureTintsGrid.Visibility = Visibility.Collapsed;

                    });

            }

        }

        public void HideTints()
        {
            // Hide the tints panel if it is visible
            PictureTintsGrid.Visibility = Visibility.Collapsed;

            // Unlike the click path, the panel is collapsed at once and the fade has no completion
            // handler.
            WpfGuiUtils.FadeUIElementWithCompletionHandler(PictureTintsGrid, 0, PICTURE_TINT_PANEL_FADE_DURATION);
        }

        public void ShowTints()
        {
            // Show the tints panel
            PictureTintsGrid.Visibility = Visibility.Visible;

            // Visibility is set before the fade here, the reverse of the load and click paths.
            WpfGuiUtils.FadeUIElementWithCompletionHandler(PictureTintsGrid, 1, PICTURE_TINT_PANEL_FADE_DURATION);
        }

        public event RoutedEventHandler ColorOptionTapped
        {
            add
            {
                AddHandler(ColorOptionTappedEvent, value);
            }
            remove
            {
                RemoveHandler(ColorOptionTappedEvent, value);
            }
        }

        protected void RaiseColorOptionTappedEvent(object colorOptionButton)
        {
            // The tapped button becomes the event source, so handlers can tell which option was
            // chosen.
            RoutedEventArgs eventArgs = new RoutedEventArgs(ColorOptionTappedEvent, colorOptionButton);
            RaiseEvent(eventArgs);
        }

        public event RoutedEventHandler TintTapped
        {
            add
            {
                AddHandler(TintTappedEvent, value);
            }
            remove
            {
                RemoveHandler(TintTappedEvent, value);
            }
        }

        protected void RaiseTintTappedEvent(object colorButton)
        {
            RoutedEventArgs eventArgs = new RoutedEventArgs(TintTappedEvent, colorButton);
            RaiseEvent(eventArgs);
        }

        private void ColorTapped (object sender, RoutedEventArgs e)
        {
            // OriginalSource is the innermost element that was hit, which may be a child element
            // rather than the sender.
            RaiseTintTappedEvent(e.OriginalSource);
        }

        private void ColorOption_Click(object sender, RoutedEventArgs e)
        {
            // A sender that is not a FrameworkElement, or an option whose DataContext is not the
            // view model, does nothing and raises no event.
            FrameworkElement markedObject = sender as FrameworkElement;
            if (markedObject != null)
            {
                CollagePictureBackgroundColorViewModel item = markedObject.DataContext as CollagePictureBackgroundColorViewModel;
                if (item != null)
                {
                   
                    if (item.ColorType == CollagePictureBackgroundColorType.Custom)
                    {
                        WpfGuiUtils.FadeUIElementWithCompletionHandler(PictureTintsGrid, 1, PICTURE_TINT_PANEL_FADE_DURATION, delegate(object ss, System.EventArgs ee)
                        {
                            PictureTintsGrid.Visibility = Visibility.Visible;

                        });
                    }
                    else
                    {
                        WpfGuiUtils.FadeUIElementWithCompletionHandler(PictureTintsGrid, 0, PICTURE_TINT_PANEL_FADE_DURATION, delegate(object ss, System.EventArgs ee)
                        {
                            PictureTintsGrid.Visibility = Visibility.Collapsed;

                        });
                    }

                    // Raised as soon as the fade has been started, without waiting for its
                    // completion handler.
                    RaiseColorOptionTappedEvent(sender);
                }
            }
        }
    }
}
