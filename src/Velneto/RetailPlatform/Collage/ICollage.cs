using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.Collage
{
    /// <summary>
    /// A collage: one page of pictures laid out by the NGLU layout engine.
    /// </summary>
    public interface ICollage
    {
        List<IProductCompoundInput> AllInputs { get; }

        CollageNGLUPage CollagePage { get; }
    }
}
