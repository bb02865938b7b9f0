using System;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Input
{
  public interface IRenderable
  {
    /// <summary>
    /// This allows an IRenderable to sometimes let the transform framework know 
    /// that it should not use its GetChain() method, as it doesn't supply a "real" image 
    /// and needs some other means to supply a specific color space.
    /// </summary>
    bool SuppliesChain { get; }

    System.Drawing.Image GetImage(uint maxSize);
    ITransform GetChain(string colorSpace, ImageSize res, String editExclusions);
  }
}
