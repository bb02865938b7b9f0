using System;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using System.Drawing;


namespace Velneto.RetailPlatform.NGLU
{
  /// <summary>
  /// A Velneto NGLU Image
  /// </summary>
  [Serializable]
  public class NGLUImage : NGLUObject, INGLUImage
  {

    private IProductInputImage _productInputImage;
    private IProductCompoundInputLayoutInfo _productInput;
    private string _DateTaken = "";
    private string _productItemID = "";
    private bool _bWasMadeBigger = false;
    /// <summary>
    /// Reference to the parent of this image.  We currently use this for a cropped
    /// image's parent.  We will set this value through the SetMyObject method.
    /// </summary>
    private NGLUObject _MyRegion = null;
    private double _FitnessScore = 0.0;


    /// <summary>
    /// Constructor accepts a IProductInputImage and a product item ID
    /// </summary>
    /// <param name="productInputImage">IProductInputImage object</param>
    /// <param name="productItemId">Product item ID (id or id.version)</param>
    public NGLUImage(IProductInputImage productInputImage, string productItemId)
    {
      this.ProductInputImage = productInputImage;
      _productItemID = productItemId;
    }

    public NGLUImage(IProductCompoundInputLayoutInfo productInput, IProductInputImage productInputImage, string productItemId)
    {
      ProductInput = productInput;
      this.ProductInputImage = productInputImage;
      _productItemID = productItemId;
    }

    public NGLUImage(double imageWidth, double imageHeight, string ProductID)
    {
      if (0.0 < imageWidth)
        SetAttribute("ImageWidth", imageWidth);

      if (0.0 < imageHeight)
        SetAttribute("ImageHeight", imageHeight);

      this.ProductItemID = ProductID;
      HasImage = true;

    }

    public NGLUImage(NGLUImage origImage)
    {
      this._productItemID = origImage._productItemID;

      this.ProductInputImage = origImage._productInputImage;
      this.ProductInput = origImage._productInput;
      this.ProductItemID = origImage.ProductItemID;
      this.HasImage = origImage.HasImage;

      this.mAttributes = origImage.mAttributes;

    }

    public NGLUImage Clone()
    {
      return new NGLUImage(this);
    }
    public Boolean HasImage { get; set; }

    #region INGLUImage Members

    /// <summary>
    /// Gets and sets the ProductInputImage
    /// </summary>
    public IProductInputImage ProductInputImage
    {
      get
      {
        return this._productInputImage;
      }
      set
      {
        this._productInputImage = value;
      }
    }

    public IProductCompoundInputLayoutInfo ProductInput
    {
      get
      {
        return this._productInput;
      }
      set
      {
        this._productInput = value;
      }
    }

    // Get the ProductEdits object or null if we don't have one.
    public ProductEdits ProductEditsObj
    {
      get
      {
        return this.ProductInputImage as ProductEdits;
      }
    }

    public ImageEdits ImageEditsObj
    {
      get
      {
        ProductEdits pe = this.ProductInputImage as ProductEdits;
        if (null != pe)
        {
          return pe.Source;
        }
        return null;
      }
    }

    /// <summary>
    /// Gets ImageSourceObj, note PSM has it in underlying Source, framework exposes in two levels
    /// to maximize efficiency when needed
    /// </summary>
    public IImageSource ImageSourceObj
    {
      get
      {
        ProductEdits pe = this.ProductInputImage as ProductEdits;
        if (null != pe)
        {
          ImageEdits ie = pe.Source;
          if (null != ie)
          {
            return ie.Source;
          }
        }
        return null;
      }
    }

    public string DateTaken
    {
      get
      {
        return _DateTaken;
      }
      set
      {
        _DateTaken = value;
      }
    }

    public double FitnessScore
    {
      get
      {
        return _FitnessScore;
      }
      set
      {
        _FitnessScore = value;
      }
    }

    /// <summary>
    /// NGLU we cache off the wrapper ProductItemID for calls to the Image Framework wrapper later
    /// </summary>
    public string ProductItemID
    {
      get
      {
        return _productItemID;
      }
      set
      {
        _productItemID = value;
      }
    }

    public bool WasMadeBigger
    {
      get
      {
        return _bWasMadeBigger;
      }
      set
      {
        _bWasMadeBigger = value;
      }
    }

    /// <summary>
    /// Stores the object this image belongs to (e.g. the region of a cropped image)
    /// </summary>
    /// <param name="ngluObj"></param>
    public override void SetMyObject(NGLUObject ngluObj)
    {
      _MyRegion = ngluObj;
    }

    public override NGLUObject GetMyObject()
    {
      return _MyRegion;
    }

    /// <summary>
    /// Wrapper of IImage method GetAttribute
    /// </summary>
    /// <param name="attributeName">Attribute Name to get</param>
    /// <returns></returns>
    public object GetImageAttribute(string attributeName)
    {
      if (null != this.ProductInputImage)
        return this.ProductInputImage.GetAttribute(attributeName);
      return "";
    }

    /// <summary>
    /// USER CROP CHECK.
    /// Check If the image has a user applied crop.  The IProductInputImage interface
    /// provides access to the EditInfos, which may have edits such as Crop, Red Eye Fix,
    /// Video Frame Selection, and variety of other possible user edits.
    /// We check this list to provide further verification that the NGLU user did or did not 
    /// apply a user crop.
    /// </summary>
    /// <returns>True if the user has applied a crop on the image
    /// false if not</returns>
    public Boolean HasUserAppliedCrop()
    {
      Boolean hasUserApplied = false;
      if (null != ProductInputImage)
      {
        IBaseImageEditor editImage = ProductInputImage as IBaseImageEditor;
        if (null != editImage)
        {

          IImageEditHelper cropEditInfo = null;
          if (editImage.EditIsInChain(EditNames.CropName))
          {
            cropEditInfo = editImage.GetEdit(EditNames.CropName) as IImageEditHelper;
          }
          else if (editImage.EditIsInChain(EditNames.ProductInputCropName))
          {
            cropEditInfo = editImage.GetEdit(EditNames.ProductInputCropName) as IImageEditHelper;
          }

          if (null != cropEditInfo)
          {
            hasUserApplied = cropEditInfo.UserApplied;
          }
        }
      }

      return hasUserApplied;
    }

    #endregion INGLUImage Members

  }
}
