using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Input
{
  public interface IRenderableNeedsABoost
  {
    /// <summary>
    /// Some IRenderables have a lot of partially-marked-up images to show. This property allows
    /// them to let the calling component know that they'd appreciate having some version of their image
    /// cached (i.e. Fetch() is worth calling, because it'll be quicker than calling GetImage()a lot).
    /// </summary>
    bool NeedsABoost { get; }


    /// <summary>
    /// This allows a caller to ask the IRenderable to cache some version of its image, which is sufficient for
    /// its purposes.
    /// </summary>
    bool Fetch(ImageSize res);
  }
}
