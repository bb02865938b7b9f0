/*
 * Defines an exception whose message reports which class and method received an unsupported layer
 * type.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class InvalidLayerTypeException : Exception
    {
        /// <summary>
        /// Format slots are filled in order: className, methodName, layerType.
        /// </summary>
        private static string mExceptionMessage = "{0}.{1} called with invalid or not supported layer type {2}";
        public InvalidLayerTypeException(string className, string methodName, string layerType)
            : base(string.Format(mExceptionMessage, className, methodName, layerType))
        {
        }
    }
}
