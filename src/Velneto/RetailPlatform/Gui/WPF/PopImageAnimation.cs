using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Velneto.RetailPlatform.Gui.WPF
{
    ///<summary>Animation for image show/hide effect that pops an image when shows and shrinks/fades when hides.</summary>
    public class PopImageAnimation: IImageShowAnimation
    {
        ///<summary>Default constructor, sets default duration values to 80 and 50 milliseconds for show and hide durations, respectively.</summary>
        public PopImageAnimation()
        {
            ShowAnimationDurationMilliseconds = 80;
            HideAnimationDurationMilliseconds = 50;
        }

        #region IImageShowAnimation members
        
        ///<summary>Get the show animation storyboard.</summary>
        ///<param name="targetControlName">Name of the control the storyboard will animate (or apply to).</param> 
        ///<param name="animationData">Data required by the controlling animation.  First parameter will be final width of image as object.</param>
        ///<returns>The show animation Storyboard.</returns>
        public Storyboard GetShowAnimation(string targetControlName, params object[] animationData)
        {
            if (animationData == null || animationData.Length < 1)
            {
                throw new ApplicationException("PopImageAnimation requires that the first element in the animationData array be the final width of the image.");
            }
            double width = Convert.ToDouble(animationData[0]);

            TimeSpan duration = new TimeSpan(0, 0, 0, 0, this.ShowAnimationDurationMilliseconds);
            DoubleAnimation fadeIn = new DoubleAnimation
                                         {
                                             Duration = duration,
                                             To = 1.0,
                                             AccelerationRatio = 0.4
                                         };
            DoubleAnimation sizeUp = new DoubleAnimation
                                         {
                                             Duration = duration,
                                             From = width * 0.75,
                                             To = width,
                                             DecelerationRatio = 0.3
                                         };

            Storyboard.SetTargetName(fadeIn, targetControlName);
            Storyboard.SetTargetName(sizeUp, targetControlName);
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath(UIElement.OpacityProperty));
            Storyboard.SetTargetProperty(sizeUp, new PropertyPath(FrameworkElement.WidthProperty));

            return new Storyboard { Children = { fadeIn, sizeUp } };
        }

        ///<summary>Get the hide animation storyboard.</summary>
        ///<param name="targetControlName">Name of the control the storyboard will animate (or apply to).</param> 
        ///<param name="animationData">Data required by the controlling animation.  First parameter will be original width of image as object.</param>
        ///<returns>The hide animation Storyboard.</returns>
        public Storyboard GetHideAnimation(string targetControlName, params object[] animationData)
        {
            if (animationData == null || animationData.Length < 1)
            {
                throw new ApplicationException("PopImageAnimation requires that the first element in the animationData array be the final width of the image.");
            }
            double width = Convert.ToDouble(animationData[0]);

            TimeSpan duration = new TimeSpan(0, 0, 0, 0, this.HideAnimationDurationMilliseconds);
            DoubleAnimation fadeOut = new DoubleAnimation
                                          {
                                              Duration = duration,
                                              To = 0
                                          };

            // NOTE: For the PopInOut animation type, we must set the FillBehavior to Stop, otherwise the animation will have no visible result.
            DoubleAnimation sizeDown = new DoubleAnimation
                                           {
                                               Duration = duration,
                                               From = width,
                                               To = width * 0.5,
                                               FillBehavior = FillBehavior.Stop
                                           };
            Storyboard.SetTargetName(fadeOut, targetControlName);
            Storyboard.SetTargetName(sizeDown, targetControlName);
            Storyboard.SetTargetProperty(fadeOut, new PropertyPath(UIElement.OpacityProperty));
            Storyboard.SetTargetProperty(sizeDown, new PropertyPath(FrameworkElement.WidthProperty));

            return new Storyboard { Children = { fadeOut, sizeDown } };
        }

        #endregion

        #region members

        ///<summary>Gets or sets duration in milliseconds for the image show animation (pop).</summary>
        public int ShowAnimationDurationMilliseconds { private get; set; }

        ///<summary>Gets or sets duration in milliseconds for the image hide animation (shrink and fade).</summary>
        public int HideAnimationDurationMilliseconds { private get; set; }

        #endregion

    }
}
