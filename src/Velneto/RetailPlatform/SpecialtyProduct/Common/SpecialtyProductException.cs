/*
 * Defines the exceptions raised for specialty products. Each subclass formats a details string
 * from its counts and passes it up, and the base class prefixes the class and method names. The
 * messages report part counts above a maximum or below a minimum, and input counts that exceed or
 * fall short of the part count. All of them carry only a message, with no extra properties.
 */
using System;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public class SpecialtyProductException : Exception
    {
        /// <summary>
        /// Builds the message from the template below. For example, className Cover, methodName
        /// Build and details x give "Cover.Build x".
        /// </summary>
        public SpecialtyProductException(string className, string methodName, string details) :
            base(String.Format(mExceptionMessage, className, methodName, details))
        {
        }

        private static string mExceptionMessage = "{0}.{1} {2}";
    }

    public class TooManyPartsInSpecialtyProductException : SpecialtyProductException
    {
        /// <summary>
        /// Each subclass keeps its own private template. For example, partCount 5 and maxPartCount
        /// 4 give the details "called with too many parts (5) for the max number of parts (4)".
        /// </summary>
        public TooManyPartsInSpecialtyProductException(string className, string methodName,
            int partCount, int maxPartCount) :
            base(className, methodName, String.Format(mExceptionMessage, partCount, maxPartCount))
        {
        }

        private static string mExceptionMessage = "called with too many parts ({0}) for the max number of parts ({1})";
    }

    public class TooFewPartsInSpecialtyProductException : SpecialtyProductException
    {
        public TooFewPartsInSpecialtyProductException(string className, string methodName,
            int partCount) :
            base(className, methodName, String.Format(mExceptionMessage, partCount))
        {
        }

        private static string mExceptionMessage = "called with too few parts ({0}))";
    }

    public class TooManyInputsForSpecialtyProductPartCountException : SpecialtyProductException
    {
        /// <summary>
        /// The input count comes first and fills the {0} slot, then the part count fills {1}.
        /// </summary>
        public TooManyInputsForSpecialtyProductPartCountException(string className, string methodName,
            int nInputs, int partCount) :
            base(className, methodName, String.Format(mExceptionMessage, nInputs, partCount))
        {
        }

        private static string mExceptionMessage = "called with too many inputs ({0}) for the number of parts ({1})";
    }

    public class TooFewInputsForSpecialtyProductPartCountException : SpecialtyProductException
    {
        public TooFewInputsForSpecialtyProductPartCountException(string className, string methodName,
            int nInputs, int partCount) :
            base(className, methodName, String.Format(mExceptionMessage, nInputs, partCount))
        {
        }

        private static string mExceptionMessage = "called with too few inputs ({0}) for the number of parts ({1})";
    }
}
