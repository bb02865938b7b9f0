/*
 * Enumeration of bitmap kinds, with Drop_Shadow as its only member.
 */
namespace Velneto.PM.GUIComponents
{
    public enum BitmapType
    {
        Drop_Shadow
    }
}
