/*
 * Holds a creative graphic's file path, mask path, identifier, descriptive fields and original
 * pixel size, and carries them between several forms. These forms are the imaging transform chain,
 * ROX objects, name/value edit ops, and rows in an order's business objects. IdentifyTransforms
 * names the "LayeredGraphic" transform for the base class to build. InitTransforms then pushes the
 * creative data into that transform, and LoadFromImxTransform reads it back. Width and Height
 * report OriginalWidth and OriginalHeight and ignore writes, so those protected properties hold
 * the only size state.
 */
using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using Velneto.RetailPlatform.PerformanceLogging;

using Velneto.RetailPlatform.RpCommonCode;
using System.Text;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class LayeredGraphic : LayeredScaleableObject,
        ILayeredGraphic, ILayeredCreativeContent, ILayeredCreative,
        ILoadFromROXObject<ROX.LayeredGraphic>,
        IConvertToEditOps, ISetParameter,
        ILoadFromImxTransform, IConvertLayeredObject
    {
        // private members (member variables)
        private string mCreativeFile = "";

        /// <summary>
        /// Shared key: the tramp-data key written into and read from graphic transforms, the field
        /// name given to AddRow for creative content rows, and the SetParameter case that
        /// GetEditOps' "CreativeIdentifier" op matches.
        /// </summary>
        const string CREATIVE_IDENTIFIER_KEY = "CreativeIdentifier";

        public LayeredGraphic()
        {
        }

        /// <summary>
        /// Chains through the three-argument constructor first, so attributes are initialized from
        /// the file before the dimensions below are set.
        /// </summary>
        public LayeredGraphic(string creativeFile, string creativeMaskFile, string creativeIdentifier, double width, double height)
            :
            this(creativeFile, creativeMaskFile, creativeIdentifier)
        {
            OriginalWidth = width;
            OriginalHeight = height;
        }

        /// <summary>
        /// CreativeFile is assigned first and its setter may call InitAttributes, which then runs
        /// before the mask and identifier have been set.
        /// </summary>
        public LayeredGraphic(string creativeFile, string creativeMaskFile, string creativeIdentifier)
            : this()
        {
            CreativeFile = creativeFile;
            CreativeMaskFile = creativeMaskFile;
            CreativeIdentifier = creativeIdentifier;
        }

        #region ILayeredGraphic members

        public string CreativeIdentifier { get; set; }

        public string CreativeOwnerBOName { get; set; }

        public string CreativeCategory { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The path is compared case-insensitively, so changing "a.png" to "A.PNG" keeps the old
        /// string and does not re-initialize attributes.
        /// </summary>
        public string CreativeFile
        {
            get { return mCreativeFile; }
            set
            {
                if (string.Compare(mCreativeFile, value, true) != 0)
                {
                    mCreativeFile = value;

                    // The read-only attributes flag is cleared before InitAttributes so that
                    // InitAttributes recomputes them for the new file.
                    mReadOnlyAttributesInitialized = false;
                    InitAttributes();
                }
            }
        }

        public string CreativeMaskFile { get; set; }

        #endregion

        public override ILayeredObject Clone()
        {
            LayeredGraphic copy = new LayeredGraphic();
            CloneMembers(copy);
            return copy;
        }

        /// <summary>
        /// The writable attributes are initialized on the copy only after WeakCloneMembers has
        /// filled in its file paths and sizes.
        /// </summary>
        public override ILayeredObject WeakClone()
        {
            LayeredGraphic copy = new LayeredGraphic();
            WeakCloneMembers(copy);

            copy.InitWritableAttributes(null);
            return copy;
        }

        #region ILayeredObject Members

        /// <summary>
        /// Width comes only from OriginalWidth; assignments are discarded, so a size change has to
        /// go through OriginalWidth, for example SetParameter("Width", ...).
        /// </summary>
        public override double Width
        {
            get
            {
                return OriginalWidth;

            }
            set
            {
                // no-op
            }


        }
        /// <summary>
        /// As with Width, writes are discarded and the value comes from OriginalHeight.
        /// </summary>
        public override double Height
        {
            get
            {
                return OriginalHeight;
            }
            set
            {
                // no-op
            }

        }

        #endregion

        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // Must be set before the base call, which builds the transforms named in XformNames.
            XformNames = new string[]{"LayeredGraphic"};

            base.IdentifyTransforms(xformList, sourceRes, editExclusions);
        }

        /// <summary>
        /// Walks the whole list, configures each transform that is a creative graphic definition,
        /// and then lets the base class finish initialization.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            ITransform xform;

            int i_n = xformList.Count;
            for (int i = 0; i < i_n; i++)
            {
                xform = xformList.At(i);

                try
                {
                    IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition graphic = xform.Xform as IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition;
                    if (graphic != null)
                    {
                        graphic.GraphicPath = CreativeFile;
                        // A null mask path is passed to the transform as an empty string.
                        graphic.GraphicMaskPath = (CreativeMaskFile == null ? "" : CreativeMaskFile);

                        IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData trampData = graphic as IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData;
                        if (trampData != null)
                        {
                            object creativeIdentifier = (CreativeIdentifier == null ? "" : CreativeIdentifier);
                            trampData.SetTrampData(CREATIVE_IDENTIFIER_KEY, (object)creativeIdentifier);
                        }

                        ((IMXRESSELECTOPERATIONCTRLLib.IImxTransform)graphic).StatusOK();

                        // File-sourced graphics take their size from this object, truncated to int
                        // (120.7 becomes 120). For any other source type, this object copies the
                        // size the transform reports, so OriginalWidth and OriginalHeight change
                        // here.
                        if (graphic.SourceType == IMXDIWGRAPHICCOMPOSEAGGLib.ImxCreativeSourceType.ImxCreativeSourceFile)
                        {
                            graphic.CreativeHeight = (int)OriginalHeight;
                            graphic.CreativeWidth = (int)OriginalWidth;
                        }
                        else
                        {
                            OriginalHeight = graphic.CreativeHeight;
                            OriginalWidth = graphic.CreativeWidth;
                        }
                    }

                }
                finally
                {
                    // Every transform fetched by At(i) is released, including those that are not
                    // graphic definitions.
                    xform.Release();
                    xform = null;
                }
            }
            base.InitTransforms(xformList, sourceRes, editExclusions);
        }

        public override string GetSummary(int indentCount)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.GetSummary(indentCount));
            string indent = "";
            // The "{0,N}" format right-pads an empty string to N spaces, so indentCount 3 gives 3
            // spaces plus the 4 added below, 7 in all. Zero or a negative count gives just 4.
            if (indentCount > 0)
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            indent += "    ";

            sb.Append(indent + "CreativeIdentifier = " + (CreativeIdentifier == null ? "" : CreativeIdentifier) + "\n");
            sb.Append(indent + "CreativeFile = " + CreativeFile + "\n");
            sb.Append(indent + "CreativeMaskFile = " + (CreativeMaskFile == null ? "" : CreativeMaskFile) + "\n");

            return sb.ToString();
        }

        public override object ConvertToROXObject(
            ROX.Order order, object relatedObj, ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.NONE;

            try
            {
                //abort now, if conversion is cancelled
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.CONVERSION_CANCELLED;
                    return null;
                }

                // A null in any of the three fields fails with MISSING_FILENAME. Empty strings
                // pass this test.
                if (CreativeFile == null || CreativeMaskFile == null || CreativeIdentifier == null)
                {
                    err = ConversionErrorType.MISSING_FILENAME;
                    return null;
                }

                ROX.LayeredGraphic roxLO = new ROX.LayeredGraphic();

                // The base conversion writes err, and that value is what the caller receives along
                // with roxLO, because err is not reset afterwards.
                roxLO.LayeredScaleableObject = (ROX.LayeredScaleableObject)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);

                roxLO.CreativeFile = CreativeFile;
                roxLO.CreativeMaskFile = CreativeMaskFile;

                ROX.LayeredCreativeContent layeredCreativeContent = new ROX.LayeredCreativeContent();

                layeredCreativeContent.CreativeIdentifier = CreativeIdentifier;
                layeredCreativeContent.CreativeOwnerBOName = CreativeOwnerBOName;
                layeredCreativeContent.CreativeCategory = CreativeCategory;
                layeredCreativeContent.Description = Description;

                roxLO.LayeredCreativeContent = layeredCreativeContent;

                return roxLO;

            }
            catch (Exception ex)
            {
                // Any exception ends with EXCEPTION_OCCURRED and a null result.
                Log.LogErr("Unexpected exception in LayeredBackgroundScene.ConvertToROXObject: {0}", ex.ToString());
                err = ConversionErrorType.EXCEPTION_OCCURRED;
            }

            return null;
        }

        public override void DumpROXLabels()
        {
            base.DumpROXLabels();
        }

        #region ILoadFromROXObject<ROX.LayeredGraphic> Members

        /// <summary>
        /// Steps run in order. If LayeredCreativeContent is missing, the exception comes after the
        /// base data, file paths and size have already been loaded, leaving the object partly
        /// updated.
        /// </summary>
        public void LoadFromROXObject(ROX.LayeredGraphic roxLayeredObject, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            base.LoadFromROXObject(roxLayeredObject.LayeredScaleableObject, order, sessionData, tracker);

            this.CreativeFile = roxLayeredObject.CreativeFile;
            this.CreativeMaskFile = roxLayeredObject.CreativeMaskFile;
            // The size comes from the nested LayeredObject's Height and Width, not from separate
            // graphic fields.
            this.OriginalHeight = roxLayeredObject.LayeredScaleableObject.LayeredMoveableObject.LayeredObject.Height;
            this.OriginalWidth = roxLayeredObject.LayeredScaleableObject.LayeredMoveableObject.LayeredObject.Width;

            if(roxLayeredObject.LayeredCreativeContent==null)
            {
                throw new ROXFormatException("ROX.LayeredGraphic", "ROX.CreativeContent");
            }

            CreativeIdentifier = roxLayeredObject.LayeredCreativeContent.CreativeIdentifier;
            CreativeOwnerBOName = roxLayeredObject.LayeredCreativeContent.CreativeOwnerBOName;
            CreativeCategory = roxLayeredObject.LayeredCreativeContent.CreativeCategory;
            Description = roxLayeredObject.LayeredCreativeContent.Description;
        }

        #endregion

        #region IConvertLayeredObject Members

        /// <summary>
        /// Returns null on every path, so the caller learns the outcome only through err.
        /// </summary>
        public IBusinessObj AddLayeredObjectToOrder(IBusinessObj order, IBusinessObj relatedBO, IBusinessObj layeredObj, ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.NONE;

            try
            {
                //abort now, if conversion is cancelled
                if (check != null && check.ConversionCancelled)
                {
                    err = ConversionErrorType.CONVERSION_CANCELLED;
                    return null;
                }

                if (CreativeIdentifier == null)
                {
                    err = ConversionErrorType.MISSING_FILENAME;
                    return null;
                }

                //need an ImageNode to add it to
                IBusinessObj imageNode = relatedBO;
                // When the related object is an ImageNode, the row used is the first
                // ProductCollection row whose ProductId matches. If there is no match, the
                // indexing throws and the catch reports EXCEPTION_OCCURRED.
                if (relatedBO.Name == "ImageNode")
                {
                    IRowCollectionBase productCollection = ((IRow)order).GetChild("ProductCollection") as IRowCollectionBase;
                    imageNode = productCollection.FindRows("ProductId = " + ((IRow)relatedBO)["ProductId"])[0];
                }

                IRowCollectionWithMandatoryFields layeredLayout = ((IRow)imageNode).GetChild("CreativeContentCollection") as IRowCollectionWithMandatoryFields;



                // The new creative content row is created with its identifier set, and the
                // remaining fields are filled in before Update.
                IRow layeredLayoutRow = layeredLayout.AddRow(new string[] { CREATIVE_IDENTIFIER_KEY }, new object[] { CreativeIdentifier });

                layeredLayoutRow["CreativeOwnerBOName"] = CreativeOwnerBOName;
                layeredLayoutRow["CreativeCategory"] = CreativeCategory;
                layeredLayoutRow["Description"] = Description;

                layeredLayoutRow.Update();
            }
            catch (Exception ex)
            {
                Log.LogErr("Unexpected exception in LayeredGraphic.AddLayeredObjectToOrder: {0}", ex.ToString());

                err = ConversionErrorType.EXCEPTION_OCCURRED;
            }

            return null;
        }

        #endregion

        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
        }

        protected double OriginalWidth { get; set; }
        protected double OriginalHeight { get; set; }

        /// <summary>
        /// Only when no transform is passed in does this build a temporary sRGB chain at ImageSize
        /// and call StatusOK on it. A transform passed in is left untouched.
        /// </summary>
        protected override void InitConditionalAttributes(ITransform xform)
        {
            bool bPerformCleanup = false;

            try
            {
                if (xform == null)
                {
                    bPerformCleanup = true;

                    xform = GetChain(ColorSpaceNames.Srgb8, ImageSize, null);
                    ((IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg)xform.Xform).StatusOK();
                }
            }
            finally
            {
                // Releases only the chain created above, never the caller's transform.
                if (bPerformCleanup && xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }
        }

        /// <summary>
        /// The clone must be a LayeredGraphic, because the size fields are set through that class.
        /// Setting CreativeFile on the clone runs its setter, which can call InitAttributes.
        /// </summary>
        protected override void WeakCloneMembers(ILayeredObject clone)
        {
            base.WeakCloneMembers(clone);
            ((ILayeredGraphic)clone).CreativeFile = CreativeFile;
            ((ILayeredGraphic)clone).CreativeMaskFile = CreativeMaskFile;
            ((ILayeredGraphic)clone).CreativeIdentifier = CreativeIdentifier;

            ((LayeredGraphic)clone).OriginalWidth = OriginalWidth;
            ((LayeredGraphic)clone).OriginalHeight = OriginalHeight;

            ((ILayeredGraphic)clone).CreativeOwnerBOName = CreativeOwnerBOName;
            ((ILayeredGraphic)clone).CreativeCategory = CreativeCategory;
            ((ILayeredGraphic)clone).Description = Description;
        }

        #region IConvertToEditOps Members

        /// <summary>
        /// Produces nine ops in fixed order. Their names are the keys SetParameter accepts, so
        /// feeding each op back through SetParameter restores these values.
        /// </summary>
        public ROX.EditOp[] GetEditOps()
        {
            List<ROX.EditOp> ops = new List<ROX.EditOp>();
            ROX.EditOp editOp = null;

            editOp = new ROX.EditOp();
            editOp.Name = "CreativeFile";
            editOp.Value = CreativeFile;
            ops.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = "CreativeMaskFile";
            editOp.Value = CreativeMaskFile;
            ops.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = "CreativeIdentifier";
            editOp.Value = CreativeIdentifier;
            ops.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = "Width";
            // Numbers are written with ToString in the current culture, which matches the
            // double.Parse calls in SetParameter only when both run under the same culture.
            editOp.Value = OriginalWidth.ToString();
            ops.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = "Height";
            editOp.Value = OriginalHeight.ToString();
            ops.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = "XLocation";
            editOp.Value = XLocation.ToString();
            ops.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = "YLocation";
            editOp.Value = YLocation.ToString();
            ops.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = "Rotation";
            editOp.Value = RotationAngle.ToString();
            ops.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = "ScaleFactor";
            editOp.Value = ScaleFactor.ToString();
            ops.Add(editOp);

            ROX.EditOp[] retEditOps = ops.ToArray();
            return retEditOps;
        }

        #endregion

        #region ISetParameter Members

        /// <summary>
        /// Unknown names throw. Numeric cases use double.Parse, which throws on null or non-numeric
        /// text.
        /// </summary>
        public void SetParameter(string paramName, string paramValue)
        {
            switch (paramName)
            {
                case "CreativeFile":
                    CreativeFile = paramValue;
                    break;

                case "CreativeMaskFile":
                    // A null mask path is stored as an empty string, unlike the file path and
                    // identifier, which keep null.
                    CreativeMaskFile = (paramValue == null ? "" : paramValue);
                    break;

                case CREATIVE_IDENTIFIER_KEY:
                    CreativeIdentifier = paramValue;
                    break;

                case "Width":
                    // Only OriginalWidth changes, which is also what Width reports.
                    OriginalWidth = double.Parse(paramValue);
                    break;

                case "Height":
                    OriginalHeight = double.Parse(paramValue);
                    break;

                case "XLocation":
                    XLocation = double.Parse(paramValue);
                    break;

                case "YLocation":
                    YLocation = double.Parse(paramValue);
                    break;

                case "Rotation":
                    RotationAngle = double.Parse(paramValue);
                    break;

                case "ScaleFactor":
                    ScaleFactor = double.Parse(paramValue);
                    break;

                default:
                    throw new Exception("Unrecognized param name \"" + paramName + "\" passed to LayeredGraphic.SetParameter");
            }
        }


        #endregion
        #region ILoadFromImxTransform members

        public bool IsLoadingFromChain { get; set; }

        /// <summary>
        /// The transform must be a graphic compose aggregate or this throws. The later interface
        /// casts are direct and throw if the object lacks those interfaces.
        /// </summary>
        public void LoadFromImxTransform(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform)
        {
            IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg xformAgg = xform as IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg;
            if (xformAgg == null)
            {
                throw new Exception("LayeredGraphic.LoadFromImxTransform failed to load from the xform labeled \"" + xform.Label + "\"");
            }

            IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition graphic = (IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition)xformAgg;
            CreativeFile = graphic.GraphicPath;
            CreativeMaskFile = graphic.GraphicMaskPath;
            // Position, scale and rotation are copied straight from the transform into the
            // inherited properties.
            XLocation = graphic.XLocation;
            YLocation = graphic.YLocation;
            ScaleFactor = graphic.ScaleFactor;

            IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation rotation = (IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation)xformAgg;
            RotationAngle = rotation.RotationAngle;

            IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeDefinition creative = (IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeDefinition)xformAgg;

            OriginalWidth = creative.CreativeWidth;
            OriginalHeight = creative.CreativeHeight;

            // Pull out the imageIdentifier  as a trampData
            IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData trampData = (IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData)xform;
            object CreativeIdentifierObj = null;
            // The identifier is read from tramp data under the same key that InitTransforms
            // writes.
            trampData.GetTrampData(CREATIVE_IDENTIFIER_KEY, ref CreativeIdentifierObj);

            // A missing tramp entry yields an empty identifier rather than null.
            CreativeIdentifier = (CreativeIdentifierObj == null ? "" : CreativeIdentifierObj.ToString());

            // Called last, after all fields have been loaded from the transform.
            GetSourceDimensions(xform);
        }

        #endregion
    }
}
