namespace Velneto.RetailPlatform.Input
{
  /// <summary>
  /// Enumeration of the types of source which can be supplied as input to a Transformation Service
  /// </summary>
  public enum ChainSourceType
  {
    User,
    UserExpectingMask,  // user image, but a mask will be wired in behind
    Mask
  }
}
