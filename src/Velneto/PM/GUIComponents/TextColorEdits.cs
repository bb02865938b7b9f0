/*
 * Callback carrying an element's unique ID with a font color and a font name.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool TextColorEdits(string UniqueID, string fontColor, string fontName);
}
