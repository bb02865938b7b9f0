using System.Collections.Generic;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    /// <summary>
    /// A theme of CTS layouts: the page layouts (CTS files) a product built from CTS files chooses from.
    /// </summary>
    public interface ICTSTheme
    {
        List<ICTSLayout> Layouts { get; }
    }
}
