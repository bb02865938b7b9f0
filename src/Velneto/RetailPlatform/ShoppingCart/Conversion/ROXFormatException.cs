using System;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Thrown while loading from ROX when a ROX object lacks an element it must hold.
    /// </summary>
    [Serializable]
    public class ROXFormatException : Exception
    {
        /// <summary>
        /// <paramref name="roxObjectName"/> (e.g. "ROX.Artifact") lacks <paramref name="missingElementName"/> (e.g. "ROX.LayeredComposite").
        /// </summary>
        public ROXFormatException(string roxObjectName, string missingElementName)
            : base(string.Format("Badly formed ROX: {0} has no {1}", roxObjectName, missingElementName))
        {
        }

        /// <summary>
        /// <paramref name="roxObjectName"/> lacks <paramref name="missingElementName"/>, or holds one it can't take; <paramref name="detail"/> says why.
        /// </summary>
        public ROXFormatException(string roxObjectName, string missingElementName, string detail)
            : base(string.Format("Badly formed ROX: {0} has no {1}: {2}", roxObjectName, missingElementName, detail))
        {
        }
    }
}
