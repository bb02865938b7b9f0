/*
 * Declares a contract whose implementers expose a read-only NGLU region.
 */
using Velneto.RetailPlatform.NGLU;


namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public interface ISpecialtyPageNGLUHole
  {
    INGLURegion NGLURegion { get; }
  }
}
