/*
 * Builds an exception whose message names a transform reported unusable after checkout from the
 * TransformPool.
 */
using System;
using System.Linq;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
#pragma warning disable 1591

    public class InvalidTransformException : Exception
    {
        /// <summary>
        /// transformName fills the {0} slot, so "blur" yields "Transform (name=[blur])..."; a null
        /// name leaves empty brackets.
        /// </summary>
        public InvalidTransformException(string transformName)
            : base(string.Format(mExceptionMessage, transformName))
        { }

        private static string mExceptionMessage =
            "Transform (name=[{0}]) checked out from " +
            "the TransformPool is unusable.";
    }

#pragma warning restore 1591
}
