using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// <para>Public interface that defines a set of routines designed to assist in diagnostics and algorithm
    /// testing.
    /// </para>
    /// </summary>
    public interface IBiometricIDImageDiag
    {
        /// <summary>
        /// Return the set of normalized eye location points for the most current file.
        /// </summary>
        /// <remarks>
        /// Normalized points are defined in terms of empirical pixel measurements. One unit equals
        /// one pixel in the vertical and horizontal directions.
        /// </remarks>
        BiometricIDErrorType GetEyeLocations(out List<NormalizedXYCoord> EyePoints);


        /// <summary>
        /// Return the set of normalized facial feature points for the most current file.
        /// </summary>
        BiometricIDErrorType GetFacePoints(out List<NormalizedXYCoord> FacePoints);

    }
}
