using System;
using System.Text;
using ROX;
using System.Resources;
using System.Drawing;
using IMXCKEYANALYSISOPERATIONCTRLLib;
using IMXCKEYCHROMACUTOPERATIONCTRLLib;
using IMXCKEYCHROMAEDITOPERATIONCTRLLib;
using IMXCROPOPERATIONCTRLLib;
using IMXRESSELECTOPERATIONCTRLLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXIMAGECHAINHOLDERLib;
using IMXDISPLAYABLEIMAGECTRLLib;
using IMXPNGIMAGESINKCTRLLib;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ObjectServices;
using Cfg=Velneto.RetailPlatform.Config.Cfg;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
  [Serializable()]
  public class FileInputHelper : IImageEditHelper, ICloneable, IImageEditHelper3, IImageEditHelper4, IImageEditHelper6, IInputHelper, IInitTransforms, IApplyRDIP, Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertToROXObject
  {
    private static char[] comma = { ',' };

    /// <summary>
    /// The takes from NopOperation.   It is necessary to use this transform
    /// if no other is to be applied.   This is also important if an enhance is to
    /// be applied but no other operations are to be performed e.g. rotate or crop.
    /// </summary>
    private static readonly string mNopName = "FileInputHelperNop";

    /// <summary>
    /// Name of the edit associated with this edit helper.  Usually this is a name
    /// such as "Rotate", "Size", "FDR", but in the case of FileInputHelper, it's name will be
    /// for example ICE_BATCH_PREMIUM or ICE_BATCH_STANDARD.   This same class can support
    /// both the INPUT stages and the ICE stage (the last stage in the input stage experiment).
    /// </summary>
    private string mName = "ICE_BATCHPREMIUM";

    /// <summary>
    /// The current state of the image, when the edit helper is created from an
    /// image that has been saved to disk.   This value should not
    /// change after its creation.
    /// </summary>
    private EditHelperOriginalState mOriginalState;

    /// <summary>
    /// The onramp enhancement mode for this image.
    /// </summary>
    private string mOnRampEnhanceMode;

    /// <summary>
    /// A list of transform names for a particular type of source file.  Usually
    /// this includes a crop, rotate, lut and gray eliminator.  It can also include
    /// two possible jpeg inflate transform names.
    /// </summary>
    private string[] mXformNames;

    /// <summary>
    /// A list of transform names for transforms that need to be applied to the
    /// source data prior to the decompression.  There are theoretically this,
    /// there is not much at this time that actually has to be applied this early.
    /// </summary>
    private string[] mSourceXformNames;

    /// <summary>
    /// Used by some of the transforms in this edit helper to set a resolution lower
    /// than the maximum possible resolution supported by the image.
    /// </summary>
    private int mMaxResWidth;
    private int mMaxResHeight;

    /// <summary>
    /// The input type for the image being edited.
    /// </summary>
    private string mSourceType;

    /// <summary>
    /// A reference to the metadata input to be used by this object
    /// when building a transformlist.   An alternative to having this
    /// reference, would be be able to access the FileReaderLib object
    /// directly, and pull the metadata off it.
    /// </summary>
    private IImageDataSupplier mMetadataSource = null;

    /// <summary>
    /// Indication of whether enhance is to be applied or not,
    /// determined by the image metadata.
    /// </summary>
    private enum EnhancementType
    {
      UNKNOWN = 0,
      ENHANCE,
      NONE
    };
    private EnhancementType mEnhancementType = EnhancementType.UNKNOWN;

    /// <summary>
    /// True if we are currently in the bouncing bar bottom chain,
    /// false otherwise.
    /// </summary>
    private bool mInChain = false;

    /// <summary>
    /// Are we between calls to BeginEdit() and EndEdit()?
    /// </summary>
    [NonSerialized]
    private bool mEditing = false;

    /// <summary>
    /// The minimum precedence value for transforms in this method.
    /// </summary>
    protected int mMinTransformPrecedence = -1;

    /// <summary>
    /// The maximum precedence value for transforms in this method.
    /// </summary>
    protected int mMaxTransformPrecedence = -1;

    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="metadataSource">The metadata input to be used
    /// when building a transform list.
    /// </param>
    public FileInputHelper(IImageDataSupplier metadataSource)
    {
      mMetadataSource = metadataSource;
      mOnRampEnhanceMode = ImageSource.OnRampEnhanceMode; // set a default value
      if (mOnRampEnhanceMode == null || mOnRampEnhanceMode.Length == 0)
      {
        mOnRampEnhanceMode = "none";
      }
    }

    public FileInputHelper(IImageDataSupplier metadataSource, string onRampEnhanceMode)
    {
      mMetadataSource = metadataSource;
      mOnRampEnhanceMode = onRampEnhanceMode;
      if (mOnRampEnhanceMode == null || mOnRampEnhanceMode.Length == 0)
      {
        mOnRampEnhanceMode = "none";
      }
    }

    public FileInputHelper() // used by the IInputStageMethod interface
    {
      mMetadataSource = null;
      mOnRampEnhanceMode = ImageSource.OnRampEnhanceMode; // set a default value
      if (mOnRampEnhanceMode == null || mOnRampEnhanceMode.Length == 0)
      {
        mOnRampEnhanceMode = "none";
      }
    }

    public string SourceType
    {
      get
      {
        return mSourceType;
      }
      set
      {
        if (value == null || value.Length == 0)
        {
          throw new Exception("Null or empty string passed to FileInputHelper.SourceType");
        }

        mSourceType = value;

        mXformNames = null;
        mSourceXformNames = null;
        mEnhancementType = EnhancementType.UNKNOWN;

        string retailMode = "InputTypes\\Identifiers\\" + mSourceType + "\\OnRampEnhance";
        //  now apply any input mode OnRampEnhanceSource
        if( !Config.Cfg.ValueExists(retailMode, mOnRampEnhanceMode) )
        {
          // there is no setting in the registry for this mode, use "default"
          retailMode = "InputTypes\\Identifiers\\Default\\OnRampEnhance";
        }

        string xformNamesCsvList = Config.Cfg.GetString(retailMode, mOnRampEnhanceMode, "" );
        string sourceXformNamesCsvList = "";

        // The onramp enhancemode is an optional additional list of transforms,
        // followed by the list of transforms designated by the OnRampEnhanceMode.
        //
        string additionalXformsList = Cfg.GetString("InputTypes", "AdditionalOnRampEnhanceTransforms", "");
        if (additionalXformsList.Length > 0)
        {
          if (xformNamesCsvList.Length > 0)
          {
            xformNamesCsvList = additionalXformsList + "," + xformNamesCsvList;
          }
          else
          {
            xformNamesCsvList = additionalXformsList;
          }
        }

        if( xformNamesCsvList.Length > 0)
        {
          mXformNames = xformNamesCsvList.Split(comma);
        }

        if( sourceXformNamesCsvList.Length > 0 )
        {
          mSourceXformNames = sourceXformNamesCsvList.Split(comma);
        }

        FilterEnhancement(ref mXformNames);
        FilterEnhancement(ref mSourceXformNames);

        GetTransformPrecedenceValues();
      }
    }

    public bool HasSourceTransforms()
    {
      if (SourceType == null)
      {
        throw new Exception("You cannot call FileInputHelper.HasSourceTransforms before setting the SourceType property");
      }

      if (mSourceXformNames != null && mSourceXformNames.Length > 0)
      {
        return true;
      }

      return false;
    }

    public virtual bool HasManagedTransforms()
    {
      if (SourceType == null)
      {
        throw new Exception("You cannot call FileInputHelper.HasManagedTransforms before setting the SourceType property");
      }

      if (mXformNames != null && mXformNames.Length > 0)
      {
        return true;
      }

      return false;
    }

    public virtual string[] GetSourceTransforms()
    {
      if (SourceType == null)
      {
        throw new Exception("You cannot call FileInputHelper.GetSourceTransforms before setting the SourceType property");
      }

      return mSourceXformNames;
    }

    public void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
    {
      // do not apply this edit helper
      if (CSV.Contains(editExclusions, mName))
      {
        return;
      }

      if (SourceType == null)
      {
        throw new Exception("You cannot call FileInputHelper.IdentifyTransforms before setting the SourceType property");
      }

      xformList.Add(mNopName);

      if( mXformNames != null )
      {
        for (int i = 0; i < mXformNames.Length; i++)
        {
          ITransform xform = null;
          try
          {
            xform = xformList[mXformNames[i]];
            if (xform != null)
            {
              IRdipTransform rdipXform = xform as IRdipTransform;
              if (rdipXform != null)
              {
                // pass the maximum resolution of the image on to the transform
                if (mMaxResWidth == 0)
                {
                  IImageResolutionSupplier resSupplier = mMetadataSource as IImageResolutionSupplier;
                  if (resSupplier != null)
                  {
                    mMaxResWidth = resSupplier.MaxHorizontalResolution;
                    mMaxResHeight = resSupplier.MaxVerticalResolution;
                  }
                }

                if (mMaxResWidth > 0)
                {
                  rdipXform.SetSmallImageParam(mMaxResWidth, mMaxResHeight);
                }
              }
            }
          }
          finally
          {
            if (xform != null)
            {
              xform.Release();
            }
          }
        }
      } // if( mXformNames != null )
    } // end of IdentifyTransforms()

    public void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
    {
      // do not apply this edit helper
      if (CSV.Contains(editExclusions, mName))
      {
        return;
      }

      ITransform xform = null;
      try
      {
        xform = xformList[mNopName];
        IMXRESSELECTOPERATIONCTRLLib.IImxTransform nop = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)xform.Xform;
        nop.Label = "%" + mNopName + "%" + mOnRampEnhanceMode;
      }
      finally
      {
        if (xform != null)
        {
          xform.Release();
          xform = null;
        }
      }
    }

    public void Init(string editName, IImageDataSupplier imageDataSupplier)
    {
      if (editName != null)
      {
        mName = editName;
      }

      if (imageDataSupplier != null)
      {
        if (mMetadataSource == null)
        {
          mMetadataSource = imageDataSupplier;
        }
        if (SourceType == null)
        {
          SourceType = mMetadataSource.InputTypeIdentifier;
        }
      }
    }

    public string Name
    {
      get
      {
        return mName;
      }
    }

    public bool InChain
    {
      get
      {
        return mInChain;
      }
      set
      {
        mInChain = value;
      }
    }

    /// <summary>
    /// Get or Set the original state of the image
    /// </summary>
    public EditHelperOriginalState OriginalState
    {
      get
      {
        return mOriginalState;
      }
      set
      {
        mOriginalState = value;
      }
    }

    public void BeginEdit(object transformList)
    {
      if (mEditing)
      {
        throw new Exception("FileInputHelper.BeginEdit called, but the object is already between calls to BeginEdit and EndEdit");
      }

      mEditing = true;
    }

    public void EndEdit(bool bCommit)
    {
      mEditing = false;
    }

    /// <summary>
    /// This might be called by prior to the file inputhelper being serialized.
    /// </summary>
    public void DiscardTransformReferences()
    {
    }

    public void GetTransformsForEditing(ITransformList transformList)
    {
    }

    public bool EditValuesChanged
    {
      get
      {
        return false;
      }
    }

    public virtual string GetSummary(int indentCount)
    {
      string indentStr = "";
      if (indentCount > 0)
      {
        indentStr = String.Format("{0," + indentCount.ToString() + "}", "");
      }

      StringBuilder sb = new StringBuilder();

      sb.Append(indentStr);
      sb.Append("FileInputHelper\n");

      indentStr += "    ";
      sb.Append(indentStr);
      sb.Append("Name = ");
      if (mName != null)
      {
        sb.Append("\"");
        sb.Append(mName);
        sb.Append("\"");
      }
      else
      {
        sb.Append("null");
      }
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("Min Precedence = ");
      sb.Append(MinTransformPrecedence);
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("Max Precedence = ");
      sb.Append(MaxTransformPrecedence);
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("Editing = ");
      sb.Append(mEditing.ToString());
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("SourceType = ");
      if (mSourceType != null)
      {
        sb.Append("\"");
        sb.Append(mSourceType);
        sb.Append("\"");
      }
      else
      {
        sb.Append("null");
      }
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("XformNames = ");
      if (mXformNames != null)
      {
        sb.Append("\n");
        sb.Append(indentStr);
        sb.Append("{");
        for (int i = 0; i < mXformNames.Length; i++)
        {
          sb.Append("\n");
          sb.Append(indentStr);
          sb.Append("    ");
          if (mXformNames[i] != null)
          {
            sb.Append("\"");
            sb.Append(mXformNames[i]);
            sb.Append("\"");
          }
          else
          {
            sb.Append("null");
          }

          if (i < mXformNames.Length - 1)
          {
            sb.Append(",");
          }
        }
        sb.Append("\n");
        sb.Append(indentStr);
        sb.Append("}");
      }
      else
      {
        sb.Append("null");
      }
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("SourceXformNames = ");
      if (mSourceXformNames != null)
      {
        sb.Append("\n");
        sb.Append(indentStr);
        sb.Append("{");
        for (int i = 0; i < mSourceXformNames.Length; i++)
        {
          sb.Append("\n");
          sb.Append(indentStr);
          sb.Append("    ");
          if (mSourceXformNames[i] != null)
          {
            sb.Append("\"");
            sb.Append(mSourceXformNames[i]);
            sb.Append("\"");
          }
          else
          {
            sb.Append("null");
          }

          if (i < mSourceXformNames.Length - 1)
          {
            sb.Append(",");
          }
        }
        sb.Append("\n");
        sb.Append(indentStr);
        sb.Append("}");
      }
      else
      {
        sb.Append("null");
      }
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("MaxResWidth = ");
      sb.Append(mMaxResWidth.ToString());
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("MaxResHeight = ");
      sb.Append(mMaxResHeight.ToString());
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("EnhancementType = ");
      sb.Append(mEnhancementType.ToString());
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("InChain = ");
      sb.Append(mInChain.ToString());
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("OriginalState = ");
      sb.Append(mOriginalState.ToString());
      sb.Append("\n");

      sb.Append(indentStr);
      sb.Append("MetadataSource = ");
      if (mMetadataSource != null)
      {
        ISource source = mMetadataSource as ISource;
        if( source != null && source.Identifier != null )
        {
          sb.Append("{...,id=");
          sb.Append(source.Identifier);
          sb.Append("}");
        }
        else
        {
          sb.Append("{...}");
        }
      }
      else
      {
        sb.Append("null");
      }
      sb.Append("\n");

      return sb.ToString();
    }

    public bool Editing
    {
      get
      {
        return mEditing;
      }
    }

    public bool UserApplied
    {
      get
      {
        // This edit is never a user edit
        return false;
      }
      set
      {
        // This edit is never a user edit
        if (value)
        {
          throw new Exception("FileInputHelper.UserApplied cannot be set to true");
        }
      }
    }

    /// <summary> Get the precedence of this edit used by EditStack </summary>
    public virtual int Precedence
    {
      get
      {
        return MinTransformPrecedence;
      }
    }

    public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, IImageSource src, object order, object busObj, object editOpsOnImageCollection)
    {
      string prefix = "%" + mNopName + "%";

      object srcControlObject = imageChainHolder.GetChain();
      if (srcControlObject == null)
      {
        return false;
      }

      IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = srcControlObject as IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
      if (xform == null)
      {
        return false;
      }

      string name = xform.Label;
      while (name == null || name.StartsWith(prefix) == false)
      {
        string imageSrc = xform.ImageSource;
        if (imageSrc == null || imageSrc.Length == 0)
        {
          return false;
        }

        srcControlObject = imageChainHolder.LookupControl(imageSrc);
        if (srcControlObject == null)
        {
          throw new Exception("while in FileInputHelper.LoadFromChain, an IMX transform reported an image source of \"" + imageSrc + "\" but IImxImgChain2.LookupControl returned null");
        }

        xform = srcControlObject as IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
        if (xform == null)
        {
          return false;
        }

        name = xform.Label;
      }

      mOnRampEnhanceMode = name.Substring(prefix.Length);
      mMetadataSource = (IImageDataSupplier)src;
      
      // clear out the cached xformnames
      mXformNames = null;
      mSourceXformNames = null;

      mMaxResWidth = 0;
      mMaxResHeight = 0;

      mSourceType = null;
      mEnhancementType = EnhancementType.UNKNOWN;
      SourceType = mMetadataSource.InputTypeIdentifier;

      IImageResolutionSupplier resSupplier = mMetadataSource as IImageResolutionSupplier;
      if (resSupplier != null)
      {
        mMaxResWidth = resSupplier.MaxHorizontalResolution;
        mMaxResHeight = resSupplier.MaxVerticalResolution;
      }

      return true;
    } //End Loadfromlist

    /// <summary>
    /// MinTransformPrecedence gets the first precedence value for this
    /// edit.
    /// </summary>
    public int MinTransformPrecedence
    {
      get
      {
        return mMinTransformPrecedence;
      }
    }

    /// <summary>
    /// MaxTransformPrecedence gets the last precedence value for this
    /// edit.
    /// </summary>
    public int MaxTransformPrecedence
    {
      get
      {
        return mMaxTransformPrecedence;
      }
    }

    private void GetTransformPrecedenceValues()
    {
      // also find out what the max and min precedence values are
      // for these transforms
      if (mXformNames != null && mXformNames.Length > 0)
      {
        int minTransformPrecedence = Int32.MaxValue;
        int maxTransformPrecedence = Int32.MinValue;
        int curPrecedence;

        foreach (string xformName in mXformNames)
        {
          if (xformName != null && xformName.Length > 0)
          {
            curPrecedence = Cfg.GetInt("Transforms\\" + xformName, "Precedence");
            if (curPrecedence < minTransformPrecedence)
            {
              minTransformPrecedence = curPrecedence;
            }

            if (curPrecedence > maxTransformPrecedence)
            {
              maxTransformPrecedence = curPrecedence;
            }
          }
        }

        mMinTransformPrecedence = minTransformPrecedence;
        mMaxTransformPrecedence = maxTransformPrecedence;
      }
      else
      {
        mMinTransformPrecedence = Int32.MaxValue;
        mMaxTransformPrecedence = Int32.MaxValue;
      }
    }

    /// <summary>
    /// Returns true if this object represents a mask operation
    /// </summary>
    public bool IsMaskEdit
    {
      get
      {
        return false;
      }
    }

    public System.Object Clone()
    {
      FileInputHelper fih = new FileInputHelper(mMetadataSource);

      fih.mName = mName;
      fih.mMinTransformPrecedence = mMinTransformPrecedence;
      fih.mMaxTransformPrecedence = mMaxTransformPrecedence;
      fih.mOnRampEnhanceMode = mOnRampEnhanceMode;
      fih.mOriginalState = mOriginalState;
      if (mXformNames != null)
      {
        fih.mXformNames = (string[])mXformNames.Clone();
      }
      if (mSourceXformNames != null)
      {
        fih.mSourceXformNames = (string[])mSourceXformNames.Clone();
      }
      fih.mMaxResWidth = mMaxResWidth;
      fih.mMaxResHeight = mMaxResHeight;
      fih.mSourceType = mSourceType;
      fih.mEnhancementType = mEnhancementType;
      fih.mInChain = mInChain;
      return fih;
    }

    public string CurrentRDIP
    {
      get
      {
        if (!InChain)
        {
          return null;
        }

        if (mXformNames == null || mXformNames.Length == 0)
        {
          return null;
        }

        for (int i = 0; i < mXformNames.Length; i++)
        {
          string cfgPath = "Transforms\\" + mXformNames[i];
          if (Cfg.GetString(cfgPath, "ImxType", "") == "ImxAnselOperation.ImxAnselOperation")
          {
            return mXformNames[i];
          }
          else if (Cfg.GetString(cfgPath, "FactoryType", "").IndexOf("Velneto.RetailPlatform.Imaging.Transforms.RdipTransformFactory") == 0)
          {
            return mXformNames[i];
          }
        }

        return null;
      }
    }

    public string CurrentUnderwater
    {
      get
      {
        if (!InChain)
        {
          return null;
        }

        if (mXformNames == null || mXformNames.Length == 0)
        {
          return null;
        }

        for (int i = 0; i < mXformNames.Length; i++)
        {
          string cfgPath = "Transforms\\" + mXformNames[i];
          if (Cfg.GetString(cfgPath, "ImxType", "") == "ImxUnderwaterPhotoCorrectionOperation.ImxUnderwaterPhotoCorrectionOperation")
          {
            return mXformNames[i];
          }
          else if (Cfg.GetString(cfgPath, "FactoryType", "").IndexOf("Velneto.RetailPlatform.Imaging.Transforms.UnderwaterPhotoCorrectionTransformFactory") == 0)
          {
            return mXformNames[i];
          }
        }

        return null;
      }
    }

    #region IConvertToROXObject Members

    public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, Velneto.RetailPlatform.ShoppingCart.Conversion.ICheckConversionCancellation check, out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
    {
      err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.Success;

      ROX.EditCycle editCycle = new ROX.EditCycle();
      editCycle.UserApplied = UserApplied;
      // The attribute UserAppliedSpecified is used to specify whether the ROX xml tag "UserApplied" was specified or not
      editCycle.UserAppliedSpecified = !UserApplied;
      editCycle.Commit = true;
      editCycle.Renderable = false;
      editCycle.Name = new string[1];
      editCycle.Name[0] = Name;

      // Only flag as a conversion operation when the image is not in the chain
      if (!InChain)
      {
        editCycle.Op = new EditOp[1];
        editCycle.Op[0] = new EditOp();
        editCycle.Op[0].Type = EditOpType.conversion;
      }

      return editCycle;
    }

    public void DumpROXLabels()
    {

    }

    #endregion

    /// <summary>
    /// True if enhancement transforms are to be applied, as determined by
    /// the metadata of the image.
    /// </summary>
    private bool ApplyEnhancement
    {
      get
      {
        if (mEnhancementType == EnhancementType.UNKNOWN)
        {
          string enhancementPath = mMetadataSource.GetMetaData("DigitalProcess.EnhancementPathUtilized");
          if (enhancementPath != null && enhancementPath.Length != 0)
          {
            mEnhancementType = EnhancementType.NONE;
          }
          else
          {
            mEnhancementType = EnhancementType.ENHANCE;
          }
        }

        if (mEnhancementType == EnhancementType.ENHANCE)
        {
          return true;
        }

        return false;
      }
    }

    /// <summary>
    /// Removes the enhancement transforms from the list when enhancement
    /// is not to be applied.
    /// </summary>
    private void FilterEnhancement(ref string[] xformNames)
    {
      if (xformNames == null)
      {
        return;
      }

      if (mEnhancementType == EnhancementType.ENHANCE)
      {
        return;
      }

      int removedCount = 0;
      for (int i = 0; i < xformNames.Length; i++)
      {
        string cfgPath = "Transforms\\" + xformNames[i];
        if (Cfg.GetBool(cfgPath, "IsEnhancement", false))
        {
          if (ApplyEnhancement)
          {
            return;
          }

          xformNames[i] = null;
          removedCount++;
        }
      }

      if (removedCount == 0)
      {
        return;
      }

      if (removedCount == xformNames.Length)
      {
        xformNames = null;
        return;
      }

      string[] filteredNames = new string[xformNames.Length - removedCount];
      int j = 0;
      for (int i = 0; i < xformNames.Length; i++)
      {
        if (xformNames[i] != null)
        {
          filteredNames[j++] = xformNames[i];
        }
      }

      xformNames = filteredNames;
    }
  } //End Class
} //End Namespace
