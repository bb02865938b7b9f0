/*
 * Lists error codes for finding, parsing and paginating a story and for filling pages, starting
 * from None as 0.
 */
namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
 
    public enum ERROR_CODE
    {
        None = 0,
        /// <summary>
        /// Members after None have implicit values that count up by one. Unknown is 1 and
        /// NotFound_StoryDocFile is 2, so inserting a member shifts every later value.
        /// </summary>
        Unknown, 
        NotFound_StoryDocFile,
        Null_StoryDocFile,
        NULL_storyPaginatorIdentifier,
        FailedToCreate_StoryParse,
        FailedToCreate_Paginator,
        FailedToCreate_PEFactory,
        FailedToGetStoryStyle,
        FailedToGetStoryPaginator,
        FailedToAddAnyAssetsToPage,
        FailedToCreatePageBackgroundOnAnOtherwiseBlankPage

    }
}
