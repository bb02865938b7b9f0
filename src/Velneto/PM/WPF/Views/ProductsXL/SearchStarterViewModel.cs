using System.Windows.Input;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// A search starter of the greeting card shopping screen (a theme such as a birthday or a holiday, from the content
    /// service): its button shows its name; choosing it (SelectCommand) starts the card search with its filters.
    /// </summary>
    public class SearchStarterViewModel
    {
        public SearchStarterViewModel(ContentSearchStarterInfo info, ICommand selectCommand)
        {
            Info = info;
            SelectCommand = selectCommand;
        }

        /// <summary>The starter as the content service gives it (name, glyph, search filters).</summary>
        public ContentSearchStarterInfo Info { get; private set; }

        public ICommand SelectCommand { get; private set; }

        public override string ToString()
        {
            return Info.Name;
        }
    }

    /// <summary>
    /// A starter of the featured row (the content service's "Featured" category), shown larger than the others.
    /// </summary>
    public class FeaturedSearchStarterViewModel : SearchStarterViewModel
    {
        public FeaturedSearchStarterViewModel(ContentSearchStarterInfo info, ICommand selectCommand)
            : base(info, selectCommand)
        {
        }
    }

    /// <summary>The featured starters are loaded.</summary>
    public delegate void FeaturedSearchStartersLoadedHandler();

    /// <summary>The (other) starters are loaded.</summary>
    public delegate void SearchStartersChangedHandler();
}
