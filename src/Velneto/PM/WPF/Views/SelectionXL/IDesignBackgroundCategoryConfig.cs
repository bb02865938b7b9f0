using System.Collections.Generic;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A category of design backgrounds the selection's background trays offer (DesignBackgroundCategoryHelper):
    /// its label, the content service filters that select its designs, and its category.
    /// </summary>
    public interface IDesignBackgroundCategoryConfig
    {
        string Label { get; set; }
        List<Filter> Filters { get; set; }
        DesignBackgroundCategory DesignBackgroundCategory { get; set; }
    }
}
