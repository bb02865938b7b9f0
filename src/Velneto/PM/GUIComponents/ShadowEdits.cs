/*
 * Callback carrying shadow blur radius and offset, each with its own factor, plus opacity and
 * color.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool ShadowEdits(double shadowBlurRadius, double shadowBlurRadiusFactor, double shadowOffset, double shadowOffsetFactor, double shadowOpacity, string shadowColor);
   
}
