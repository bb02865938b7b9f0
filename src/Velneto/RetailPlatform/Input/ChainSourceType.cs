namespace Velneto.RetailPlatform.Input
{
  /// <summary>
  /// Enumeration of the types of source which can be supplied as input to a Transformation Service
  /// </summary>
  public enum ChainSourceType
  {
    User,
    UserExpectingMask,  // user image, but a mask will be wired in behind
    Mask,
    ASSOCIATED_FILE,    // the file that comes with the user image, in place of the image
    BACKGROUND,         // the image as a background
    NEW,
    Product,            // the chain of a whole product
    SnapshotZoo,
    FulfillmentWatermark
  }
}
