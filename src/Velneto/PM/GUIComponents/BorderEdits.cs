/*
 * Callback taking a border color string plus a thickness factor and a thickness, returning a bool.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool BorderEdits(string borderColor, double borderThicknessFactor, double borderThickness);
}
