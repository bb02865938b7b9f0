/*
 * Defines three start options, numbered by declaration order: Express 0, GuideMe 1, Curated 2.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public enum CollageStartOption
    {
        Express,
        GuideMe,
        Curated,
    }
}
