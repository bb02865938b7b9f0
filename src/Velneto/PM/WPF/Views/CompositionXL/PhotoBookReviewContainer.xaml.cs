/*
 * Lays out a photo book review as a two-page spread, with sizes worked out from the product size
 * of the controller found in DataContext. Sizing runs once when the control is loaded. Buttons and
 * horizontal swipes pass page-set navigation and quantity changes to that controller, and a swipe
 * animates the spread out, switches the page set, then animates it back in. When the right page
 * display changes size, the spiral image is sized and placed, and the pages get binding margins if
 * the controller reports the spiral as visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class PhotoBookReviewContainer : UserControl
    {
        #region Constructors

        /// <summary>
        /// Sizing waits for Loaded because PageSetGrid has no actual size before layout, and
        /// UpdatePageDisplays does nothing while either dimension is zero.
        /// </summary>
        public PhotoBookReviewContainer()
        {
            InitializeComponent();

            Loaded += PhotoBookReviewContainer_Loaded;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Yields null when DataContext does not implement the controller interface;
        /// UpdatePageDisplays uses it without a null check, so DataContext must be set by the time
        /// the control loads.
        /// </summary>
        private FormPhotoBookReviewXL.IController MyController
        {
            get
            {
                return DataContext as FormPhotoBookReviewXL.IController;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fits one page into half the grid width and the grid height less 30 (kept for the page
        /// number row), keeping the product's aspect ratio. For a 1000x600 grid and a 12x9 product:
        /// width 500, height 375, which fits under 570. For an 8x10 product on an 800x600 grid:
        /// height 570 gives width 456, which is over 400, so width becomes 400 and height 500.
        /// </summary>
        private void UpdatePageDisplays()
        {
            if (PageSetGrid.ActualWidth > 0 && PageSetGrid.ActualHeight > 0)
            {
                double pageImageWidth = 0;
                double pageImageHeight = 0;

                // Square products are not wider than tall, so they take the portrait branch.
                if (MyController.ProductSize.Width > MyController.ProductSize.Height)
                {
                    // landscape
                    double  aspectRatio = MyController.ProductSize.Width / MyController.ProductSize.Height;

                    pageImageWidth = PageSetGrid.ActualWidth / 2;
                    pageImageHeight = pageImageWidth / aspectRatio;
                    
                    // shrink to fit page height
                    if (pageImageHeight > (PageSetGrid.ActualHeight - 30))
                    {
                        pageImageHeight = PageSetGrid.ActualHeight - 30;
                        pageImageWidth = pageImageHeight * aspectRatio;
                    }
                }
                else
                {
                    // portrait
                    double aspectRatio = MyController.ProductSize.Height / MyController.ProductSize.Width;

                    pageImageHeight = PageSetGrid.ActualHeight - 30;
                    pageImageWidth = pageImageHeight / aspectRatio;

                    // shrink to fit page width
                    if (pageImageWidth > (PageSetGrid.ActualWidth / 2))
                    {
                        pageImageWidth = PageSetGrid.ActualWidth / 2;
                        pageImageHeight = pageImageWidth * aspectRatio;
                    }
                }

                LeftPageDisplay.Width = pageImageWidth;
                LeftPageDisplay.Height = pageImageHeight + 30; //adding 30 for page number height

                RightPageDisplay.Width = pageImageWidth;
                RightPageDisplay.Height = pageImageHeight + 30; //adding 30 for page number height

                // The page, cover and custom cover images get the same size, so whichever one is
                // shown fills the same box.
                LeftPageDisplay.PageImage.Width = pageImageWidth;
                LeftPageDisplay.PageImage.Height = pageImageHeight;

                RightPageDisplay.PageImage.Width = pageImageWidth;
                RightPageDisplay.PageImage.Height = pageImageHeight;

                LeftPageDisplay.CoverImage.Width = pageImageWidth;
                LeftPageDisplay.CoverImage.Height = pageImageHeight;

                RightPageDisplay.CoverImage.Width = pageImageWidth;
                RightPageDisplay.CoverImage.Height = pageImageHeight;

                //dynamic cover
                LeftPageDisplay.CustomCoverImage.Width = pageImageWidth;
                LeftPageDisplay.CustomCoverImage.Height = pageImageHeight;

                RightPageDisplay.CustomCoverImage.Width = pageImageWidth;
                RightPageDisplay.CustomCoverImage.Height = pageImageHeight;

            }
        }

        /// <summary>
        /// Chains two storyboards on PageSetGrid: 100 ms fading to 0 while sliding 375 to the left
        /// for next or to the right for previous, then switching the page set, then 100 ms fading
        /// back to 1 while sliding in from the opposite side to 0. The X path needs
        /// PageSetGrid.RenderTransform to be a TranslateTransform.
        /// </summary>
        private void DoSwipeAnimation(bool next)
        {
            Storyboard sb = new Storyboard();
            
            // fade out
            DoubleAnimation fadeOutAnimation = new DoubleAnimation();
            fadeOutAnimation.To = 0;
            fadeOutAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(100));
            Storyboard.SetTarget(fadeOutAnimation, PageSetGrid);
            Storyboard.SetTargetProperty(fadeOutAnimation, new PropertyPath("Opacity"));
            sb.Children.Add(fadeOutAnimation);

            // slide content out
            DoubleAnimation slideOutAnimation = new DoubleAnimation();
            slideOutAnimation.From = 0;
            slideOutAnimation.To = next ? -375 : 375;
            slideOutAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(100));
            Storyboard.SetTarget(slideOutAnimation, PageSetGrid);
            Storyboard.SetTargetProperty(slideOutAnimation, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
            sb.Children.Add(slideOutAnimation);

            // Set to null first so the lambda can refer to itself when it unsubscribes.
            EventHandler animationDoneHandler = null;

            animationDoneHandler = (source, a) =>
            {
                // Unsubscribes so the completion code runs once for this storyboard.
                sb.Completed -= animationDoneHandler;

                // go next or previous
                if(next)
                {
                    if (DataContext is FormPhotoBookReviewXL.IController)
                    {
                        ((FormPhotoBookReviewXL.IController)DataContext).NextPageSet();
                    }
                }
                else
                {
                    if (DataContext is FormPhotoBookReviewXL.IController)
                    {
                        ((FormPhotoBookReviewXL.IController)DataContext).PrevPageSet();
                    }
                }

                // animation new images in
                Storyboard sb2 = new Storyboard();

                // fade in
                DoubleAnimation fadeInAnimation = new DoubleAnimation();
                fadeInAnimation.To = 1;
                fadeInAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(100));
                Storyboard.SetTarget(fadeInAnimation, PageSetGrid);
                Storyboard.SetTargetProperty(fadeInAnimation, new PropertyPath("Opacity"));
                sb2.Children.Add(fadeInAnimation);

                // slide content in 
                DoubleAnimation slideInAnimation = new DoubleAnimation();
                slideInAnimation.From = next ? 375 : -375;
                slideInAnimation.To = 0;
                slideInAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(100));
                Storyboard.SetTarget(slideInAnimation, PageSetGrid);
                Storyboard.SetTargetProperty(slideInAnimation, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
                sb2.Children.Add(slideInAnimation);

                // With the default HoldEnd fill behavior, the grid stays at opacity 1 and offset 0
                // after this storyboard ends.
                sb2.Begin();
            };

            sb.Completed += animationDoneHandler;

            sb.Begin();
        }

        #endregion

        #region Event Handlers

        private void PhotoBookReviewContainer_Loaded(object sender, RoutedEventArgs e)
        {
            // Detached so the spread is sized only on the first load and not again if the control
            // is reloaded.
            Loaded -= PhotoBookReviewContainer_Loaded;

            UpdatePageDisplays();
        }

        /// <summary>
        /// Button navigation changes the page set at once, with no swipe animation and no CanPrev
        /// or CanNext check in this handler.
        /// </summary>
        private void PrevPageSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is FormPhotoBookReviewXL.IController)
            {
                ((FormPhotoBookReviewXL.IController)DataContext).PrevPageSet();
            }
        }

        private void NextPageSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is FormPhotoBookReviewXL.IController)
            {
                ((FormPhotoBookReviewXL.IController)DataContext).NextPageSet();
            }
        }

        private void DecrementQuantityButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is FormPhotoBookReviewXL.IController)
            {
                ((FormPhotoBookReviewXL.IController)DataContext).DecrementQuantity();
            }
        }

        private void IncrementQuantityButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is FormPhotoBookReviewXL.IController)
            {
                ((FormPhotoBookReviewXL.IController)DataContext).IncrementQuantity();
            }
        }

        /// <summary>
        /// Limits the gesture to single-touch horizontal movement measured relative to PageSetGrid,
        /// so only Translation.X matters in the delta handler.
        /// </summary>
        private void PageSetGrid_ManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            e.ManipulationContainer = PageSetGrid;
            e.IsSingleTouchEnabled = true;
            e.Mode = ManipulationModes.TranslateX;
            e.Handled = true;
        }

        /// <summary>
        /// Marked handled so the manipulation events stop at this grid.
        /// </summary>
        private void PageSetGrid_ManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
            e.Handled = true;
        }

        private void PageSetGrid_ManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Acts on the first delta with a nonzero X and then ends the manipulation, so one swipe
        /// starts at most one animation. A negative X (finger moving left) goes to the next set and
        /// a positive X to the previous one, each only when CanNext or CanPrev allows it. A zero X
        /// still ends the gesture without navigating.
        /// </summary>
        private void PageSetGrid_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            if (e.DeltaManipulation.Translation.X < 0) // swipe left (next)
            {
                if (DataContext is FormPhotoBookReviewXL.IController && ((FormPhotoBookReviewXL.IController)DataContext).CanNext)
                {
                    DoSwipeAnimation(true);
                }
            }
            else if (e.DeltaManipulation.Translation.X > 0)
            {
                if (DataContext is FormPhotoBookReviewXL.IController && ((FormPhotoBookReviewXL.IController)DataContext).CanPrev)
                {
                    DoSwipeAnimation(false);
                }
            }

            e.Complete();
            e.Handled = true;
        }

        private void PageSetGrid_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            e.Handled = true;
        }

        private void RightPageDisplay_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (RightPageDisplay.ActualHeight != Double.NaN && RightPageDisplay.PageImage.ActualHeight != Double.NaN)
            {
                // Both points are the top-left corners in this control's coordinates; their Y
                // difference is used as the spiral's top margin in one branch below.
                Point pageLocationInPageSetGrid = RightPageDisplay.PageImage.TransformToAncestor(this).Transform(new Point(0, 0));
                Point coilLocationInPsg = _spiralImage.TransformToAncestor(this).Transform(new Point(0, 0));

                double topoffset = pageLocationInPageSetGrid.Y - coilLocationInPsg.Y;

                // The spiral matches the right page image's height even when the binding
                // adjustments below are skipped.
                _spiralImage.Height = RightPageDisplay.PageImage.ActualHeight;

                if (MyController != null && MyController.SpiralImageVisible)
                {
                    // The ratio is height over width, rounded to 3 places so that it can match the
                    // table below, e.g. 375/500 gives 0.75 and 300/420 gives 0.714.
                    double pageAspectRatio = Math.Round(RightPageDisplay.PageImage.ActualHeight / RightPageDisplay.PageImage.ActualWidth, 3);
                    // Gap left at the inner edge of each page for the coil; it is 76.5 unless the
                    // ratio matches an entry below.
                    double bindingPadding = 76.5;
                    if (pageAspectRatio == 0.714)
                    {
                        bindingPadding = 81;
                    }
                    else if (pageAspectRatio == 0.750)
                    {
                        bindingPadding = 85;
                    }
                    else if (pageAspectRatio == 0.800)
                    {
                        bindingPadding = 89.5;
                    }
                    else if (pageAspectRatio == 1.333)
                    {
                        bindingPadding = 127;
                    }

                    // Top and bottom margins grow with the ratio, e.g. 85 * 0.75 = 63.75.
                    double verticalPadding = bindingPadding * pageAspectRatio;

                    //Alter the size of the pageimages to adjust for the coil region
                    var actualCoilWidth = PageSetGrid.ActualWidth/2 - bindingPadding;

                    // Height of the second row of the right display's layout grid, added below the
                    // spiral so that the spiral stops at the page image and does not cover that
                    // row. The layout grid needs at least two rows.
                    var rowOffset = RightPageDisplay.LayoutGrid.RowDefinitions[1].ActualHeight;

                    // Taken when the page image is at least as tall as wide: it sets only the
                    // inner side margins and aligns the spiral with the image's top.
                    if (pageAspectRatio >= 1d)
                    {
                        // Landscape pages 
                        LeftPageDisplay.Margin = new Thickness(0, 0, bindingPadding, 0);
                        RightPageDisplay.Margin = new Thickness(bindingPadding, 0, 0, 0);

                        _spiralImage.Margin = new Thickness(0, topoffset, 0, topoffset+rowOffset);
                    }
                    else
                    {
                        // Portrait/square Pages
                        LeftPageDisplay.PageImage.MaxWidth = 
                        RightPageDisplay.PageImage.MaxWidth =
                        LeftPageDisplay.CoverImage.MaxWidth = 
                        RightPageDisplay.CoverImage.MaxWidth = 
                        LeftPageDisplay.PageNumberGrid.MaxWidth = 
                        RightPageDisplay.PageNumberGrid.MaxWidth = 
                        LeftPageDisplay.PageLabelGrid.MaxWidth = 
                        RightPageDisplay.PageLabelGrid.MaxWidth = actualCoilWidth;

                        // Insets each page by the binding gap on its inner side and by the
                        // vertical padding above and below; the spiral uses the same vertical
                        // padding.
                        LeftPageDisplay.Margin = new Thickness(0, verticalPadding, bindingPadding, verticalPadding);
                        RightPageDisplay.Margin = new Thickness(bindingPadding, verticalPadding, 0, verticalPadding);

                        _spiralImage.Margin = new Thickness(0, verticalPadding, 0, verticalPadding+rowOffset);

                        // Pins the left label and the right number and label grids to the top of
                        // their cells.
                        LeftPageDisplay.PageLabelGrid.VerticalAlignment = RightPageDisplay.PageNumberGrid.VerticalAlignment = RightPageDisplay.PageLabelGrid.VerticalAlignment = VerticalAlignment.Top;
                    }
                }
            }
        }

        #endregion
    }
}
