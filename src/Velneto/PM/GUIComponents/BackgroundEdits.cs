/*
 * Callback signature carrying a background color string and a background source string, returning
 * a bool.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool BackgroundEdits(string backGroundColor, string backgroundSource);
}
