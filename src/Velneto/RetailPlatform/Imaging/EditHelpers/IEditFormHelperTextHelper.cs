using System.Collections.Generic;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// The text edit's helper as an edit form sees it: the captions of all its pieces of text.
    /// </summary>
    public interface IEditFormHelperTextHelper
    {
        List<string> Captions { get; }
    }
}
