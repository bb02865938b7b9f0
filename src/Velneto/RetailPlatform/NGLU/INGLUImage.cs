using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.NGLU
{
  /// <summary>
  /// Interface for a Velneto NGLUImage
  /// </summary>
  public partial interface INGLUImage
  {
    /// <summary>
    /// Getter and setter for the ProductInputImage
    /// </summary>
    IProductInputImage ProductInputImage
    {
      get;
      set;
    }

     IProductCompoundInputLayoutInfo ProductInput
    {
      get;
      set;
    }

    /// <summary>
    /// Getter/Setter for Retrieving or Setting the NGLU Object's 
    /// parent
    /// </summary>
    /// <param name="ngluObj"></param>
    void SetMyObject(NGLUObject ngluObj);

    NGLUObject GetMyObject();

    /// <summary>
    /// Returns the image attribute for the specified image
    /// </summary>
    /// <param name="attributeName">Attribute name to check for</param>
    /// <returns>The value of the image's attribute</returns>
    object GetImageAttribute(string attributeName);

    string DateTaken { get; set; }

    double FitnessScore { get; set; }

    string ProductItemID { get; set; }

    bool WasMadeBigger { get; set; }

    NGLUImage Clone();
  };
}
