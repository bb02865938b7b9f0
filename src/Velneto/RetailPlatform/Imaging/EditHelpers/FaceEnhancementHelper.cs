/*
 * Mirrors and drives a face-enhancement image operation for one edit. It keeps the face detection
 * results, each face's bounding box and feature points, a set of default enhancement settings and
 * a sparse list of per-face overrides, and pushes them into the live operation. State comes in
 * through LoadFromChain, which reads an existing chain, or through SetupTransform, which runs face
 * detection only when no results are stored yet. Named-parameter writes are allowed only between
 * BeginEdit and EndEdit; each one updates the mirror and, when an operation is attached, the
 * operation as well, and EndEdit(false) restores the snapshot that BeginEdit took.
 * ConvertToROXObject flattens the state into an EditCycle of name/value ops that SetParameter can
 * parse back one op at a time.
 */
using System;
using System.Collections;
using System.Text;

using IMXFACEENHANCEMENTOPERATIONCTRLLib;
using IMXIMAGECHAINHOLDERLib;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>
	/// Per-face reads and writes always target mCurrFaceIndex, so a caller selects a face through
	/// the CurrFaceIndex parameter before it reads or writes that face's values. Fields above the
	/// NonSerialized group make up the persisted state. NonSerialized fields exist only during an
	/// edit session or while transform references are held. Every per-face store goes through
	/// FaceSpecificEnhancementSettings_Writable, and every per-face read goes through
	/// FaceSpecificEnhancementSettings_ReadOnly, so faces that have no entry of their own follow
	/// the defaults.
	/// </summary>
	[Serializable]
    [System.CLSCompliant(false)]
	public class FaceEnhancementHelper : BaseUserEditHelper,
		IImageEditHelper3,
		IDoNotAllowThumbnailRes,
		IEditFormHelper2,
		ISetParameter
    {
        /// <summary>
        /// Key under which the operation is registered in transform lists and found in image
        /// chains. It is also passed to the EnhancementSettings constructor when the defaults are
        /// created.
        /// </summary>
        private static readonly string mXformName = "FE_FaceEnhancer";

        /// <summary>
        /// Parameter keys are compared by string value with ==. The same strings serve as the
        /// read/write accessor names, as the names accepted by SetParameter and as the EditOp names
        /// written by ConvertToROXObject, so renaming a value changes what earlier output parses
        /// to.
        /// </summary>
        public static readonly string parmNumFacesFound = "NumFacesFound";
        public static readonly string parmCurrFaceIndex = "CurrFaceIndex";
        public static readonly string parmApplySkinEnhancement = "ApplySkinEnhancement";
        public static readonly string parmApplyTextureEnhancement = "ApplyTextureEnhancement";
        public static readonly string parmUseHairMask = "UseHairMask";
        public static readonly string parmUseBlemishMask = "UseBlemishMask";
        public static readonly string parmApplyEyeAndTeethWhitening = "ApplyEyeAndTeethWhitening";
        public static readonly string parmSkinSmoothing = "SkinSmoothing";
        public static readonly string parmSkinShadow = "SkinShadow";
        public static readonly string parmTextureFine = "TextureFine";
        public static readonly string parmTextureCoarse = "TextureCoarse";
        public static readonly string parmTextureDepth = "TextureDepth";
        public static readonly string parmTextureGrain = "TextureGrain";
        public static readonly string parmTeethWhitening = "TeethWhitening";
        public static readonly string parmEyeWhitening = "EyeWhitening";
        public static readonly string parmFaceROI = "FaceROI";
        /// <summary>
        /// Default* keys address the settings shared by all faces: mDefaultEnhancementSettings and
        /// the operation's Default properties. The keys without the prefix address only the face at
        /// mCurrFaceIndex.
        /// </summary>
        public static readonly string parmDefaultApplySkinEnhancement = "DefaultApplySkinEnhancement";
        public static readonly string parmDefaultApplyTextureEnhancement = "DefaultApplyTextureEnhancement";
        public static readonly string parmDefaultUseHairMask = "DefaultUseHairMask";
        public static readonly string parmDefaultUseBlemishMask = "DefaultUseBlemishMask";
        public static readonly string parmDefaultApplyEyeAndTeethWhitening = "DefaultApplyEyeAndTeethWhitening";
        public static readonly string parmDefaultSkinSmoothing = "DefaultSkinSmoothing";
        public static readonly string parmDefaultSkinShadow = "DefaultSkinShadow";
        public static readonly string parmDefaultTextureFine = "DefaultTextureFine";
        public static readonly string parmDefaultTextureCoarse = "DefaultTextureCoarse";
        public static readonly string parmDefaultTextureDepth = "DefaultTextureDepth";
        public static readonly string parmDefaultTextureGrain = "DefaultTextureGrain";
        public static readonly string parmDefaultTeethWhitening = "DefaultTeethWhitening";
        public static readonly string parmDefaultEyeWhitening = "DefaultEyeWhitening";
        /// <summary>
        /// FaceFeaturePoints and EyePair are IEditParameter keys. RemoveFaceAtIndex is an int key
        /// that acts as a command rather than a stored value.
        /// </summary>
        public static readonly string parmFaceFeaturePoints = "FaceFeaturePoints";
        public static readonly string parmEyePair = "EyePair";
        public static readonly string parmRemoveFaceAtIndex = "RemoveFaceAtIndex";

        /// <summary>
        /// Wraps one face's feature points as a float array. It is handed out by
        /// ReadNamedEditParameter for the current face and has no write path in this class.
        /// </summary>
        [Serializable]
        public class FaceFeaturePoints : IEditParameter
        {
            /// <summary>
            /// Stays null after the parameterless constructor. Both the FeaturePoints setter and
            /// the Array constructor replace it.
            /// </summary>
            private float[] mPoints;

            public float[] FeaturePoints
            {
                get { return mPoints; }
                set { mPoints = value; }
            }

            public FaceFeaturePoints()
            {
                mPoints = null;
            }

            /// <summary>
            /// Allocates a float array of the same length and copies into it with Array.Copy, which
            /// throws if an element cannot be stored as a float. Later changes to the source Array
            /// do not reach this instance.
            /// </summary>
            public FaceFeaturePoints(Array points)
            {
                mPoints = new float[points.Length];
                Array.Copy(points, mPoints, points.Length);
            }

            #region IEditParameter Members

            public Type DataType
            {
                get { return typeof( FaceFeaturePoints ); }
            }

            public string DataTypeDesc
            {
                get { return "FaceFeaturePoints"; }
            }

            public string Format
            {
                get { return "[...]"; }
            }

            /// <summary>
            /// Ignores the text it is given and returns an instance whose points are null.
            /// </summary>
            public IEditParameter Parse(string text)
            {
                return new FaceFeaturePoints();
            }

            #endregion

            public override string ToString()
            {
                return Format;
            }

            /// <summary>
            /// Two instances are equal only when the other object is a FaceFeaturePoints whose
            /// array is non-null, has the same length, and matches element by element with float
            /// ==. For example, [1,2] against [1,2] is equal, while [1,2] against [1,3] fails at n
            /// = 1 and stops there.
            /// </summary>
            public override bool Equals( Object obj )
            {
                bool areEqual = true;

                FaceFeaturePoints otherFaceFeaturePoints = obj as FaceFeaturePoints;
                if ( otherFaceFeaturePoints == null )
                {
                    areEqual = false;
                }
                else
                {
                    float[] otherPoints = otherFaceFeaturePoints.FeaturePoints;
                    if( otherPoints == null || otherPoints.Length != mPoints.Length )
                    {
                        areEqual = false;
                    }
                    else
                    {
                        // i holds the length and n walks from 0. The break leaves the loop at the
                        // first element that differs.
                        for( int i = mPoints.Length, n = 0; n < i; n++ )
                        {
                            if( otherPoints[ n ] != mPoints[ n ] ) { areEqual = false; break; }
                        }
                    }
                }

                return areEqual;
            }

            /// <summary>
            /// The hash comes from the Object base class, not from the points.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Holds a left-eye and a right-eye position as NormalizedXYCoord values. Writing one
        /// through WriteNamedEditParameter asks the operation to add a face at those positions.
        /// Reading one returns an empty instance.
        /// </summary>
        [ Serializable ]
        public class EyePair : IEditParameter
        {
            NormalizedXYCoord mLeftEye;
            NormalizedXYCoord mRightEye;

            public NormalizedXYCoord LeftEye
            {
                get { return mLeftEye; }
                set { mLeftEye = value; }
            }
            public NormalizedXYCoord RightEye
            {
                get { return mRightEye; }
                set { mRightEye = value; }
            }

            /// <summary>
            /// Both eyes start as fresh NormalizedXYCoord instances. ReadNamedEditParameter returns
            /// this form.
            /// </summary>
            public EyePair()
            {
                mLeftEye = new NormalizedXYCoord();
                mRightEye = new NormalizedXYCoord();
            }

            public EyePair(NormalizedXYCoord leftEye, NormalizedXYCoord rightEye)
            {
                mLeftEye = leftEye;
                mRightEye = rightEye;
            }

            #region IEditParameter Members

            public Type DataType
            {
                get { return typeof(EyePair); }
            }

            public string DataTypeDesc
            {
                get { return "EyePair"; }
            }

            public string Format
            {
                // Builds the string from each coordinate's Format. ToString below uses each
                // coordinate's ToString instead, so the two strings can differ.
                get { return "LeftEye = [" + mLeftEye.Format + "], RightEye = [" + mRightEye.Format + "]"; }
            }

            /// <summary>
            /// This method creates and returns a new instance of EyePair.
            /// If the text passed in cannot be parsed, the EyePair will be initialized
            /// with LeftEye = RightEye = (0,0)
            /// </summary>
            /// <param name="text">A string containing a formatted EyePair</param>
            /// <returns>A new EyePair instance</returns>
            public IEditParameter Parse(string text)
            {
                // Lowercasing makes the search for the markers case-insensitive. It also
                // lowercases the coordinate text that is handed to NormalizedXYCoord.Parse.
                text = text.ToLower();

                // Finds "lefteye", then the first "[" after it and the next "]". The text strictly
                // between the brackets is parsed as a coordinate. For example, "LeftEye = [A],
                // RightEye = [B]" becomes "lefteye = [a], righteye = [b]", and "a" is parsed here.
                int parseIndex = text.IndexOf("lefteye");
                parseIndex = text.IndexOf("[", parseIndex);
                int parseEndIndex = text.IndexOf("]", parseIndex);
                // Moves past the "[" so that the bracket is not part of the substring.
                parseIndex++;
                NormalizedXYCoord leftEye = new NormalizedXYCoord();
                leftEye = (NormalizedXYCoord)leftEye.Parse(text.Substring(parseIndex, parseEndIndex - parseIndex));

                // The search for "righteye" starts again at the beginning of the string, so the
                // right-eye part may come before or after the left-eye part.
                parseIndex = text.IndexOf("righteye");
                parseIndex = text.IndexOf("[", parseIndex);
                parseEndIndex = text.IndexOf("]", parseIndex);
                parseIndex++;
                NormalizedXYCoord rightEye = new NormalizedXYCoord();
                rightEye = (NormalizedXYCoord)rightEye.Parse(text.Substring(parseIndex, parseEndIndex - parseIndex));

                return new EyePair(leftEye, rightEye);
            }

            #endregion

            public override string ToString()
            {
                string result = "LeftEye = [" + mLeftEye + "], RightEye = [" + mRightEye + "]";
                return result;
            }

            /// <summary>
            /// Equal when both the left and the right eyes compare equal through
            /// NormalizedXYCoord.Equals. A null argument or another type gives false.
            /// </summary>
            public override bool Equals( Object obj )
            {
                bool equal = false;

                EyePair otherEyePair = obj as EyePair;
                if( otherEyePair != null )
                {
                    bool bLeftEyeEqual = LeftEye.Equals( otherEyePair.LeftEye );
                    bool bRightEyeEqual = RightEye.Equals( otherEyePair.RightEye );
                    equal = bLeftEyeEqual && bRightEyeEqual;
                }

                return equal;
            }

            /// <summary>
            /// The hash comes from the Object base class, not from the eye positions.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        // serializable members
        private object mFaceDetectionResults; // array of uint32
        /// <summary>
        /// Index i holds the bounding box of face i as the operation reported it. GetFaceROIs
        /// clears and rebuilds the whole list. It is not part of the BeginEdit snapshot.
        /// </summary>
        private System.Collections.ArrayList mFaceROIs = new System.Collections.ArrayList(); // collection of Roi's
        /// <summary>
        /// Index i holds the Array returned by GetFaceFeaturePoints for face i. The list stays
        /// empty when the operation does not implement IImxFaceEnhancementOperation2.
        /// </summary>
        private System.Collections.ArrayList mFacePoints = new System.Collections.ArrayList();
        /// <summary>
        /// Set from the operation's NumFacesFound or from the return value of DetectFaces. The
        /// RemoveFaceAtIndex range check uses it as the upper bound.
        /// </summary>
        private int mNumFaces = 0; // defaults to zero
        /// <summary>
        /// Face that per-face parameters read and write. Writes reject only negative values, so it
        /// can point past the last face. Reads then fall back to the defaults, or to a unit Roi for
        /// FaceROI.
        /// </summary>
        private int mCurrFaceIndex = 0; // defaults to zero
        /// <summary>
        /// Sparse: a null entry, or a missing tail, means that face uses the defaults. The list can
        /// be shorter or longer than mNumFaces. An entry is created on the first per-face write
        /// through FaceSpecificEnhancementSettings_Writable.
        /// </summary>
        private System.Collections.ArrayList mEnhancementSettings = new System.Collections.ArrayList(); // arraylist of FEC
        /// <summary>
        /// Pushed to the operation by SetDefaultEnhancementSettings and pulled from it by
        /// GetDefaultEnhancementSettings. Per-face entries are compared with it field by field to
        /// decide which values count as overrides.
        /// </summary>
        private FaceEnhancementTransformFactory.EnhancementSettings mDefaultEnhancementSettings; // copied into EnhancementSetting

        // non-serializable members
        [NonSerialized] private bool mChanges = false;
        [NonSerialized] private object mRevertFaceDetectionResults = 0; // restores mFaceDetectionResults upon cancel
        [NonSerialized] private int mRevertCurrFaceIndex; // restores mCurrFaceIndex upon cancel
        /// <summary>
        /// Deep copy of mEnhancementSettings taken by BeginEdit. Because of the copy, in-place
        /// edits to face entries during the session leave the snapshot unchanged.
        /// </summary>
        [NonSerialized] private System.Collections.ArrayList mRevertEnhancementSettings;
        [NonSerialized] private FaceEnhancementTransformFactory.EnhancementSettings mRevertDefaultEnhancementSettings;
        /// <summary>
        /// mXform and mOp are held only between GetTransformsForEditing and
        /// DiscardTransformReferences. mOp is the Xform of mXform, so the two are set and cleared
        /// together. The write and cancel paths check mOp for null, so edits without an attached
        /// operation change only the mirror.
        /// </summary>
        [NonSerialized] private ITransform mXform = null;
        [NonSerialized] private IImxFaceEnhancementOperation mOp = null;

        /// <summary>
        /// Uses EditNames.FaceEnhancementName as the edit name. Clone creates its result through
        /// this constructor.
        /// </summary>
        public FaceEnhancementHelper()
            : base(EditNames.FaceEnhancementName)
        {
            // The defaults start from an EnhancementSettings built for the transform name.
            // LoadFromChain later replaces its fields with the operation's defaults.
            mDefaultEnhancementSettings = new FaceEnhancementTransformFactory.EnhancementSettings(mXformName);
        }

        public FaceEnhancementHelper(string editName)
            : base(editName)
        {
            mDefaultEnhancementSettings = new FaceEnhancementTransformFactory.EnhancementSettings(mXformName);
        }

        /// <summary>
        /// Snapshots the current face index, a deep copy of the face settings, a copy of the
        /// defaults and the detection results reference, so that EndEdit(false) can put them back.
        /// Face ROIs, feature points and the face count are not snapshotted. On cancel they are
        /// rebuilt by SetupTransform, from the restored detection results, while an operation is
        /// attached.
        /// </summary>
        public override void BeginEdit(object transformList)
        {
            mChanges = false;
            mRevertCurrFaceIndex = mCurrFaceIndex;
            mRevertEnhancementSettings = CopyEnhancementSettingsArray(mEnhancementSettings);
            mRevertDefaultEnhancementSettings = new FaceEnhancementTransformFactory.EnhancementSettings(mDefaultEnhancementSettings);
            mRevertFaceDetectionResults = mFaceDetectionResults;
            // Transform references are taken before the base class starts the session, so mOp is
            // available to the first parameter write.
            GetTransformsForEditing((ITransformList)transformList);

            base.BeginEdit(transformList);
        }

        /// <summary>
        /// On cancel, restores the snapshot fields and clears them. Then, while an operation is
        /// still attached, it replays the restored state into the operation. Commit and cancel both
        /// reset mChanges and release the transform references.
        /// </summary>
        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);

            if (!bCommit)
            {
                // Restored values take effect only in the mirror until SetupTransform below pushes
                // them into the operation.
                mCurrFaceIndex = mRevertCurrFaceIndex;
                mEnhancementSettings = mRevertEnhancementSettings;
                mDefaultEnhancementSettings = mRevertDefaultEnhancementSettings;
                mFaceDetectionResults = mRevertFaceDetectionResults;

                mRevertCurrFaceIndex = 0;
                mRevertFaceDetectionResults = null;
                mRevertEnhancementSettings = null;
                mRevertDefaultEnhancementSettings = null;

                if (mOp != null)
                {
                    // Restore the state of the transform if we cancelled.
                    SetupTransform(mOp);
                }
            }

            // Reset on both commit and cancel, so EditValuesChanged starts false in the next
            // session.
            mChanges = false;

            // SetupTransform above needs mOp, so the references are released only after it has
            // run.
            DiscardTransformReferences();
        }

        /// <summary>
        /// Releases the held transform, if any, and clears both references. It is called before new
        /// references are taken and at the end of each edit.
        /// </summary>
        public override void DiscardTransformReferences()
        {
            if (mXform != null)
            {
                // The fields are cleared before Release is called, so neither field still points
                // at the transform if Release throws.
                ITransform xform = mXform;
                mXform = null;
                mOp = null;
                xform.Release();
            }
        }

        /// <summary>
        /// Drops any previous references first, then looks up the transform by mXformName. A null
        /// list, or a name that is not found, leaves both references null.
        /// </summary>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            DiscardTransformReferences();
            if (transformList != null)
            {
                mXform = transformList[mXformName];
                if (mXform != null)
                {
                    // The explicit cast throws InvalidCastException if the transform's Xform does
                    // not expose IImxFaceEnhancementOperation.
                    mOp = (IMXFACEENHANCEMENTOPERATIONCTRLLib.IImxFaceEnhancementOperation)mXform.Xform;
                }
            }
        }

        public override bool EditValuesChanged
        {
            get
            {
                // Outside an edit session this reports false even if mChanges was left set.
                if (!AreModifying)
                {
                    return false;
                }

                return mChanges;
            }
        }

        /// <summary>
        /// Builds a multi-line debug dump. The header is followed by the base summary, then this
        /// helper's fields one level deeper, and items inside braces one level deeper still.
        /// Session-only fields appear only during an edit.
        /// </summary>
        public override string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
            {
                // A composite format with width indentCount pads an empty string to that many
                // spaces. For example, 4 gives "{0,4}", which produces four spaces.
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }


            System.Text.StringBuilder b = new System.Text.StringBuilder();

            b.Append(indent);
            b.Append("FaceEnhancementHelper\n");
            // The base summary is indented four more than the header. The next line makes this
            // helper's own fields match that depth.
            b.Append(base.GetSummary(indentCount + 4));
            indent += "    ";

            b.Append("\n");
            b.Append(indent);
            b.Append("FaceDetectionResults = ");
            // Detection results appear only as present or absent; their contents are not printed.
            if (mFaceDetectionResults != null)
            {
                b.Append("{...}");
            }
            else
            {
                b.Append("null");
            }
            b.Append("\n");

            b.Append(indent);
            b.Append("NumFaces = ");
            b.Append(mNumFaces);
            b.Append("\n");

            string itemIndent = indent + "    ";
            b.Append(indent);
            b.Append("FaceROIs = \n");
            b.Append(indent);
            b.Append("{\n");
            // Each face prints as "(x,y) width x height". For example, a box at 10,20 of size 30
            // by 40 prints as "(10,20) 30 x 40".
            for (int i = 0; i < mFaceROIs.Count; i++)
            {
                Roi roi = (Roi)mFaceROIs[i];
                b.Append(itemIndent);
                b.Append("(");
                b.Append(roi.XLoc);
                b.Append(",");
                b.Append(roi.YLoc);
                b.Append(") ");
                b.Append(roi.Width);
                b.Append(" x ");
                b.Append(roi.Height);
                b.Append("\n");
            }
            b.Append(indent);
            b.Append("}");
            b.Append("\n");

            b.Append(indent);
            b.Append("DefaultEnhancementSettings = \n");
            b.Append(indent);
            b.Append("{\n");
            SummarizeSettings(b, itemIndent, mDefaultEnhancementSettings);
            b.Append(indent);
            b.Append("}");
            b.Append("\n");

            b.Append(indent);
            b.Append("CurrFaceIndex = ");
            b.Append(mCurrFaceIndex);
            b.Append("\n");

            b.Append(indent);
            b.Append("EnhancementSettings = \n");
            b.Append(indent);
            b.Append("{\n");
            // Only per-face values that differ from the current defaults are printed, so an empty
            // block means that no face overrides anything.
            SummarizeSettings(b, itemIndent, mEnhancementSettings);
            b.Append(indent);
            b.Append("}");
            b.Append("\n");

            // Snapshot and transform fields are printed only while an edit session is active.
            if (AreModifying)
            {
                b.Append(indent);
                b.Append("Changes = ");
                b.Append(mChanges);
                b.Append("\n");

                b.Append(indent);
                b.Append("RevertFaceDetectionResults = ");
                if (mRevertFaceDetectionResults != null)
                {
                    b.Append("{...}");
                }
                else
                {
                    b.Append("null");
                }
                b.Append("\n");

                b.Append(indent);
                b.Append("RevertCurrFaceIndex = ");
                b.Append(mRevertCurrFaceIndex);
                b.Append("\n");

                b.Append(indent);
                b.Append("RevertDefaultEnhancementSettings = \n");
                b.Append(indent);
                b.Append("{\n");
                SummarizeSettings(b, itemIndent, mRevertDefaultEnhancementSettings);
                b.Append(indent);
                b.Append("}");
                b.Append("\n");

                b.Append(indent);
                b.Append("RevertEnhancementSettings = \n");
                b.Append(indent);
                b.Append("{\n");
                // The revert list is also compared against the current defaults, not against the
                // reverted ones.
                SummarizeSettings(b, itemIndent, mRevertEnhancementSettings);
                b.Append(indent);
                b.Append("}");
                b.Append("\n");

                b.Append(indent);
                b.Append("Xform = ");
                if (mXform != null)
                {
                    b.Append("{...}");
                }
                else
                {
                    b.Append("null");
                }
                b.Append("\n");

                b.Append(indent);
                b.Append("Op = ");
                if (mOp != null)
                {
                    b.Append("{...}");
                }
                else
                {
                    b.Append("null");
                }
                b.Append("\n");
            }

            return b.ToString();
        }

        #region parameter accessors

        /// <summary>
        /// Writes one boolean setting. Default* names update the shared defaults and the
        /// operation's matching Default property. Names without the prefix update the current
        /// face's entry and call the operation's per-face setter. Every accepted name sets
        /// mChanges.
        /// </summary>
        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            // Writes are allowed only inside an edit session. SetParameter inherits this rule
            // because it routes through these methods.
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed " +
                    "except during an edit session.");
            }

            if (parmName == null)
            {
                throw new ArgumentNullException("parmName",
                    "parameter name passed to FaceEnhancementHelper.WriteNamedBoolParameter was null");
            }

            // Default branches change only the shared settings. Face entries created earlier keep
            // their own copies of the values.
            if ( parmName == parmDefaultApplyEyeAndTeethWhitening )
            {
                mDefaultEnhancementSettings.ApplyEyeAndTeethWhitening = parmValue;
                if( mOp != null ) { mOp.DefaultApplyEyeAndTeethWhitening = parmValue; }
                mChanges = true;
            }
            else if (parmName == parmDefaultApplySkinEnhancement)
            {
                mDefaultEnhancementSettings.ApplySkinEnhancement = parmValue;
                if (mOp != null) { mOp.DefaultApplySkinEnhancement = parmValue; }
                mChanges = true;
            }
            else if (parmName == parmDefaultApplyTextureEnhancement)
            {
                mDefaultEnhancementSettings.ApplyTextureEnhancement = parmValue;
                if (mOp != null) { mOp.DefaultApplyTextureEnhancement = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmDefaultUseBlemishMask )
            {
                mDefaultEnhancementSettings.UseBlemishMask = parmValue;
                if( mOp != null ) { mOp.DefaultUseBlemishMask = parmValue; }
                mChanges = true;
            }
            else if (parmName == parmDefaultUseHairMask)
            {
                mDefaultEnhancementSettings.UseHairMask = parmValue;
                if (mOp != null) { mOp.DefaultUseHairMask = parmValue; }
                mChanges = true;
            }
            else if (parmName == parmApplyEyeAndTeethWhitening)
            {
                // The writable accessor creates the face's entry from the current defaults if it
                // is missing, so the first write to a face fixes all of its other values at the
                // defaults as they are now.
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.ApplyEyeAndTeethWhitening = parmValue;
                if( mOp != null )
                {
                    mOp.SetApplyEyeAndTeethWhitening(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if (parmName == parmApplySkinEnhancement)
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.ApplySkinEnhancement = parmValue;
                if (mOp != null)
                {
                    mOp.SetApplySkinEnhancement(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if (parmName == parmApplyTextureEnhancement)
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.ApplyTextureEnhancement = parmValue;
                if (mOp != null)
                {
                    mOp.SetApplyTextureEnhancement(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if (parmName == parmUseBlemishMask)
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.UseBlemishMask = parmValue;
                if (mOp != null)
                {
                    mOp.SetUseBlemishMask(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if (parmName == parmUseHairMask)
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.UseHairMask = parmValue;
                if (mOp != null)
                {
                    mOp.SetUseHairMask(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else
            {
                // Any name that is not one of the ten boolean keys ends up here, including valid
                // keys of other types.
                throw new ArgumentOutOfRangeException("parmName", parmName, "The value \"" + parmName + "\" is not " +
                    "recognized by FaceEnhancementHelper as the name of a boolean parameter");
            }
        }

        /// <summary>
        /// Reads need no edit session. Default names are answered from the shared settings; any
        /// other name is looked up on the current face.
        /// </summary>
        public override bool ReadNamedBoolParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException("parmName",
                    "parameter name passed to FaceEnhancementHelper.ReadNamedBoolParameter was null");
            }

            if (parmName == parmDefaultApplyEyeAndTeethWhitening)
            {
                return mDefaultEnhancementSettings.ApplyEyeAndTeethWhitening;

            }
            else if( parmName == parmDefaultApplySkinEnhancement )
            {
                return mDefaultEnhancementSettings.ApplySkinEnhancement;
            }
            else if( parmName == parmDefaultApplyTextureEnhancement )
            {
                return mDefaultEnhancementSettings.ApplyTextureEnhancement;
            }
            else if( parmName == parmDefaultUseBlemishMask )
            {
                return mDefaultEnhancementSettings.UseBlemishMask;
            }
            else if( parmName == parmDefaultUseHairMask )
            {
                return mDefaultEnhancementSettings.UseHairMask;
            }

            // Fetched only after the default names are ruled out. For a face without an entry this
            // is the defaults object itself, which is why it is used only for reading.
            FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_ReadOnly(mCurrFaceIndex);

            if( parmName == parmApplyEyeAndTeethWhitening )
            {
                return eSettings.ApplyEyeAndTeethWhitening;

            }
            else if (parmName == parmApplySkinEnhancement)
            {
                return eSettings.ApplySkinEnhancement;
            }
            else if (parmName == parmApplyTextureEnhancement)
            {
                return eSettings.ApplyTextureEnhancement;
            }
            else if (parmName == parmUseBlemishMask)
            {
                return eSettings.UseBlemishMask;
            }
            else if (parmName == parmUseHairMask)
            {
                return eSettings.UseHairMask;
            }
            else
            {
                throw new ArgumentOutOfRangeException("parmName", parmName, "The value \"" + parmName + "\" is not " +
                    "recognized by FaceEnhancementHelper as the name of a boolean parameter");
            }
        }

        /// <summary>
        /// Writes one integer setting, or the CurrFaceIndex selector, or runs the RemoveFaceAtIndex
        /// command. The edit-session and null-name rules match WriteNamedBoolParameter.
        /// NumFacesFound is read-only and falls through to the error at the end.
        /// </summary>
        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed " +
                    "except during an edit session.");
            }

            if (parmName == null)
            {
                throw new ArgumentNullException("parmName",
                    "parameter name passed to FaceEnhancementHelper.WriteNamedIntParameter was null");
            }

            if( parmName == parmCurrFaceIndex )
            {
                // Only negative values are rejected. An index at or beyond mNumFaces is accepted,
                // and later per-face writes grow mEnhancementSettings up to it.
                if( parmValue < 0 )
                {
                    throw new ArgumentOutOfRangeException("parmValue", parmValue, "The integer parameter \"" + parmName +
                        "\" cannot be set to " + parmValue);
                }
                mCurrFaceIndex = parmValue;
                mChanges = true;
            }
            else if( parmName == parmRemoveFaceAtIndex )
            {
                // We should only be called when the UI is saying that we had KNOWN positive matches
                // (i.e. the user wants to remove a false positive)
                if( parmValue < 0 || parmValue >= mNumFaces )
                {
                    throw new ArgumentOutOfRangeException( "parmValue", parmValue, "The integer parameter \"" + parmName +
                        "\" cannot be set to " + parmValue );
                }
                // Removal needs an attached operation that also implements
                // IImxFaceEnhancementOperation2. Without an operation, the request is rejected by
                // the else branch below.
                if( mOp != null )
                {
                    IImxFaceEnhancementOperation2 op2 = mOp as IImxFaceEnhancementOperation2;
                    if(op2 == null)
                    {
                        throw new ArgumentException( parmName, "The parameter \"" + parmName +
                            "\" is not supported by this version of the FaceEnhancementHelper");
                    }
                    // The operation removes the face first. The mirror then re-reads the detection
                    // results and drops index parmValue from each per-face list so that later
                    // indices shift down together.
                    op2.RemoveFace( parmValue );
                    // Since the face detection' info is changed by calling ImgFaceEnhance::RemoveFace, we need to keep the
                    // Face detection info consistent
                    mFaceDetectionResults = mOp.FaceDetectionResults;
                    // mFacePoints is indexed in the same way; it was filled for this face because
                    // the operation implements the second interface.
                    mFaceROIs.RemoveAt( parmValue );
                    mFacePoints.RemoveAt( parmValue );
                    // The sparse settings list may not reach this index. In that case the face had
                    // no overrides and there is nothing to remove.
                    if( mEnhancementSettings.Count > parmValue )
                    {
                        mEnhancementSettings.RemoveAt( parmValue );
                    }
                    // The count comes back from the operation rather than being decremented
                    // locally.
                    mNumFaces = mOp.NumFacesFound;
                    // Example: with three faces and the current index at 2, removing face 0 leaves
                    // two faces. Index 2 is then out of range, so the selection moves to face 0.
                    if( mCurrFaceIndex >= mNumFaces ) { mCurrFaceIndex = 0; }
                    mChanges = true;
                }
                else
                {
                    // Reached when no operation is attached. The name is reported as unrecognized
                    // even though it is a known key.
                    throw new ArgumentOutOfRangeException("parmName", parmName, "The value \"" + parmName + "\" is not " +
                        "recognized by FaceEnhancementHelper as the name of a writable integer parameter");
                }
            }
            else if( parmName == parmDefaultSkinSmoothing )
            {
                // Default integer branches mirror the boolean ones: the shared value is updated,
                // and the operation's Default property is updated when it is attached.
                mDefaultEnhancementSettings.SkinSmoothing = parmValue;
                if( mOp != null ) { mOp.DefaultSkinSmoothing = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmDefaultSkinShadow )
            {
                mDefaultEnhancementSettings.SkinShadow = parmValue;
                if( mOp != null ) { mOp.DefaultSkinShadow = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmDefaultTextureFine )
            {
                mDefaultEnhancementSettings.TextureFine = parmValue;
                if( mOp != null ) { mOp.DefaultTextureFine = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmDefaultTextureCoarse )
            {
                mDefaultEnhancementSettings.TextureCoarse = parmValue;
                if( mOp != null ) { mOp.DefaultTextureCoarse = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmDefaultTextureDepth )
            {
                mDefaultEnhancementSettings.TextureDepth = parmValue;
                if( mOp != null ) { mOp.DefaultTextureDepth = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmDefaultTextureGrain )
            {
                mDefaultEnhancementSettings.TextureGrain = parmValue;
                if( mOp != null ) { mOp.DefaultTextureGrain = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmDefaultTeethWhitening )
            {
                mDefaultEnhancementSettings.TeethWhitening = parmValue;
                if( mOp != null ) { mOp.DefaultTeethWhitening = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmDefaultEyeWhitening )
            {
                mDefaultEnhancementSettings.EyeWhitening = parmValue;
                if( mOp != null ) { mOp.DefaultEyeWhitening = parmValue; }
                mChanges = true;
            }
            else if( parmName == parmEyeWhitening )
            {
                // Per-face integer branches create or fetch the current face's entry, store the
                // value and pass it to the operation's per-face setter for mCurrFaceIndex.
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.EyeWhitening = parmValue;
                if( mOp != null )
                {
                    mOp.SetEyeWhitening(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if( parmName == parmSkinShadow )
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.SkinShadow = parmValue;
                if( mOp != null )
                {
                    mOp.SetSkinShadow(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if( parmName == parmSkinSmoothing )
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.SkinSmoothing = parmValue;
                if( mOp != null )
                {
                    mOp.SetSkinSmoothing(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if( parmName == parmTeethWhitening )
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.TeethWhitening = parmValue;
                if( mOp != null )
                {
                    mOp.SetTeethWhitening(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if( parmName == parmTextureCoarse )
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.TextureCoarse = parmValue;
                if( mOp != null )
                {
                    mOp.SetTextureCoarse(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if( parmName == parmTextureDepth )
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.TextureDepth = parmValue;
                if( mOp != null )
                {
                    mOp.SetTextureDepth(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if( parmName == parmTextureFine )
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.TextureFine = parmValue;
                if( mOp != null )
                {
                    mOp.SetTextureFine(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else if( parmName == parmTextureGrain )
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_Writable(mCurrFaceIndex);
                eSettings.TextureGrain = parmValue;
                if( mOp != null )
                {
                    mOp.SetTextureGrain(mCurrFaceIndex, parmValue);
                }

                mChanges = true;
            }
            else
            {
                throw new ArgumentOutOfRangeException("parmName", parmName, "The value \"" + parmName + "\" is not " +
                    "recognized by FaceEnhancementHelper as the name of a writable integer parameter");
            }
        }

        /// <summary>
        /// Reads one integer. The selector, the face count and the default values come straight
        /// from fields. Per-face values come from the current face's entry, or from the defaults
        /// when the face has none.
        /// </summary>
        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException("parmName",
                    "parameter name passed to FaceEnhancementHelper.ReadNamedIntParameter was null");
            }

            if (parmName == parmCurrFaceIndex)
            {
                return mCurrFaceIndex;
            }
            else if (parmName == parmNumFacesFound)
            {
                return mNumFaces;
            }
            else if( parmName == parmRemoveFaceAtIndex )
            {
                // RemoveFaceAtIndex is a command with no stored value, so reads always return -1.
                return -1;
            }
            else if( parmName == parmDefaultEyeWhitening )
            {
                return mDefaultEnhancementSettings.EyeWhitening;
            }
            else if (parmName == parmDefaultSkinShadow)
            {
                return mDefaultEnhancementSettings.SkinShadow;
            }
            else if (parmName == parmDefaultSkinSmoothing)
            {
                return mDefaultEnhancementSettings.SkinSmoothing;
            }
            else if (parmName == parmDefaultTeethWhitening)
            {
                return mDefaultEnhancementSettings.TeethWhitening;
            }
            else if (parmName == parmDefaultTextureCoarse)
            {
                return mDefaultEnhancementSettings.TextureCoarse;
            }
            else if (parmName == parmDefaultTextureDepth)
            {
                return mDefaultEnhancementSettings.TextureDepth;
            }
            else if (parmName == parmDefaultTextureFine)
            {
                return mDefaultEnhancementSettings.TextureFine;
            }
            else if (parmName == parmDefaultTextureGrain)
            {
                return mDefaultEnhancementSettings.TextureGrain;
            }

            // As in ReadNamedBoolParameter, this may be the shared defaults object and must not be
            // modified.
            FaceEnhancementTransformFactory.EnhancementSettings eSettings = FaceSpecificEnhancementSettings_ReadOnly(mCurrFaceIndex);

            if( parmName == parmEyeWhitening )
            {
                return eSettings.EyeWhitening;
            }
            else if (parmName == parmSkinShadow)
            {
                return eSettings.SkinShadow;
            }
            else if (parmName == parmSkinSmoothing)
            {
                return eSettings.SkinSmoothing;
            }
            else if (parmName == parmTeethWhitening)
            {
                return eSettings.TeethWhitening;
            }
            else if (parmName == parmTextureCoarse)
            {
                return eSettings.TextureCoarse;
            }
            else if (parmName == parmTextureDepth)
            {
                return eSettings.TextureDepth;
            }
            else if (parmName == parmTextureFine)
            {
                return eSettings.TextureFine;
            }
            else if (parmName == parmTextureGrain)
            {
                return eSettings.TextureGrain;
            }
            else
            {
                throw new ArgumentOutOfRangeException("parmName", parmName, "The value \"" + parmName + "\" is not " +
                    "recognized by FaceEnhancementHelper as the name of a integer parameter");
            }
        }

        /// <summary>
        /// FaceROI is the only Roi parameter. It returns the current face's box, or a unit box at
        /// the origin when the index is outside the stored list.
        /// </summary>
        public override Roi ReadNamedRoiParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException("parmName",
                    "parameter name passed to FaceEnhancementHelper.ReadNamedRoiParameter was null");
            }

            if (parmName == parmFaceROI)
            {
                // Both fallbacks return Roi(0, 0, 1, 1) instead of throwing, so a stale index
                // still gives a usable result.
                if (mCurrFaceIndex < 0)
                {
                    return new Roi(0, 0, 1, 1);
                }
                else if (mCurrFaceIndex >= mFaceROIs.Count)
                {
                    return new Roi(0, 0, 1, 1);
                }
                else
                {
                    Roi face = (Roi)mFaceROIs[mCurrFaceIndex];
                    // A new Roi is built from the stored one rather than returning the list
                    // element.
                    return new Roi(face);
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("parmName", parmName, "The value \"" + parmName + "\" is not " +
                    "recognized by FaceEnhancementHelper as the name of a Roi parameter");
            }
        }

        /// <summary>
        /// Lists every parameter with its type. The final argument is true only on FaceROI,
        /// NumFacesFound and FaceFeaturePoints, the three entries that have no write path in this
        /// class. A new array is built on each access.
        /// </summary>
        public override EditParameterDescription[] Parameters
        {
            get
            {
                return new EditParameterDescription[] 
                {
					// overrides the current setting for the current face
					new EditParameterDescription(parmApplyEyeAndTeethWhitening, typeof(bool),
						false),
					new EditParameterDescription(parmApplySkinEnhancement, typeof(bool),
						false),
					new EditParameterDescription(parmApplyTextureEnhancement, typeof(bool),
						false),
					new EditParameterDescription(parmCurrFaceIndex, typeof(int),
						false),
					new EditParameterDescription(parmEyeWhitening, typeof(int),
						false),
					new EditParameterDescription(parmFaceROI, typeof(Roi),
						true),
					new EditParameterDescription(parmNumFacesFound, typeof(int),
						true),
					new EditParameterDescription(parmSkinShadow, typeof(int),
						false),
					new EditParameterDescription(parmSkinSmoothing, typeof(int),
						false),
					new EditParameterDescription(parmTeethWhitening, typeof(int),
						false),
					new EditParameterDescription(parmTextureCoarse, typeof(int),
						false),
					new EditParameterDescription(parmTextureDepth, typeof(int),
						false),
					new EditParameterDescription(parmTextureFine, typeof(int),
						false),
					new EditParameterDescription(parmTextureGrain, typeof(int),
						false),
					new EditParameterDescription(parmUseBlemishMask, typeof(bool),
						false),
					new EditParameterDescription(parmUseHairMask, typeof(bool),
						false),
					// overrides the current setting that applies to all faces
					new EditParameterDescription(parmDefaultApplyEyeAndTeethWhitening, typeof(bool),
						false),
					new EditParameterDescription(parmDefaultApplySkinEnhancement, typeof(bool),
						false),
					new EditParameterDescription(parmDefaultApplyTextureEnhancement, typeof(bool),
						false),
					new EditParameterDescription(parmDefaultEyeWhitening, typeof(int),
						false),
					new EditParameterDescription(parmDefaultSkinShadow, typeof(int),
						false),
					new EditParameterDescription(parmDefaultSkinSmoothing, typeof(int),
						false),
					new EditParameterDescription(parmDefaultTeethWhitening, typeof(int),
						false),
					new EditParameterDescription(parmDefaultTextureCoarse, typeof(int),
						false),
					new EditParameterDescription(parmDefaultTextureDepth, typeof(int),
						false),
					new EditParameterDescription(parmDefaultTextureFine, typeof(int),
						false),
					new EditParameterDescription(parmDefaultTextureGrain, typeof(int),
						false),
					new EditParameterDescription(parmDefaultUseBlemishMask, typeof(bool),
						false),
					new EditParameterDescription(parmDefaultUseHairMask, typeof(bool),
						false),
					new EditParameterDescription( parmFaceFeaturePoints, typeof( FaceFeaturePoints ), true ),
					new EditParameterDescription( parmEyePair, typeof( EyePair ), false ),
                    new EditParameterDescription( parmRemoveFaceAtIndex, typeof( int ), false )
				};
            }
        }

        /// <summary>
        /// FaceFeaturePoints returns the current face's points, or null when the index is outside 0
        /// to mNumFaces - 1. EyePair always returns an empty pair, because a pair is only an input
        /// for adding a face.
        /// </summary>
        public override IEditParameter ReadNamedEditParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException("parmName",
                    "parameter name passed to FaceEnhancementHelper.ReadNamedEditParameter was null");
            }

            if( parmName == parmFaceFeaturePoints )
            {
                if( mCurrFaceIndex < 0 || mCurrFaceIndex >= mNumFaces )
                {
                    return null;
                }
                else
                {
                    // The list entry is passed to the FaceFeaturePoints constructor, which copies
                    // it into a new float array.
                    Array points = (Array)mFacePoints[mCurrFaceIndex];
                    FaceFeaturePoints result = new FaceFeaturePoints( points );
                    return result;
                }
            }
            else if( parmName == parmEyePair )
            {
                // This is deliberately "empty"
                return new EyePair();
            }
            else
            {
                throw new ArgumentOutOfRangeException("parmName", parmName, "The value \"" + parmName + "\" is not " +
                    "recognized by FaceEnhancementHelper as the name of an IEditParameter");
            }
        }

        /// <summary>
        /// Only EyePair is writable, and only while an operation is attached. Writing it adds a
        /// face at the given eye positions and then refreshes every per-face list from the
        /// operation.
        /// </summary>
        public override void WriteNamedEditParameter(string parmName, IEditParameter parmValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed " +
                    "except during an edit session.");
            }

            if (parmName == null)
            {
                throw new ArgumentNullException("parmName",
                    "parameter name passed to FaceEnhancementHelper.WriteNamedEditParameter was null");
            }

            // This assumes that we're writing the face eyes in image coordinates; Hence, they will match what's returned by FaceFeatures.
            if ( parmName == parmEyePair && mOp != null )
            {
                // Adding faces needs IImxFaceEnhancementOperation2. An operation that implements
                // only the first interface is rejected with an ArgumentException.
                IImxFaceEnhancementOperation2 op2 = mOp as IImxFaceEnhancementOperation2;
                if(op2 == null)
                {
                    throw new ArgumentException( parmName, "The parameter \"" + parmName +
                        "\" is not supported by this version of the FaceEnhancementHelper");
                }
                EyePair eyePair = parmValue as EyePair;
                if( eyePair == null )
                {
                    throw new ArgumentOutOfRangeException( parmName, "null", "the parameter name \"" + parmName + "\" is invalid for FaceEnhancementHelper.ReadNamedEditParameter" );
                }
                // The four coordinates are passed as left x, left y, right x, right y.
                op2.AddFace( eyePair.LeftEye.XCoord, eyePair.LeftEye.YCoord, eyePair.RightEye.XCoord, eyePair.RightEye.YCoord );
                // Since we're doing this in ImgFaceEnhanceOp, we need to keep with the face detection results up to date.
                mFaceDetectionResults = mOp.FaceDetectionResults;
                // ROIs, points and the count are re-read in full. mEnhancementSettings is not
                // touched, so the new face reads the defaults until something is written to it.
                GetFaceROIs( mOp );
                GetFacePoints( mOp );
                mNumFaces = mOp.NumFacesFound;
                mChanges = true;
            }
            else
            {
                // Also reached for EyePair when no operation is attached, with the same
                // unrecognized-name message.
                throw new ArgumentOutOfRangeException("parmName", parmName,  "The value \"" + parmName + "\" is not " +
                    "recognized by FaceEnhancementHelper as the name of a writable IEditParameter");
            }
        }
        #endregion

        #region transform management

        /// <summary>
        /// Registers the operation's transform name in the list unless this edit's Name appears in
        /// editExclusions, as tested by CSV.Contains.
        /// </summary>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes,
            string editExclusions)
        {
            // Are we excluded?
            if (CSV.Contains(editExclusions, this.Name))
            {
                return;
            }

            xformList.Add(mXformName);
        }

        /// <summary>
        /// Applies the stored state to the operation in the list, under the same exclusion test as
        /// IdentifyTransforms. The transform is looked up by name, configured through
        /// SetupTransform and released.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes,
            string editExclusions)
        {
            // Are we excluded?
            if (CSV.Contains(editExclusions, this.Name))
            {
                return;
            }

            ITransform xform = null;
            // The finally block releases the transform even when the cast or SetupTransform
            // throws.
            try
            {
                xform = xformList[mXformName];

                IImxFaceEnhancementOperation op2 = (IImxFaceEnhancementOperation)xform.Xform;
                SetupTransform(op2);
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
        #endregion

        #region Clone

        /// <summary>
        /// Builds a copy of the persisted state only. Snapshot fields, transform references and
        /// mChanges start fresh in the clone.
        /// </summary>
        public override object Clone()
        {
            FaceEnhancementHelper result = new FaceEnhancementHelper();

            CloneBaseMembers(result);

            // The detection results object is shared by reference. Face settings and defaults get
            // new EnhancementSettings instances, and the ROI and points lists become new
            // ArrayLists holding the same elements.
            result.mFaceDetectionResults = this.mFaceDetectionResults;
            result.mNumFaces = mNumFaces;
            result.mCurrFaceIndex = mCurrFaceIndex;
            result.mEnhancementSettings = CopyEnhancementSettingsArray(mEnhancementSettings);
            result.mFaceROIs = new System.Collections.ArrayList(mFaceROIs);
            result.mFacePoints = new System.Collections.ArrayList(mFacePoints);
            result.mDefaultEnhancementSettings = new FaceEnhancementTransformFactory.EnhancementSettings(mDefaultEnhancementSettings);

            return result;
        }

        #endregion

        #region helper methods

        /// <summary>
        /// True until detection results exist.
        /// </summary>
        public bool DoNotAllowThumbnailRes
        {
            get
            {
                return (mFaceDetectionResults == null);
            }
        }

        /// <summary>
        /// Reads state from an operation already in an image chain, replacing the mirror's results,
        /// count, ROIs, points, defaults and per-face settings. It returns false, leaving the
        /// fields unchanged, when no transform with the name is found or the node is not a
        /// face-enhancement operation.
        /// </summary>
        public bool LoadFromChain(IImxImgChain2 imageChainHolder, IImageSource src, object order,
            object busObj, object editOpsOnImageCollection)
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform faceRetNode = FindTransform(imageChainHolder, mXformName);
            if (faceRetNode == null || !(faceRetNode is IImxFaceEnhancementOperation))
            {
                // Didn't find the right transform, but no exception thrown! Do not allow faceenhancement.
                return false;
            }

            IImxFaceEnhancementOperation op = (IImxFaceEnhancementOperation)faceRetNode;

            mFaceDetectionResults = op.FaceDetectionResults;
            mNumFaces = op.NumFacesFound;
            // The selection goes back to the first face whenever state is loaded.
            mCurrFaceIndex = 0;
            GetFaceROIs(op);
            GetFacePoints(op);
            // Defaults are read before the per-face loop because each per-face entry is seeded
            // from them.
            GetDefaultEnhancementSettings(op);
            mEnhancementSettings.Clear();
            for (int i = 0; i < mNumFaces; i++)
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = null;
                // Only faces that the operation reports as having face-specific values get an
                // entry. The others get null, so the list length equals mNumFaces and index i
                // still means face i.
                if (op.HasFaceSpecificEnhancementValuesForFace(i))
                {
                    // Starting from a copy of the defaults means that any field not read below
                    // keeps the default value.
                    eSettings = new FaceEnhancementTransformFactory.EnhancementSettings(mDefaultEnhancementSettings);
                    eSettings.ApplySkinEnhancement = op.GetAppySkinEnhancement(i);
                    eSettings.SkinSmoothing = op.GetSkinSmoothing(i);
                    eSettings.SkinShadow = op.GetSkinShadow(i);
                    eSettings.ApplyTextureEnhancement = op.GetApplyTextureEnhancement(i);
                    eSettings.TextureFine = op.GetTextureFine(i);
                    eSettings.TextureCoarse = op.GetTextureCoarse(i);
                    eSettings.TextureDepth = op.GetTextureDepth(i);
                    eSettings.TextureGrain = op.GetTextureGrain(i);
                    eSettings.UseHairMask = op.GetUseHairMask(i);
                    eSettings.UseBlemishMask = op.GetUseBlemishMask(i);
                    eSettings.ApplyEyeAndTeethWhitening = op.GetApplyEyeAndTeethWhitening(i);
                    eSettings.TeethWhitening = op.GetTeethWhitening(i);
                    eSettings.EyeWhitening = op.GetEyeWhitening(i);
                }
                mEnhancementSettings.Add(eSettings);
            }

            return true;
        }

        /// <summary>
        /// Deep-copies a settings list, keeping null entries in place so that indices still line up
        /// with faces. An empty list gives an empty list.
        /// </summary>
        private System.Collections.ArrayList CopyEnhancementSettingsArray(System.Collections.ArrayList orig)
        {
            System.Collections.ArrayList clone = new System.Collections.ArrayList(orig.Count);

            for (int c = 0; c < orig.Count; c++)
            {
                object o = orig[c];
                if (o == null)
                {
                    clone.Add(null);
                }
                else
                {
                    clone.Add(new FaceEnhancementTransformFactory.EnhancementSettings(
                        (FaceEnhancementTransformFactory.EnhancementSettings)o));
                }
            }

            return clone;
        }

        /// <summary>
        /// Prints one line for each field in which a face's entry differs from the current
        /// defaults. Null entries are skipped and a null list prints nothing. For example, if face
        /// 1 has SkinSmoothing 40 and the default is 20, the line is "SkinSmoothing[1] = 40".
        /// </summary>
        private void SummarizeSettings(System.Text.StringBuilder sb, string indent, System.Collections.ArrayList settings)
        {
            if (settings == null)
            {
                return;
            }

            // Only summarize face-specific settings that differ from the defaults.
            for (int i = 0; i < settings.Count; i++)
            {
                object o = settings[i];
                if (o == null)
                {
                    continue;
                }
                FaceEnhancementTransformFactory.EnhancementSettings faceSetting = (FaceEnhancementTransformFactory.EnhancementSettings)o;

                if (faceSetting.ApplySkinEnhancement != mDefaultEnhancementSettings.ApplySkinEnhancement)
                {
                    SummarizeSetting(sb, indent, i, "ApplySkinEnhancement", faceSetting.ApplySkinEnhancement);
                }
                if (faceSetting.SkinSmoothing != mDefaultEnhancementSettings.SkinSmoothing)
                {
                    SummarizeSetting(sb, indent, i, "SkinSmoothing", faceSetting.SkinSmoothing);
                }
                if (faceSetting.SkinShadow != mDefaultEnhancementSettings.SkinShadow)
                {
                    SummarizeSetting(sb, indent, i, "SkinShadow", faceSetting.SkinShadow);
                }
                if (faceSetting.ApplyTextureEnhancement != mDefaultEnhancementSettings.ApplyTextureEnhancement)
                {
                    SummarizeSetting(sb, indent, i, "ApplyTextureEnhancement", faceSetting.ApplyTextureEnhancement);
                }
                if (faceSetting.TextureFine != mDefaultEnhancementSettings.TextureFine)
                {
                    SummarizeSetting(sb, indent, i, "TextureFine", faceSetting.TextureFine);
                }
                if (faceSetting.TextureCoarse != mDefaultEnhancementSettings.TextureCoarse)
                {
                    SummarizeSetting(sb, indent, i, "TextureCoarse", faceSetting.TextureCoarse);
                }
                if (faceSetting.TextureDepth != mDefaultEnhancementSettings.TextureDepth)
                {
                    SummarizeSetting(sb, indent, i, "TextureDepth", faceSetting.TextureDepth);
                }
                if (faceSetting.TextureGrain != mDefaultEnhancementSettings.TextureGrain)
                {
                    SummarizeSetting(sb, indent, i, "TextureGrain", faceSetting.TextureGrain);
                }
                if (faceSetting.UseHairMask != mDefaultEnhancementSettings.UseHairMask)
                {
                    SummarizeSetting(sb, indent, i, "UserHairMask", faceSetting.UseHairMask);
                }

                if( faceSetting.UseBlemishMask != mDefaultEnhancementSettings.UseBlemishMask )
                {
                    SummarizeSetting(sb, indent, i, "UseBlemishMask", faceSetting.UseBlemishMask );
                }
                if( faceSetting.ApplyEyeAndTeethWhitening != mDefaultEnhancementSettings.ApplyEyeAndTeethWhitening )
                {
                    SummarizeSetting(sb, indent, i, "ApplyEyeAndTeethWhitening", faceSetting.ApplyEyeAndTeethWhitening );
                }
                if( faceSetting.TeethWhitening != mDefaultEnhancementSettings.TeethWhitening )
                {
                    SummarizeSetting(sb, indent, i, "TeethWhitening", faceSetting.TeethWhitening );
                }
                if( faceSetting.EyeWhitening != mDefaultEnhancementSettings.EyeWhitening )
                {
                    SummarizeSetting(sb, indent, i, "EyeWhitening", faceSetting.EyeWhitening );
                }
            }
        }

        /// <summary>
        /// Formats one per-face line as indent, name, bracketed face index, " = " and the value's
        /// ToString.
        /// </summary>
        private void SummarizeSetting(System.Text.StringBuilder sb, string indent, int faceIndex, string settingName, object settingValue)
        {
            sb.Append(indent);
            sb.Append(settingName);
            sb.Append("[");
            sb.Append(faceIndex);
            sb.Append("] = ");
            sb.Append(settingValue.ToString());
            sb.Append("\n");
        }

        /// <summary>
        /// Prints all thirteen fields of one settings object, whether or not they differ from
        /// anything.
        /// </summary>
        private void SummarizeSettings(System.Text.StringBuilder sb, string indent, FaceEnhancementTransformFactory.EnhancementSettings e)
        {
            SummarizeSetting(sb, indent, "ApplySkinEnhancement", e.ApplySkinEnhancement);
            SummarizeSetting(sb, indent, "SkinSmoothing", e.SkinSmoothing);
            SummarizeSetting(sb, indent, "SkinShadow", e.SkinShadow);
            SummarizeSetting(sb, indent, "ApplyTextureEnhancement", e.ApplyTextureEnhancement);
            SummarizeSetting(sb, indent, "TextureFine", e.TextureFine);
            SummarizeSetting(sb, indent, "TextureCoarse", e.TextureCoarse);
            SummarizeSetting(sb, indent, "TextureDepth", e.TextureDepth);
            SummarizeSetting(sb, indent, "TextureGrain", e.TextureGrain);
            SummarizeSetting(sb, indent, "UserHairMask", e.UseHairMask);
            SummarizeSetting(sb, indent, "UseBlemishMask", e.UseBlemishMask);
            SummarizeSetting(sb, indent, "ApplyEyeAndTeethWhitening", e.ApplyEyeAndTeethWhitening);
            SummarizeSetting(sb, indent, "TeethWhitening", e.TeethWhitening);
            SummarizeSetting(sb, indent, "EyeWhitening", e.EyeWhitening);
        }

        /// <summary>
        /// Formats one unindexed line as indent, name, " = " and the value's ToString.
        /// </summary>
        private void SummarizeSetting(System.Text.StringBuilder sb, string indent, string settingName, object settingValue)
        {
            sb.Append(indent);
            sb.Append(settingName);
            sb.Append(" = ");
            sb.Append(settingValue.ToString());
            sb.Append("\n");
        }

        /// <summary>
        /// Returns the current face's own settings object, creating it if needed, so that callers
        /// may modify it. The list is padded with nulls up to the index, and a missing entry
        /// becomes a copy of the current defaults. For example, with Count 1 and index 3, entries 1
        /// to 3 are added as null and entry 3 is then replaced by a copy.
        /// </summary>
        private FaceEnhancementTransformFactory.EnhancementSettings FaceSpecificEnhancementSettings_Writable(int nFaceIndex)
        {
            // If we haven't saved settings for this face before, create them.
            while (mEnhancementSettings.Count <= nFaceIndex)
            {
                mEnhancementSettings.Add(null);
            }
            if (mEnhancementSettings[nFaceIndex] == null)
            {
                // Differ from the default settings
                mEnhancementSettings[nFaceIndex] = new FaceEnhancementTransformFactory.EnhancementSettings(mDefaultEnhancementSettings);
            }
            return (FaceEnhancementTransformFactory.EnhancementSettings)mEnhancementSettings[nFaceIndex];
        }

        /// <summary>
        /// Returns the face's entry, or the shared defaults object when the index is beyond the
        /// list or the entry is null. Callers must not modify the result, because in the fallback
        /// case that would change the defaults for all faces. A negative index would throw on the
        /// indexer.
        /// </summary>
        private FaceEnhancementTransformFactory.EnhancementSettings FaceSpecificEnhancementSettings_ReadOnly(int nFaceIndex)
        {
            // If we haven't saved settings for this face before, return the defaults.
            if (mEnhancementSettings.Count <= nFaceIndex)
            {
                return mDefaultEnhancementSettings;
            }
            if (mEnhancementSettings[nFaceIndex] == null)
            {
                return mDefaultEnhancementSettings;
            }
            return (FaceEnhancementTransformFactory.EnhancementSettings)mEnhancementSettings[nFaceIndex];
        }

        /// <summary>
        /// Pushes the whole mirror into an operation: detection results, defaults and per-face
        /// overrides. It also rebuilds the face count, ROIs and points from the operation. Used
        /// when transforms are initialized and when an edit is cancelled.
        /// </summary>
        private void SetupTransform(IImxFaceEnhancementOperation op)
        {
            if (mFaceDetectionResults == null)
            {
                // Without stored results the operation detects faces itself. Its results are then
                // captured, so later calls take the else branch and do not detect again.
                mNumFaces = op.DetectFaces();
                mFaceDetectionResults = op.FaceDetectionResults;
                GetFaceROIs(op);
                GetFacePoints(op);
            }
            else
            {
                // Stored results are handed to the operation, and the count is read back from it
                // instead of being trusted from the mirror.
                op.FaceDetectionResults = mFaceDetectionResults;
                mNumFaces = op.NumFacesFound;
                GetFaceROIs(op);
                GetFacePoints(op);
            }
            // Set on both paths, after the results are in place.
            op.RetainFaceDetectionResults = true;

            // Defaults are pushed before ResetFaceEnhancementPropertiesForAllFaces and before the
            // per-face values, so that each face's comparison below is made against the defaults
            // the operation now holds.
            SetDefaultEnhancementSettings(op);
            op.ResetFaceEnhancementPropertiesForAllFaces();
            // Only fields that differ from the defaults are sent, so a face whose entry matches
            // the defaults gets no per-face calls. Null entries are skipped.
            for (int i = 0; i < mEnhancementSettings.Count; i++)
            {
                object o = mEnhancementSettings[i];
                if (o == null)
                {
                    continue;
                }
                FaceEnhancementTransformFactory.EnhancementSettings s = (FaceEnhancementTransformFactory.EnhancementSettings)o;

                if (s.ApplySkinEnhancement != mDefaultEnhancementSettings.ApplySkinEnhancement)
                {
                    op.SetApplySkinEnhancement(i, s.ApplySkinEnhancement);
                }
                if (s.SkinSmoothing != mDefaultEnhancementSettings.SkinSmoothing)
                {
                    op.SetSkinSmoothing(i, s.SkinSmoothing);
                }
                if (s.SkinShadow != mDefaultEnhancementSettings.SkinShadow)
                {
                    op.SetSkinShadow(i, s.SkinShadow);
                }
                if (s.ApplyTextureEnhancement != mDefaultEnhancementSettings.ApplyTextureEnhancement)
                {
                    op.SetApplyTextureEnhancement(i, s.ApplyTextureEnhancement);
                }
                if (s.TextureFine != mDefaultEnhancementSettings.TextureFine)
                {
                    op.SetTextureFine(i, s.TextureFine);
                }
                if (s.TextureCoarse != mDefaultEnhancementSettings.TextureCoarse)
                {
                    op.SetTextureCoarse(i, s.TextureCoarse);
                }
                if (s.TextureDepth != mDefaultEnhancementSettings.TextureDepth)
                {
                    op.SetTextureDepth(i, s.TextureDepth);
                }
                if (s.TextureGrain != mDefaultEnhancementSettings.TextureGrain)
                {
                    op.SetTextureGrain(i, s.TextureGrain);
                }
                if (s.UseHairMask != mDefaultEnhancementSettings.UseHairMask)
                {
                    op.SetUseHairMask(i, s.UseHairMask);
                }
                if( s.UseBlemishMask != mDefaultEnhancementSettings.UseBlemishMask )
                {
                    op.SetUseBlemishMask(i, s.UseBlemishMask );
                }
                if( s.ApplyEyeAndTeethWhitening != mDefaultEnhancementSettings.ApplyEyeAndTeethWhitening )
                {
                    op.SetApplyEyeAndTeethWhitening(i, s.ApplyEyeAndTeethWhitening );
                }
                if( s.TeethWhitening != mDefaultEnhancementSettings.TeethWhitening )
                {
                    op.SetTeethWhitening(i, s.TeethWhitening );
                }
                if( s.EyeWhitening != mDefaultEnhancementSettings.EyeWhitening )
                {
                    op.SetEyeWhitening(i, s.EyeWhitening );
                }
            }
        }

        /// <summary>
        /// Rebuilds the ROI list from the operation's bounding boxes, one per face, in face order.
        /// The count is read from the operation at the time of the call.
        /// </summary>
        private void GetFaceROIs(IImxFaceEnhancementOperation op)
        {
            int numFaces = op.NumFacesFound;
            mFaceROIs.Clear();
            for (int i = 0; i < numFaces; i++)
            {
                double x;
                double y;
                double width;
                double height;
                op.GetFaceBoundingBox(i, out x, out y, out width, out height);
                mFaceROIs.Add(new Roi(x, y, width, height));
            }
        }

        /// <summary>
        /// Rebuilds the points list from the operation, one Array per face. When the operation does
        /// not implement the second interface the list is left empty, because it is cleared before
        /// the check.
        /// </summary>
        private void GetFacePoints(IImxFaceEnhancementOperation op)
        {
            int numFaces = op.NumFacesFound;
            mFacePoints.Clear();
            IImxFaceEnhancementOperation2 op2 = op as IImxFaceEnhancementOperation2;
            if(op2 == null )
            {
                return;
            }
            for (int i = 0; i < numFaces; i++)
            {
                Array featurePoints = (Array)(op2.GetFaceFeaturePoints(i));
                mFacePoints.Add(featurePoints);
            }
        }

        /// <summary>
        /// Copies all thirteen default values from the operation into the mirror's defaults object,
        /// in place.
        /// </summary>
        private void GetDefaultEnhancementSettings(IImxFaceEnhancementOperation op)
        {
            mDefaultEnhancementSettings.ApplySkinEnhancement = op.DefaultApplySkinEnhancement;
            mDefaultEnhancementSettings.ApplyTextureEnhancement = op.DefaultApplyTextureEnhancement;
            mDefaultEnhancementSettings.UseHairMask = op.DefaultUseHairMask;
            mDefaultEnhancementSettings.UseBlemishMask = op.DefaultUseBlemishMask;
            mDefaultEnhancementSettings.ApplyEyeAndTeethWhitening = op.DefaultApplyEyeAndTeethWhitening;
            mDefaultEnhancementSettings.SkinSmoothing = op.DefaultSkinSmoothing;
            mDefaultEnhancementSettings.SkinShadow = op.DefaultSkinShadow;
            mDefaultEnhancementSettings.TextureFine = op.DefaultTextureFine;
            mDefaultEnhancementSettings.TextureCoarse = op.DefaultTextureCoarse;
            mDefaultEnhancementSettings.TextureDepth = op.DefaultTextureDepth;
            mDefaultEnhancementSettings.TextureGrain = op.DefaultTextureGrain;
            mDefaultEnhancementSettings.TeethWhitening = op.DefaultTeethWhitening;
            mDefaultEnhancementSettings.EyeWhitening = op.DefaultEyeWhitening;
        }

        /// <summary>
        /// Copies all thirteen default values from the mirror into the operation. It is the inverse
        /// of GetDefaultEnhancementSettings.
        /// </summary>
        private void SetDefaultEnhancementSettings(IImxFaceEnhancementOperation op)
        {
            op.DefaultApplySkinEnhancement = mDefaultEnhancementSettings.ApplySkinEnhancement;
            op.DefaultApplyTextureEnhancement = mDefaultEnhancementSettings.ApplyTextureEnhancement;
            op.DefaultUseHairMask = mDefaultEnhancementSettings.UseHairMask;
            op.DefaultUseBlemishMask = mDefaultEnhancementSettings.UseBlemishMask;
            op.DefaultApplyEyeAndTeethWhitening = mDefaultEnhancementSettings.ApplyEyeAndTeethWhitening;
            op.DefaultSkinSmoothing = mDefaultEnhancementSettings.SkinSmoothing;
            op.DefaultSkinShadow = mDefaultEnhancementSettings.SkinShadow;
            op.DefaultTextureFine = mDefaultEnhancementSettings.TextureFine;
            op.DefaultTextureCoarse = mDefaultEnhancementSettings.TextureCoarse;
            op.DefaultTextureDepth = mDefaultEnhancementSettings.TextureDepth;
            op.DefaultTextureGrain = mDefaultEnhancementSettings.TextureGrain;
            op.DefaultTeethWhitening = mDefaultEnhancementSettings.TeethWhitening;
            op.DefaultEyeWhitening = mDefaultEnhancementSettings.EyeWhitening;
        }

        #endregion

        #region IEditFormHelper Members
        /// <summary>
        /// Serializes the edit as an EditCycle. First come thirteen ops for the defaults in a fixed
        /// order. Then, for each face with an entry, a CurrFaceIndex op is followed by ops for the
        /// fields that differ from the defaults. Last comes an optional comma-joined
        /// FaceDetectionResults op. Values are ToString forms, which the Boolean.Parse and
        /// Int32.Parse calls in SetParameter accept.
        /// </summary>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, 
                                         SessionData sessionData, ICheckConversionCancellation check,
                                         out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            EditCycle editCycle = new EditCycle();
            UpdateEditCycleWithUserAppliedSetting(editCycle);

            editCycle.Commit = true;
            editCycle.Renderable = true;
            editCycle.Name = new string[1];
            editCycle.Name[0] = Name;

            ArrayList parmNames = new ArrayList();
            ArrayList parmValueStrings = new ArrayList();

            // Builds the per-face part first into two parallel lists, so that the exact array size
            // is known before the ops are created.
            for (int c = 0; c < mEnhancementSettings.Count; c++)
            {
                if (mEnhancementSettings[c] == null)
                {
                    continue;
                }
                FaceEnhancementTransformFactory.EnhancementSettings s =
                    (FaceEnhancementTransformFactory.EnhancementSettings)mEnhancementSettings[c];

                // The selector op comes before the face's values. When the ops are replayed in
                // order through SetParameter, each value then lands on the right face.
                parmNames.Add(parmCurrFaceIndex);
                parmValueStrings.Add(c);

                if (s.ApplyEyeAndTeethWhitening != mDefaultEnhancementSettings.ApplyEyeAndTeethWhitening)
                {
                    parmNames.Add(parmApplyEyeAndTeethWhitening);
                    parmValueStrings.Add(s.ApplyEyeAndTeethWhitening);
                }

                if (s.ApplySkinEnhancement != mDefaultEnhancementSettings.ApplySkinEnhancement)
                {
                    parmNames.Add(parmApplySkinEnhancement);
                    parmValueStrings.Add(s.ApplySkinEnhancement);
                }
                if (s.ApplyTextureEnhancement != mDefaultEnhancementSettings.ApplyTextureEnhancement)
                {
                    parmNames.Add(parmApplyTextureEnhancement);
                    parmValueStrings.Add(s.ApplyTextureEnhancement);
                }
                if (s.EyeWhitening != mDefaultEnhancementSettings.EyeWhitening)
                {
                    parmNames.Add(parmEyeWhitening);
                    parmValueStrings.Add(s.EyeWhitening);
                }

                if (s.SkinShadow != mDefaultEnhancementSettings.SkinShadow)
                {
                    parmNames.Add(parmSkinShadow);
                    parmValueStrings.Add(s.SkinShadow);
                }
                if (s.SkinSmoothing != mDefaultEnhancementSettings.SkinSmoothing)
                {
                    parmNames.Add(parmSkinSmoothing);
                    parmValueStrings.Add(s.SkinSmoothing);
                }
                if (s.TeethWhitening != mDefaultEnhancementSettings.TeethWhitening)
                {
                    parmNames.Add(parmTeethWhitening);
                    parmValueStrings.Add(s.TeethWhitening);
                }

                if (s.TextureCoarse != mDefaultEnhancementSettings.TextureCoarse)
                {
                    parmNames.Add(parmTextureCoarse);
                    parmValueStrings.Add(s.TextureCoarse);
                }
                if (s.TextureDepth != mDefaultEnhancementSettings.TextureDepth)
                {
                    parmNames.Add(parmTextureDepth);
                    parmValueStrings.Add(s.TextureDepth);
                }
                if (s.TextureFine != mDefaultEnhancementSettings.TextureFine)
                {
                    parmNames.Add(parmTextureFine);
                    parmValueStrings.Add(s.TextureFine);
                }
                if (s.TextureGrain != mDefaultEnhancementSettings.TextureGrain)
                {
                    parmNames.Add(parmTextureGrain);
                    parmValueStrings.Add(s.TextureGrain);
                }

                if (s.UseBlemishMask != mDefaultEnhancementSettings.UseBlemishMask)
                {
                    parmNames.Add(parmUseBlemishMask);
                    parmValueStrings.Add(s.UseBlemishMask);
                }

                if (s.UseHairMask != mDefaultEnhancementSettings.UseHairMask)
                {
                    parmNames.Add(parmUseHairMask);
                    parmValueStrings.Add(s.UseHairMask);
                }
            }

            // Size is the per-face entry count plus the thirteen default ops, plus one when the
            // results are a uint array. For example, one face at index 2 that overrides only
            // SkinSmoothing adds two entries, giving 15 ops, or 16 with results.
            editCycle.Op = new EditOp[parmNames.Count + 13 + (mFaceDetectionResults is uint[] ? 1 : 0)];

            int opIndex = 0;
            // Defaults come first. On an in-order replay they are therefore set before any
            // per-face op creates an entry seeded from them.
            editCycle.Op[opIndex] = new EditOp();       // 1
            editCycle.Op[opIndex].Name = parmDefaultApplyEyeAndTeethWhitening;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.ApplyEyeAndTeethWhitening.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 2
            editCycle.Op[opIndex].Name = parmDefaultApplySkinEnhancement;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.ApplySkinEnhancement.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 3
            editCycle.Op[opIndex].Name = parmDefaultApplyTextureEnhancement;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.ApplyTextureEnhancement.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 4
            editCycle.Op[opIndex].Name = parmDefaultEyeWhitening;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.EyeWhitening.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 5
            editCycle.Op[opIndex].Name = parmDefaultSkinShadow;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.SkinShadow.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 6
            editCycle.Op[opIndex].Name = parmDefaultSkinSmoothing;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.SkinSmoothing.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 7
            editCycle.Op[opIndex].Name = parmDefaultTeethWhitening;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.TeethWhitening.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 8
            editCycle.Op[opIndex].Name = parmDefaultTextureCoarse;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.TextureCoarse.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 9
            editCycle.Op[opIndex].Name = parmDefaultTextureDepth;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.TextureDepth.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 10
            editCycle.Op[opIndex].Name = parmDefaultTextureFine;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.TextureFine.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 11
            editCycle.Op[opIndex].Name = parmDefaultTextureGrain;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.TextureGrain.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 12
            editCycle.Op[opIndex].Name = parmDefaultUseBlemishMask;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.UseBlemishMask.ToString();

            editCycle.Op[opIndex] = new EditOp();       // 13
            editCycle.Op[opIndex].Name = parmDefaultUseHairMask;
            editCycle.Op[opIndex++].Value =
                mDefaultEnhancementSettings.UseHairMask.ToString();

            // Copies the per-face name/value pairs after the defaults, in the order they were
            // collected.
            for (int c = 0; c < parmNames.Count; c++)
            {
                editCycle.Op[opIndex] = new EditOp();
                editCycle.Op[opIndex].Name = parmNames[c].ToString();
                editCycle.Op[opIndex++].Value = parmValueStrings[c].ToString();
            }

            // Results are written only when they are a uint array. Any other stored form is left
            // out of the cycle.
            if (mFaceDetectionResults is uint[])
            {
                editCycle.Op[opIndex] = new EditOp();

                editCycle.Op[opIndex].Name = "FaceDetectionResults";
                uint[] res = mFaceDetectionResults as uint[];
                int iEnd = res.Length;
                // Joins the values with commas and no spaces. For example, {5, 7, 9} becomes
                // "5,7,9".
                string results = System.Convert.ToString(res[0]);
                for (int i = 1; i < iEnd; i++)
                {
                    results += "," + System.Convert.ToString(res[i]);
                }
                editCycle.Op[opIndex++].Value = results;
            }

            return editCycle;
        }

        /// <summary>
        /// Parses one name/value string pair and routes it to the typed write methods, so the
        /// edit-session and range rules of those methods apply. Boolean.Parse and Int32.Parse throw
        /// FormatException on malformed values. An unknown name throws a plain Exception.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmApplyEyeAndTeethWhitening)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmApplySkinEnhancement)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmApplyTextureEnhancement)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmCurrFaceIndex)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultApplyEyeAndTeethWhitening)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmDefaultApplySkinEnhancement)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmDefaultApplyTextureEnhancement)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmDefaultEyeWhitening)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultSkinShadow)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultSkinSmoothing)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultTeethWhitening)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultTextureCoarse)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultTextureDepth)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultTextureFine)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultTextureGrain)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmDefaultUseBlemishMask)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmDefaultUseHairMask)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if( paramName == parmEyePair )
            {
                // The value is parsed into a new EyePair and then written. Adding the face needs
                // an attached operation, just as a direct WriteNamedEditParameter call does.
                IEditParameter eyePair = new EditHelpers.FaceEnhancementHelper.EyePair();
                eyePair = eyePair.Parse( paramValue ); // test it out
                if( eyePair == null )
                {
                    throw new ArgumentOutOfRangeException( paramName, "null", "the parameter value is invalid for FaceEnhancementHelper.SetParameter");
                }
                WriteNamedEditParameter( paramName, eyePair );
            }
            else if (paramName == parmEyeWhitening)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if( paramName == parmRemoveFaceAtIndex )
            {
                WriteNamedIntParameter( paramName, Int32.Parse( paramValue ) );
            }
            else if (paramName == parmSkinShadow)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmSkinSmoothing)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmTeethWhitening)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmTextureCoarse)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmTextureDepth)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmTextureFine)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmTextureGrain)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmUseBlemishMask)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmUseHairMask)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == "FaceDetectionResults")
            {
                // A value without a comma is rejected before any parsing.
                if (!paramValue.Contains(","))
                {
                    throw new System.Exception("Unexpected " + paramName + " value passed to FaceEnhancementHelper.SetParameter");
                }
                try
                {
                    // Each comma-separated piece is converted with Convert.ToUInt32. Any
                    // conversion failure is replaced by a plain Exception, and the stored results
                    // are left unchanged.
                    string[] vals = paramValue.Split(new char[] { ',' });
                    uint[] res = new uint[vals.Length];
                    for (int i = 0; i < vals.Length; i++)
                    {
                        res[i] = System.Convert.ToUInt32(vals[i]);
                    }
                    // This branch writes the field directly. It does not go through the
                    // edit-session check that the other branches get from the WriteNamed methods,
                    // and it does not touch the operation.
                    mFaceDetectionResults = res;
                }
                catch
                {
                    throw new System.Exception("Problem setting the Face Detection Results while in FaceEnhancementHelper.SetParameter");
                }

                mChanges = true;
            }
            else
            {
                throw new System.Exception("Unrecognized param name \"" + paramName + "\" passed to FaceEnhancementHelper.SetParameter");
            }
        }

        #endregion

        #region LoggableModification Property

        /// <summary>
        /// True when any of the first mNumFaces faces, reading through the defaults fallback, has
        /// eye-and-teeth whitening, skin enhancement or texture enhancement turned on. With zero
        /// faces it is always false, whatever the defaults are.
        /// </summary>
        public override bool LoggableModification
        {
            get
            {
                FaceEnhancementTransformFactory.EnhancementSettings eSettings = null;
                for( int i = 0; i < mNumFaces; i++ )
                {
                    eSettings = FaceSpecificEnhancementSettings_ReadOnly( i );
                    if( eSettings.ApplyEyeAndTeethWhitening || eSettings.ApplySkinEnhancement || eSettings.ApplyTextureEnhancement )
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion
    }
}
