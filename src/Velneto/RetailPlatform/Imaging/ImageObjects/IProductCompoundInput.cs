using System.Collections.Generic;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public interface IProductCompoundInput : IProductCompoundInputLayoutInfo
    {
        /// <summary/>
        ITextBoxCollection TextBoxes { get; }
        /// <summary/>
        IImageAnalysis ImageAnalysis { get; set; }
        /// <summary>
        /// how prominent this hole is in importance. Overridden values preferred.
        /// </summary>
        int? Emphasis {get;set;}
        /// <summary>
        /// used to weight this input against the quality of the image within it.
        /// </summary>
        double? Priority { get; set; }
    }

    /// <summary/>
    public interface IProductCompoundInputLayoutInfo
    {
        /// <summary/>
        IProductInputImage ProductInputImage { get; }
        /// <summary/>
        IEnumerable<ITextBoxLayoutInfo> TextBoxLayoutInfos { get; }
        /// <summary/>
        IImageAnalysis ImageAnalysis { get; }
        /// <summary/>
        LayoutInputType InputType { get; }
        /// <summary>
        /// how prominent this hole is in importance. Overridden values preferred.
        /// </summary>
        int? Emphasis { get; }
        /// <summary>
        /// used to weight this input against the quality of the image within it.
        /// </summary>
        double? Priority { get; }
    }
}
