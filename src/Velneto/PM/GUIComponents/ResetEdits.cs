/*
 * Callback with flags for image geometries and graphic edits, plus an array of product IDs.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool ResetEdits(bool bResetImageGeometries, bool bResetGraphicEdits, string[] productIds);
}
