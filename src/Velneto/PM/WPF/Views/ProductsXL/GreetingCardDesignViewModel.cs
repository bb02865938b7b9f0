using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// A greeting card design of the design screen (FormGreetingCardDesign): a design of the content service that the
    /// chosen search starter found; its card shows its name.
    /// </summary>
    public class GreetingCardDesignViewModel
    {
        public GreetingCardDesignViewModel(ContentInfo info)
        {
            Info = info;
        }

        /// <summary>The design as the content service gives it.</summary>
        public ContentInfo Info { get; private set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Info.LocalizedName) ? Info.Id : Info.LocalizedName;
        }
    }

    /// <summary>Shows the preview window of a design.</summary>
    public delegate void ShowPreviewDesignWindowHandler(GreetingCardDesignViewModel design);

    /// <summary>Closes the preview window.</summary>
    public delegate void ClosePreviewDesignWindowHandler();

    /// <summary>The designs shown changed.</summary>
    public delegate void RefreshDesignCardsHandler();
}
