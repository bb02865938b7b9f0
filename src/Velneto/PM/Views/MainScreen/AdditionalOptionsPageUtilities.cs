using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>The timing of the additional options pages' animations (as the new main screen's other half-second slides).</summary>
    public static class AdditionalOptionsPageUtilities
    {
        public static Duration GetAnimationDuration()
        {
            return new Duration(TimeSpan.FromSeconds(0.25));
        }

        public static IEasingFunction GetDismissEasingFunction()
        {
            return new QuarticEase { EasingMode = EasingMode.EaseInOut };
        }
    }
}
