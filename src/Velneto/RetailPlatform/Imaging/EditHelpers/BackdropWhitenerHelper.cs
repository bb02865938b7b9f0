/*
 * Holds seven settings for the transform named "BackdropWhitener" and keeps them in step with that
 * transform's operation object while an edit is open. BeginEdit snapshots the settings and looks
 * up the operation. The Write*Parameter methods, or SetParameter for string input, then change a
 * field and push it to the operation at once. EndEdit(false) rolls changed values back to the
 * snapshot, and both commit and cancel end by releasing the references. Apart from editing,
 * IdentifyTransforms pushes every stored value into a transform list, LoadFromChain reads them
 * back from an image chain, and ConvertToROXObject writes them out as named EditOps.
 */
using System;
using System.Text;
using ROX;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Only the seven value fields are serialized, because the snapshot and transform fields are
    /// NonSerialized. A deserialized or cloned helper therefore has no open edit and no operation
    /// reference until BeginEdit or GetTransformsForEditing runs again.
    /// </summary>
    [Serializable()]
    [CLSCompliant (false)]
    public class BackdropWhitenerHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
    {
        /// <summary>
        /// These keys are shared by the typed Read/Write methods, the Parameters list, SetParameter
        /// and the EditOp names written by ConvertToROXObject, so renaming one changes all four at
        /// once.
        /// </summary>
        public readonly static String parmSubjectRegionSize = "SubjectRegionSize";
        public readonly static String parmSubjectRegion = "SubjectRegion";
        public readonly static String parmBackdropFraction = "BackdropFraction";
        public readonly static String parmMaxSubjectFraction = "MaxSubjectFraction";
        public readonly static String parmMinResolution = "MinResolution";
        public readonly static String parmAimWhite = "AimWhite";
        public readonly static String parmDesaturationFactor = "DesaturationFactor";

        /// <summary>
        /// This is the key used to look the transform up in an ITransformList and, through
        /// FindTransform, in an image chain.
        /// </summary>
        static private string mXformName = "BackdropWhitener";

        /// <summary>
        /// The Revert fields are valid only between BeginEdit and EndEdit. EndEdit(false) restores
        /// them and EditValuesChanged compares against them.
        /// </summary>
        [NonSerialized]
        private double mRevertSubjectRegionSize;
        [NonSerialized]
        private Roi mRevertSubjectRegion;
        [NonSerialized]
        private double mRevertBackdropFraction;
        [NonSerialized]
        private double mRevertMaxSubjectFraction;
        [NonSerialized]
        private int mRevertMinResolution;
        [NonSerialized]
        private double mRevertAimWhite;
        [NonSerialized]
        private double mRevertDesaturationFactor;

        /// <summary>
        /// These are the starting values of a new helper. They are stored in the helper and pushed
        /// to the operation only by IdentifyTransforms, by the Write methods during an edit, or by
        /// the rollback in EndEdit.
        /// </summary>
        private double mSubjectRegionSize = 0.5;
        private Roi mSubjectRegion = new Roi(0f, 0f, 0f, 0f);
        private double mBackdropFraction = 0.9;
        private double mMaxSubjectFraction = 0.995;
        private int mMinResolution = 256;
        private double mAimWhite = 255.0;
        private double mDesaturationFactor = 1.0/3;

        /// <summary>
        /// This reference is acquired by GetTransformsForEditing and must be released through
        /// DiscardTransformReferences, which calls Release on it.
        /// </summary>
        [NonSerialized]
        private ITransform mBackdropWhitenerXform = null;
        /// <summary>
        /// This is the Xform of mBackdropWhitenerXform cast to the operation interface. It is
        /// non-null only while that transform is held, and every write to it is guarded by a null
        /// check.
        /// </summary>
        [NonSerialized]
        private IMXBACKDROPWHITENEROPERATIONCTRLLib.IImxBackdropWhitenerOperation mBackdropWhitenerOp = null;


        /// <summary>
        /// Uses the fixed edit name "BACKDROP_WHITENER". Clone always calls this constructor.
        /// </summary>
        public BackdropWhitenerHelper() : base("BACKDROP_WHITENER")
        {
        }

        /// <summary>
        /// Lets the caller give a custom edit name, which is also the name IdentifyTransforms
        /// checks against the exclusion list.
        /// </summary>
        public BackdropWhitenerHelper(String editName) : base(editName)
        {
        }


        /// <summary>
        /// The snapshot is taken before any transform is obtained or the base state changes, so the
        /// revert values are the settings as they stood when the edit began.
        /// </summary>
        public override void BeginEdit(object transformList)
        {
            //Snapshot original settings. This allows the original settings to remain
            //even when the edit is being modified and changed.
            mRevertSubjectRegionSize = mSubjectRegionSize;
            // This copies the Roi reference. A later WriteNamedRoiParameter assigns a new
            // reference, so the snapshot keeps the old region.
            mRevertSubjectRegion = mSubjectRegion;
            mRevertBackdropFraction = mBackdropFraction;
            mRevertMaxSubjectFraction = mMaxSubjectFraction;
            mRevertMinResolution = mMinResolution;
            mRevertAimWhite = mAimWhite;
            mRevertDesaturationFactor = mDesaturationFactor;

            //Obtain necessary transform references...
           GetTransformsForEditing((ITransformList)transformList);

            //Finally, set the state
            base.BeginEdit(transformList);
        }

        public override void EndEdit(bool bCommit)
        {
            // The base call comes first, but the operation reference is still held until the last
            // line. That lets the rollback below push the restored values into the operation.
            base.EndEdit(bCommit);

            // On cancel, each setting that differs from its snapshot is restored in the field and,
            // if an operation is held, in the operation. Settings that did not change are not
            // touched.
            if (!bCommit)
            {
                // For example, if SubjectRegionSize was written as 0.7 after BeginEdit saw 0.5,
                // the field and the operation both go back to 0.5.
                if (mSubjectRegionSize != mRevertSubjectRegionSize)
                {
                    mSubjectRegionSize = mRevertSubjectRegionSize;

                    try
                    {
                        if (mBackdropWhitenerOp != null)
                        {
                            mBackdropWhitenerOp.SubjectRegionSize = mSubjectRegionSize;
                        }
                    }
                    catch (Exception ex1)
                    {
                        // Each parameter has its own try block, so an exception from one operation
                        // setter is discarded and the remaining parameters are still restored.
                        string dummy = ex1.ToString();
                    }
                }

                // The casts to object make this a reference comparison, so only a different Roi
                // instance assigned during the edit triggers the restore.
                if ((object)mSubjectRegion != (object)mRevertSubjectRegion)
                {
                    mSubjectRegion = mRevertSubjectRegion;

                    try
                    {
                        if (mBackdropWhitenerOp != null)
                        {
                            mBackdropWhitenerOp.SetSubjectRegion(mSubjectRegion.XLoc, mSubjectRegion.YLoc, mSubjectRegion.Width, mSubjectRegion.Height);
                        }
                    }
                    catch (Exception ex2)
                    {
                        string dummy = ex2.ToString();
                    }
                }

                if (mBackdropFraction != mRevertBackdropFraction)
                {
                    mBackdropFraction = mRevertBackdropFraction;

                    try
                    {
                        if (mBackdropWhitenerOp != null)
                        {
                            mBackdropWhitenerOp.BackdropFraction = mBackdropFraction;
                        }
                    }
                    catch (Exception ex2)
                    {
                        string dummy = ex2.ToString();
                    }
                }

                if (mMaxSubjectFraction != mRevertMaxSubjectFraction)
                {
                    mMaxSubjectFraction = mRevertMaxSubjectFraction;

                    try
                    {
                        if (mBackdropWhitenerOp != null)
                        {
                            mBackdropWhitenerOp.MaxSubjectFraction = mMaxSubjectFraction;
                        }
                    }
                    catch (Exception ex2)
                    {
                        string dummy = ex2.ToString();
                    }
                }

                if (mMinResolution != mRevertMinResolution)
                {
                    mMinResolution = mRevertMinResolution;

                    try
                    {
                        if (mBackdropWhitenerOp != null)
                        {
                            mBackdropWhitenerOp.MinResolution = mMinResolution;
                        }
                    }
                    catch (Exception ex2)
                    {
                        string dummy = ex2.ToString();
                    }
                }

                if (mAimWhite != mRevertAimWhite)
                {
                    mAimWhite = mRevertAimWhite;

                    try
                    {
                        if (mBackdropWhitenerOp != null)
                        {
                            mBackdropWhitenerOp.AimWhite = mAimWhite;
                        }
                    }
                    catch (Exception ex2)
                    {
                        string dummy = ex2.ToString();
                    }
                }

                if (mDesaturationFactor != mRevertDesaturationFactor)
                {
                    mDesaturationFactor = mRevertDesaturationFactor;

                    try
                    {
                        if (mBackdropWhitenerOp != null)
                        {
                            mBackdropWhitenerOp.DesaturationFactor = mDesaturationFactor;
                        }
                    }
                    catch (Exception ex2)
                    {
                        string dummy = ex2.ToString();
                    }
                }
            }

            // This runs for both commit and cancel, so after EndEdit the helper holds no transform
            // or operation reference.
            DiscardTransformReferences();
        }

        /// <summary>
        /// Can be called repeatedly: each reference is cleared only if set, and Release is called
        /// at most once per acquired transform.
        /// </summary>
        public override void DiscardTransformReferences()
        {
            //Always free interface references if they exist. This is just good
            //practice. If the interface pointers are disposed below, they should
            //be set to null first.
            if (mBackdropWhitenerOp != null)
            {
                mBackdropWhitenerOp = null;
            }

            //This free's the reference held by this class.
            if (mBackdropWhitenerXform != null)
            {
                ITransform tmp = mBackdropWhitenerXform;
                // The field is cleared before Release, so it never points at a released transform,
                // even if Release throws.
                mBackdropWhitenerXform = null;
                tmp.Release();
            }
        }

        /// <summary>
        /// Any earlier reference is released first, so calling this twice does not leak one. With a
        /// null list or no transform under the name, both references stay null and writes only
        /// change the fields.
        /// </summary>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            //Free anything currently referenced
            DiscardTransformReferences();

            //Obtain transform, and plugin references from the list of transforms.
            if (transformList != null)
            {
                // The transform is looked up by mXformName, so the list must already contain the
                // "BackdropWhitener" transform for live updates to reach it.
                mBackdropWhitenerXform = transformList[mXformName];
                if (mBackdropWhitenerXform != null)
                {
                    // The operation comes from the transform's Xform property, not from the
                    // transform itself. LoadFromChain handles this differently.
                    mBackdropWhitenerOp = (IMXBACKDROPWHITENEROPERATIONCTRLLib.IImxBackdropWhitenerOperation)mBackdropWhitenerXform.Xform;
                }
            }
        }

        /// <summary>
        /// Outside an edit this is always false. During an edit it is true when at least one of the
        /// seven settings differs from its snapshot.
        /// </summary>
        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                    return false;

                // The doubles are compared exactly, so writing back the same value reports no
                // change, while a value off in its last bit counts as changed.
                if (mSubjectRegionSize == mRevertSubjectRegionSize
                 && (object)mSubjectRegion == (object)mRevertSubjectRegion
                 && mBackdropFraction == mRevertBackdropFraction
                 && mMaxSubjectFraction == mRevertMaxSubjectFraction
                 && mMinResolution == mRevertMinResolution
                 && mAimWhite == mRevertAimWhite
                 && mDesaturationFactor == mRevertDesaturationFactor)
                {
                     return false;
                }
                else
                {
                    return true;
                }
            }
        }


        /// <summary>
        /// Builds a multi-line debug text. It shows the helper name, the base summary indented four
        /// more spaces, and the current values. During an edit it also shows the snapshot values
        /// and the live values read from the operation.
        /// </summary>
        public override string GetSummary(int indentCount)
        {
            String spaces = "";
            if (indentCount > 0)
            {
                // The format "{0,N}" right-aligns an empty string in a field N wide, giving N
                // spaces. For example, indentCount 4 builds "{0,4}", which gives four spaces. A
                // count of zero or less leaves no indent.
                spaces = String.Format("{0," + indentCount.ToString() + "}", "");
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(spaces);
            sb.Append("BackdropWhitenerHelper\n");
            // The base summary gets indentCount + 4 to match the four spaces added to the field
            // lines just below.
            sb.Append(base.GetSummary(indentCount + 4));
            // From here on, each value line is indented four spaces deeper than the helper name.
            spaces += "    ";
            sb.Append("\n");
            sb.Append(spaces);
            sb.Append("SubjectRegionSize = ");
            sb.Append(mSubjectRegionSize.ToString());
            sb.Append("\n");
            sb.Append(spaces);
            sb.Append("SubjectRegion = ");
            // Casting to object makes this a plain reference null check, bypassing any == operator
            // Roi may define.
            if ((object)mSubjectRegion == null)
            {
                sb.Append("null");
            }
            else
            {
                sb.Append("(xOrigin=" + mSubjectRegion.XLoc.ToString());
                sb.Append(",yOrigin=" + mSubjectRegion.YLoc.ToString());
                sb.Append(",width=" + mSubjectRegion.Width.ToString());
                sb.Append(",height=" + mSubjectRegion.Height.ToString() + ")");
            }
            sb.Append("\n");
            sb.Append(spaces);
            sb.Append("BackdropFraction = ");
            sb.Append(mBackdropFraction.ToString());
            sb.Append("\n");
            sb.Append(spaces);
            sb.Append("MaxSubjectFraction = ");
            sb.Append(mMaxSubjectFraction.ToString());
            sb.Append("\n");
            sb.Append(spaces);
            sb.Append("MinResolution = ");
            sb.Append(mMinResolution.ToString());
            sb.Append("\n");
            sb.Append(spaces);
            sb.Append("AimWhite = ");
            sb.Append(mAimWhite.ToString());
            sb.Append("\n");
            sb.Append(spaces);
            sb.Append("DesaturationFactor = ");
            sb.Append(mDesaturationFactor.ToString());
            // Snapshot and reference lines are shown only while modifying, because the Revert
            // fields are meaningful only then.
            if (AreModifying)
            {
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("RevertSubjectRegionSize = ");
                sb.Append(mRevertSubjectRegionSize.ToString());
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("RevertSubjectRegion = ");
                if ((object)mRevertSubjectRegion == null)
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append("(xOrigin=" + mRevertSubjectRegion.XLoc.ToString());
                    sb.Append(",yOrigin=" + mRevertSubjectRegion.YLoc.ToString());
                    sb.Append(",width=" + mRevertSubjectRegion.Width.ToString());
                    sb.Append(",height=" + mRevertSubjectRegion.Height.ToString() + ")");
                }
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("RevertBackdropFraction = ");
                sb.Append(mRevertBackdropFraction.ToString());
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("RevertMaxSubjectFraction = ");
                sb.Append(mRevertMaxSubjectFraction.ToString());
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("RevertMinResolution = ");
                sb.Append(mRevertMinResolution.ToString());
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("RevertAimWhite = ");
                sb.Append(mRevertAimWhite.ToString());
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("RevertDesaturationFactor = ");
                sb.Append(mRevertDesaturationFactor.ToString());
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("BackdropWhitenerXform = ");
                if (mBackdropWhitenerXform != null)
                {
                    sb.Append("{...}");
                }
                else
                {
                    sb.Append("null");
                }
                sb.Append("\n");
                sb.Append(spaces);
                sb.Append("BackdropWhitenerOperation = ");
                // These lines read the live values from the operation rather than the fields, so
                // the output can show whether the two have drifted apart.
                if (mBackdropWhitenerOp != null)
                {
                    sb.Append("\n");
                    sb.Append(spaces);
                    sb.Append("{");
                    // The outer indent is kept here so the closing brace lines up with the opening
                    // brace, while the values inside are indented four more spaces.
                    string localspaces = spaces;
                    spaces += "    ";
                    sb.Append("\n");
                    sb.Append(spaces);
                    sb.Append("SubjectRegionSize = ");
                    sb.Append(mBackdropWhitenerOp.SubjectRegionSize.ToString());
                    sb.Append("\n");
                    sb.Append(spaces);
                    sb.Append("SubjectRegion = ");
                    double xOrigin, yOrigin, width, height;
                    mBackdropWhitenerOp.GetSubjectRegion(out xOrigin, out yOrigin, out width, out height);
                    sb.Append("(xOrigin=" + xOrigin.ToString());
                    sb.Append(",yOrigin=" + yOrigin.ToString());
                    sb.Append(",width=" + width.ToString());
                    sb.Append(",height=" + height.ToString() + ")");
                    sb.Append("\n");
                    sb.Append(spaces);
                    sb.Append("BackdropFraction = ");
                    sb.Append(mBackdropWhitenerOp.BackdropFraction.ToString());
                    sb.Append("\n");
                    sb.Append(spaces);
                    sb.Append("MaxSubjectFraction = ");
                    sb.Append(mBackdropWhitenerOp.MaxSubjectFraction.ToString());
                    sb.Append("\n");
                    sb.Append(spaces);
                    sb.Append("MinResolution = ");
                    sb.Append(mBackdropWhitenerOp.MinResolution.ToString());
                    sb.Append("\n");
                    sb.Append(spaces);
                    sb.Append("AimWhite = ");
                    sb.Append(mBackdropWhitenerOp.AimWhite.ToString());
                    sb.Append("\n");
                    sb.Append(spaces);
                    sb.Append("DesaturationFactor = ");
                    sb.Append(mBackdropWhitenerOp.DesaturationFactor.ToString());
                    sb.Append("\n");
                    sb.Append(localspaces);
                    sb.Append("}");
                }
                else
                {
                    sb.Append("null");
                }
            }
            
            return (sb.ToString());
        }

        /// <summary>
        /// MinResolution is the only integer setting. The double names and SubjectRegion are
        /// rejected here and must go through their own typed methods.
        /// </summary>
        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            //Must be modifying to write
            if (AreModifying)
            {
                if (parmName == parmMinResolution)
                {
                    mMinResolution = parmValue;
                    if (mBackdropWhitenerOp != null)
                    {
                        mBackdropWhitenerOp.MinResolution = parmValue;			
                    }
                }
                else
                {
                    // An unknown name is only detected after the AreModifying check, so outside an
                    // edit any name gives InvalidOperationException instead.
                    throw new ArgumentException("The parameter name is invalid.", parmName);
                }
            }
            else
            {
                throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
            }
        }

        /// <summary>
        /// Reads do not require an open edit. They return the stored field, not the operation's
        /// live value.
        /// </summary>
        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == parmMinResolution)
            {
                return mMinResolution;
            }
            else
            {
                throw new ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        /// <summary>
        /// Accepts the five double settings. The field is written first and the operation second,
        /// so the stored value changes even when no operation is held.
        /// </summary>
        public override void WriteNamedDoubleParameter(string parmName, double parmValue)
        {
            //Must be modifying to write
            if (AreModifying)
            {
                if (parmName == parmSubjectRegionSize)
                {
                    // When no operation is held, the new value reaches a transform only through a
                    // later IdentifyTransforms.
                    mSubjectRegionSize = parmValue;
                    if (mBackdropWhitenerOp != null)
                    {
                        mBackdropWhitenerOp.SubjectRegionSize = parmValue;			
                    }
                }
                else if (parmName == parmBackdropFraction)
                {
                    mBackdropFraction = parmValue;
                    if (mBackdropWhitenerOp != null)
                    {
                        mBackdropWhitenerOp.BackdropFraction = parmValue;			
                    }
                }
                else if (parmName == parmMaxSubjectFraction)
                {
                    mMaxSubjectFraction = parmValue;
                    if (mBackdropWhitenerOp != null)
                    {
                        mBackdropWhitenerOp.MaxSubjectFraction = parmValue;			
                    }
                }
                else if (parmName == parmAimWhite)
                {
                    mAimWhite = parmValue;
                    if (mBackdropWhitenerOp != null)
                    {
                        mBackdropWhitenerOp.AimWhite = parmValue;			
                    }
                }
                else if (parmName == parmDesaturationFactor)
                {
                    mDesaturationFactor = parmValue;
                    if (mBackdropWhitenerOp != null)
                    {
                        mBackdropWhitenerOp.DesaturationFactor = parmValue;			
                    }
                }
                else
                {
                    throw new ArgumentException("The parameter name is invalid.", parmName);
                }
            }
            else
            {
                throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
            }
        }

        /// <summary>
        /// MinResolution is not accepted here even though it is numeric; it must be read with
        /// ReadNamedIntParameter.
        /// </summary>
        public override double ReadNamedDoubleParameter(string parmName)
        {
            if (parmName == parmSubjectRegionSize)
            {
                return mSubjectRegionSize;
            }
            else if (parmName == parmBackdropFraction)
            {
                return mBackdropFraction;
            }
            else if (parmName == parmMaxSubjectFraction)
            {
                return mMaxSubjectFraction;
            }
            else if (parmName == parmAimWhite)
            {
                return mAimWhite;
            }
            else if (parmName == parmDesaturationFactor)
            {
                return mDesaturationFactor;
            }
            else
            {
                throw new ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        /// <summary>
        /// Accepts only SubjectRegion. The four Roi components are passed to the operation
        /// separately.
        /// </summary>
        public override void WriteNamedRoiParameter(string parmName, Roi parmValue)
        {
            //Must be modifying to write
            if (AreModifying)
            {
                if (parmName == parmSubjectRegion)
                {
                    // The given Roi instance is stored as is. Because it is a new reference,
                    // EditValuesChanged and EndEdit compare it by reference against the snapshot
                    // and treat it as a change.
                    mSubjectRegion = parmValue;
                    if (mBackdropWhitenerOp != null)
                    {
                        mBackdropWhitenerOp.SetSubjectRegion(parmValue.XLoc, parmValue.YLoc,
                            parmValue.Width, parmValue.Height);
                    }
                }
                else
                {
                    throw new ArgumentException("The parameter name is invalid.", parmName);
                }
            }
            else
            {
                throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
            }
        }

        public override Roi ReadNamedRoiParameter(string parmName)
        {
            if (parmName == parmSubjectRegion)
            {
                return mSubjectRegion;
            }
            else
            {
                throw new ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        /// <summary>
        /// Lists the seven settings with the type each Write/Read method expects, in the order
        /// SubjectRegionSize, SubjectRegion, BackdropFraction, MaxSubjectFraction, MinResolution,
        /// AimWhite, DesaturationFactor.
        /// </summary>
        public override EditParameterDescription[] Parameters
        {
            get
            {
                // A new array is built on every read, so a caller can change the returned array
                // without affecting the helper.
                EditParameterDescription[] list = new EditParameterDescription[7];
                list[0] = new EditParameterDescription(parmSubjectRegionSize, typeof(double), false);
                list[1] = new EditParameterDescription(parmSubjectRegion, typeof(Roi), false);
                list[2] = new EditParameterDescription(parmBackdropFraction, typeof(double), false);
                list[3] = new EditParameterDescription(parmMaxSubjectFraction, typeof(double), false);
                list[4] = new EditParameterDescription(parmMinResolution, typeof(Int32), false);
                list[5] = new EditParameterDescription(parmAimWhite, typeof(double), false);
                list[6] = new EditParameterDescription(parmDesaturationFactor, typeof(double), false);
                return list;
            }
        }
		
		/// <summary>
		/// Copies every stored setting into the named transform of the given list, whether or not
		/// an edit is open. Nothing is done when this edit's name appears in the exclusion list.
		/// </summary>
		public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // CSV.Contains checks whether this.Name appears in the editExclusions text.
            if (CSV.Contains(editExclusions, this.Name))
                return;

            ITransform xform = null;

            try
            {
                //Obtain transform
                xform = xformList[mXformName];
                // Here the operation comes from the transform's Xform property, as in
                // GetTransformsForEditing.
                IMXBACKDROPWHITENEROPERATIONCTRLLib.IImxBackdropWhitenerOperation whiteNerOp =
                    (IMXBACKDROPWHITENEROPERATIONCTRLLib.IImxBackdropWhitenerOperation)xform.Xform;

                //Set parameters
                whiteNerOp.SubjectRegionSize = mSubjectRegionSize;
                whiteNerOp.SetSubjectRegion(mSubjectRegion.XLoc, mSubjectRegion.YLoc, 
                    mSubjectRegion.Width, mSubjectRegion.Height);
                whiteNerOp.BackdropFraction = mBackdropFraction;
                whiteNerOp.MaxSubjectFraction = mMaxSubjectFraction;
                whiteNerOp.MinResolution = mMinResolution;
                whiteNerOp.AimWhite = mAimWhite;
                whiteNerOp.DesaturationFactor = mDesaturationFactor;
			}
			finally
			{
				// The reference from the list indexer is released in every case, including when a
				// setter throws, so nothing is held after this call returns.
				if (xform!=null)
				{
					xform.Release();
					xform=null;
				}
			}
        }

		/// <summary>
		/// Initializes transforms based on other current edit helpers
		/// chain.
		/// </summary>
		/// <param name="xformList"></param>
		/// <param name="sourceRes"></param>
		/// <param name="editExclusions"></param>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
		}

        /// <summary>
        /// Copies the base members and the seven values only. The clone has no snapshot and no
        /// transform references, so it must begin its own edit before values can be written.
        /// </summary>
        public override object Clone()
        {
            BackdropWhitenerHelper ret = new BackdropWhitenerHelper();
            CloneBaseMembers(ret);

            ret.mSubjectRegionSize = mSubjectRegionSize;
            // The clone gets the same Roi reference. LoadFromChain changes the region's fields in
            // place, so that change reaches every helper sharing this Roi.
            ret.mSubjectRegion = mSubjectRegion;
            ret.mBackdropFraction = mBackdropFraction;
            ret.mMaxSubjectFraction = mMaxSubjectFraction;
            ret.mMinResolution = mMinResolution;
            ret.mAimWhite = mAimWhite;
            ret.mDesaturationFactor = mDesaturationFactor;

            return ret;
        }


        /// <summary>
        /// LoggableModification
        /// </summary>
        public override bool LoggableModification
        {
            // Tied directly to EditValuesChanged, so it is false outside an edit.
            get{return this.EditValuesChanged;}
        }


        /// <summary>
        /// Reads all seven settings back from the image chain. It returns false, changing nothing,
        /// when the chain has no "BackdropWhitener" transform.
        /// </summary>
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder,
            IImageSource src, object order, object busObj, object editOpsOnImageCollection)
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder, mXformName);
            if (xform == null)
                return false;

            // The transform returned by FindTransform is cast straight to the operation interface,
            // unlike the Xform property used with ITransformList.
            IMXBACKDROPWHITENEROPERATIONCTRLLib.IImxBackdropWhitenerOperation op =
                (IMXBACKDROPWHITENEROPERATIONCTRLLib.IImxBackdropWhitenerOperation)xform;

            //Read in state of transform
            mSubjectRegionSize = op.SubjectRegionSize; 
            double xOrigin, yOrigin, width, height;
            op.GetSubjectRegion(out xOrigin, out yOrigin, out width, out height);
            // The existing mSubjectRegion object is updated in place rather than replaced, so a
            // snapshot or clone holding the same reference sees the new region too.
            mSubjectRegion.XLoc = xOrigin; mSubjectRegion.YLoc = yOrigin;
            mSubjectRegion.Width = width; mSubjectRegion.Height = height;
            mBackdropFraction = op.BackdropFraction; 
            mMaxSubjectFraction = op.MaxSubjectFraction; 
            mMinResolution = op.MinResolution; 
            mAimWhite = op.AimWhite; 
            mDesaturationFactor = op.DesaturationFactor; 

            //update editname reference in bus obj
            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            
            // The bus object references are updated before true is returned. The success path
            // always runs that update.
            return true;
        }


        /// <summary>
        /// ConvertToROXObject
        /// 
        /// </summary>
        /// <param name="order"></param>
        /// <param name="relatedObj"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData,
            ICheckConversionCancellation check, out ConversionErrorType err)
        {
            // Builds one EditCycle named after this edit. It holds an EditOp per setting and, for
            // a standalone edit, one extra EditOp carrying only a type flag. The error output is
            // always NoError.
            err = ConversionErrorType.NoError;
            
            ROX.EditCycle ecycle = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(ecycle);

            ecycle.Commit = true;
            ecycle.Renderable = false;

            ecycle.Name = new string[1];
            ecycle.Name[0] = Name;

            int counter = 0;
            // Six ops are always written: SubjectRegionSize, BackdropFraction, MaxSubjectFraction,
            // MinResolution, AimWhite and DesaturationFactor. A non-null region and a standalone
            // edit each add one. For example, with a region and InChain false, eoplen is 8:
            // indexes 0 to 6 hold settings and index 7 holds the flag op.
            int eoplen = 6;

            if (mSubjectRegion != null)
               eoplen++;
            
            if (!InChain) // must add an extra on EditOp here that doesn't seem to be in other helpers usages, so we can stand alone
                eoplen += 1;

            // The array is sized before filling, so the count above must match the writes below
            // exactly; an extra write would go out of bounds.
            ecycle.Op = new ROX.EditOp[eoplen];

            if (mSubjectRegion != null)
            {
                ecycle.Op[counter] = new ROX.EditOp();
                ecycle.Op[counter].Name = parmSubjectRegion;
                // The region is written first when present, so every later setting shifts up one
                // index.
                ecycle.Op[counter++].Value = mSubjectRegion.ToString();
            }

            ecycle.Op[counter] = new ROX.EditOp();
            ecycle.Op[counter].Name = parmSubjectRegionSize;
            ecycle.Op[counter++].Value = mSubjectRegionSize.ToString();

            ecycle.Op[counter] = new ROX.EditOp();
            ecycle.Op[counter].Name = parmBackdropFraction;
            ecycle.Op[counter++].Value = this.mBackdropFraction.ToString();

            ecycle.Op[counter] = new ROX.EditOp();
            ecycle.Op[counter].Name = parmMaxSubjectFraction;
            ecycle.Op[counter++].Value = mMaxSubjectFraction.ToString();

            ecycle.Op[counter] = new ROX.EditOp();
            ecycle.Op[counter].Name = parmMinResolution;
            ecycle.Op[counter++].Value = mMinResolution.ToString();

            ecycle.Op[counter] = new ROX.EditOp();
            ecycle.Op[counter].Name = parmAimWhite;
            ecycle.Op[counter++].Value = mAimWhite.ToString();

            ecycle.Op[counter] = new ROX.EditOp();
            ecycle.Op[counter].Name = parmDesaturationFactor;
            ecycle.Op[counter++].Value = mDesaturationFactor.ToString();

            if (!InChain)
            {
                // This uses the slot counted for the standalone case. It is the last element, so
                // counter is not needed afterwards.
                ecycle.Op[counter] = new ROX.EditOp();
                ecycle.Op[counter].Type = ROX.EditOpType.enzuser; // set the flag to use in standalone
                // but don't increment count here
            }

           return ecycle;
        }

        /// <summary>
        /// Parses the text into the type each setting expects and passes it to the typed Write
        /// method. It therefore needs an open edit and pushes the value to the operation just as
        /// those methods do.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmSubjectRegion)
            {
                // Roi.Parse turns the text into a region. Any parse exception propagates to the
                // caller before anything is written.
                Roi val = Roi.Parse(paramValue);
                WriteNamedRoiParameter(paramName, val);
            }
            else if (paramName == parmSubjectRegionSize)
            {
                // Double.Parse uses the current culture, so the decimal separator in paramValue
                // must match it. For example, "0.9" fails to parse where the comma is the
                // separator.
                double val = Double.Parse(paramValue);
                WriteNamedDoubleParameter(paramName, val);
            }
            else if (paramName == parmBackdropFraction)
            {
                double val = Double.Parse(paramValue);
                WriteNamedDoubleParameter(paramName, val);
            }
            else if (paramName == parmMaxSubjectFraction)
            {
                double val = Double.Parse(paramValue);
                WriteNamedDoubleParameter(paramName, val);
            }
            else if (paramName == parmMinResolution)
            {
                int val = Int32.Parse(paramValue);
                WriteNamedIntParameter(paramName, val);
            }
            else if (paramName == parmAimWhite)
            {
                double val = Double.Parse(paramValue);
                WriteNamedDoubleParameter(paramName, val);
            }
            else if (paramName == parmDesaturationFactor)
            {
                double val = Double.Parse(paramValue);
                WriteNamedDoubleParameter(paramName, val);
            }
            else
            {
                // Unknown names throw a plain Exception here, while the typed Write methods throw
                // ArgumentException.
                throw new Exception("Unrecognized param name \"" + paramName + "\" passed to BackdropWhitenerHelper.SetParameter");
            }
        }
    }
}
