// This file contains the following content:
// (1) The implementation of the LayeredImage class

using System;
using System.Text;

using RPPerf = Velneto.RetailPlatform.PerformanceLogging;

using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ConvertROX = ROX;

// Need to alias any types that are both in the imaging runtime engine world and the Retail Platform world:
using RPImageSize = Velneto.RetailPlatform.Imaging.Common.ImageSize;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
  /// <summary>
  /// This class represents a Layered Image with image editing information.  It contains an 
  /// IRenderable describing the input image which together with some EditOperations, are 
  /// used to create the output image.
  /// </summary>
  [Serializable]
  public class LayeredImage : LayeredScaleableObject, IRenderable, IInitTransforms, IGetChains, ILoadFromROXObject<ConvertROX.LayeredImage>, IConvertLayeredObject, ISaveToArchiveItem, IEditImageLayer, ISupplyMaskEditor, IPrepareForConversion
  {
    private IRenderable mInput = null;                ///< Render object describing input image
    
    #region Construction
    /// <summary>
    /// LayeredImage empty constructor
    /// </summary>
    public LayeredImage()
      : base()
    {
    }

    /// <summary>
    /// LayeredImage constructor using an IRenderable to provide the input image portion 
    /// of what this LayeredImage defines
    /// </summary>
    /// <param name="inputImageChain"></param>
    public LayeredImage(IRenderable inputImageChain)
      : this()
    {
      InputImage = inputImageChain;
    }
    #endregion

    #region ILayeredObject Implementation
    /// <summary>
    /// Scale to fill is the default for a new job layered image (usually a photo)
    /// </summary>
    public override ScaleApplicationMode ScaleApplicationMode
    {
      get
      {
        return ScaleApplicationMode.ApplyToParentHeight;
      }
    }

    /// <summary>
    /// Provide a clone of LayeredImage
    /// </summary>
    /// <returns>the LayeredImage clone</returns>
    public override ILayeredObject Clone()
    {
        LayeredImage li = new LayeredImage(this.InputImage);
        base.CloneMembers(li);
        return li;
    }

    /// <summary>
    /// Provide a WeakClone of LayeredImage
    /// </summary>
    /// <returns>the LayeredImage WeakClone</returns>
    public override ILayeredObject WeakClone()
    {
        LayeredImage li = new LayeredImage(this.InputImage);
        base.WeakCloneMembers(li);
        return li;
    }
    #endregion

    #region Implementation
    /// <summary>
    /// Set/Get the input image that this layered image is based on
    /// </summary>
    public IRenderable InputImage
    {
      get
      {
        return mInput;
      }
      set
      {
        mInput = value;
        if (this.Source != null && mInput != null)
        {
          mWritableAttributesInitialized = false;
          mReadOnlyAttributesInitialized = false;

          InitAttributes();
        }
      }
    }
    #endregion

    #region IGetChains Members
    /// <summary>
    /// Gets a color-converted ITransform chain that produces output of maximum
    /// resolution res from this LayeredImage.
    /// </summary>
    /// <param name="sourceRes">maximum resolution of the output chain's related source image data</param>
    /// <param name="editExclusions">applied edits which should be omitted from output</param>
    /// <returns>a master of the color converted transform chain</returns>
    public override ITransform FrameworkGetChain(string colorSpace, 
                                                 RPImageSize res, 
                                                 string editExclusions,
                                                 bool bFullChain,
                                                 bool bSaveTransformList,
                                                 bool bForFulfillment,
                                                 object clientData)
    {
        if (TransformHostThread.DoesGetChain)
        {
            return TransformHostThread.FrameworkGetChain(this, colorSpace, res, editExclusions, 
                                                         bFullChain, bSaveTransformList, 
                                                         bForFulfillment, clientData);
        }
        ITransform chain = null;
        TransformList xList = null;

        try
        {
            xList = new TransformList();
            IdentifyTransforms(xList, res, editExclusions);
            chain = MakeChain(xList);
            GetInputImageTransforms(xList, colorSpace, res, editExclusions);
            InitTransforms(xList, res, editExclusions);
            ConnectSource(xList, colorSpace, res, editExclusions);
        }
        finally
        {
            if (xList != null)
            {
                xList.Dispose();
                xList = null;
            }
        }

        return chain;
    }
    #endregion

    #region IInitTransforms Members
    /// <summary>
    /// Create a transform to be used in the chain and put it in the chain list
    /// </summary>
    /// <param name="xformList">transform list to which to add the transform for this object</param>
    /// <param name="sourceRes">maximum resolution of this LayeredImage object's related source image data</param>
    /// <param name="editExclusions">edits to exclude from output</param>
    public override void IdentifyTransforms(ITransformList xformList, RPImageSize sourceRes, string editExclusions)
    {
      XformNames = new string[] { "LayeredImage" };
      // Call the base class so that it sets up the transforms as defined in XformNames and
      // also recurse to any decendents:
      base.IdentifyTransforms(xformList, sourceRes, editExclusions);
    }

    /// <summary>
    /// Connect up any contribution this LayeredImage describes to the imaging pipeline; 
    /// also initialize the transform(s) that LayeredImage provides
    /// </summary>
    /// <param name="sourceRes">maximum resolution of this LayeredImage object's related source image data</param>
    /// <param name="editExclusions">edits to exclude from output</param>
    public override void InitTransforms(ITransformList xformList, RPImageSize sourceRes, string editExclusions)
    {
      InitInputImageTransforms(xformList, sourceRes, editExclusions);
      SetMaskCompositionProperties(xformList);
      base.InitTransforms(xformList, sourceRes, editExclusions);
    }
    #endregion

    #region ISummarize Members
    /// <summary>
    /// LayeredImage summary: includes summary of input image (if known)
    /// </summary>
    /// <param name="indentCount">indent this many spaces with respect to the current left margin</param>
    /// <returns>a summary string</returns>
    public override string GetSummary(int indentCount)
    {
      StringBuilder str = new StringBuilder();
      
      str.Append(base.GetSummary(indentCount));

      if (indentCount > 0)
      {
        string istr = string.Format("{0," + indentCount.ToString() + "}", "");
      }

      if (InputImage != null)
      {
          // For some reason, InputImage is of type Velneto.RetailPlatform.Input.IRenderable
          // but to compile against ISummarize, it needs to be cast to object first:
          str.Append((InputImage as object as ISummarize).GetSummary(indentCount + 4));
      }

      return str.ToString();
    }
    #endregion

    #region IConvertToROXObject Members
    /// <summary>
    /// Provides the related ROX object for this LayeredImage object (used for conversion
    /// to cart, print submission, etc.)
    /// </summary>
    /// <param name="order"></param>
    /// <param name="relatedObj"></param>
    /// <param name="sessionData"></param>
    /// <param name="check"></param>
    /// <param name="err"></param>
    /// <returns></returns>
    public override object ConvertToROXObject(ConvertROX.Order order, object relatedObj, ConvertROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
    {
      err = ConversionErrorType.ErrNone;

      try
      {
        // Detect abort condition and close facilities if seen:
        if (check.ConversionCancelled)
        {
          err = ConversionErrorType.ErrCancelled;
          return null;
        }

        // Validity checks:
        if (InputImage == null)
        {
          err = ConversionErrorType.ErrNotSupported;
          return null;
        }

        // Determine input image object type and convert to ROX:
        ConvertROX.LayeredImage roxLayeredImage = new ConvertROX.LayeredImage();

        roxLayeredImage.LayeredScaleableObject = (ConvertROX.LayeredScaleableObject)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);
        if (err != ConversionErrorType.ErrNone)
        {
          return null;
        }
        object convertedROXObject = ((IConvertToROXObject)InputImage).ConvertToROXObject(order, relatedObj, sessionData, check, out err);

        // All cases in if and else if below must either assign to roxLayeredImage and therefore
        // break out of the if block or must explicitly return null
        if (InputImage is Source)
        {
            roxLayeredImage.Source = (ConvertROX.Source)convertedROXObject;
        }
        else if (InputImage is ImageEdits)
        {
            roxLayeredImage.ImageEdits = (ConvertROX.ImageEdits)convertedROXObject;
        }
        else if (InputImage is ProductEdits)
        {
            roxLayeredImage.ProductEdits = (ConvertROX.ProductEdits)convertedROXObject;
        }
        else
        {
          err = ConversionErrorType.ErrNotSupported;
          return null;
        }

        return roxLayeredImage;
      }
      catch (Exception oExc)
      {
        Log.LogErr("Unexpected exception in LayeredImage.ConvertToROXObject: {0}", oExc.ToString());
        err = ConversionErrorType.ErrSystem;
      }
      return null;
    }

    /// <summary>
    /// Logs the JMF label represented by this LayeredImage.
    /// </summary>
    public override void DumpROXLabels()
    {
        base.DumpROXLabels();

        // Add this label, then forward to contents:
        if (InputImage == null)
        {
            return;
        }
        var iConvert = InputImage as IConvertToROXObject;
        if (iConvert != null)
        {
            iConvert.DumpROXLabels();
        }
    }
    #endregion

    #region ILoadFromROXObject<ConvertROX.LayeredImage> Members
    /// <summary>
    /// Given a ConvertROX.LayeredImage object, load members as applicable
    /// </summary>
    /// <param name="roxLayeredObject"></param>
    /// <param name="order"></param>
    /// <param name="sessionData"></param>
    /// <param name="tracker"></param>
    public void LoadFromROXObject(ConvertROX.LayeredImage roxLayeredObject, ConvertROX.Order order, ConvertROX.SessionData sessionData, ITrackLoadProgress tracker)
    {
      // Handle base:
      base.LoadFromROXObject(roxLayeredObject.LayeredScaleableObject, order, sessionData, tracker);

      // Determine input image object type and load it:
      if (roxLayeredObject.Source != null)
      {
          // Need an ROXEssential subclass in order to look up an ID:
          ConvertROX.Source roxEssentialChild = roxLayeredObject.Source.Resolve(sessionData);

          // This cast is safe because this class only interacts with roxs of the same xml schema/version
          var newObj = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource();
          // No unsafe cast is possible - the only classes supporting this interface are native:
          ILoadFromROXObject<ConvertROX.Source> iLoad = newObj; 

          iLoad.LoadFromROXObject(roxEssentialChild, order, sessionData, tracker);
          InputImage = newObj;
      }
      else if (roxLayeredObject.ImageEdits != null)
      {
          // Need an ROXEssential subclass in order to look up an ID:
          ConvertROX.ImageEdits roxEssentialChild = roxLayeredObject.ImageEdits.Resolve(sessionData);

        // This cast is safe because this class only interacts with roxs of the same xml schema/version
          Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits newObj = new Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits();
          // No unsafe cast is possible - the only classes supporting this interface are native:
          ILoadFromROXObject<ConvertROX.ImageEdits> iLoad = newObj; 

          iLoad.LoadFromROXObject(roxEssentialChild, order, sessionData, tracker);
          InputImage = newObj;
      }
      else if (roxLayeredObject.ProductEdits != null)
      {
          // Need an ROXEssential subclass in order to look up an ID:
          ConvertROX.ProductEdits roxEssentialChild = roxLayeredObject.ProductEdits.Resolve(sessionData);

          // This cast is safe because this class only interacts with roxs of the same xml schema/version
          ProductEdits newObj = new ProductEdits();
          // No unsafe cast is possible - the only classes supporting this interface are native:
          ILoadFromROXObject<ConvertROX.ProductEdits> iLoad = newObj; 

          iLoad.LoadFromROXObject(roxEssentialChild, order, sessionData, tracker);
          InputImage = newObj;
      }
      else
      {
        throw new Exception("Unrecognized ROX input image (not Source or ImageEdits or ProductEdits) while in LayeredImage.LoadFromROXObject");
      }
    }
    #endregion

    #region IPrepareForConversion Members
    /// <exclude />
    public IBusinessObj PrepareForConversion(IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err)
    {
      err = ConversionErrorType.ErrSystem;

      try
      {
        // Detect abort condition:
        if (check.ConversionCancelled)
        {
          err = ConversionErrorType.ErrCancelled;
          return null;
        }

        // This is to accomplish the pass-thru needed by Print Submission
        // This object may have imaging contribution that is not needed by Print Submission:
        if (InputImage == null)
        {
          return null;
        }

        // Check to see if input image can prepare for conversion:
        IPrepareForConversion iPrepare = InputImage as IPrepareForConversion;
        if (iPrepare == null)
        {
          err = ConversionErrorType.ErrNone;
          return null;
        }

        // Call prepare method:
        try
        {
          iPrepare.PrepareForConversion(order, check, out err);
          if ((err != ConversionErrorType.ErrNone) && 
              (err != ConversionErrorType.ErrCancelled))
          {
              Log.LogErr("While in LayeredImage.PrepareForConversion, my input failed to PrepareForConversion");
          }
        }
        catch (Exception oExc)
        {
          Log.LogErr("Exception caught in LayeredImage.PrepareForConversion, when calling PrepareForConversion against InputImage: {0}", oExc.ToString());
        }
      }
      catch (Exception oExc)
      {
        Log.LogErr("Unexpected exception in LayeredImage.PrepareForConversion: {0}", oExc.ToString());
      }
      return null;
    }
    #endregion

    #region IConvertLayeredObject Members
    /// <exclude />
    public IBusinessObj AddLayeredObjectToOrder(IBusinessObj order, IBusinessObj product, IBusinessObj layeredObj, ICheckConversionCancellation check, out ConversionErrorType err)
    {
      err = ConversionErrorType.ErrNone;
      IBusinessObj retval = layeredObj; // default incase of unsupported conversions
      IRow li = null;

      try
      {
        // Detect abort condition:
        if (check.ConversionCancelled)
        {
          err = ConversionErrorType.ErrCancelled;
          return null;
        }

        // Validity checks:
        if (InputImage == null)
        {
          err = ConversionErrorType.ErrNotSupported;
          return null;
        }

        // Add a node for this object on the parent node:
        IRowCollection ric = ((IRow)layeredObj).GetChild("ArtifactInputCollection") as IRowCollection;
        li = ric.AddRow("LayeredImage");

        // Convert input image object:
        IBusinessObj convertedInputImage = null;

        if (InputImage is IConvertLayeredObject)
        {
          convertedInputImage = ((IConvertLayeredObject)InputImage).AddLayeredObjectToOrder(order,
                                                                                            product,
                                                                                            li,
                                                                                            check,
                                                                                            out err);
        }
        else if (InputImage is IConvertObject)
        {
          convertedInputImage = ((IConvertObject)InputImage).AddObjectToOrder(order,
                                                                              product,
                                                                              check,
                                                                              out err);
        }
        else
        {
          err = ConversionErrorType.ErrNotSupported;
          return null;
        }

        if (err != ConversionErrorType.ErrNone)
        {
          return null;
        }

        // Fill out this node:
        li["InputBOName"] = convertedInputImage.Name;
        li["InputBOId"] = convertedInputImage.Id;

        retval = li;
      }
      catch (Exception oExc)
      {
        Log.LogErr("Unexpected exception in LayeredImage.AddLayeredObjectToOrder: {0}", oExc.ToString());
        err = ConversionErrorType.ErrSystem;
        return null;
      }

      // Return the new node:
      return retval;
    }
    #endregion

    #region ILayeredObject and IConvertLayeredObject Common Implementation
    /// <exclude />
    public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
    {
      // Not a Business Object, doesn't use ARO's, do nothing.
      return;
    }
    #endregion

    #region Implementation Functions
    /// <summary>
    /// Given an ITransformList (chain), search it for and return the 
    /// transform that this LayeredImage produced for the chain (if any)
    /// </summary>
    /// <param name="xformList"></param>
    /// <returns></returns>
    private ITransform GetTransform(ITransformList xformList)
    {
        ITransform found = null;
        int count = xformList.Count;
        for (int i = 0; i < count; ++i)
        {
            ITransform tempXform = xformList.At(i);
            if (tempXform is LayeredImageTransform)
            {
                found = tempXform;
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// A chain is growing - this is the portion that represents LayeredImage operations; first deal with
    /// transforms used for any contributions from the input image defined for this LayeredImage
    /// </summary>
    /// <param name="xformList"></param>
    /// <param name="colorSpace"></param>
    /// <param name="res"></param>
    /// <param name="editExclusions"></param>
    private void GetInputImageTransforms(ITransformList xformList, string colorSpace, RPImageSize res, string editExclusions)
    {
      ITransform xform = null;

      try
      {
        xform = GetTransform(xformList);
        if (xform == null)
        {
            return;
        }

        if (!(xform is LayeredImageTransform))
        {
            return;
        }

        // Pass GetChains task request down to input image:
        (xform as LayeredImageTransform).GetInputImageTransforms(mInput, colorSpace, res, editExclusions);
      }
      finally
      {
        if (xform != null)
        {
          xform.Release();
          xform = null;
        }
      }
      return;
    }

    /// <summary>
    /// A chain is growing - this is the portion that represents LayeredImage operations; deal with
    /// transforms used for any contribution from the IInitTransforms-implementing input image defined for this LayeredImage
    /// </summary>
    /// <param name="xformList"></param>
    /// <param name="res"></param>
    /// <param name="editExclusions"></param>
    private void InitInputImageTransforms(ITransformList xformList, RPImageSize res, string editExclusions)
    {
      ITransform xform = null;

      try
      {
        xform = GetTransform(xformList);
        if (xform == null)
        {
            return;
        }

        if (!(xform is LayeredImageTransform))
        {
            return;
        }

        // Pass InitTransforms task request down to input image:
        ((LayeredImageTransform)xform).InitInputImageTransforms(xformList, res, editExclusions);
      }
      finally
      {
        if (xform != null)
        {
          xform.Release();
          xform = null;
        }
      }
      return;
    }

    private void SetMaskCompositionProperties(ITransformList xformList)
    {
      IMaskGeneratorTrait iMaskGen = FindMaskGeneratorTrait();
      if (iMaskGen == null)
      {
        return;
      }

      IMXDIWMASKCOMPOSEAGGLib.IImxMaskComposeAgg iMaskComp = null;

      // Find the MaskComposeAgg transform:
      int count = xformList.Count;
      for (int i = 0; i < count; ++i)
      {
        ITransform tempXform = xformList.At(i);
        if (tempXform.Xform is IMXDIWMASKCOMPOSEAGGLib.IImxMaskComposeAgg)
        {
          iMaskComp = (IMXDIWMASKCOMPOSEAGGLib.IImxMaskComposeAgg) tempXform.Xform;
          i = count; // exit loop
        }
        tempXform.Release();
        tempXform = null;
      }
      if (iMaskComp == null)
      {
        return; // done - no way to setup image composition edits if no image comp agg
      }
      iMaskGen.InitMaskComposeAgg(iMaskComp);
    }

    private IMaskGeneratorTrait FindMaskGeneratorTrait()
    {
      IMaskGeneratorTrait retval = null;
      ITraitCollection tc = InputImage as ITraitCollection;
      if (tc == null)
      {
        return null;
      }
      ITrait trait = tc.GetTrait("MaskGeneratorTrait");
      if (trait == null)
      {
        return null;
      }
      retval = trait as IMaskGeneratorTrait;
      return retval;
    }
    #endregion

    #region Save/Load to ArchiveItem

    /// <exclude />
    /// <remarks>Implementation performs no validation on indata, relies upon calling framework</remarks>
    public void LoadFromArchiveItem(IRow archiveItemBO)
    {        
      if (InputImage is ISaveToArchiveItemWithoutPersisting)
      {
        ((ISaveToArchiveItemWithoutPersisting)InputImage).LoadFromArchiveItemWithoutDepersisting(archiveItemBO);
      }
      else if (InputImage is ISaveToArchiveItem)
      {
        ((ISaveToArchiveItem)InputImage).LoadFromArchiveItem(archiveItemBO);
      }
    }

    /// <exclude />
    public void SaveToArchiveItem(IRow archiveItemBO)
    {
      this.SaveToArchiveItem(archiveItemBO, null);
    }

    /// <exclude />
    public void SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData)
    {
      if (!ValidForSaveToArchiveItem)
      {
        throw new InvalidForSaveToArchiveItemException();
      }

      if (InputImage is ISaveToArchiveItemWithoutPersisting)
      {
        ((ISaveToArchiveItemWithoutPersisting)InputImage).SaveToArchiveItemWithoutPersisting(archiveItemBO, clientData);
      }
      else if (InputImage is ISaveToArchiveItem)
      {
        ((ISaveToArchiveItem)InputImage).SaveToArchiveItem(archiveItemBO, clientData);
      }
    }

    /// <exclude />
    public bool ValidForSaveToArchiveItem
    {
      get
      {
          return (InputImage != null) && (InputImage as ISaveToArchiveItem).ValidForSaveToArchiveItem;
      }
    }
    #endregion

    #region IEditImageLayer Members

    /// <exclude />
    public bool HasEditImage
    {
        get { return mInput is IEditImage; }
    }

    /// <exclude />
    public IEditImage EditImage
    {
        get { return mInput as IEditImage; }
    }


    #endregion

    #region ISupplyMaskEditor Members

    /// <exclude />
    public IDoMaskEdits GetMaskEditor() 
    {
        var supplier = InputImage as ISupplyMaskEditor;
        return supplier == null ? null : supplier.GetMaskEditor();
    }
    #endregion
  }
}
