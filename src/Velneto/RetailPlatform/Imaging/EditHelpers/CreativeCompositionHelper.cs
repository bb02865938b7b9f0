using System;
using System.Xml.Serialization;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using ROX;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using IMXRESSELECTOPERATIONCTRLLib;
using Velneto.RetailPlatform.ProductDefinitions;
using Velneto.RetailPlatform.BusinessObjects;
using IMXPRODUCTCTSCTRLLib;
using IMXIMAGECHAINHOLDERLib;
using System.Runtime.InteropServices;
using EpxCtsBorderInfo;
using IMXREORIENTOPERATIONCTRLLib;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Provides methods for applying a framing effect to an image
    /// </summary>
    [CLSCompliant(false), Serializable]
    public class CreativeCompositionHelper : BaseUserEditHelper, ICreativeCompositionEdit, ITextHoleCollection, IDoNotAllowThumbnailRes, IImageEditHelper3, ISetParameter
    {
		#region User-Configurable XML Configuration Tags

		/// <summary>
		/// Value of XML tag that controls which contribution transforms
		/// get included in the compose collection transform. MetaDataXforms
		/// should be a comma-delimited set of regular RP transform names
		/// that refer to member transforms in <xforms> nodes in the general
		/// RP.config XML structure.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="System.String"/>.
		/// </para>
		/// </remarks>
		/// <devdoc>
		/// <para>Default value = "MetaDataXforms"</para>
		/// <para>Affected by RetailPlatform.config file = yes</para>
		/// <para>Processing code configuration tag path = BORD_CreativeComposeSvc, CreativeComposeConfig.MetaDataXforms</para>
		/// </devdoc>
		private static string[] mMetaDataTransformNames = null;
		private static Lock mMetaDataTransformNamesLock = new Lock();

		#endregion User-Configurable XML Configuration Tags

		private static BOFactory mBOFactory = null;
		private static readonly Lock mBOFactoryLock = new Lock();

		#region Named Parameter String Constants

        /// <summary>
        /// Specifies a String containing a border product identifier to use
        /// </summary>
        public static readonly string parmProductIdentifier = "ProductIdentifier";
        /// <summary>
        /// Specifies the width of the image hole in the chosen border, in pixels
        /// </summary>
        public static readonly string parmImageHoleWidth = "ImageHoleWidth";
        /// <summary>
        /// Specifies the height of the image hole in the chosen border, in pixels
        /// </summary>
        public static readonly string parmImageHoleHeight = "ImageHoleHeight";
        /// <summary>
        /// Specifies the count of text holes provided for the chosen border
        /// </summary>
        public static readonly string parmTextHoleCount = "TextHoleCount";
        /// <summary>
        /// Specifies the zero-based index into the text hole integer array
        /// </summary>
        public static readonly string parmCurrTextHoleIndex = "CurrTextHoleIndex";
		/// <summary>
		/// Specifies the value of the current text hole (accessed using parmCurrTextHole)
		/// as a string value
		/// </summary>
		public static readonly string parmCurrTextHoleValue = "CurrTextHoleValue";
		/// <summary>
		/// Specifies a string that identifies a specific compose spec file name to use
		/// </summary>
		public static readonly string parmSpecFileName = "SpecFileName";

        #endregion
		#region Public, readonly constants that never change
        public static readonly string mXformCollectionName = "CC_CtsComposeCollection";			// Should probably not be changed

        public static readonly string mXformName = "CC_CtsCompose";								// If you change this, update your XML config files
		#endregion

		#region Persisted Member Variables

		private string mProductIdentifier;
		private string mSpecFileNameOverride = null;
		private string[] mTextHoleValues = null;
		private int mCurrTextHoleIndex = -1;

		#endregion Persisted Member Variables
		#region Transient member variables

		[NonSerialized]
		private string mRevertProductIdentifier = null;
		[NonSerialized]
		private string mRevertSpecFileNameOverride = null;
		[NonSerialized]
		private string[] mRevertTextHoleValues = null;
		[NonSerialized]
		private int mRevertCurrTextHoleIndex = -1;
		[NonSerialized]
		private bool mChanged = false;

		[NonSerialized]
		private string[] mTextHoleNames = null;
		[NonSerialized]
		private TransformCollection mComposeCollectionXform = null;
		[NonSerialized]
		private Roi mLastImageRoi = null;
		[NonSerialized]
		private EpxCtsBorderInfo.ImxOrientation mLastImageReorient;

		#endregion Transient member variables
		#region Constructors, Lifecycle, and Revert-to-Saved-State Support

        /// <summary>
		/// Construct a new CreativeCompositionHelper without initializing any member variables
		/// </summary>
        public CreativeCompositionHelper()
            : base("CreativeCompose")
        {
			// On first construction, read the list of meta data transforms
			// from RetailPlatform.config
			if (mMetaDataTransformNames == null)
			{
				lock (mMetaDataTransformNamesLock)
				{
					if (mMetaDataTransformNames == null)
					{
						string namesCsv = Cfg.GetString("CreativeComposeConfig", "MetaDataXforms", "");
						if (namesCsv == null || namesCsv.Length == 0)
						{
							mMetaDataTransformNames = new string[0];
						}
						else
						{
							mMetaDataTransformNames = namesCsv.Split(',');
						}
					}
				}
			}
        }

        /// <summary>
        /// Override from base class.
        /// </summary>
        /// <remarks>Implementors should typically override this to record values
        /// that may change while editing (which they'll need for reverting, later).
        /// </remarks>
        public override void BeginEdit(object transformList)
        {
			mChanged = false;
			mRevertProductIdentifier = mProductIdentifier;
			mRevertSpecFileNameOverride = mSpecFileNameOverride;
			mRevertTextHoleValues = mTextHoleValues;
			mRevertCurrTextHoleIndex = mCurrTextHoleIndex;
			// Deep copy of text values
			if (mRevertTextHoleValues != null)
			{
				mTextHoleValues = new string[mRevertTextHoleValues.Length];
				for (int i = 0; i < mTextHoleValues.Length; i++)
				{
					mTextHoleValues[i] = mRevertTextHoleValues[i];
				}
			}
			GetTransformsForEditing((ITransformList) transformList);
			base.BeginEdit(transformList);
        }
        /// <summary>
        /// Override from base class.
        /// </summary>
        /// <param name="bCommit">True to keep the changes that may have been made
        /// since the last CreativeCompositionHelper.BeginEdit call -- false to keep the settings that
        /// were in effect at that last CreativeCompositionHelper.BeginEdit call</param>
        /// <remarks>Implementors should override this to revert state, if the bCommit
        /// parameter is false</remarks>
		public override void EndEdit(bool bCommit)
		{
			base.EndEdit(bCommit);
			if (!bCommit && mChanged)
			{
				// Restore the original settings, write them to the transform collection,
				// and make sure we've released any references to those transforms
				mProductIdentifier = mRevertProductIdentifier;
				mSpecFileNameOverride = mRevertSpecFileNameOverride;
				mTextHoleValues = mRevertTextHoleValues;
				mCurrTextHoleIndex = mRevertCurrTextHoleIndex;
				mTextHoleNames = null;
				SetupComposition(mComposeCollectionXform);
			}
			mChanged = false;
			mRevertProductIdentifier = null;
			mRevertSpecFileNameOverride = null;
			mRevertTextHoleValues = null;
			mRevertCurrTextHoleIndex = -1;

			DiscardTransformReferences();
		}

		/// <summary>
		/// Release (via conventional COM-object reference management) any references
		/// we have to the transform objects in our collection transform
		/// </summary>
		/// <devdoc>--REUSE POSSIBILITY</devdoc>
		/// <returns>Called by:	<see cref="EndEdit"/></returns>
		/// <returns>Called by:	<see cref="GetTransformsForEditing"/></returns>
		/// <returns>Called by:	IDisposable.Dispose</returns>
		/// <returns>Called by:	Finalize</returns>
		public override void DiscardTransformReferences()
		{
			if (mComposeCollectionXform != null)
			{
				mComposeCollectionXform.Release();
				mComposeCollectionXform = null;
			}
		}

		/// <summary>
		/// Overriden to save references to the specific transforms from the chain
		/// that need to be edited
		/// </summary>
		/// <devdoc>
		/// <para>Called by:	<see cref="BeginEdit"/></para>
		/// </devdoc>
		public override void GetTransformsForEditing(ITransformList transformList)
		{
			DiscardTransformReferences();

			if (transformList != null)
			{
				mComposeCollectionXform = (TransformCollection) transformList[mXformCollectionName];
			}
		}


        #endregion Constructors, Lifecycle, and Revert-to-Saved-State Support

		#region Rendering Support

        /// <summary>
        /// Override from base class
        /// </summary>
        /// <remarks>The base class method always returns false -- we need to tell our callers
        /// when our behavior has changed, so that this edit helper can dirty an image
        /// whenever a client calls
        /// ApplyCreativeCompositionToImage or RemoveCreativeCompositionFromImage.</remarks>
        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                {
                    return false;
                }

                return mChanged;
            }
        }

		#endregion

		#region Basic Support for Debugging

		/// <summary>
		/// Format a complete internal state summary of this edit helper into a string,
		/// including the complete state of the embedded transform collection
		/// </summary>
		/// <param name="indentCount">Number of spaces in the left margin for each line</param>
		/// <returns>String containing the complete summary</returns>
		/// <devdoc>
		/// <para>Called by:	<see cref="BaseUserEditHelper.DumpSummary"/></para>
		/// <para>Called by:	<see cref="IImageEditHelper2.GetSummary"/></para>
		/// </devdoc>
		public override string GetSummary(int indentCount)
		{
			string indent = "";
			if (indentCount > 0)
			{
				indent = string.Format("{0," + indentCount + "}", "");
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(indent);
			sb.Append("CreativeCompositionHelper\n");
			sb.Append(base.GetSummary(indentCount + 4));
			indent += "    ";

			sb.Append("\n");
			sb.Append(indent);
			sb.Append("ProductIdentifier = ");
			if (mProductIdentifier != null)
			{
				sb.Append("\"");
				sb.Append(mProductIdentifier);
				sb.Append("\"");
			}
			else
			{
				sb.Append("null");
			}

			sb.Append("\n");
			sb.Append(indent);
			sb.Append("SpecFileNameOverride = ");
			if (mSpecFileNameOverride != null)
			{
				sb.Append("\"");
				sb.Append(mSpecFileNameOverride);
				sb.Append("\"");
			}
			else
			{
				sb.Append("null");
			}

			sb.Append("\n");
			sb.Append(indent);
			sb.Append("TextHoleNames = ");
			if (mTextHoleNames != null)
			{
				sb.Append("\n");
				sb.Append(indent);
				sb.Append("{");
				for (int i = 0; i < mTextHoleNames.Length; i++)
				{
					sb.Append("\n");
					sb.Append(indent);
					sb.Append("    ");
					if (mTextHoleNames[i] != null)
					{
						sb.Append("\"");
						sb.Append(mTextHoleNames[i]);
						sb.Append("\"");
					}
					else
					{
						sb.Append("null");
					}
				}
				sb.Append("\n");
				sb.Append(indent);
				sb.Append("}");
			}
			else
			{
				sb.Append("null");
			}

			sb.Append("\n");
			sb.Append(indent);
			sb.Append("TextHoleValues = ");
			if (mTextHoleValues != null)
			{
				sb.Append("\n");
				sb.Append(indent);
				sb.Append("{");
				for (int i = 0; i < mTextHoleValues.Length; i++)
				{
					sb.Append("\n");
					sb.Append(indent);
					sb.Append("    ");
					if (mTextHoleValues[i] != null)
					{
						sb.Append("\"");
						sb.Append(mTextHoleValues[i]);
						sb.Append("\"");
					}
					else
					{
						sb.Append("null");
					}
				}
				sb.Append("\n");
				sb.Append(indent);
				sb.Append("}");
			}
			else
			{
				sb.Append("null");
			}

			sb.Append("\n");
			sb.Append(indent);
			sb.Append("CurrTextHoleIndex = ");
			sb.Append(mCurrTextHoleIndex.ToString());


			if (AreModifying)
			{
				sb.Append("\n");
				sb.Append(indent);
				sb.Append("bChanged = ");
				sb.Append(mChanged.ToString());
				sb.Append("\n");
				sb.Append(indent);
				sb.Append("RevertProductIdentifier = ");
				if (mRevertProductIdentifier != null)
				{
					sb.Append("\"");
					sb.Append(mRevertProductIdentifier);
					sb.Append("\"");
				}
				else
				{
					sb.Append("null");
				}

				sb.Append("\n");
				sb.Append(indent);
				sb.Append("RevertSpecFileNameOverride = ");
				if (mRevertSpecFileNameOverride != null)
				{
					sb.Append("\"");
					sb.Append(mRevertSpecFileNameOverride);
					sb.Append("\"");
				}
				else
				{
					sb.Append("null");
				}

				sb.Append("\n");
				sb.Append(indent);
				sb.Append("RevertTextHoleValues = ");
				if (mRevertTextHoleValues != null)
				{
					sb.Append("\n");
					sb.Append(indent);
					sb.Append("{");
					for (int i = 0; i < mRevertTextHoleValues.Length; i++)
					{
						sb.Append("\n");
						sb.Append(indent);
						sb.Append("    ");
						if (mRevertTextHoleValues[i] != null)
						{
							sb.Append("\"");
							sb.Append(mRevertTextHoleValues[i]);
							sb.Append("\"");
						}
						else
						{
							sb.Append("null");
						}
					}
					sb.Append("\n");
					sb.Append(indent);
					sb.Append("}");
				}
				else
				{
					sb.Append("null");
				}

				sb.Append("\n");
				sb.Append(indent);
				sb.Append("RevertTextHoleIndex = ");
				sb.Append(mRevertCurrTextHoleIndex.ToString());


				sb.Append("\n");
				sb.Append(indent);
				sb.Append("ComposeCollectionXform = ");
				if (mComposeCollectionXform != null)
				{
					sb.Append("\n");
					sb.Append(indent);
					sb.Append("{");
					for (int i = 0; i < mComposeCollectionXform.Count; i++)
					{
						sb.Append("\n");
						sb.Append(indent);
						sb.Append("    ");

						ITransform trans = null;
						try
						{
							trans = mComposeCollectionXform[i];
							if (trans == null)
							{
								sb.Append("null");
							}
							else
							{
								sb.Append(trans.Label);
								IImxProductCts proser = trans.Xform as IImxProductCts;
								if (proser != null)
								{
									sb.Append(" { Filename=");
									string filename = proser.Filename;
									if (filename != null)
									{
										sb.Append("\"");
										sb.Append(filename);
										sb.Append("\"");
									}
									else
									{
										sb.Append("null");
									}
									sb.Append(" }");
								}
							}
						}
						finally
						{
							if (trans != null)
							{
								trans.Release();
								trans = null;
							}
						}
					}
					sb.Append("\n");
					sb.Append(indent);
					sb.Append("}");
				}
				else
				{
					sb.Append("null");
				}
			}

			return sb.ToString();
		}

		#endregion Basic Support for Debugging

		#region Getting/Setting Private Parameters via the Standard IEditParameters Interface

		/// <summary>
		/// Read the value of a string-valued parameter in this edit helper
		/// </summary>
		/// <param name="parmName">Name of the parameter to read</param>
		/// <returns>The current string value for the parameter</returns>
		/// <remarks>
		/// <para>
		/// This method is implemented by derived classes that maintain state
		/// representable using string-valued parameters via the IEditParameters interface.
		/// </para>
		/// <para>
		/// The name of the parameter must always be one of the parmXXXXXXXXX constant strings
		/// defined by the edit helper class.
		/// </para>
		/// </remarks>
		public override string ReadNamedStringParameter(string parmName)
		{
			if (parmName == parmProductIdentifier)
			{
				return ProductIdentifier;
			}
			else if (parmName == parmSpecFileName)
			{
				return SpecFileName;
			}
			else if (parmName == parmCurrTextHoleValue)
			{
				// Requires that CurrTextHoleIndex has been set
				if (mCurrTextHoleIndex >= 0)
				{
					return GetTextHoleValue(mCurrTextHoleIndex);
				}
				else
				{
					throw new Exception("You must set parameter \"" + parmCurrTextHoleIndex + "\"" +
						" before trying to read parameter \"" + parmName + "\"");
				}
			}
			else
			{
				throw new ArgumentException("CreativeCompositionHelper.ReadNamedStringParameter did not" +
					" recognize parameter name \"" +
					parmName + "\"", "parmName");
			}
		}

		/// <summary>
		/// Set the value of a string-valued parameter in this edit helper
		/// </summary>
		/// <param name="parmName">Name of the parameter to set</param>
		/// <param name="parmValue">String containing its new value</param>
		/// <remarks>
		/// <para>
		/// This method is implemented by derived classes that maintain state
		/// representable using string-valued parameters via the IEditParameters interface.
		/// </para>
		/// <para>
		/// The name of the parameter must always be one of the parmXXXXXXXXX constant strings
		/// defined by the edit helper class.
		/// </para>
		/// </remarks>
		public override void WriteNamedStringParameter(string parmName, string parmValue)
		{
			if (!AreModifying)
			{
				throw new Exception("CreativeCompositionHelper.WriteNamedStringParameter(\"" +
					parmName + "\",...) called when the helper is not actively being edited" +
					" -- you must first call one of the forms of BeginEdit against the" +
					" ImageEdits or ProductEdits object that owns this helper");
			}

			if (parmName == parmProductIdentifier)
			{
				ProductIdentifier = parmValue;
			}
			else if (parmName == parmSpecFileName)
			{
				SpecFileName = parmValue;
			}
			else if (parmName == parmCurrTextHoleValue)
			{
				// Requires that CurrTextHoleIndex has been set
				if (mCurrTextHoleIndex >= 0)
				{
					SetTextHoleValue(mCurrTextHoleIndex, parmValue);
				}
				else
				{
					throw new Exception("You must set parameter \"" + parmCurrTextHoleIndex + "\"" +
						" before trying to set parameter \"" + parmName + "\"");
				}
			}
			else
			{
				throw new ArgumentException("CreativeCompositionHelper.WriteNamedStringParameter did not" +
					" recognize parameter name \"" +
					parmName + "\"", "parmName");
			}
		}

		/// <summary>
		/// Read the value of a double-valued parameter in this edit helper
		/// </summary>
		/// <param name="parmName">Name of the parameter to read</param>
		/// <returns>The current double value for the parameter</returns>
		/// <remarks>
		/// <para>
		/// This method is implemented by derived classes that maintain state
		/// representable using double-valued parameters via the IEditParameters interface.
		/// </para>
		/// <para>
		/// The name of the parameter must always be one of the parmXXXXXXXXX constant strings
		/// defined by the edit helper class.
		/// </para>
		/// </remarks>
		public override double ReadNamedDoubleParameter(string parmName)
		{
			if (parmName == parmImageHoleWidth)
			{
				return ImageHoleWidth;
			}
			else if (parmName == parmImageHoleHeight)
			{
				return ImageHoleHeight;
			}
			else
			{
				throw new ArgumentException("CreativeCompositionHelper.ReadNamedDoubleParameter did not" +
					" recognize parameter name \"" +
					parmName + "\"", "parmName");
			}
		}

		/// <summary>
		/// Read the value of an integer-valued parameter in this edit helper
		/// </summary>
		/// <param name="parmName">Name of the parameter to read</param>
		/// <returns>The current integer value for the parameter</returns>
		/// <remarks>
		/// <para>
		/// This method is implemented by derived classes that maintain state
		/// representable using integer-valued parameters via the IEditParameters interface.
		/// </para>
		/// <para>
		/// The name of the parameter must always be one of the parmXXXXXXXXX constant strings
		/// defined by the edit helper class.
		/// </para>
		/// </remarks>
		public override int ReadNamedIntParameter(string parmName)
		{
			if (parmName == parmTextHoleCount)
			{
				return TextHoleCount;
			}
			else if (parmName == parmCurrTextHoleIndex)
			{
				return mCurrTextHoleIndex;
			}
			else
			{
				throw new ArgumentException("CreativeCompositionHelper.ReadNamedIntParameter did not" +
					" recognize parameter name \"" +
					parmName + "\"", "parmName");
			}
		}

		/// <summary>
		/// Set the value of an integer-valued parameter in this edit helper
		/// </summary>
		/// <param name="parmName">Name of the parameter to set</param>
		/// <param name="parmValue">The new integer value for the parameter</param>
		/// <remarks>
		/// <para>
		/// This method is implemented by derived classes that maintain state
		/// representable using integer-valued parameters via the IEditParameters interface.
		/// </para>
		/// <para>
		/// The name of the parameter must always be one of the parmXXXXXXXXX constant strings
		/// defined by the edit helper class.
		/// </para>
		/// </remarks>
		public override void WriteNamedIntParameter(string parmName, int parmValue)
		{
			if (!AreModifying)
			{
				throw new Exception("CreativeCompositionHelper.WriteNamedIntParameter(\"" +
					parmName + "\",...) called when the helper is not actively being edited" +
					" -- you must first call one of the forms of BeginEdit against the" +
					" ImageEdits or ProductEdits object that owns this helper");
			}

			if (parmName == parmCurrTextHoleIndex)
			{
				if (parmValue < 0)
				{
					throw new Exception("Negative value " + parmValue.ToString() + " passed to" +
						" CreativeCompositionHelper.WriteNamedIntParameter(\"" + parmName + "\",...)");
				}

				if (parmValue >= TextHoleCount)
				{
					throw new Exception("Invalid value " + parmValue.ToString() + " passed to" +
						" CreativeCompositionHelper.WriteNamedIntParameter(\"" + parmName + "\",...)" +
						" -- current text hole count is " + TextHoleCount.ToString());
				}

				mCurrTextHoleIndex = parmValue;
			}
			else
			{
				// Bad parameter name
				throw new ArgumentException("CreativeCompositionHelper.WriteNamedIntParameter did not" +
					" recognize parameter name \"" +
					parmName + "\"", "parmName");
			}
		}

		/// <summary>
		/// Return the complete set of parameters that are accessible via the generic
		/// IEditParameters interface for a CreativeCompositionHelper
		/// </summary>
		public override EditParameterDescription[] Parameters
		{
			get
			{
				EditParameterDescription[] parms = new EditParameterDescription[]
				{
					// NOTE:  Must keep this description array in sync with the parameter names above!
					new EditParameterDescription(parmProductIdentifier, typeof(string), false),
					new EditParameterDescription(parmImageHoleWidth, typeof(double), true),
					new EditParameterDescription(parmImageHoleHeight, typeof(double), true),
					new EditParameterDescription(parmTextHoleCount, typeof(int), true),
					new EditParameterDescription(parmCurrTextHoleIndex, typeof(int), false),
					new EditParameterDescription(parmCurrTextHoleValue, typeof(string), false),
					new EditParameterDescription(parmSpecFileName, typeof(string), false)
				};
				return parms;
			}
		}

		#endregion Getting/Setting Private Parameters via the Standard IEditParameters Interface

		#region ISetupWithSelectedTransforms Members

        /// <summary>
        /// Implemented to initialize state when a transform is first selected
        /// from the collection.
        /// </summary>
        /// <param name="xformList">The xform collection passed in by the client, which contains
        /// the transform that has been selected</param>
        /// <param name="sourceRes">The resolution of images to which the selected transform
        /// will be applied</param>
        /// <param name="editExclusions">Comma-delimited list of "tags" of edits that are to
        /// be excluded from editing when the client is choosing a transform</param>
        /// <remarks>Implementors should initialize any Transform member variables to null
        /// before emerging from this method.</remarks>
		public override void IdentifyTransforms(ITransformList xformList,
			ImageSize sourceRes, string editExclusions)
		{
			// Honor the editExclusions string
			if (CSV.Contains(editExclusions, Name))
			{
				return;
			}

			// Setup member variables that need setting on a new transform selection
			TransformCollection coll = null;
			try
			{
				coll = (TransformCollection)xformList[mXformCollectionName];
				SetupComposition(coll);
			}
			finally
			{
				if (coll != null)
				{
					coll.Release();
					coll = null;
				}
			}
		}

        /// <summary>
        /// Implemented to initialize state whenever a new image source is attached to the collection
        /// </summary>
        /// <param name="xformList">The xform collection supplied by the client, which contains the
        ///  transform to be checked for association with this xform edit helper</param>
        /// <param name="sourceRes">The resolution of images to which the selected transform will be applied</param>
        /// <param name="editExclusions">Comma-delimited list of "tags" of edits that should
        /// be excluded from editing when the client is choosing a transform</param>
		public override void InitTransforms(ITransformList xformList,
			ImageSize sourceRes, string editExclusions)
		{
			// Not needed
		}

		#endregion ISetupWithSelectedTransforms Members

		#region ICloneable Members

		/// <summary>
        /// Create a new CreativeCompositionHelper that is an independent duplicate of this one
		/// </summary>
		/// <devdoc>
		/// <para>Called by:	<see cref="ICloneable.Clone()"/></para>
		/// </devdoc>
		public override object Clone()
		{
			CreativeCompositionHelper helper = new CreativeCompositionHelper();
			CloneBaseMembers(helper);
			helper.mProductIdentifier = mProductIdentifier;
			helper.mSpecFileNameOverride = mSpecFileNameOverride;
			helper.mCurrTextHoleIndex = mCurrTextHoleIndex;

			// Perform deep copy of the text hole values
			helper.mTextHoleValues = null;
			if (mTextHoleValues != null)
			{
				helper.mTextHoleValues = (string[]) mTextHoleValues.Clone();
			}

			return helper;
		}

		#endregion ICloneable Members

		#region ICreativeCompositionEdit Members & Associated Fields

		#region ProductIdentifier Property

        /// <summary>
        /// Specify the product identifier for the border image to use
        /// </summary>
        /// <remarks>
        ///  This property must be set before any other edits are made.  Each time
        /// a new product identifier is set, all text hole text is discarded, because
        /// it is assumed each product will have a different set of text holes.
        /// </remarks>
        public string ProductIdentifier
        {
            get {return mProductIdentifier;}
            set
            {
                if (!AreModifying)
                {
                    throw new Exception("You cannot set the value of " +
						"CreativeCompositionHelper.ProductIdentifier when the helper is not active within" +
						" the current edit cycle -- you must first call one of the" +
						" forms of BeginEdit against the ImageEdits or ProductEdits object" +
						" that owns this helper");
                }

				// Check for validity
				int textHoleCount = GetConsumerTextHoleCount(value);
				mChanged = true;

				mProductIdentifier = value;
				mSpecFileNameOverride = null;
				mTextHoleValues = null;
				mTextHoleNames = null;
				mCurrTextHoleIndex = -1;
				
				// fill the variable array with null in TextHoleValues array
				// else in Tool it throws exception while saving the product
				if (textHoleCount > 0)
				{
					mTextHoleValues = new string[textHoleCount];
				}
				
				SetupComposition(mComposeCollectionXform);
            }
        }

		#endregion

		#region SpecFileName Property

        /// <summary>
		/// Specify a compose spec file name that is not based on ProductIdentifier
		/// </summary>
		/// <devdoc>
		/// <para>
		/// Note that when SpecFileName is set, that takes precedence over
		/// any prior or subsequently-set ProductIdentifier.
		/// </para>
		/// <para>
		/// Also, ProductIdentifier is cleared/discarded any time SpecFileName
		/// is set.
		/// </para>
		/// </devdoc>
		public string SpecFileName
		{
			get {return mSpecFileNameOverride;}
			set
			{
				if (!AreModifying)
				{
					throw new Exception("You cannot set the value of " +
						"CreativeCompositionHelper.SpecFileName when the helper is not active within" +
						" the current edit cycle -- you must first call one of the" +
						" forms of BeginEdit against the ImageEdits or ProductEdits object" +
						" that owns this helper");
				}

				// Check for validity
				int textHoleCount = GetConsumerTextHoleCount(value);
				
				mChanged = true;
				mSpecFileNameOverride = value;
				mProductIdentifier = null;
				mTextHoleValues = null;
				mTextHoleNames = null;
				mCurrTextHoleIndex = -1;
				
				// fill the variable array with null in TextHoleValues array
				// else in Tool it throws exception while saving the product
				if (textHoleCount > 0)
				{
					mTextHoleValues = new string[textHoleCount];
				}

				SetupComposition(mComposeCollectionXform);
			}
		}


		#endregion SpecFileName Property
		#region ImageHoleWidth & ImageHoleHeight Properties

        /// <summary>
        /// Get the required width of an image hole for the current product, if any
        /// </summary>
        public double ImageHoleWidth
        {
            get
			{
				object prop = GetProductInfoProperty(mProductIdentifier, mSpecFileNameOverride, "mainholewidth");
				if (prop == null)
				{
					return 0;
				}
				return (double) prop;
			}
        }

        /// <summary>
        /// Get the required height of an image hole for the current product, if any
        /// </summary>
        public double ImageHoleHeight
        {
            get
			{
				object prop = GetProductInfoProperty(mProductIdentifier, mSpecFileNameOverride, "mainholeheight");
				if (prop == null)
				{
					return 0;
				}
				return (double) prop;
			}
        }

		#endregion

		#region PreviewBorder & ImageHoleRegion Properties

        /// <summary>
        /// Get a preview image for the current configured state of the helper
        /// </summary>
        /// <param name="maxWidth">Maximum desired width of resulting image</param>
        /// <param name="maxHeight">Maximum desired height of resulting image</param>
        /// <returns>Program-owned image that provides a rough preview of the border</returns>
        public Image GetPreviewBorder(int maxWidth, int maxHeight)
        {
			// Take the curent ProductIdentifier and find out the CTS filename to use
			if (mProductIdentifier == null || mProductIdentifier.Length == 0)
			{
				throw new Exception("You must set the ProductIdentifier to a non-null," +
					" non-empty value before calling GetPreviewBorder");
			}

			object prop = GetProductInfoProperty(mProductIdentifier, mSpecFileNameOverride, "specfilename");
			if (prop == null)
			{
				throw new Exception("Could not get name of CTS filename for product with" +
					" productidentifier = \"" + mProductIdentifier + "\"");
			}
			string cts = PathAccessor.Qualify((string) prop);

			// Instantiate an EPX object that can load a CTS and return information about
			// the image hole region in that border, and the drawing-rectangle of the CTS itself.
			// (The image hole region will often be smaller than the CTS because text holes often
			// require more border area than image holes).
			EpxCtsBorderInfo.IEpxCtsBorderInfo inf = new EpxCtsBorderInfo.CEpxCtsBorderInfoClass();

			object cts1stFrame = null;
			int orientedCtsWidth = 0, orientedCtsHeight = 0;
			double ctsImgHoleX = 0, ctsImgHoleY = 0, ctsImgHoleW = 0, ctsImgHoleH = 0;
			inf.GetBorderInfo(cts, 0, maxWidth, maxHeight,
				ref cts1stFrame, ref orientedCtsWidth, ref orientedCtsHeight,
				ref ctsImgHoleX, ref ctsImgHoleY, ref ctsImgHoleW, ref ctsImgHoleH, ref mLastImageReorient);
			mLastImageRoi = new Roi(ctsImgHoleX, ctsImgHoleY, ctsImgHoleW, ctsImgHoleH);

			Bitmap bmp = new Bitmap(orientedCtsWidth, orientedCtsHeight,
				System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			System.Drawing.Imaging.BitmapData bmpDat = bmp.LockBits(new Rectangle(0, 0, orientedCtsWidth, orientedCtsHeight),
				System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			inf.CopyBits((int) bmpDat.Scan0, bmpDat.Stride);
			bmp.UnlockBits(bmpDat);

			// Release EPX-related COM objects we have references to
			while (Marshal.ReleaseComObject(cts1stFrame) > 0) ;
			while (Marshal.ReleaseComObject(inf) > 0) ;

			return bmp;
        }

        /// <summary>
        /// Gets the bounding region within the preview border, in preview pixels,
        /// that marks the clipping area for the image that the
        /// portrait frame will be applied to.
        /// </summary>
        /// <remarks>This member is active only after you call GetPreviewBorder</remarks>
        public Roi ImageHoleRegion
        {
			get {return mLastImageRoi;}
        }

        /// <summary>
        /// Gets the relative rotation value of the current image hole region relative
        /// to the orientation of the region passed to the most recent call to GetPreviewBorder
        /// </summary>
		/// <remarks>This member is active only after you call GetPreviewBorder</remarks>
        public IMXREORIENTOPERATIONCTRLLib.ImxOrientation ImageReorient
        {
            get {return (IMXREORIENTOPERATIONCTRLLib.ImxOrientation) mLastImageReorient;}
        }
		#endregion

		#region Get/Set Consumer-Definable Text Hole Property

        #region TextHoleCount read-only property
        /// <summary>
        /// Get the number of consumer-definable holes available in the current portrait frame
         /// </summary>
        public int TextHoleCount
        {
            get
			{
				if (mTextHoleValues == null)
				{
					return 0;
				}
				else
				{
					return mTextHoleValues.Length;
				}
			}
        }

        #endregion

        #region GetTextHoleValue

        /// <summary>
        /// Gets the current value of the specified consumer-definable text hole for the current frame
        /// </summary>
        /// <param name="index">Zero-relative index into the range returned by TextHoleCount</param>
        /// <returns>A string containing the value that will go into the designated text hole</returns>
        public string GetTextHoleValue(int index)
        {
			if (mTextHoleValues == null)
			{
				return "";
			}

			if (index < 0 || index >= mTextHoleValues.Length)
			{
				return "";
			}

			string val = mTextHoleValues[index];
			if (val == null)
			{
				return "";
			}

			return val;

        }

        #endregion

        #region SetTextHoleValue

        /// <summary>
        /// Changes the value of the specified consumer-definable text hole for the current border
        /// </summary>
        /// <param name="index">Zero-relative index into the range returned by TextHoleCount</param>
        /// <param name="text">String containing the value to put into the designated text hole</param>
        public void SetTextHoleValue(int index, string text)
        {
			if (!AreModifying)
			{
				throw new Exception("You cannot call" +
					" CreativeCompositionHelper.SetTextHoleValue when the helper is not active within" +
					" the current edit cycle -- you must first call one of the" +
					" forms of BeginEdit against the ImageEdits or ProductEdits object" +
					" that owns this helper");
			}

			if (mTextHoleValues == null || mTextHoleValues.Length == 0)
			{
				throw new Exception("In CreativeCompositionHelper.SetTextHolerValue," +
					" the current border product does not define any consumer-definable text holes");
			}

			if (index < 0)
			{
				throw new Exception("Negative index value " + index +
					" passed to CreativeCompositionHelper.SetTextHolerValue");
			}

			if (index >= TextHoleCount)
			{
				throw new Exception("Invalid index value " + index +
					" passed to CreativeCompositionHelper.SetTextHolerValue" +
					" (text hole count for current border is " + TextHoleCount.ToString() + ")");
			}

			mChanged = true;
			mTextHoleValues[index] = text;
			UpdateTextHoleValueInComposeTransform(index);
        }

        #endregion

        #region TextHoleNames, TextHolePrompts, & TextHolUINames properties

		/// <summary>
		/// Get an array of strings containing the "TextHoleName" property for each of the
		/// approprate rows in TextHoleToProductXRefCollection for the current border
		/// product identifier
		/// </summary>
		public string[] TextHoleNames
		{
			get
			{
				if (mTextHoleNames == null)
				{
					mTextHoleNames = GetConsumerTextHoleInfo("textholename");
				}

				// Return a copy, not the original type string[]
				return (string[]) mTextHoleNames.Clone();
			}
		}

		/// <summary>
		/// Get an array of strings containing the "Prompt" property for each of the
		/// approprate rows in TextHoleToProductXRefCollection for the current border
		/// product identifier
		/// </summary>
		public string[] TextHolePrompts
		{
			get
			{
				string[] prompts = GetConsumerTextHoleInfo("prompt");
				return prompts;
			}
		}

		/// <summary>
		/// Get an array of strings containing the "UIName" property for each of the
		/// approprate rows in TextHoleToProductXRefCollection for the current border
		/// product identifier
		/// </summary>
		public string[] TextHoleUINames
		{
			get
			{
				string[] uiNames = GetConsumerTextHoleInfo("uiname");
				return uiNames;
			}
		}

		#endregion TextHoleNames! properties

		#endregion Text Hole Properties

		#endregion

		#region IDoNotAllowThumbnailRes Members

		/// <summary>
		/// Always true -- a creative composition must never be rendered at thumbnail resolution
		/// </summary>
		public bool DoNotAllowThumbnailRes
		{
			get
			{
				return true;
			}
		}

		#endregion IDoNotAllowThumbnailRes Members

		#region Private Impl Routines

		#region SetupComposition
		/// <summary>
		/// Establish the set of transforms that should be in the transform collection
		/// based on the user-selected border and text hole settings.
		/// </summary>
		/// <param name="collection">The transform collection</param>
		/// <devdoc>
		/// <para>
		/// Is a NOP if the collection is unknown (null).
		/// </para>
		/// <para>
		/// Note that this method always ends with a composition referencing
		/// just one main BG border CTS.  It does not yet have support for more
		/// than one main CTS for a given product.
		/// </para>
		/// </devdoc>
		/// <returns>Called by:	<see cref="EndEdit"/></returns>
		private void SetupComposition(TransformCollection collection)
		{
			if (collection == null)
			{
				return;
			}

			// First clear out any transforms in the collection
			while (collection.Count > 0)
			{
				collection.RemoveAt(collection.Count-1);
			}

			if ((mSpecFileNameOverride != null && mSpecFileNameOverride.Length > 0) ||
				(mProductIdentifier != null && mProductIdentifier.Length > 0))
			{
				// We want a fully-initialized CTS AFTER the names have been setup,
				// since the size of the text holes in the CTS will have been determined,
				// and the CTS may need to acquire a different set of BG images based
				// on value(s) we select and populated into text holes in the compose spec

				// Request a new CTS transform by the standard name of that xform
				ITransform trans = null;
				try
				{
					trans = TransformPool.CheckOut(mXformName);
					if (trans == null)
					{
						throw new Exception("Null returned by TransformPool.CheckOut(\"" +
							mXformName + "\")");
					}

					ProductCtsTransform ctsTransform = (ProductCtsTransform) trans;
					if (mSpecFileNameOverride != null && mSpecFileNameOverride.Length > 0)
					{
						ctsTransform.CtsFile = mSpecFileNameOverride;
					}
					else if (mProductIdentifier != null && mProductIdentifier.Length > 0)
					{
						ctsTransform.ProductIdentifier = mProductIdentifier;
					}

					// Make sure text holes have been initialized
					SetTextHoleValues(ctsTransform);

					collection.Add(trans);
				}
				finally
				{
					if (trans != null)
					{
						trans.Release();
						trans = null;
					}
				}

				// Add meta-data transform traits (only used during output reproduction,
				// normally)
				if (mMetaDataTransformNames != null)
				{
					for (int i = 0; i < mMetaDataTransformNames.Length; i++)
					{
						if (mMetaDataTransformNames[i] != null && mMetaDataTransformNames[i].Length > 0)
						{
							try
							{
								trans = TransformPool.CheckOut(mMetaDataTransformNames[i]);
								if (trans == null)
								{
									throw new Exception("Null returned by TransformPool.CheckOut(\"" +
										mMetaDataTransformNames[i] + "\")");
								}
								collection.Add(trans);
							}
							finally
							{
								if (trans != null)
								{
									trans.Release();
									trans = null;
								}
							}
						}
					}
				}
			}
		}
		#endregion SetupComposition

		#region SetTextHoleValues
		/// <summary>
		/// Loop through our array of text hole values, asking the CTS transform
		/// to set them on the IImxTextOperation object it uses
		/// </summary>
		/// <param name="cts">A CTS transform</param>
		/// <devdoc>
		/// <para>
		/// Has no effect if our array of text hole values is null.
		/// </para>
		/// </devdoc>
		/// <returns>Called by:	<see cref="SetupComposition"/></returns>
		private void SetTextHoleValues(ProductCtsTransform cts)
		{
			if (mTextHoleValues == null)
			{
				return;
			}

			// Make sure we've cached a list of text hole names
			// (The cached list is cleared any time product identifier is changed)
			if (mTextHoleNames == null)
			{
				mTextHoleNames = GetConsumerTextHoleInfo("textholename");
			}

			// Performing this check protects against class contract violations
			if (mTextHoleValues.Length != mTextHoleNames.Length)
			{
				throw new Exception("In CreativeCompositionHelper.SetTextHoleValues for border with" +
					" productidentifier = \"" + mProductIdentifier + "\", the array of text hole" +
					" values has " + mTextHoleValues.Length.ToString() +
					" entries, while the array of text hole names has " + mTextHoleNames.Length.ToString() +
					" entries -- is the ProductInfo count of consumer text holes consistent with the" +
					" number of consumer text holes in TextHoleToProductXref for this border?");
			}

			// Place each text hole into the CTS transform
			for (int i = 0; i < mTextHoleValues.Length; i++)
			{
				string text = mTextHoleValues[i];
				if (text == null)
				{
					// Substitute a zero-length string
					text = "";
				}
				cts.SetInputText(mTextHoleNames[i], text);
			}
		}
		#endregion SetTextHoleValues

		/// <summary>
		/// Set the value of one of the text holes in the compose at runtime
		/// (once a chain item is in use, or when it's being edited)
		/// </summary>
		/// <param name="index">Zero-relative index of the text hole to update</param>
		private void UpdateTextHoleValueInComposeTransform(int index)
		{
			// Check for null compose collection
			if ( mComposeCollectionXform == null )
			{
				return;
			}

			// Having an empty collection indicates no border has been selected yet,
			// so we don't need to worry about keeping the text values in sync
			if (mComposeCollectionXform.Count == 0)
			{
				return;
			}

			// Make sure we've cached a list of text hole names
			// (The cached list is cleared any time product identifier is changed)
			if (mTextHoleNames == null)
			{
				mTextHoleNames = GetConsumerTextHoleInfo("textholename");
			}

			if (mTextHoleNames.Length <= index)
			{
				throw new Exception("In CreativeCompositionHelper.UpdateTextHoleValue(" +
					index.ToString() + "), the specified index is invalid for the text" +
					" hole name array (which contains " + mTextHoleNames.Length.ToString() +
					" elements)");

			}

			// Find the ProductCtsTransform within the transform collection we're maintaining
			ITransform trans = null;
			try
			{
				trans = mComposeCollectionXform[0];
				ProductCtsTransform cts = (ProductCtsTransform) trans;

				string text = mTextHoleValues[index];
				if (text == null)
				{
					// Substitute a zero-length string
					text = "";
				}
				cts.SetInputText(mTextHoleNames[index], text);
			}
			finally
			{
				if (trans != null)
				{
					trans.Release();
					trans = null;
				}
			}
		}

		#region GetConsumerTextHoleInfo
		/// <summary>
		/// Get requested property of all the text holes in the product in the 
		/// TextHoleToProductXRefCollection table that have IsConsumerDefinedTextHole
		/// column set to 1, and return the list of those properties to the caller
		/// </summary>
		/// <param name="propname">The name of a property to extract from the 
		/// set of text hole rows found by querying the TextHoleToProductXRefCollection
		/// for the current product identifier</param>
		/// <returns>An array of strings each containing the requested property</returns>
		private string[] GetConsumerTextHoleInfo(string propname)
		{
			if (mProductIdentifier == null || mProductIdentifier.Length == 0)
			{
				return new string[0];
			}

			IRowCollectionBase coll = null;
			lock (mBOFactoryLock)
			{
				if (mBOFactory == null)
				{
					mBOFactory = new BOFactory();
				}

				try
				{
					string escapedProductIdentifier = mProductIdentifier.Replace("'", "''");
					coll = (IRowCollectionBase) mBOFactory.GetBO("TextHoleToProductXRefCollection");
					IRow[] textHoleRows = null;
					if (coll.IsGetAllRowsCollection)
					{
						// Apply filter against collection in memory
						textHoleRows = coll.FindRows("productidentifier = '" + escapedProductIdentifier +
							"' AND isconsumertexthole = 1", "textholenumber");
					}
					else
					{
						// Apply filter against collection in database query
						textHoleRows = coll.GetRows(true, "productidentifier = '" + escapedProductIdentifier +
							"' AND isconsumertexthole = 1", "textholenumber");
					}

					// Get the values sought from each row
					string[] holeInfo = new string[textHoleRows.Length];
					for (int i = 0; i < textHoleRows.Length; i++)
					{
						holeInfo[i] = textHoleRows[i][propname].ToString();
					}
					return holeInfo;
				}
				finally
				{
					if (coll != null)
					{
						coll.Dispose();
						coll = null;
					}
				}
			}
		}

		/// <summary>
		/// Get the number of holes defined in TextHoleToProductXRefCollection for
		/// which productidentifier equals the current product identifier AND for which
		/// isconsumertexthole = 1.
		/// </summary>
		private int GetConsumerTextHoleCount(string productIdentifier)
		{
			string savedProductIdentifier = mProductIdentifier;
			mProductIdentifier = productIdentifier;
			try
			{
				return GetConsumerTextHoleInfo("TextHoleName").Length;
			}
			finally
			{
				mProductIdentifier = savedProductIdentifier;
			}
		}

		#endregion

		/// <summary>
		/// Get a named property of the specified border product/specfilename-override
		/// </summary>
		/// <param name="productIdentifier">The productidentifier to use as a lookup
		/// key in the UnifiedProducts table</param>
		/// <param name="specFileNameOverride">A normalized, qualified file path to
		/// a concrete compose spec file to use instead of a productidentifier.
		/// The empty string, or null, if productIdentifier should be used instead.</param>
		/// <param name="propertyName">One of "mainholewidth", "mainholeheight",
		/// "specfilename" or "consumertextholecount"</param>
		/// <returns>Returns the designated property as an object to the caller</returns>
		private object GetProductInfoProperty(string productIdentifier,
			string specFileNameOverride, string propertyName)
		{
			if (productIdentifier == null || productIdentifier.Length == 0)
			{
				return null;
			}

			ProductDefinitions.ProductDefinitions.ProductDefinition framedef = ProductDefinitions.ProductDefinitions.GetDefinition
				(productIdentifier, 0, specFileNameOverride);

			if (framedef != null)
			{
				switch(propertyName.ToLower())
				{
					case "mainholewidth":
						{
							return framedef.MainHoleWidth;
						}

					case "mainholeheight":
						{
							return framedef.MainHoleHeight;
						}

					case "specfilename":
						{
							return framedef.CtsFileName;
						}

					case "consumertextholecount":
						{
							return framedef.TextHoleCount;
						}

					default:
						{
							return null;
						}
				}
			}
			else
			{
				return null;
			}
		}
		#endregion Private Impl Routines

		#region IImageEdit3 Overrides
		
		/// <summary>
		/// Override of IImageEdit3.LoggableModification; returns true if there is any creative
		/// composition configured for this image.
		/// </summary>
		public override bool LoggableModification
		{
			get
			{
				return (mProductIdentifier != null && mProductIdentifier.Length > 0);
			}
		}
		#endregion IImageEdit3 Overrides

		#region IImageEditHelper3 Members

		/// <summary>
		/// Instantiate ourself from a persisted image chain
		/// </summary>
		/// <param name="imageChainHolder">An IImxImgChain2 representing an RP chain,
		/// as read from the database and deserialized into an object graph</param>
		/// <param name="src">An IImageSource that can provide thumbnail-scale
		/// functionality, or null if the caller wants to lazy-load thumbnail images</param>
		/// <param name="order">The order object, or null if the caller doesn't have one available</param>
		/// <param name="busObj">A Row that carries information about the image edit we're loading from.
		/// This will typically be a row in ImageEditCollection or ProductImageEdits, which can be
		/// assumed to contain a current, synchronized TextValue1 property.</param>
		/// <param name="editOpsOnImageCollection">The order object's cached IRowCollectionBase
		/// of EditCollectionEditOpList rows, if any, or null if no cached set is available
		/// or to override the {image,product}edit scoping rules for edits owned by the image,
		/// and instead always query a DB store for edit rows </param>
		/// <remarks>
		/// <para>
		/// If this method returns a non-null value, the framework will call no other
		/// instance methods before calling GetSummaryForXmlSerialization, after which
		/// it will discard the edit helper.
		/// </para>
		/// <para>
		/// The instance upon which LoadFromChain was invoked could be a temporary instance
		/// used only for the purpose of invoking LoadFromChain.  This method may discard
		/// the instance and return a newly created "real" instance of the helper, but
		/// if it does so, it should be an internally-consistent instance of the helper
		/// class.
		/// </para>
		/// </remarks>
		public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder,
			IImageSource src, object order, object busObj, object editOpsOnImageCollection)
		{
			// Get the edit
			IMXRESSELECTOPERATIONCTRLLib.IImxTransform edit = FindTransform(imageChainHolder, mXformName);
			if (edit == null)
			{
				return false;
			}

			// Transfer edit op's settable properties into this helper

			// ProductIdentifier is strictly a consumer (Tool app) specific property;
			// it is always transferred separately / redundantly as a RP edit row
			// in addition to the parms that get saved in the EditCollectionEditOpList
			mProductIdentifier = (string) ((IRow)busObj)["creativeidentifier"];

			// Address a potential compatibility break where editor(s) for some time
			// persisted just the spec file name (and not a fully normalized/qualified
			// path to the file), but we're now using normalized paths for this information
			if (edit is IImxProductCts)
			{
				mSpecFileNameOverride = ((IImxProductCts) edit).Filename;
			}
			else
			{
				mSpecFileNameOverride = null;
			}

			// Get any consumer-defined text hole strings
			mTextHoleNames = GetConsumerTextHoleInfo("textholename");
			if (mTextHoleNames == null || mTextHoleNames.Length == 0)
			{
				mTextHoleNames = null;
				mTextHoleValues = null;
			}
			else
			{
				mTextHoleValues = new string[mTextHoleNames.Length];
				
				// Query RP for the text-in-hole value set for each text hole
				IImxProductCts cts = (IImxProductCts) edit;
				for (int i = 0; i < mTextHoleValues.Length; i++)
				{
					string val = cts.GetTextInHoleByName(mTextHoleNames[i]);
					mTextHoleValues[i] = val;
				}
			}

			UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

			return true;
		}

		#endregion


		/// <summary>
		/// Override from BaseUserEditHelper to provide method-specific behavior
		/// to convert the current state of this edit helper into an ROX.EditCycle
		/// object.
		/// </summary>
		/// <param name="order">The ROX.Order object that is in the process of being
		/// populated, or null if not known at the time of the call</param>
		/// <param name="check">An implementor of ICheckConversionCancellation that implements
		/// some policies for whether to continue or cancel the current conversion operation, or
		/// null if not known at the time of the call</param>
		/// <param name="err">Translated error result from the conversion operation.  Method
		/// is responsible for setting this parameter as appropriate</param>
		/// <returns>If err is set to ConversionErrorType.Success on exit, then this method
		/// returns a non-null instance of an object that specializes the abstract ROX.EditCycle class
		/// defined by our DataObjectProvider Web Service IDL.
		/// </returns>
		public override object ConvertToROXObject(ROX.Order order, object relatedObj,
			ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			err = ConversionErrorType.FatalXlationError;

			// Indicate what the most recently configured edit cycle looks like
			ROX.EditCycle editCycle = new ROX.EditCycle();
			UpdateEditCycleWithUserAppliedSetting(editCycle);
			editCycle.Commit = true;
			editCycle.Renderable = false;

			// Make it self-describing with respect to the edit helper we expect to
			// instantiate to deserialize this
			editCycle.Name = new string[1];
			editCycle.Name[0] = Name;

			// Account for any text hole information
			int textCount = 0;
			int i;
			if (mTextHoleValues != null && mTextHoleValues.Length > 0)
			{
				for (i = 0; i < mTextHoleValues.Length; i++)
				{
					if (mTextHoleValues[i] != null)
					{
						textCount++;
					}
				}
			}
			
			int xlate = 0;
			int count = 2 * textCount;
			if (mProductIdentifier != null)
			{
				count++;
			}
			if (mSpecFileNameOverride != null)
			{
				count++;
			}
			if (!InChain)
			{
				// Turn local edit helper settings into a remote flag
				count++;
			}
			editCycle.Op = new ROX.EditOp[count];

			if (mProductIdentifier != null)
			{
				editCycle.Op[xlate] = new ROX.EditOp();
				editCycle.Op[xlate].Name = parmProductIdentifier;
				editCycle.Op[xlate++].Value = mProductIdentifier;
			}
			if (mSpecFileNameOverride != null)
			{
				editCycle.Op[xlate] = new ROX.EditOp();
				editCycle.Op[xlate].Name = parmSpecFileName;
				editCycle.Op[xlate++].Value = mSpecFileNameOverride;
			}

			// Account for any additional text holes if required
			if (textCount > 0)
			{
				for (i = 0; i < mTextHoleValues.Length; i++)
				{
					if (mTextHoleValues[i] != null)
					{
						editCycle.Op[xlate] = new ROX.EditOp();
						editCycle.Op[xlate].Name = parmCurrTextHoleIndex;
						editCycle.Op[xlate++].Value = i.ToString();
						
						editCycle.Op[xlate] = new ROX.EditOp();
						editCycle.Op[xlate].Name = parmCurrTextHoleValue;
						editCycle.Op[xlate++].Value = mTextHoleValues[i];
					}
				}
			}

			if (!InChain)
			{
				editCycle.Op[xlate] = new ROX.EditOp();
				editCycle.Op[xlate].Type = ROX.EditOpType.remote;
			}

			err = ConversionErrorType.Success;
			return editCycle;
		}

		/// <summary>
		/// Set the value of a specific named "SetParameter" (used
		/// by ShoppingCart code for schema-driven edit casting)
		/// </summary>
		/// <param name="paramName">Name of the parameter to set</param>
		/// <param name="paramValue">The new value for the parameter, specified as a string.
		/// If the type of the named parameter is not string, a conversion is
		/// performed, as required.</param>
		/// <remarks>This method is typically invoked from the schema-driven object
		/// construction facility in
		/// <see cref="Velneto.RetailPlatform.ShoppingCart.Conversion.ConvertNPPropToSoapProperty.ExecuteConversion"/>
		/// and <see cref="Velneto.RetailPlatform.ShoppingCart.Conversion.ConvertSoapPropertyToNPProp.ExecuteConversion"/>.
		/// </remarks>
		public override void SetParameter(string paramName, string paramValue)
		{
			if (paramName == parmProductIdentifier)
			{
				WriteNamedStringParameter(paramName, paramValue);
			}
			else if (paramName == parmSpecFileName)
			{
				WriteNamedStringParameter(paramName, paramValue);
			}
			else if (paramName == parmCurrTextHoleIndex)
			{
				WriteNamedIntParameter(paramName, int.Parse(paramValue));
			}
			else if (paramName == parmCurrTextHoleValue)
			{
				WriteNamedStringParameter(paramName, paramValue);
			}
			else
			{
				throw new Exception("Unrecognized param name \"" + paramName +
					"\" passed to CreativeCompositionHelper.SetParameter");
			}
		}

		#region Lock
		/// <summary>
		/// Provides a private synchronization object for this specific module's singleton access
		/// </summary>
		private class Lock
		{
			/// <summary>
			/// Construct a single instance of a private synchronization object
			/// </summary>
			public Lock()
			{
			}
		}
		#endregion


	}
}
