/*
 * Names the states a progress window can be in, including where it was opened from, minimized and
 * redisplayed.
 */
namespace Velneto.PM.GUIComponents
{
    public enum ProgressWindowMode
    {
        DisplayFromMainScreen,
        DisplayFromInputScreen,
        Minimized,
        Redisplayed,
        SearchPhoneImages,
        DetectingDevce,
    }
}
