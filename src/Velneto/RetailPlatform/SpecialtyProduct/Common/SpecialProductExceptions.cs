/*
 * Defines the exception raised when pagination creates no pages. It places the pagination status
 * into a fixed message and passes that message to the base exception with the class and method
 * names.
 */
namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public class TooManyInputsForStoryPaginatorException : SpecialtyProductException
    {
        public TooManyInputsForStoryPaginatorException(string className, string methodName, string paginationStatus)
                            : base(className, methodName,
                                    string.Format(mExceptionMessage, paginationStatus))
        { }  

        /// <summary>
        /// The {0} placeholder receives paginationStatus, so a status of "Overflow" ends the
        /// message with "failed):Overflow".
        /// </summary>
        private static string mExceptionMessage = "Pagination failed to create any pages. PaginationStatus(the reason it failed):{0}"; 
 
    }
}
