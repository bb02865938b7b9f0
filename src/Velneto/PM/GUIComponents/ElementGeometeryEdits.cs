/*
 * Callback passing one product item's ID with its position, size, rotation angle, scale and
 * z-order.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool ElementGeometeryEdits(string productItemID, double Xloc, double Yloc, double width, double height, double rotationAngle, double scale, double zOrder);
}
