/*
 * Declares an empty configuration class with only a parameterless constructor.
 */
namespace Velneto.RetailPlatform.NGLU
{
    public class NGLUConfiguration
    {
        public NGLUConfiguration()
        {

        }
    }
}
