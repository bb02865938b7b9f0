/*
 * Declares a StringBuilder-returning DirListing call and a read-only SupportsDirListing flag for
 * implementers.
 */
using System.Text;

namespace Velneto.PM.Views.Selection
{
    public interface IFormProgressCheckForImages
    {
        StringBuilder DirListing();

        bool SupportsDirListing
        {
            get;
        }
    }
}
