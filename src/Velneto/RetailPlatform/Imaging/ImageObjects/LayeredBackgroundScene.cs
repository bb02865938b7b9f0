using System;
using System.Drawing;
using System.Text;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// This layered object is for a scene background, which can be any fill color as well as a background.
    /// </summary>
    [Serializable]
    public class LayeredBackgroundScene : LayeredObject, ILayeredBackgroundScene, ILayeredBackground, ILoadFromROXObject<ROX.LayeredBackgroundScene>
    {
        #region public constructors

        public LayeredBackgroundScene(string creativeFile, string creativeIdentifier, double width, double height) : this(creativeFile, creativeIdentifier)
        {
            Width = width;
            Height = height;
        }

        public LayeredBackgroundScene(string creativeFile, string creativeIdentifier) : this()
        {
            CreativeFile = creativeFile;
            CreativeIdentifier = creativeIdentifier;
        }

        #endregion public constructors

        #region private member variables

        string mCreativeFile = "";

        #endregion private member variables

        #region public constructors

        public LayeredBackgroundScene()
            : base()
        {
            // Set default member variable values
            Selectability = Selectability.NotSelectable;
            BackgroundColor = Color.White;
        }

        #endregion public constructors

        #region public members

        /// <summary>
        /// This is the background color to which output goes when edge extension does not produce output.
        /// </summary>
        public Color BackgroundColor
        {
            get;
            set;
        }

        /// <summary>
        /// If the CA does not match an established background creative in CMDB, the CI is passed as the SKU to product transform selection.
        /// </summary>
        public string CreativeIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// CreativeContent of an ILayeredBackgroundScene object.
        /// </summary>
        public string CreativeOwnerBOName
        {
            get;
            set;
        }

        /// <summary>
        /// CreativeContent of an ILayeredBackgroundScene object.
        /// </summary>
        public string CreativeCategory
        {
            get;
            set;
        }

        /// <summary>
        /// CreativeContent of an ILayeredBackgroundScene object.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// This is the path to the background image file.  If the call to the DIW library to open the file definition fails (does not exist), use the scene background color instead.
        /// </summary>
        public string CreativeFile
        {
            get
            {
                return (mCreativeFile);
            }
            set
            {
                if (string.Compare(mCreativeFile, value, true) != 0)
                {
                    mCreativeFile = value;
                    mReadOnlyAttributesInitialized = false;

                    // Initialize all the read only attributes
                    InitAttributes();
                }
            }
        }

        /// <summary>
        /// Background scene creatives may not use a mask to determine where the creative is applied.
        /// This property is only introduced to facilitate 2-3 pull template rendering.
        /// </summary>
        public string CreativeMaskFile
        {
            // getter allowed, since an overridden abstract property
            get
            {
                return null;
            }
            // setter not allowed
            set
            {
                throw (new NotSupportedException());
            }
        }

        public override ILayeredObject Clone()
        {
            return WeakClone();
        }

        public override double ComposedWidth
        {
            // Use a fake size since we don't want this creative to be centered and rotated like other layered objects.
            get
            {
                return 1.0;
            }

        }

        public override double ComposedHeight
        {
            // Use a fake size since we don't want this creative to be centered and rotated like other layered objects.
            get
            {
                return 1.0;
            }
        }

        public override double SourceWidth
        {
            get
            {
                return Width;
            }
        }

        public override double SourceHeight
        {
            get
            {
                return Height;
            }
        }

        public override ILayeredObject WeakClone()
        {
            LayeredBackgroundScene obj = new LayeredBackgroundScene(CreativeFile, CreativeIdentifier);
            WeakCloneMembers(obj);

            obj.CreativeOwnerBOName = this.CreativeOwnerBOName;
            obj.CreativeCategory = this.CreativeCategory;
            obj.Description = this.Description;
            
            obj.Height = this.Height;
            obj.Width = this.Width;
            obj.BackgroundColor = this.BackgroundColor;
            return obj;
        }

        public override double Width
        {
            get
            {
                return (mWidth);
            }
            set
            {
                mWidth = value;
            }
        }

        public override double Height
        {
            get
            {
                return (mHeight);
            }
            set
            {
                mHeight = value;
            }
        }

        /// <summary>
        /// Layered background scenes are assigned the bottom-most LayerGroup Id.
        /// This property may not be set.
        /// </summary>
        public override int LayerGroup
        {
            get
            {
                return 0;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override System.Drawing.Image GetImageForEditor(int editorMaxSize)
        {
            // BackgroundScene composing seems to choke on exclusions; ignore it.
            return this.GetImageForEditorConstrainedToMaxSize(editorMaxSize);
        }

        public override void IdentifyTransforms(Transforms.ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // Add an IImxCreativeBackgroundDefinition object to the transform list.  This will not change between renders.
            mXformNames = new string[] { "LayeredBackgroundScene" };
            base.IdentifyTransforms(xformList, sourceRes, editExclusions);
        }

        public override void InitTransforms(Transforms.ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // Bind attributes to transform members - static content.
            int transformCnt = xformList.Count;
            for (int i = 0; i < transformCnt; i++)
            {
                ITransform xform = xformList.At(i);
                try
                {
                    IMXDIWBGSCENECOMPOSEAGGLib.IImxCreativeBackgroundDefinition bgDefinition
                         = xform.Xform as IMXDIWBGSCENECOMPOSEAGGLib.IImxCreativeBackgroundDefinition;
                    if (bgDefinition != null)
                    {
                        bgDefinition.BackgroundPath = CreativeFile;
                        bgDefinition.BackgroundColorRed = BackgroundColor.R;
                        bgDefinition.BackgroundColorGreen = BackgroundColor.G;
                        bgDefinition.BackgroundColorBlue = BackgroundColor.B;

                        ((IMXDIWBGSCENECOMPOSEAGGLib.IImxBgSceneComposeAgg)bgDefinition).StatusOK();

                        // Size in the template takes precedence over size stored in the definition unless the size comes solely from the CDF.
                        if (bgDefinition.SourceType == IMXDIWBGSCENECOMPOSEAGGLib.ImxCreativeSourceType.ImxCreativeSourceConfig
                            || IMXDIWBGSCENECOMPOSEAGGLib.ImxCreativeSourceType.ImxCreativeSourceConfigWithTemplateSize == bgDefinition.SourceType)
                        {
                            bgDefinition.CreativeHeight = (int)Height;
                            bgDefinition.CreativeWidth = (int)Width;
                        }
                        else
                        {
                            Height = bgDefinition.CreativeHeight;
                            Width = bgDefinition.CreativeWidth;
                        }
                    }
                }
                finally
                {
                    xform.Release();
                    xform = null;
                }
            }

            base.InitTransforms(xformList, sourceRes, editExclusions);
        }

        /// <summary>
        /// Sets presentation resolution and preview resolution based on the image size of the transform being evaluated.
        /// </summary>
        /// <param name="xform"></param>
        protected override void InitConditionalAttributes(Transforms.ITransform xform)
        {
            bool transformCreated = false;
            try
            {
                // if this objects GetXForm() could not connect it will return null, but we know that we want this object
                // to have a size.
                if (xform == null)
                {
                    transformCreated = true;
                    xform = GetChain(ColorSpaceNames.Srgb8, ImageSize, null);
                }
            }
            finally
            {
                if (transformCreated && xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }
        }

        /// <summary>
        /// GetSummary() is used for debugging.  It returns a string containing a description
        /// of an object.
        /// </summary>
        /// <param name="indentCount">The number of characters to offset the text at the beginning 
        /// of each line.</param>
        /// <returns>String containing description of object</returns>
        public override string GetSummary(int indentCount)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.GetSummary(indentCount));

            string indentStr = "";
            if (indentCount > 0)
            {
                indentStr = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            // Indent class members
            indentStr += "    ";    // Indentations between nested classes

            // Add class members with descriptor
            sb.Append(indentStr);
            sb.Append("CreativeIdentifier = " + this.CreativeIdentifier + "\n");
            sb.Append(indentStr);
            sb.Append("CreativeFile = " + this.CreativeFile + "\n");
            sb.Append(indentStr);
            string colorString = BackgroundColor.R.ToString() + COLOR_SEPARATOR + BackgroundColor.G.ToString() + COLOR_SEPARATOR + BackgroundColor.B.ToString();
            sb.Append("BackgroundColor = " + colorString + "\n");
            return (sb.ToString());
        }

        public override object ConvertToROXObject(
            ROX.Order order,
            object relatedObj,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.ConversionCancelled;
                    return null;
                }

                if (this.CreativeFile == null || this.CreativeIdentifier == null)
                {
                    err = ConversionErrorType.RequiredElementMissing;
                    return null;
                }

                ROX.LayeredBackgroundScene objROXBackgroundScene = new ROX.LayeredBackgroundScene();

                objROXBackgroundScene.LayeredObject =
                    (ROX.LayeredObject)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);
                objROXBackgroundScene.CreativeFile = CreativeFile;

                objROXBackgroundScene.LayeredCreativeContent = new ROX.LayeredCreativeContent();
                objROXBackgroundScene.LayeredCreativeContent.CreativeIdentifier = CreativeIdentifier;
                objROXBackgroundScene.LayeredCreativeContent.CreativeOwnerBOName = CreativeOwnerBOName;
                objROXBackgroundScene.LayeredCreativeContent.CreativeCategory = CreativeCategory;
                objROXBackgroundScene.LayeredCreativeContent.Description = Description;
                               
                objROXBackgroundScene.Color = BackgroundColor.R.ToString() + COLOR_SEPARATOR + BackgroundColor.G.ToString() + COLOR_SEPARATOR + BackgroundColor.B.ToString();

                return objROXBackgroundScene;
            }
            catch (Exception exception)
            {
                Log.LogErr("Unexpected exception in LayeredBackgroundScene.ConvertToROXObject: {0}", exception.ToString());
                err = ConversionErrorType.ROXCreationError;
            }

            return null;
        }

        public override void DumpROXLabels()
        {
            base.DumpROXLabels();
        }


        private const string COLOR_SEPARATOR = ",";

        public void LoadFromROXObject(ROX.LayeredBackgroundScene roxLayeredObject, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            base.LoadFromROXObject(roxLayeredObject.LayeredObject, order, sessionData, tracker);

            CreativeFile = roxLayeredObject.CreativeFile;
            // Get Height and Width members from upstream layered object.  Upstream layered object supersedes these Height and Width members.
            Height = roxLayeredObject.LayeredObject.Height;
            Width = roxLayeredObject.LayeredObject.Width;

            if (!String.IsNullOrEmpty(roxLayeredObject.Color))
            {
                string[] colorValues = roxLayeredObject.Color.Split(new string[] { COLOR_SEPARATOR }, StringSplitOptions.None);
                if (colorValues.Length == 3)
                {
                    BackgroundColor = Color.FromArgb(Convert.ToInt32(colorValues[0]), Convert.ToInt32(colorValues[1]), Convert.ToInt32(colorValues[2]));
                }
                else
                {
                    Log.LogErr("LayeredBackgroundScene.LoadFromROXObject unable to retrieve background color");
                }
            }

            if (roxLayeredObject.LayeredCreativeContent == null)
            {
                throw new ROXFormatException("ROX.LayeredBackgroundScene", "ROX.CreativeContent");
            }
            else
            {
                CreativeIdentifier = roxLayeredObject.LayeredCreativeContent.CreativeIdentifier;
                CreativeOwnerBOName = roxLayeredObject.LayeredCreativeContent.CreativeOwnerBOName;
                CreativeCategory = roxLayeredObject.LayeredCreativeContent.CreativeCategory;
                Description = roxLayeredObject.LayeredCreativeContent.Description;
            }
        }

        /// <summary>
        /// The only thing we need to do for background scene AL objects is to add a row to 
        /// the CreativeContentCollection of OrderItemExtension.
        /// </summary>
        /// <param name="order"></param>
        /// <param name="product"></param>
        /// <param name="layeredObj"></param>
        /// <param name="check"></param>
        /// <param name="err"></param>
        public IBusinessObj AddLayeredObjectToOrder(IBusinessObj order, IBusinessObj product, IBusinessObj layeredObj, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.ConversionCancelled;
                    return null;
                }
                if (this.CreativeIdentifier == null)
                {
                    err = ConversionErrorType.RequiredElementMissing;
                    return null;
                }
                IRowCollectionWithMandatoryFields creativeContentCollection =
                    ((IRow)product).GetChild("CreativeContentCollection") as IRowCollectionWithMandatoryFields;
                IRow creativeContent = creativeContentCollection.AddRow(
                    new string[] { "CreativeIdentifier" },
                    new object[] { this.CreativeIdentifier });
                creativeContent["CreativeOwnerBOName"] = this.CreativeOwnerBOName;
                creativeContent["CreativeCategory"] = this.CreativeCategory;
                creativeContent["Description"] = this.Description;
                ((IBusinessObj)creativeContent).Update();
            }
            catch (Exception exception)
            {
                Log.LogErr("Unexpected exception in LayeredBackgroundScene.AddLayeredObjectToOrder: {0}", exception.ToString());
                err = ConversionErrorType.ROXCreationError;
            }

            return null;
        }
        #endregion public members

        #region Implementation of ICacheBOReferences
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            // Do nothing; this class doesn't hang on to BO references.
        }
        #endregion
    }
}
