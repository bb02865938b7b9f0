/*
 * Keeps brightness and contrast as integer button values, bounded by minimums and maximums from a
 * configuration shared by all instances. It pushes each value, converted by ReadButtonValue, onto
 * the color-adjust operation of the transform named "CA_BrightContrast". An edit runs in order:
 * BeginEdit snapshots the values and takes the transform, WriteNamedIntParameter or SetParameter
 * change the values and the live operation, and EndEdit restores the snapshot on cancel and then
 * releases the transform. IdentifyTransforms applies the current values to a transform list
 * without keeping it, LoadFromChain reads values back from an image chain, and ConvertToROXObject
 * turns them into an edit cycle.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;

using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	// This works along with the transform CA_BrightContrast
	//
	[CLSCompliant(false), Serializable]
	public class BrightnessContrastHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
	{
		/// <summary>
		/// Parameter names from ParameterNames; they are matched with ==, which compares string
		/// contents, so any equal string selects the parameter.
		/// </summary>
		public static readonly string parmBrightness = ParameterNames.Brightness;
		public static readonly string parmContrast = ParameterNames.Contrast;
		public static readonly string parmMaxBrightness = ParameterNames.MaxBrightness;
		public static readonly string parmMaxContrast = ParameterNames.MaxContrast;
		public static readonly string parmMinBrightness = ParameterNames.MinBrightness;
		public static readonly string parmMinContrast = ParameterNames.MinContrast;

		// Member variables - ModParms
		//
		[NonSerialized] private int mBrightRevertVal;
		/// <summary>
		/// Snapshots taken in BeginEdit and used by EndEdit and EditValuesChanged. They are not
		/// serialized, so a deserialized instance holds 0 here until BeginEdit runs.
		/// </summary>
		[NonSerialized] private int mContRevertVal;
		/// <summary>
		/// Serialized button values: ConstructMe fills them from the config, and later writes,
		/// LoadFromChain and Clone change them.
		/// </summary>
		private int mBrightnessButtonVal;
		private int mContrastButtonVal;
		private int mMaxBrightButtonVal;
		private int mMinBrightButtonVal;
		private int mMaxContButtonVal;
		private int mMinContButtonVal;

		/// <summary>
		/// Live references, held only from GetTransformsForEditing until
		/// DiscardTransformReferences; not serialized.
		/// </summary>
		[NonSerialized] private Velneto.RetailPlatform.Imaging.Transforms.ITransform mBrightContXform;
		[NonSerialized] private IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation mBrightContOp;

		static private string mXformName = "CA_BrightContrast";
		/// <summary>
		/// Static cache, so every instance shares one config object, built on the first ConfigData
		/// read.
		/// </summary>
		private static EditConfigHelper mConfigData = null;

		/// <summary>
		/// Default edit name is "ICE_BRIGHTCONTRAST"; both constructors load start, min and max
		/// values through ConstructMe.
		/// </summary>
		public BrightnessContrastHelper()
			: base("ICE_BRIGHTCONTRAST")
		{
			ConstructMe();
		}

		/// <summary>
		/// Constructor for tracking other specific edits - preview AND edit
		/// </summary>
		public BrightnessContrastHelper(string editName)
			: base(editName)
		{
			ConstructMe();
		}

		private EditConfigHelper ConfigData
		{
			get
			{
				if (mConfigData == null)
				{
					EditConfigHelper ech = new EditConfigHelper("BrightContrastConfig");
					mConfigData = ech;
				}

				return mConfigData;
			}
		}

		/// <summary>
		/// Throws a plain Exception if either the Brightness or the Contrast button entry is
		/// missing, so no instance exists without both.
		/// </summary>
		private void ConstructMe()
		{
			EditConfigHelper.Button dataBrt = ConfigData.FindByButtonName(parmBrightness);

			if (dataBrt == null)
			{
				throw new Exception("Invalid configuration data: can't find Brightness button data");
			}

			mBrightnessButtonVal = dataBrt.StartingValue;
			mMaxBrightButtonVal = dataBrt.MaxValue;
			mMinBrightButtonVal = dataBrt.MinValue;

			EditConfigHelper.Button dataCnt = ConfigData.FindByButtonName(parmContrast);

			if (dataCnt == null)
			{
				throw new Exception("Invalid configuration data: can't find Contrast button data");
			}

			mContrastButtonVal = dataCnt.StartingValue;
			mMaxContButtonVal = dataCnt.MaxValue;
			mMinContButtonVal = dataCnt.MinValue;
		}

		/// <summary>
		/// Revert values are captured before the transform is taken, so EndEdit(false) can always
		/// restore them. A null list passes the cast and GetTransformsForEditing then ignores it.
		/// </summary>
		public override void BeginEdit(object transformList)
		{
			// Save our current values so we can restore them if necessary.

			mBrightRevertVal = mBrightnessButtonVal;
			mContRevertVal = mContrastButtonVal;

			GetTransformsForEditing((Velneto.RetailPlatform.Imaging.Transforms.ITransformList)transformList);

			base.BeginEdit(transformList);
		}

		/// <summary>
		/// The base class ends first; on cancel only the changed values are restored and pushed to
		/// the operation, and references are released in every case.
		/// </summary>
		public override void EndEdit(bool bCommit)
		{
			base.EndEdit(bCommit);

			if (!bCommit)
			{
				// restore the values
				//
				if (mBrightnessButtonVal != mBrightRevertVal)
				{
					mBrightnessButtonVal = mBrightRevertVal;

					try
					{
						if (mBrightContOp != null)
						{
							mBrightContOp.Brightness = (double)ReadButtonValue(parmBrightness, ConfigData,
                                mBrightnessButtonVal);
						}
					}
					catch (Exception e)
					{
						// The exception is swallowed, so a failing operation does not stop the
						// contrast restore or DiscardTransformReferences from running.
						e.ToString();
					}
				}

				if (mContrastButtonVal != mContRevertVal)
				{
					mContrastButtonVal = mContRevertVal;

					try
					{
						if (mBrightContOp != null)
						{
							mBrightContOp.Contrast = (double)ReadButtonValue(parmContrast, ConfigData,
                                mContrastButtonVal);
						}
					}
					catch (Exception e)
					{
						e.ToString();
					}
				}
			}

			DiscardTransformReferences();
		}

		/// <summary>
		/// The field is cleared before Release is called, so it never keeps pointing at a released
		/// transform.
		/// </summary>
		public override void DiscardTransformReferences()
		{
            if (mBrightContOp != null)
            {
                mBrightContOp = null;
            }

			if (mBrightContXform != null)
			{
                Velneto.RetailPlatform.Imaging.Transforms.ITransform tempXform = mBrightContXform;
                mBrightContXform = null;
				tempXform.Release();
			}
		}

		/// <summary>
		/// Earlier references are released first, so a repeated call does not hold two transforms.
		/// If the list yields no transform, the operation stays null and writes only update the
		/// stored integers.
		/// </summary>
		public override void GetTransformsForEditing(Velneto.RetailPlatform.Imaging.Transforms.ITransformList transformList)
		{
			if (transformList != null)
			{
				DiscardTransformReferences();

				mBrightContXform = transformList[mXformName];

				if (mBrightContXform != null)
				{
					mBrightContOp = (IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation)mBrightContXform.Xform;
				}
			}
		}

        /// <summary>
        /// Controls whether to apply ModifyCompleted when ModifyAborted is called.
        /// i.e. Whether to apply on Cancel or just stick with what was applied during preview.
        /// </summary>
        public override bool EditValuesChanged
        {
            // False outside an edit. For example, brightness snapshotted at 0 and then set to 10
            // gives true; setting it back to 0 gives false again.
            get
            {
                if (!AreModifying) return false;

                bool brtChanged = mBrightnessButtonVal != mBrightRevertVal;
                bool contChanged = mContrastButtonVal != mContRevertVal;

                if (brtChanged ||
                    contChanged)
                {
                    return true;
                }

                return false;
            }
        }

		/// <summary>
		/// Returns a multi-line text dump of the helper for diagnostics.
		/// </summary>
		public override string GetSummary(int indentCount)
		{
			string sIndents = "";

			if (indentCount > 0)
			{
				// A width format pads an empty string: indentCount 4 builds "{0,4}", which gives
				// four spaces.
				sIndents = string.Format("{0," + indentCount + "}", "");
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append(sIndents);
			sb.Append("BrightnessContrastHelper\n");
			sb.Append(base.GetSummary(indentCount + 4));

			// Value lines sit four spaces deeper than the heading, and the operation's own fields
			// sit four more.
			sIndents += "    ";

			sb.Append("\n");
			sb.Append(sIndents);
			sb.Append("BrightnessButtonVal = ");
			sb.Append(mBrightnessButtonVal.ToString());

			sb.Append("\n");
			sb.Append(sIndents);
			sb.Append("ContrastButtonVal = ");
			sb.Append(mContrastButtonVal.ToString());

			sb.Append("\n");
			sb.Append(sIndents);
			sb.Append("MaxBrightButtonVal = ");
			sb.Append(mMaxBrightButtonVal.ToString());

			sb.Append("\n");
			sb.Append(sIndents);
			sb.Append("MinBrightButtonVal = ");
			sb.Append(mMinBrightButtonVal.ToString());

			sb.Append("\n");
			sb.Append(sIndents);
			sb.Append("MaxContrastButtonVal = ");
			sb.Append(mMaxContButtonVal.ToString());

			sb.Append("\n");
			sb.Append(sIndents);
			sb.Append("MinContrastButtonVal = ");
			sb.Append(mMinContButtonVal.ToString());

			// Revert values and transform state mean something only during an edit, so they are
			// shown only then.
			if (AreModifying)
			{
				sb.Append("\n");
				sb.Append(sIndents);
				sb.Append("BrightRevertVal = ");
				sb.Append(mBrightRevertVal.ToString());

				sb.Append("\n");
				sb.Append(sIndents);
				sb.Append("ContRevertVal = ");
				sb.Append(mContRevertVal.ToString());

				sb.Append("\n");
				sb.Append(sIndents);
				sb.Append("BrightContXform = ");
				if (mBrightContXform != null)
				{
					sb.Append("{...}");
				}
				else
				{
					sb.Append("null");
				}

				sb.Append("\n");
				sb.Append(sIndents);
				sb.Append("ColorAdjustOperation = ");
				if (mBrightContOp != null)
				{
					sb.Append("\n");
					sb.Append(sIndents);
					sb.Append("{");

					string sIndents2 = sIndents + "    ";

					sb.Append("\n");
					sb.Append(sIndents2);
					sb.Append("Brightness = ");
					sb.Append(mBrightContOp.Brightness.ToString());

					sb.Append("\n");
					sb.Append(sIndents2);
					sb.Append("Contrast = ");
					sb.Append(mBrightContOp.Contrast.ToString());

					sb.Append("\n");
					sb.Append(sIndents);
					sb.Append("}");
				}
				else
				{
					sb.Append("null");
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Throws unless an edit is in progress, and accepts only Brightness and Contrast. The
		/// stored integer is updated even when no operation is held, so the value is still used
		/// later by IdentifyTransforms or ConvertToROXObject.
		/// </summary>
		public override void WriteNamedIntParameter(string parmName, int parmValue)
		{
			if (AreModifying)
			{
				if (parmName == parmBrightness)
				{
					mBrightnessButtonVal = parmValue;

					if (mBrightContOp != null)
					{
						mBrightContOp.Brightness =
                            (double)ReadButtonValue(parmBrightness, ConfigData, mBrightnessButtonVal);
					}
				}
				else if (parmName == parmContrast)
				{
					mContrastButtonVal = parmValue;

					if (mBrightContOp != null)
					{
						mBrightContOp.Contrast =
                            (double)ReadButtonValue(parmContrast, ConfigData, mContrastButtonVal);
					}
				}
				else
				{
					throw new System.ArgumentException("The parameter name is invalid.", parmName);
				}
			}
			else
			{
				throw new System.InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
			}
		}

		/// <summary>
		/// Returns the stored integers, not values read back from the operation; min and max come
		/// from the config unless Clone or serialization replaced them.
		/// </summary>
		override public int ReadNamedIntParameter(string parmName)
		{
			if (parmName == parmMinContrast)
			{
				return mMinContButtonVal;
			}
			else if (parmName == parmMaxContrast)
			{
				return mMaxContButtonVal;
			}
			else if (parmName == parmMinBrightness)
			{
				return mMinBrightButtonVal;
			}
			else if (parmName == parmMaxBrightness)
			{
				return mMaxBrightButtonVal;
			}
			else if (parmName == parmBrightness)
			{
				return mBrightnessButtonVal;
			}
			else if (parmName == parmContrast)
			{
				return mContrastButtonVal;
			}

			throw new System.ArgumentException("The parameter name is invalid.", parmName);
		}

		public override EditParameterDescription[] Parameters
		{
			get
			{
				// Min and max entries are flagged true and the two live values false, which
				// matches WriteNamedIntParameter accepting only Brightness and Contrast.
				EditParameterDescription[] parms = new EditParameterDescription[] {
        new EditParameterDescription(parmBrightness, typeof(int), false),
        new EditParameterDescription(parmContrast, typeof(int), false),
        new EditParameterDescription(parmMaxBrightness, typeof(int), true),
        new EditParameterDescription(parmMaxContrast, typeof(int), true),
        new EditParameterDescription(parmMinBrightness, typeof(int), true),
        new EditParameterDescription(parmMinContrast, typeof(int), true),
      }; return parms;
			}
		}

		public override void IdentifyTransforms(ITransformList xformList,
			ImageSize sourceRes, string editExclusions)
		{
			// Skipped when this edit's Name appears in the comma-separated exclusions.
			if (CSV.Contains(editExclusions, this.Name))
			{
				return;
			}

			Velneto.RetailPlatform.Imaging.Transforms.ITransform brightContXform = null;

			try
			{
				brightContXform = xformList[mXformName];
				IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation brightContOp = (IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation)brightContXform.Xform;
				brightContOp.Brightness = (double)this.ReadButtonValue(parmBrightness, ConfigData, mBrightnessButtonVal);
				brightContOp.Contrast = (double)this.ReadButtonValue(parmContrast, ConfigData, mContrastButtonVal);
			}
			finally
			{
				// The transform from the list is released in finally, so it is freed even when
				// setting a value throws.
				if (brightContXform != null)
				{
					brightContXform.Release();
					brightContXform = null;
				}
			}
		}

		public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
			// No transforms need to be initialized for this edit.
		}

		public override object Clone()
		{
			// The default constructor reads the config again; the copied values then overwrite the
			// start values. Revert values and transform references are not copied.
			BrightnessContrastHelper newRef = new BrightnessContrastHelper();

			// Clone from the base first - then any local memnbers
			//
			CloneBaseMembers(newRef);

			newRef.mBrightnessButtonVal = mBrightnessButtonVal;
			newRef.mContrastButtonVal = mContrastButtonVal;
			newRef.mMaxBrightButtonVal = mMaxBrightButtonVal;
			newRef.mMinBrightButtonVal = mMinBrightButtonVal;
			newRef.mMaxContButtonVal = mMaxContButtonVal;
			newRef.mMinContButtonVal = mMinContButtonVal;

			return newRef;
		}

      public override bool LoggableModification
      {
        get
        {
          // True when either value is nonzero; brightness 0 with contrast 5 gives true.
          return ((mBrightnessButtonVal != 0) || (mContrastButtonVal != 0));
        }
      }

		public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder,
			IImageSource src,
			object order, object busObj, object editOpsOnImageCollection)
		{
			// Returns false and leaves the stored values untouched when the transform is not
			// found.
			IMXRESSELECTOPERATIONCTRLLib.IImxTransform imxImgTransform = FindTransform(imageChainHolder, mXformName);

			if (imxImgTransform == null)
			{
				// Not found or failed to create.
				return false;
			}

			IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation imxCABright =
				(IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation)imxImgTransform;

			double sourceBrightness = imxCABright.Brightness;
			double sourceContrast = imxCABright.Contrast;

			// The chain stores doubles; they are narrowed to float and mapped back to button
			// integers by ReadParmValue.
			mBrightnessButtonVal = ReadParmValue(parmBrightness, ConfigData, (float)sourceBrightness);
			mContrastButtonVal = ReadParmValue(parmContrast, ConfigData, (float)sourceContrast);

			UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

			return true;
		}

		public override object ConvertToROXObject(ROX.Order order,
            object relatedObj,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
		{
            // NOTE: This edit must be committed.  No edit cycle to revert to.

			err = ConversionErrorType.NoneOccurred;

			// Builds a committed, non-renderable edit cycle whose ops carry the button integers as
			// strings.
			ROX.EditCycle roxEditCycle = new ROX.EditCycle();

			this.UpdateEditCycleWithUserAppliedSetting( roxEditCycle );

            roxEditCycle.Commit = true;
            roxEditCycle.Renderable = false;

            roxEditCycle.Name = new string[1];
            roxEditCycle.Name[0] = Name;

			int parmIndex = 0;

			int parmCount = 2;
            // Outside a chain a third op is added. For example, InChain false gives three ops:
            // Brightness, Contrast, then one with only Type Append set.
            if (!InChain) parmCount++;

			roxEditCycle.Op = new ROX.EditOp[parmCount];

			roxEditCycle.Op[parmIndex] = new ROX.EditOp();
			roxEditCycle.Op[parmIndex].Name = BrightnessContrastHelper.parmBrightness;
			roxEditCycle.Op[parmIndex++].Value = mBrightnessButtonVal.ToString();

			roxEditCycle.Op[parmIndex] = new ROX.EditOp();
			roxEditCycle.Op[parmIndex].Name = BrightnessContrastHelper.parmContrast;
			roxEditCycle.Op[parmIndex++].Value = mContrastButtonVal.ToString();

			if (!InChain)
			{
				roxEditCycle.Op[parmIndex] = new ROX.EditOp();
				roxEditCycle.Op[parmIndex].Type = ROX.EditOpType.Append;
			}

			return roxEditCycle;

		}

        /// <summary>
        /// Parses the text and delegates to WriteNamedIntParameter, so an edit must be in progress.
        /// Int32.Parse throws on text that is not an integer or is out of range, and unknown names
        /// throw a plain Exception here instead of ArgumentException.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
		{
			if (paramName == parmBrightness)
			{
				WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
				return;
			}
			else if (paramName == parmContrast)
			{
				WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
				return;
			}
			else
			{
				throw new Exception("Unrecognized param name \"" + paramName +
					"\" passed to BrightnessContrastHelper.SetParameter");
			}
		}

	}

}
