using ISIValidationErrors;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    /// <summary>
    /// The validation errors an ISI order converter found in its order.
    /// </summary>
    public interface IISIErrorInfo
    {
        Error[] GetValidationErrors();

        /// <summary>The errors of those types (a combination of ErrorType flags).</summary>
        Error[] GetValidationErrors(ErrorType types);
    }
}
