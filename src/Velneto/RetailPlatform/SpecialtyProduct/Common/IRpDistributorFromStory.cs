/*
 * Declares a distributor that spreads product inputs over pages through its StoryPaginator. Each
 * Paginate overload returns success as a bool and gives its results through out parameters. The
 * results come either as per-page input lists with per-page backgrounds, optionally with a
 * separate cover input, or as one XML string.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.Story.Pagination;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public interface IRpDistributorFromStory
    {
        bool Paginate(out List<List<IProductCompoundInput>> inputsByPage,
                    out List<IProductCompoundInput> bkgdByPage);

        bool Paginate(out List<List<IProductCompoundInput>> inputsByStandardPage,
                    out List<IProductCompoundInput> bkgdByPage, out IProductCompoundInput inputForCoverPage);

        bool Paginate(out string paginationResultInXML);

        /// <summary>
        /// The three page-size limits are set-only; no member of this interface reads them back.
        /// </summary>
        int DesiredNumInputsPerPage { set; }

        int MaxNumInputsPerPage { set; }

        int MinNumInputsPerPage { set; }

        string StoryAlgorithmName { get; }

        string ChosenSegment { get; }

        IPaginator StoryPaginator { get; }

        string Title { get; }

        string Location { get; }

        string Date { get; }


    }
}
