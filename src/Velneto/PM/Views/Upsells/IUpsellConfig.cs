using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Upsells
{
    /// <summary>
    /// Whether an upsell offers a product category or one product.
    /// </summary>
    public enum UpsellType
    {
        Category,
        Product
    }

    /// <summary>
    /// One upsell of the configuration (UpsellCross-sellPrivate\ConfigInstanceFactory\ConfigTagsList\name):
    /// what it offers, the app it launches, and when it is offered.
    /// </summary>
    public interface IUpsellConfig
    {
        string Name { get; set; }
        List<string> Products { get; set; }
        List<string> OrderedExcludes { get; set; }
        List<string> OfferedExcludes { get; set; }

        string AppName { get; set; }
        List<string> AppNames { get; }

        string Navigate { get; set; }
        string ProductName { get; set; }
        string StateAppName { get; set; }
        string StateOutputImmediacy { get; set; }
        string StateMediaType { get; set; }
        int MinSelectedImages { get; set; }
        string MenuPrefix { get; set; }
        string Label { get; set; }
        string MarketingText { get; set; }
        UpsellType Type { get; set; }
        string MultiBTCUserModes { get; set; }
        bool UseCurrentProductForCategory { get; set; }
        bool ApplyDefaultCrop { get; set; }
        bool ShowServiceLevel { get; set; }

        string ProductViewModelType { get; set; }
        List<string> EnableUserModes { get; set; }

        bool HasOfferedExclude(List<string> displayedUpsells);
        bool HasOrderedExclude(List<string> orderProductIDs);
        bool IsEnabled(State state);
    }
}
