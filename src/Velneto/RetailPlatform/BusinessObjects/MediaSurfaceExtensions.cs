/*
 * Four extension methods sort a MediaSurface value into a finish family, each by testing it
 * against its own fixed set of enum members. Several members in a set differ only in letter case
 * (GLOSSY and Glossy, for example). No member appears in more than one set, so at most one method
 * returns true for a given surface. A value outside all four sets, such as one added to the enum
 * later, gets false from every method.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// The finish families of a media surface, as the product support manager (112) filters destinations by the
    /// glossy, matte and satin finishes of their service levels.
    /// </summary>
    public static class MediaSurfaceExtensions
    {
        /// <summary>No surface was asked for: every destination will do.</summary>
        public static bool IsNotSpecified(this MediaSurface surface)
        {
            // Seven members mean "no preference", including LAB_DEFAULT, Autodetect and NONE; any
            // other value names a definite finish.
            switch (surface)
            {
                case MediaSurface.NotSpecified:
                case MediaSurface.Any:
                case MediaSurface.DONT_CARE:
                case MediaSurface.UNDEFINED:
                case MediaSurface.LAB_DEFAULT:
                case MediaSurface.Autodetect:
                case MediaSurface.NONE:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsGlossy(this MediaSurface surface)
        {
            // HIGH_GLOSS and SEMI_GLOSS count as glossy and have no family of their own.
            return surface == MediaSurface.GLOSSY || surface == MediaSurface.Glossy
                || surface == MediaSurface.HIGH_GLOSS || surface == MediaSurface.SEMI_GLOSS;
        }

        public static bool IsMatte(this MediaSurface surface)
        {
            switch (surface)
            {
                case MediaSurface.MATTE:
                case MediaSurface.Matte:
                // SEMIMATTE and the textured variants below count as matte, so a SEMIMATTE request
                // matches any matte destination.
                case MediaSurface.SEMIMATTE:
                case MediaSurface.DEEP_MATTE:
                case MediaSurface.EXTREME_MATTE:
                case MediaSurface.MUTED_MATTE:
                case MediaSurface.PEBBLED_MATTE:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsSatin(this MediaSurface surface)
        {
            switch (surface)
            {
                case MediaSurface.Satin:
                // Lustre and silk finishes count as satin, so a LUSTRE surface gets true here and
                // false from IsGlossy and IsMatte.
                case MediaSurface.LUSTRE:
                case MediaSurface.Lustre:
                case MediaSurface.SMOOTH_LUSTRE:
                case MediaSurface.ULTRA_SMOOTH_LUSTRE:
                case MediaSurface.FINE_GRAINED_LUSTRE:
                case MediaSurface.SILK:
                    return true;
                default:
                    return false;
            }
        }
    }
}
