using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Velneto.RetailPlatform.Logging;
using VelnetoMediaCommon = Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Show image event handler.
    /// </summary>
    /// <param name="image">Image that was shown.</param>
    public delegate void AnimatedShowImageEventHandler( IShowAnimatedImage image );

    /// <summary>
    /// Interface for showing an image
    /// </summary>
    public interface IShowAnimatedImage
    {
        /// <summary>
        /// Triggered when the showing animation is completed
        /// </summary>
        event AnimatedShowImageEventHandler OnShowAnimationCompleted;

        /// <summary>
        /// Triggered when the hiding animation is compelted
        /// </summary>
        event AnimatedShowImageEventHandler OnHideAnimationCompleted;

        /// <summary>
        /// Triggered when the image is downloaded and ready to be shown.
        /// </summary>
        event AnimatedShowImageEventHandler OnImageReady;

        /// <summary>
        /// Image area to display the image in.
        /// </summary>
        Rect ImageLocation { get; }

        /// <summary>
        /// Set to true if the image is currently shown in the display area.
        /// </summary>
        bool IsShowingImage
        {
            get;
        }

        /// <summary>
        /// The model behind the image.  The model can provide more information about the image
        /// to be shown.
        /// </summary>
        IImageModel Model
        {
            get;
            set;
        }

        /// <summary>
        /// Set image animation information
        /// </summary>
        IImageShowAnimation ImageAnimation
        {
            set;
        }

        /// <summary>
        /// Trigger the show animation.  The image should be draw in the location specified by ImageLocation
        /// </summary>
        void BeginShowAnimation();

        /// <summary>
        /// Trigger the hide animation.  The image should be hidden at the end of the animation.
        /// </summary>
        void BeginHideAnimation();
    }

    /// <summary>
    /// The card artwork view we want to display
    /// </summary>
    public enum CardView { Front, Inside, Back,
        // the XL greeting card review's spellings (127 FormGreetingCardReviewXL): the outside, the open inside, the back
        Outside = Front, CenterInside = Inside, CenterInside_Opposite = Back };

    /// <summary>
    /// Interface for an image to be shown for animation
    /// </summary>
    public interface IImageModel
    {
        /// <summary>
        /// Updated URI of the image to download
        /// </summary>
        string ImageUri { get; set; }

        /// <summary>
        /// Get the current status
        /// </summary>
        ImageModel.ModelState CurrentStatus { get; }

        /// <summary>
        /// Stream of the image that we can display.  This is a private member.
        /// It is your duty to dispose it
        /// </summary>
        Stream ImageStream { get; }

        /// <summary>
        /// Triggered when the image has been downloaded
        /// </summary>
        event ImageDownloadHandler OnDownloadEnd;

        /// <summary>
        /// Model Image Width
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// Model Image Height
        /// </summary>
        double Height { get; set; }
    }

    /// <summary>
    /// Interface to implement in order to create your own customized show animation
    /// </summary>
    public interface IImageShowAnimation
    {
        /// <summary>
        /// Set the show animation duration in millieconds
        /// </summary>
        int ShowAnimationDurationMilliseconds { set; }

        /// <summary>
        /// Set the hide animaiton duration in milliseconds
        /// </summary>
        int HideAnimationDurationMilliseconds { set; }

        /// <summary>
        /// Write and draw the animation toThe storyboard on how to show the image
        /// </summary>
        /// <param name="targetControlName">Control to animate</param>
        /// <param name="animationData">Tween input data that you will use your algorithm</param>
        /// <returns>StoryBoard</returns>
        Storyboard GetShowAnimation( string targetControlName, params object[] animationData );

        /// <summary>
        /// Write and draw the animation toThe storyboard on how to hide the image
        /// </summary>
        /// <param name="targetControlName">Control to animate</param>
        /// <param name="animationData">Tween input data that you will use your algorithm</param>
        /// <returns>StoryBoard</returns>
        Storyboard GetHideAnimation( string targetControlName, params object[] animationData );
    }
}
