/*
 * Code-behind for a popup that steps through a video's frames, rotates the frame and extracts it.
 * Every handler reaches the controller through MyController, so DataContext must already hold an
 * IControllerVideoExtraction. Navigation reads FrameNumber, TotalFrames and FramesPerSecond from
 * its VideoFrameExtractionHelper and writes the chosen frame back through FrameNumberAndNotify,
 * keeping it within 1 to TotalFrames.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using RP = Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public partial class VideoExtractionViewPopup
    {
        /// <summary>
        /// Bubbles up the element tree, so a containing view can react to the close request without
        /// a reference to this popup.
        /// </summary>
        public static readonly RoutedEvent CloseDialogEvent =
            EventManager.RegisterRoutedEvent("CloseDialog", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                             typeof(VideoExtractionViewPopup));

        public VideoExtractionViewPopup()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Cleanup runs before the event is raised, so the helper is already cleaned up when any
        /// CloseDialog handler runs.
        /// </summary>
        private void VideoExtractionCloseButton_Click(object sender, RoutedEventArgs e)
        {
            MyController.VideoFrameExtractionHelper.Cleanup();
            RaiseCloseDialogEvent();
        }

        public event RoutedEventHandler CloseDialog
        {
            add { AddHandler(CloseDialogEvent, value); }
            remove { RemoveHandler(CloseDialogEvent, value); }
        }

        protected void RaiseCloseDialogEvent()
        {
            var newEventArgs = new RoutedEventArgs(CloseDialogEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// This is null when DataContext is not an IControllerVideoExtraction, and each handler
        /// that dereferences it would then throw.
        /// </summary>
        IControllerVideoExtraction MyController { get { return DataContext as IControllerVideoExtraction; } }

        /// <summary>
        /// Steps forward only while below TotalFrames, so a click on the last frame does nothing.
        /// </summary>
        private void NextFrameButton_Click(object sender, RoutedEventArgs e)
        {
            int currentFrame = MyController.VideoFrameExtractionHelper.FrameNumber;
            if (currentFrame < MyController.VideoFrameExtractionHelper.TotalFrames)
                MyController.VideoFrameExtractionHelper.FrameNumberAndNotify = currentFrame + 1;
        }

        private void PrevFrameButton_Click(object sender, RoutedEventArgs e)
        {
            int currentFrame = MyController.VideoFrameExtractionHelper.FrameNumber;
            if (currentFrame > 1)
                MyController.VideoFrameExtractionHelper.FrameNumberAndNotify = currentFrame - 1;
        }

        /// <summary>
        /// Jumps one second ahead, clamped to the last frame; from frame 95 at 30 frames per second
        /// with 100 frames, 125 is not below 100, so frame 100 is chosen.
        /// </summary>
        private void NextSecondButton_Click(object sender, RoutedEventArgs e)
        {
            int currentFrame = MyController.VideoFrameExtractionHelper.FrameNumber;
            int totalFrames = MyController.VideoFrameExtractionHelper.TotalFrames;
            int framesPerSecond = MyController.VideoFrameExtractionHelper.FramesPerSecond;
            int newFrame = totalFrames;

            if (currentFrame + framesPerSecond < totalFrames)
                newFrame = currentFrame + framesPerSecond;

            MyController.VideoFrameExtractionHelper.FrameNumberAndNotify = newFrame;
        }

        /// <summary>
        /// Jumps one second back, clamped to frame 1; from frame 20 at 30 frames per second, -10 is
        /// not above 1, so frame 1 is chosen.
        /// </summary>
        private void PrevSecondButton_Click(object sender, RoutedEventArgs e)
        {
            int currentFrame = MyController.VideoFrameExtractionHelper.FrameNumber;
            int totalFrames = MyController.VideoFrameExtractionHelper.TotalFrames;
            int framesPerSecond = MyController.VideoFrameExtractionHelper.FramesPerSecond;
            int newFrame = 1;

            if (currentFrame - framesPerSecond > 1)
                newFrame = currentFrame - framesPerSecond;

            MyController.VideoFrameExtractionHelper.FrameNumberAndNotify = newFrame;
        }

        private void RotateFrameButton_Click(object sender, RoutedEventArgs e)
        {
            MyController.VideoFrameExtractionHelper.Rotate();
        }

        private void ExtractFrameButton_Click(object sender, RoutedEventArgs e)
        {
            MyController.VideoExtractFrame();
        }

        /// <summary>
        /// Applies the slider position only when a thumb drag finishes, truncating its value to a
        /// whole frame, so 41.7 becomes 41.
        /// </summary>
        private void FrameSlider_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            int currentFrame = (int)((KioskSlider)sender).Value;
            MyController.VideoFrameExtractionHelper.FrameNumberAndNotify = currentFrame;
        }

        

    }
}
