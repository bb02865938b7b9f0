/*
 * Applies a tilt-correction rotation through the rotate operation held by the transform named in
 * mXformName. Three values are kept (angle, size mode and fill colour); they change through the
 * named-parameter writers or SetParameter while modifying, and each write is also pushed into the
 * live rotate operation when GetTransformsForEditing has fetched one. BeginEdit snapshots the
 * values into revert fields, and EndEdit without commit restores them, pushes them back to the
 * live operation and then drops the transform references. IdentifyTransforms writes the stored
 * values into the transform when edits are applied, LoadFromChain reads them back from an existing
 * chain, and ConvertToROXObject exports them as named ops.
 */
using System;
using System.Drawing;
using System.Text;
using System.Runtime;
using IMXROTATEOPERATIONCTRLLib;
using IMXIMAGECHAINHOLDERLib;
using IMXRESSELECTOPERATIONCTRLLib;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;
using CSV = Velneto.RetailPlatform.Imaging.Common.CSV;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    [Serializable]
    [CLSCompliant(false)]
    public class TiltCorrectHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
    {
        /// <summary>
        /// The three parameter names are matched by the read, write and SetParameter methods and
        /// are also used as op names in ConvertToROXObject.
        /// </summary>
        public static readonly string parmAngle = Common.ParameterNames.TiltCorrectAngle;
        public static readonly string parmSizeMode = "TiltCorrectSizeMode";
        public static readonly string parmFillColor = "FillColor";
		
        /// <summary>
        /// Live operation taken from mRotateXform in GetTransformsForEditing; it is null outside an
        /// edit session and is not serialised.
        /// </summary>
        [NonSerialized]
        private IImxRotateOperation mRotateOp;
        /// <summary>
        /// Holds a transform reference that DiscardTransformReferences releases.
        /// </summary>
        [NonSerialized]
        private ITransform mRotateXform;
        /// <summary>
        /// An angle of 0.0 makes LoadFromChain return false and LoggableModification false.
        /// </summary>
        private double mAngle = 0.0;

        /// <summary>
        /// Snapshot taken in BeginEdit; EndEdit restores it on cancel and EditValuesChanged
        /// compares against it.
        /// </summary>
        [NonSerialized]
        private double mRevertAngle = 0.0;


        /// <summary>
        /// Only these two size modes pass WriteNamedIntParameter; they are cast to ImxNewSizeMode
        /// when handed to the rotate operation.
        /// </summary>
        public const int SizeModeInner = 2;
        public const int SizeModeOuter = 1;
        private int mSizeMode = SizeModeInner;
        /// <summary>
        /// Only the R, G and B channels of this colour reach the rotate operation; its alpha is not
        /// used.
        /// </summary>
        private Color mFillColor = Color.White;
        [NonSerialized]
        private int mRevertSizeMode = SizeModeInner;
        [NonSerialized]
        private Color mRevertFillColor = Color.White;
        private string mXformName = "TiltCorrect";

        /// <summary>
        /// Used to join colour channels in ConvertToROXObject and to split them in ColorFromString,
        /// where Convert.ToChar needs it to be exactly one character.
        /// </summary>
        internal const string COLOR_SEPARATOR = ",";

        public TiltCorrectHelper()
            : base(EditNames.TiltCorrectName)
        {
            ConstructMe();
        }

        public TiltCorrectHelper(string editName)
            : base(editName)
        {
            ConstructMe();
        }

        private void ConstructMe()
        {
        }

        /// <summary>
        /// The snapshot is taken before the transforms are fetched and before the base edit begins,
        /// so it holds the values from before the session.
        /// </summary>
        public override void BeginEdit(object transformList)
        {
            mRevertAngle = mAngle;
            mRevertSizeMode = mSizeMode;
            mRevertFillColor = mFillColor;
            // The argument must be an ITransformList or the cast throws; a null list leaves no
            // live operation.
            GetTransformsForEditing((ITransformList)transformList);
            base.BeginEdit(transformList);
        }

        public override void EndEdit(bool bCommit)
        {
            // Values are restored only on cancel and only when one of them differs from its
            // snapshot.
            base.EndEdit(bCommit);
            if (!bCommit)
            {
                if (mAngle != mRevertAngle || mSizeMode != mRevertSizeMode || mFillColor != mRevertFillColor)
                {
                    mAngle = mRevertAngle;
                    mSizeMode = mRevertSizeMode;
                    mFillColor = mRevertFillColor;
                    // The fields are reverted before this push, so they stay reverted even if
                    // writing to the live operation fails and the failure is swallowed.
                    try
                    {
                        if (mRotateOp != null)
                        {
                            mRotateOp.Angle = mAngle;
                            mRotateOp.NewSizeMode = (ImxNewSizeMode)mSizeMode;
                            mRotateOp.Channel0FillColor = (short)mFillColor.R;
                            mRotateOp.Channel1FillColor = (short)mFillColor.G;
                            mRotateOp.Channel2FillColor = (short)mFillColor.B;
                        }
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                    }
                }
            }
            // References are dropped on commit as well as on cancel.
            DiscardTransformReferences();
        }

        public override void DiscardTransformReferences()
        {
            if (mRotateOp != null)
            {
                mRotateOp = null;
            }
            if (mRotateXform != null)
            {
                ITransform temp = mRotateXform;
                // The field is cleared before Release is called, so it ends up null even if
                // Release throws.
                mRotateXform = null;
                temp.Release();
            }
        }

        public override void GetTransformsForEditing(ITransformList transformList)
        {
            if (transformList != null)
            {
                // Don't need to discard references if the transform list is null.
                DiscardTransformReferences();
                // The lookup may return null, in which case mRotateOp stays null and later writes
                // change only the fields.
                mRotateXform = transformList[mXformName];
                if (mRotateXform != null)
                {
                    mRotateOp = (IImxRotateOperation)(mRotateXform.Xform);
                }
            }
        }

        public override bool EditValuesChanged
        {
            get
            {
                // Outside a modify session this reports false whatever the fields hold.
                if (!AreModifying)
                    return false;
                return (mAngle != mRevertAngle) || (mSizeMode != mRevertSizeMode) || (mFillColor != mRevertFillColor);
            }
        }

        public override string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
            {
                // Pads an empty string to indentCount spaces with the "{0,N}" alignment, e.g. 4
                // gives four spaces.
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            StringBuilder buildSummary = new StringBuilder();
            buildSummary.Append(indent);
            buildSummary.Append(EditNames.TiltCorrectName + "\n");
            buildSummary.Append(base.GetSummary(indentCount + 4));
            indent += "    ";

            buildSummary.Append("\n");
            buildSummary.Append(indent);
            buildSummary.Append("Angle = ");
            buildSummary.Append(mAngle.ToString());

            buildSummary.Append("\n");
            buildSummary.Append(indent);
            buildSummary.Append("SizeMode = ");
            buildSummary.Append(mSizeMode.ToString());

            buildSummary.Append("\n");
            buildSummary.Append(indent);
            buildSummary.Append("FillColor = ");
            // The colour is printed as R,G,B, e.g. "255,255,255" for the default white.
            string colorString = mFillColor.R.ToString() + "," +
                                 mFillColor.G.ToString() + "," +
                                 mFillColor.B.ToString();
            buildSummary.Append(colorString);

            // Revert values and the live operation's state are printed only while modifying.
            if (AreModifying)
            {
                buildSummary.Append("\n");
                buildSummary.Append(indent);
                buildSummary.Append("RevertAngle = ");
                buildSummary.Append(mRevertAngle.ToString());

                buildSummary.Append("\n");
                buildSummary.Append(indent);
                buildSummary.Append("RevertSizeMode = ");
                buildSummary.Append(mRevertSizeMode.ToString());

                buildSummary.Append("\n");
                buildSummary.Append(indent);
                buildSummary.Append("RevertFillColor = ");
                colorString = mRevertFillColor.R.ToString() + "," +
                              mRevertFillColor.G.ToString() + "," +
                              mRevertFillColor.B.ToString();
                buildSummary.Append(colorString);

                buildSummary.Append("\n");
                buildSummary.Append(indent);
                buildSummary.Append("RotateXform = ");
                if (mRotateXform != null)
                {
                    buildSummary.Append("{...}");
                }
                else
                {
                    buildSummary.Append("null");
                }

                buildSummary.Append("\n");
                buildSummary.Append(indent);
                buildSummary.Append("RotateOperation = ");
                if (mRotateOp != null)
                {
                    buildSummary.Append("\n");
                    buildSummary.Append(indent);
                    buildSummary.Append("{");
                    string indent2 = indent + "    ";

                    buildSummary.Append("\n");
                    buildSummary.Append(indent2);
                    buildSummary.Append("Angle = ");
                    // These lines show the live operation's own current values, not the helper's
                    // fields.
                    buildSummary.Append(mRotateOp.Angle.ToString());

                    buildSummary.Append("\n");
                    buildSummary.Append(indent2);
                    buildSummary.Append("SizeMode = ");
                    buildSummary.Append(mRotateOp.NewSizeMode.ToString());

                    buildSummary.Append("\n");
                    buildSummary.Append(indent2);
                    buildSummary.Append("FillColor = ");
                    colorString = mRotateOp.Channel0FillColor.ToString() + "," +
                                    mRotateOp.Channel1FillColor.ToString() + "," +
                                    mRotateOp.Channel2FillColor.ToString();
                    buildSummary.Append(colorString);

                    buildSummary.Append("\n");
                    buildSummary.Append(indent);
                    buildSummary.Append("}");
                }
                else
                {
                    buildSummary.Append("null");
                }
            }

            return buildSummary.ToString();
        }

        public override void WriteNamedDoubleParameter(string parmName, double parmValue)
        {
            // Writes are accepted only while modifying; a wrong name gives ArgumentException and a
            // write outside a session gives InvalidOperationException.
            if (AreModifying)
            {
                if (parmName == parmAngle)
                {
                    mAngle = parmValue;
                    if (mRotateOp != null)
                    {
                        mRotateOp.Angle = mAngle;
                    }
                    return;
                }

                throw new ArgumentException("The parameter name is invalid.", parmName);
            }

            throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
        }
        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (AreModifying)
            {
                if (parmName == parmSizeMode)
                {
                    // The value is checked before it is stored, so a rejected value such as 3
                    // leaves both the field and the live operation unchanged.
                    if ((parmValue != SizeModeInner) && (parmValue != SizeModeOuter))
                    {
                        throw new ArgumentOutOfRangeException(string.Format("The parameter value for SizeMode must be InnerSize (i.e., {0}) or OuterSize (i.e., {1})", SizeModeInner, SizeModeOuter));
                    }

                    mSizeMode = parmValue;
                    if (mRotateOp != null)
                    {
                        mRotateOp.NewSizeMode = (ImxNewSizeMode)mSizeMode;
                    }
                    return;
                }

                throw new ArgumentException("The parameter name is invalid.", parmName);
            }

            throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
        }
        public override void WriteNamedColorParameter(string parmName, Color parmValue)
        {
            if (AreModifying)
            {
                if (parmName == parmFillColor)
                {
                    // The alpha of the given colour is kept in the field, but only R, G and B are
                    // passed on.
                    mFillColor = parmValue;
                    if (mRotateOp != null)
                    {
                        mRotateOp.Channel0FillColor = (short)mFillColor.R;
                        mRotateOp.Channel1FillColor = (short)mFillColor.G;
                        mRotateOp.Channel2FillColor = (short)mFillColor.B;
                    }
                    return;
                }

                throw new ArgumentException("The parameter name is invalid.", parmName);
            }

            throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
        }

        /// <summary>
        /// The readers have no modify check and can be called at any time.
        /// </summary>
        public override double ReadNamedDoubleParameter(string parmName)
        {
            if (parmName == parmAngle)
            {
                return mAngle;
            }

            throw new ArgumentException("The parameter name is invalid.", parmName);
        }

        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == parmSizeMode)
            {
                return mSizeMode;
            }

            throw new ArgumentException("The parameter name is invalid.", parmName);
        }

        public override Color ReadNamedColorParameter(string parmName)
        {
            if (parmName == parmFillColor)
            {
                return mFillColor;
            }

            throw new ArgumentException("The parameter name is invalid.", parmName);
        }

        public override EditParameterDescription[] Parameters
        {
            get
            {
                // A new three-entry array is built on every get.
                EditParameterDescription[] parms = new EditParameterDescription[]
                {
                    new EditParameterDescription(parmAngle, typeof (double), false),
                    new EditParameterDescription(parmSizeMode, typeof (int), false),
                    new EditParameterDescription(parmFillColor, typeof (Color), false)
                };
                return parms;
            }
        }

        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // Nothing is written when this edit's Name is listed in editExclusions, as
            // CSV.Contains judges it.
            if (CSV.Contains(editExclusions, Name))
                return;

            ITransform xform = null;
            try
            {
                xform = xformList[mXformName];
                IImxRotateOperation rotateOp = (IImxRotateOperation)xform.Xform;
                rotateOp.Angle = mAngle;
                // Besides the stored values, each call also sets Gaussian resampling and a fixed
                // 0xFF in the fourth fill channel.
                rotateOp.ResamplingType = ImxResamplingType.GaussianResampling;
                rotateOp.Channel0FillColor = (short)mFillColor.R;
                rotateOp.Channel1FillColor = (short)mFillColor.G;
                rotateOp.Channel2FillColor = (short)mFillColor.B;
                rotateOp.Channel3FillColor = 0xFF;

                rotateOp.NewSizeMode = (ImxNewSizeMode)mSizeMode;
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

        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
        }

        /// <summary>
        /// Only the persisted values are copied; the clone's revert snapshots keep their initial
        /// values and its transform references are null.
        /// </summary>
        public override object Clone()
        {
            TiltCorrectHelper clonedObj = new TiltCorrectHelper();
            CloneBaseMembers(clonedObj);
            clonedObj.mAngle = mAngle;
            clonedObj.mSizeMode = mSizeMode;
            clonedObj.mFillColor = mFillColor;
            return clonedObj;
        }

        /// <summary>
        /// Only a non-zero angle counts as a loggable change.
        /// </summary>
        public override bool LoggableModification { get { return mAngle != 0.0; } }

        public bool LoadFromChain(IImxImgChain2 imageChainHolder,
                                    IImageSource src,
                                    object order,
                                    object busObj,
                                    object editOpsOnImageCollection)
        {
            IImxTransform xform = FindTransform(imageChainHolder, mXformName);

            if (xform == null)
                return false;

            IImxRotateOperation rotateXform = (IImxRotateOperation)xform;
            // All three fields are overwritten before the angle test, so the helper holds the
            // chain's values even when this returns false.
            mAngle = rotateXform.Angle;
            mSizeMode = (int)rotateXform.NewSizeMode;
            // Color.FromArgb throws ArgumentException if a stored channel falls outside 0 to 255.
            mFillColor = Color.FromArgb(rotateXform.Channel0FillColor,
                                        rotateXform.Channel1FillColor,
                                        rotateXform.Channel2FillColor);

            // A zero angle means no tilt, so the edit is treated as not in chain.
            if (mAngle == 0.0)
                return false;

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            return true;
        }

        public override object ConvertToROXObject(Order order, object relatedObj, SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            EditCycle editCycle = new EditCycle();

            UpdateEditCycleWithUserAppliedSetting(editCycle);

            editCycle.Commit = true;
            editCycle.Renderable = false;

            editCycle.Name = new string[1];
            editCycle.Name[0] = Name;

            int i = 0;

            // Three value ops plus one Other op when not in chain; for example, with InChain false
            // the array has four slots: angle, size mode, fill colour, Other.
            int numOps = 3;

            if (!InChain)
                numOps++;

            editCycle.Op = new EditOp[numOps];

            editCycle.Op[i] = new EditOp();
            editCycle.Op[i].Name = parmAngle;
            // The post-increment on i moves to the next slot after each op's value is set.
            editCycle.Op[i++].Value = mAngle.ToString();

            editCycle.Op[i] = new EditOp();
            editCycle.Op[i].Name = parmSizeMode;
            editCycle.Op[i++].Value = mSizeMode.ToString();

            editCycle.Op[i] = new EditOp();
            editCycle.Op[i].Name = parmFillColor;
            
            // Produces the same "R,G,B" form that ColorFromString parses, e.g. "255,255,255".
            string colorString = mFillColor.R.ToString() + COLOR_SEPARATOR +
                                 mFillColor.G.ToString() + COLOR_SEPARATOR +
                                 mFillColor.B.ToString();

            editCycle.Op[i++].Value = colorString;

            if (!InChain)
            {
                editCycle.Op[i] = new EditOp();
                editCycle.Op[i].Type = EditOpType.Other;
            }

            return editCycle;
        }
        /// <summary>
        /// Each branch goes through the matching writer, so the same modify-session rule applies,
        /// and a parse failure throws before the writer is reached.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
			if (paramName == parmAngle)
			{
				WriteNamedDoubleParameter(paramName, double.Parse(paramValue));
			}
			else if (paramName == parmSizeMode)
			{
				WriteNamedIntParameter(paramName, int.Parse(paramValue));
			}
			else if (paramName == parmFillColor)
			{
				WriteNamedColorParameter(paramName, ColorFromString(paramValue));
			}
			else
			{
				throw new Exception("Unrecognized param name \"" + paramName + "\" passed to RotateHelper.SetParameter");
			}
        }
		/// <summary>
		/// The value is split on COLOR_SEPARATOR into exactly three parts. One non-digit character
		/// at the start of the first part and one at the end of the last part are dropped, so
		/// "(10,20,30)" gives 10, 20 and 30 and returns Color.FromArgb(10, 20, 30). An empty part,
		/// a non-number or a channel outside 0 to 255 throws inside the try, and any such failure
		/// is rethrown with the input text and the original exception as its inner exception.
		/// </summary>
		private static Color ColorFromString(string val)
		{
            try
            {
                string[] rgb = val.Split(new char[] { Convert.ToChar(COLOR_SEPARATOR) });

                if (rgb.Length != 3)
                    throw new Exception("TiltCorrectHelper.ColorFromString -- Number of comma-separated values does not equal 3"); // debug message, OK to localize
                if (!Char.IsDigit(rgb[0][0]))
                    rgb[0] = rgb[0].Substring(1);
                if (!Char.IsDigit(rgb[2][rgb[2].Length - 1]))
                    rgb[2] = rgb[2].Substring(0, rgb[2].Length - 1);

                int r = int.Parse(rgb[0]);
                int g = int.Parse(rgb[1]);
                int b = int.Parse(rgb[2]);

                return Color.FromArgb(r, g, b);
            }
            catch (Exception e)
            {
                throw new Exception("TiltCorrectHelper.ColorFromString could not parse \"" + val + "\" into a Color", e); // debug message, OK to localize
            }
		}
    }
}
