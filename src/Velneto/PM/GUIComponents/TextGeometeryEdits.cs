/*
 * Same geometry parameters as ElementGeometeryEdits, but keyed by a unique ID instead of a product
 * item ID.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool TextGeometeryEdits(string UniqueID, double Xloc, double Yloc, double width, double height, double rotationAngle, double scale, double zOrder);

}
