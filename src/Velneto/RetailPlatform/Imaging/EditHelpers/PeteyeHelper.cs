using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using IMXIMAGECHAINHOLDERLib;
using IMXPETEYEOPERATIONCTRLLib;
using IMXRESSELECTOPERATIONCTRLLib;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;


namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary> PeteyeHelper class to support pet eye editing service</summary>
    [Serializable]
    [System.CLSCompliant(false)]
    public class PeteyeHelper :
        BaseUserEditHelper,
        IDoNotAllowThumbnailRes,
        IImageEditHelper3,
        ISetParameter
    {
        #region Construction

            /// <summary>
            /// Constructor for pet eye edit helper.
            /// </summary>
        public PeteyeHelper() : base("PetEyeCorrection")
        {
            mPeteyes = new List<Peteye>();
        }


            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="editName">Name to assign to edit helper</param>
        public PeteyeHelper(String editName) : base(editName)
        {
            mPeteyes = new List<Peteye>();
        }


/*  no finalizer necessary because class has nothing to dispose */


        /// <summary>
        /// Initiialize helper with edit name and image data source.
        /// </summary>
        public override void Init(String editName, IImageDataSupplier imageDataSupplier)
        {
            base.Init(editName, imageDataSupplier);

            if (!mHaveConfigData)
            {
                mHaveConfigData = true;

                String configSection = "Transforms\\" + mPeteyeXformName + "\\Setup";

                Peteye.mCorrectionThreshholdDefault = 
                    Cfg.GetInt(configSection, "CorrectionThreshholdDefault", Peteye.mCorrectionThreshholdDefault);
                Peteye.mCorrectionThreshholdAdjustmentDefault = 
                    Cfg.GetInt(configSection, "CorrectionThreshholdAdjustmentDefault", Peteye.mCorrectionThreshholdAdjustmentDefault);
                Peteye.mCorrectionDensityDefault = 
                    Cfg.GetDouble(configSection, "CorrectionDensityDefault", Peteye.mCorrectionDensityDefault);
                Peteye.mCorrectionShiftDefault = 
                    Cfg.GetInt(configSection, "CorrectionShiftDefault", Peteye.mCorrectionShiftDefault);
                Peteye.mGlintSizeDefault = 
                    Cfg.GetDouble(configSection, "GlintSizeDefault", Peteye.mGlintSizeDefault);
                Peteye.mSmoothCorrectionDefault = 
                    Cfg.GetBool(configSection, "SmoothCorrectionDefault", Peteye.mSmoothCorrectionDefault);
            }
        }


#endregion Construction, initalization, and disposal

#region PublicBaseClassOverloads


        /// <summary>
        /// Sets up helper to handle edits, especially the local Revert data.</summary>
        public override void BeginEdit(Object transformList)
        {
	        mRevertPeteyes = new List<Peteye>(mPeteyes.Count);
	        foreach (Peteye peteye in mPeteyes)
	        {
		        mRevertPeteyes.Add(new Peteye(peteye));
	        }

	        mChanges = false;

            GetTransformsForEditing((ITransformList)transformList);

            base.BeginEdit(transformList);
        }


        /// <summary>
        /// Terminates an edit session with or without commit.</summary>
        /// <param name="bCommit">
        /// true indicates the current edit should be committed.<br></br>
        /// false indicates to cancel the edit.</param>
        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);

	        if (!bCommit)
	        {
		        mPeteyes = mRevertPeteyes;
		        mRevertPeteyes = null;
		        if (mCurrentCorrectionIndex >= mPeteyes.Count)
		        {
			        mCurrentCorrectionIndex = -1;
		        }

		        if (mChanges)
		        {
			        mChanges = false;

			        // Modifications to the private array need to be passed to the xform collection
			        if (mInChain && mPeteyeCollectionXform != null)
			        {
				        SetupPeteyeCollection(mPeteyeCollectionXform, false);
			        }
		        }
	        }

	        DiscardTransformReferences();
        }


        /// <summary>
        ///  Releases outstanding transform references.</summary>
       public override void DiscardTransformReferences()
        {
	        if (mPeteyeCollectionXform != null)
	        {
		        ITransform xform = mPeteyeCollectionXform;
		        mPeteyeCollectionXform = null;
		        xform.Release();
	        }
        }

        /// <summary>
        /// Saves pointers to transforms held by helper, so that helper can access
        /// them during In-PIM editing.</summary>
        /// <param name="transformList">A pointer to a list of transforms that are in the 
        /// active pipeline.</param>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
	        DiscardTransformReferences();
    
	        if (transformList != null)
	        {
		        mPeteyeCollectionXform = (TransformCollection)(transformList[mXformName]);
	        }
        }

		    /// <summary>
        /// Indicate whether changes have been made to the edit settings</summary>
        /// <returns>
        /// "true" if changes have been made.<br></br>
        /// "false" if no changes have been made.</returns>
        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                {
                    return false;
                }
                return mChanges;
            }
        }


        /// <summary>
        /// Dumps (returns) the current state of the edit (for debugging purposes).</summary>
        /// <param name="indentCount">
        ///  The number of columns by which the first character is indented 
        /// (applied to all lines of returned string.)</param>
        /// <returns>
        ///  A string that may include line feeds or carriage returns. <br></br>
        /// Note that helper may not end the string with it's own line feeds or 
        /// carriage returns.
        /// </returns>
        public override String GetSummary(int indentCount)
        {
            String indentation = "";
            if (indentCount > 0)
            {
                indentation = String.Format("{0," + indentCount.ToString() + "}", "");
            }

            StringBuilder summary = new StringBuilder();
            summary.Append(indentation);
            summary.Append("PeteyeHelper\n");

            summary.Append(base.GetSummary(indentCount + 4));

            indentation += "    ";

            summary.Append("\n");
            summary.Append(indentation);
            summary.Append("Peteye List = ");
            if (mPeteyes == null)
            {
                summary.Append("null");
            }
            else
            {
                summary.Append("\n");
                summary.Append(indentation);
                summary.Append("{\n");
    	        foreach (Peteye peteye in mPeteyes)
		        {
                    summary.Append(peteye.GetSummary(indentCount + 8));
                    summary.Append("\n");
		        }
                summary.Append(indentation);
                summary.Append("}");
            }

            if (AreModifying)
            {
                summary.Append("\n");
                summary.Append(indentation);
                summary.Append("Changes = ");
                summary.Append(mChanges.ToString());

                summary.Append("\n");
                summary.Append(indentation);
                summary.Append("Revert List = ");
                if (mRevertPeteyes == null)
                {
                    summary.Append("null");
                }
                else
                {
                    summary.Append("\n");
                    summary.Append(indentation);
	                summary.Append("{\n");
                    foreach (Peteye peteye in mRevertPeteyes)
		            {
                        summary.Append(peteye.GetSummary(indentCount + 8));
		            }
	                summary.Append("\n");
	                summary.Append(indentation);
	                summary.Append("}");
                }

	            if (mCurrentCorrectionIndex >= 0)
	            {
                    summary.Append("\n");
                    summary.Append(indentation);
                    summary.Append("CurrentCorrectionIndex = ");
                    summary.Append(mCurrentCorrectionIndex.ToString());

                    summary.Append("\n");
                    summary.Append(indentation);
                    summary.Append("CurrentCorrection = ");
                    summary.Append(mPeteyes[mCurrentCorrectionIndex].GetSummary(indentCount + 8));
                    summary.Append("\n");
	        	}	

                summary.Append("\n");
                summary.Append(indentation);
                summary.Append("TransformCollection = ");
                if (mPeteyeCollectionXform == null)
                {
                    summary.Append("null");
                }
                else
                {
                    summary.Append("{...,Count=");
                    summary.Append(mPeteyeCollectionXform.Count.ToString());
                    summary.Append("}");
                }
            }

            return summary.ToString();
        }


        /// <summary>
        /// Writes a named boolean parameter to the edit.</summary>
        /// <param name="parmName">The name of the parameter to set.</param>
        /// <param name="parmValue">Value to write.</param>
        public override void WriteNamedBoolParameter(String parmName, bool parmValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed except during an edit session (i.e., between calls to BeginEdit and EndEdit).");
            }

            if ((parmName == null) || (parmName.Length == 0))
            {
                throw new ArgumentNullException(parmName, "Null or empty string passed to PeteyeHelper.WriteNamedBoolParameter");
            }

	        if (parmName == parmRemoveLastCorrection)
	        {
                if (parmValue)
                {
                    if (mPeteyes.Count <= 0)
                    {
                        throw new ArgumentException(String.Format(
                            "PeteyeHelper.WriteNamedBoolParameter(\"{0}\", {1}) - No pet-eye corrections to remove",
                            parmName, parmValue));
                    }

                    mChanges = true;
                    mPeteyes.RemoveAt(mPeteyes.Count - 1);

			        // Modifications to the private array need to be passed to the xform collection
			        if (mPeteyeCollectionXform != null)
			        {
				        String err = ModifyPetEyeCorrection(mPeteyeCollectionXform,
					        mCurrentCorrectionIndex, parmName);
				        if (err != null)
				        {
					        throw new ArgumentException(err, parmName);
				        }
			        }

			        if (mCurrentCorrectionIndex >= mPeteyes.Count)
			        {
				        mCurrentCorrectionIndex = -1;
			        }
		        }
        	}
	        else
	        {
                throw new ArgumentException(
	                "The parameter name \"" + 
	                parmName + 
	                "\" is not recognized by PeteyeHelper.WriteNamedBoolParameter", 
	                parmName);
	        }
        }


        /// <summary>
        /// Reads a named boolean parameter from the edit.</summary>
        /// <param name="parmName">Name of parameter to read.</param>
        /// <returns>The value of the specified parameter.</returns>
        public override bool ReadNamedBoolParameter(String parmName)
        {
	        if ((parmName == null) || (parmName.Length == 0))
	        {
		        throw new ArgumentNullException(parmName, "Null or empty string passed to PeteyeHelper.ReadNamedBoolParameter");
	        }
	        else if (parmName == parmRemoveLastCorrection)
	        {
		        return false;
	        }
	        else
	        {
		        throw new ArgumentException(
			        "The parameter name \"" + 
			        parmName + 
			        "\" is not recognized by PeteyeHelper.ReadNamedBoolParameter", 
			        parmName);
	        }
        }


        /// <summary>
        /// Reads a named double from the edit.</summary>
        /// <param name="parmName">Name of parameter to read.</param>
        /// <returns>The value of the specified parameter.</returns>
        public override double ReadNamedDoubleParameter(String parmName)
        {
	        if ((parmName == null) || (parmName.Length == 0))
	        {
		        throw new ArgumentNullException(parmName, "Null or empty string passed to PeteyeHelper.ReadNamedDoubleParameter");
	        }
            else if (parmName == parmCorrectionDensity)
            {
                if (mCurrentCorrectionIndex == -1)
                {
                    return Peteye.mCorrectionDensityDefault;
                }
                return mPeteyes[mCurrentCorrectionIndex].mCorrectionDensity;
            }
	        else if (parmName == parmGlintSize)
	        {
                if (mCurrentCorrectionIndex == -1)
                {
                    return Peteye.mGlintSizeDefault;
                }
                return mPeteyes[mCurrentCorrectionIndex].mGlintSize;
	        }
	        else
	        {
		        throw new ArgumentException(
			        "The parameter name \"" + 
			        parmName + 
			        "\" is not recognized by PeteyeHelper.ReadNamedDoubleParameter", 
			        parmName);
	        }
        }


        /// <summary>
        /// Writes a named double to the edit.</summary>
        /// <param name="parmName">Name of parameter to write.</param>
        /// <param name="parmValue">Value to write.</param>
        public override void WriteNamedDoubleParameter(String parmName, double parmValue)
        {
	        if (!AreModifying)
	        {
		        throw new InvalidOperationException(
			        "Parameter values may not be changed except during an edit session " +
			        "(i.e., between calls to BeginEdit and EndEdit).");
	        }

	        if ((parmName == null) || (parmName.Length == 0))
	        {
		        throw new ArgumentNullException(parmName, "Null or empty string passed to PeteyeHelper.WriteNamedDoubleParameter");
	        }
            else if (parmName == parmCorrectionDensity)
            {
                if (mCurrentCorrectionIndex == -1)
                {
                    throw new InvalidOperationException(parmName + " cannot be set if CurrentCorrectionIndex is -1");
                }

                if ((parmValue < 0.0) || (parmValue > 1.0))
                {
                    throw new ArgumentOutOfRangeException(parmName + " must be in range [0.0, 1.0]. Value is " + parmValue.ToString());
                }

                mChanges = true;
                mPeteyes[mCurrentCorrectionIndex].mCorrectionDensity = parmValue;


                if (mPeteyeCollectionXform != null)
                {
                    String err = ModifyPetEyeCorrection(mPeteyeCollectionXform, mCurrentCorrectionIndex, parmName);
                    if (err != null)
                    {
                        throw new ArgumentException(err, parmName);
                    }
                }
            }
	        else if (parmName == parmGlintSize)
	        {
                if (mCurrentCorrectionIndex == -1)
                {
                    throw new InvalidOperationException(parmName + " cannot be set if CurrentCorrectionIndex is -1");
                }

                if ((parmValue < 0.0) || (parmValue > 1.0))
                {
                    throw new ArgumentOutOfRangeException(parmName + " must be in range [0.0, 1.0]. Value is " + parmValue.ToString());
                }

                mChanges = true;
                mPeteyes[mCurrentCorrectionIndex].mGlintSize = parmValue;


                if (mPeteyeCollectionXform != null)
                {
                    String err = ModifyPetEyeCorrection(mPeteyeCollectionXform, mCurrentCorrectionIndex, parmName);
                    if (err != null)
                    {
                        throw new ArgumentException(err, parmName);
                    }
                }
            }
	        else
	        {
		        throw new ArgumentException(
			        "The parameter name \"" + 
			        parmName + 
			        "\" is not recognized by PeteyeHelper.WriteNamedDoubleParameter", 
			        parmName);
	        }
        }


        /// <summary>
        /// Reads a named int from the edit.</summary>
        /// <param name="parmName">Name of int to read.</param>
        /// <returns>The value of the specified parameter.</returns>
        public override int ReadNamedIntParameter(String parmName)
        {
	        if ((parmName == null) || (parmName.Length == 0))
	        {
		        throw new ArgumentNullException(parmName, "Null or empty string passed to PeteyeHelper.ReadNamedIntParameter");
	        }
	        else if (parmName == parmNumCorrections)
	        {
                return mPeteyes.Count;
            }
	        else if (parmName == parmCurrentCorrectionIndex)
	        {
                return mCurrentCorrectionIndex;
	        }
            else if (parmName == parmCorrectionThreshhold)
            {
                if (mCurrentCorrectionIndex == -1)
                {
                    return Peteye.mCorrectionThreshholdDefault;
                }
                return mPeteyes[mCurrentCorrectionIndex].mCorrectionThreshhold;
            }
	        else if (parmName == parmCorrectionThreshholdAdjustment)
	        {
                if (mCurrentCorrectionIndex == -1)
                {
                    return Peteye.mCorrectionThreshholdAdjustmentDefault;
                }
                return mPeteyes[mCurrentCorrectionIndex].mCorrectionThreshholdAdjustment;
	        }
            else if (parmName == parmCorrectionShift)
            {
                if (mCurrentCorrectionIndex == -1)
                {
                    return Peteye.mCorrectionShiftDefault;
                }
                return mPeteyes[mCurrentCorrectionIndex].mCorrectionShift;
            }
	        else
	        {
		        throw new ArgumentException(
			        "The parameter name \"" + 
			        parmName + 
			        "\" is not recognized by PeteyeHelper.ReadNamedIntParameter", 
			        parmName);
	        }
        }


        /// <summary>
        /// Writes a named int parameter to the edit.</summary>
        /// <param name="parmName">Name of parameter to write.</param>
        /// <param name="parmValue">Value to write.</param>
        public override void WriteNamedIntParameter(String parmName, int parmValue)
        {
	        if (!AreModifying)
	        {
		        throw new InvalidOperationException(
			        "Parameter values may not be changed except during an edit session " +
			        "(i.e., between calls to BeginEdit and EndEdit).");
	        }

	        if ((parmName == null) || (parmName.Length == 0))
	        {
		        throw new ArgumentNullException(parmName, "Null or empty string passed to PeteyeHelper.WriteNamedIntParameter");
	        }
	        else if (parmName == parmCurrentCorrectionIndex)
	        {
                if ((parmValue == -1) || ((parmValue >= 0) && (parmValue < mPeteyes.Count)))
                {
                    mCurrentCorrectionIndex = parmValue;
                }
                else
                {
                    throw new ArgumentOutOfRangeException(parmCurrentCorrectionIndex, "must be -1 (to indicate that you want to add a new eye region) or " +
                        " must in the range [0, " + (mPeteyes.Count - 1).ToString() + "]");
                }
	        }
	        else if (parmName == parmCorrectionThreshhold)
	        {
                if (mCurrentCorrectionIndex == -1)
                {
                    throw new InvalidOperationException(parmName + " cannot be set if CurrentCorrectionIndex is -1");
                }

                mChanges = true;
                mPeteyes[mCurrentCorrectionIndex].mCorrectionThreshhold = parmValue;


                if (mPeteyeCollectionXform != null)
                {
                    String err = ModifyPetEyeCorrection(mPeteyeCollectionXform, mCurrentCorrectionIndex, parmName);
                    if (err != null)
                    {
                        throw new ArgumentException(err, parmName);
                    }
                }
	        }
	        else if (parmName == parmCorrectionThreshholdAdjustment)
	        {
                if (mCurrentCorrectionIndex == -1)
                {
                    throw new InvalidOperationException(parmName + " cannot be set if CurrentCorrectionIndex is -1");
                }

                mChanges = true;
                mPeteyes[mCurrentCorrectionIndex].mCorrectionThreshholdAdjustment = parmValue;

                if (mPeteyeCollectionXform != null)
                {
                    String err = ModifyPetEyeCorrection(mPeteyeCollectionXform, mCurrentCorrectionIndex, parmName);
                    if (err != null)
                    {
                        throw new ArgumentException(err, parmName);
                    }
                }
	        }
        	else if (parmName == parmCorrectionShift)
	        {
                if (mCurrentCorrectionIndex == -1)
                {
                    throw new InvalidOperationException(parmName + " cannot be set if CurrentCorrectionIndex is -1");
                }

                mChanges = true;
                mPeteyes[mCurrentCorrectionIndex].mCorrectionShift = parmValue;

                if (mPeteyeCollectionXform != null)
                {
                    String err = ModifyPetEyeCorrection(mPeteyeCollectionXform, mCurrentCorrectionIndex, parmName);
                    if (err != null)
                    {
                        throw new ArgumentException(err, parmName);
                    }
                }
	        }
	        else
	        {
		        throw new ArgumentException(
			        "The parameter name \"" + 
			        parmName + 
			        "\" is not recognized by PeteyeHelper.WriteNamedIntParameter", 
			        parmName);
	        }
        }


        /// <summary>
        /// Reads a named roi (region of interest) parameter from the edit.</summary>
        /// <param name="parmName">Name of parameter to read.</param>
        /// <returns>The value of the specified parameter.</returns>
        public override Roi ReadNamedRoiParameter(String parmName)
        {
	        if ((parmName == null) || (parmName.Length == 0))
	        {
		        throw new ArgumentNullException(parmName, "Null or empty string passed to PeteyeHelper.ReadNamedRoiParameter");
	        }
	        else if (parmName == parmEyeRegion)
	        {
                if ((mPeteyes.Count == 0) || (mCurrentCorrectionIndex == -1))
                {
                    return new Roi();
                }
                Peteye peteye = mPeteyes[mCurrentCorrectionIndex];

                return new Roi(peteye.mXLoc, peteye.mYLoc, peteye.mWidth, peteye.mHeight);
	        }
	        else
	        {
		        throw new ArgumentException(
			        "The parameter name \"" + 
			        parmName + 
			        "\" is not recognized by PeteyeHelper.ReadNamedRoiParameter", 
			        parmName);
	        }
        }


        /// <summary>
        /// Writes a named roi (region of interest) parameter to the edit.</summary>
        /// <param name="parmName">Name of parameter to write.</param>
        /// <param name="parmValue">Value to write.</param>
        public override void WriteNamedRoiParameter(String parmName, Roi parmValue)
        {
	        if (!AreModifying)
	        {
		        throw new InvalidOperationException(
			        "Parameter values may not be changed except during an edit session " +
			        "(i.e., between calls to BeginEdit and EndEdit).");
	        }

	        if ((parmName == null) || (parmName.Length == 0))
	        {
		        throw new ArgumentNullException(parmName, "Null or empty string passed to PeteyeHelper.WriteNamedRoiParameter");
	        }
	        else if (parmName == parmEyeRegion)
	        {
		        mChanges = true;

                if (mCurrentCorrectionIndex == -1)
                {
                    Peteye peteye = new Peteye((double)parmValue.XLoc, (double)parmValue.YLoc, (double)parmValue.Width, (double)parmValue.Height, true);
                    mPeteyes.Add(peteye);
                    mCurrentCorrectionIndex = mPeteyes.Count - 1;

                    // Modifications to the private array need to be passed to the xform collection
                    if (mPeteyeCollectionXform != null)
                    {
                        AddPetEyeCorrection(mPeteyeCollectionXform, peteye, false);
                    }
                }
                else if ((mCurrentCorrectionIndex < -1) || (mCurrentCorrectionIndex >= mPeteyes.Count))
                {
                    throw new ArgumentOutOfRangeException(parmCurrentCorrectionIndex, " must be -1 (to indicate that you want to add a new eye region) or " +
                        " must in the range [0, " + (mPeteyes.Count - 1).ToString() + "]");
                }
                else
                {
                    mPeteyes[mCurrentCorrectionIndex].mXLoc = parmValue.XLoc;
                    mPeteyes[mCurrentCorrectionIndex].mYLoc = parmValue.YLoc;
                    mPeteyes[mCurrentCorrectionIndex].mWidth = parmValue.Width;
                    mPeteyes[mCurrentCorrectionIndex].mHeight = parmValue.Height;

                    if (mPeteyeCollectionXform != null)
                    {
                        String err = ModifyPetEyeCorrection(mPeteyeCollectionXform, mCurrentCorrectionIndex, parmName);
                        if (err != null)
                        {
                            throw new ArgumentException(err, parmName);
                        }
                    }
                }
	        }
	        else
	        {
		        throw new ArgumentException(
			        "The parameter name \"" + 
			        parmName + 
			        "\" is not recognized by PeteyeHelper.WriteNamedRoiParameter", 
			        parmName);
	        }
        }


        /// <summary>
        /// Describes edit parameters accessible through named read/write methods.</summary>
        /// <returns>
        /// An array describing edit parameters accessible through named read/write methods.</returns>
        public override EditParameterDescription[] Parameters 
        {
	        get
	        {
                return new EditParameterDescription[] {
            new EditParameterDescription(parmNumCorrections, typeof(int), true),
            new EditParameterDescription(parmEyeRegion, typeof(Roi), false),
            new EditParameterDescription(parmRemoveLastCorrection, typeof(bool), false),
            new EditParameterDescription(parmCurrentCorrectionIndex, typeof(int), false),
            new EditParameterDescription(parmCorrectionThreshholdAdjustment, typeof(int), false),
            new EditParameterDescription(parmCorrectionDensity, typeof(double), false),
            new EditParameterDescription(parmGlintSize, typeof(double), false),
            new EditParameterDescription(parmCorrectionShift, typeof(int), false),
            new EditParameterDescription(parmCorrectionThreshhold, typeof(int), false)};
	        }
        }


        /// <summary>
        /// Identifies all transforms that should be included in the current transform chain.</summary>
        /// <param name="xformList">
        /// A list of transforms that is added to as this method identifies transforms
        /// needed by the helper.</param>
        /// <param name="sourceRes">
        /// Source image resolution. Useful for optimization of transform lists used by certain
        /// helpers.</param>
        /// <param name="editExclusions">
        /// An array listing the names of edit operations that should be excluded from 
        /// consideration.</param>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, String editExclusions)
        {
	        if ((CSV.Contains(editExclusions, this.Name)))
	        {
		        return;
	        }
	        xformList.Add(mXformName);
        }


        /// <summary>
        /// <para>
        /// Retrieves transform wrappers for all transforms handled by this helper class. 
        ///</para><para>
        /// Note that this is called only when the edit sequence has created instances
        /// of all needed transforms and connected those instances in a chain. This
        /// method allows helpers to cache references to particular transforms in the
        /// chain.</para><para>
        /// Also note that helper classes which cache transform references obtained
        /// from a transform list must release them when 
        /// ImageEditHelper.DiscardTransformReferences() is called.  (Helpers that 
        /// cache transform references are responsible for releasing them, even 
        /// if the transforms remain in use in another chain. This assures that
        /// all references can be cleaned up.)</para>
        /// </summary> 
        /// <param name="xFormList">
        /// The list of transforms (which may have more members than are represented 
        /// by the edit settings which this helper contains).</param>
        /// <param name="sourceRes">
        /// Source image resolution. Useful for optimization of transform lists used by certain
        /// helpers.</param>
        /// <param name="editExclusions">
        /// An array listing the names of edit operations that should be excluded from 
        /// consideration.</param>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, String editExclusions)
        {
	        if (CSV.Contains(editExclusions, this.Name))
	        {
                return;
	        }

	        TransformCollection collection = null;
	        try
	        {
		        // Get the pet-eye collection transform
		        collection = (TransformCollection)xformList[mXformName];

		        // Configure the pet-eye collection transform
		        SetupPeteyeCollection(collection, xformList.IsForFulfillment);
	        }
	        finally
	        {
		        if (collection != null)
		        {
			        ((Transform)collection).Release();
			        collection = null;
		        }
	        }
        }

        /// <summary>
        /// Creates a deep copy of this helper (including references to transforms)</summary>
        /// <returns>
        /// A deep copy of this helper (including references to transforms).</returns>
        public override Object Clone()
        {
            PeteyeHelper newObject = new PeteyeHelper();
            CloneBaseMembers(newObject);

            newObject.mPeteyes = new List<Peteye>(mPeteyes.Count);
            foreach (Peteye peteye in mPeteyes)
            {
                newObject.mPeteyes.Add(new Peteye(peteye));
            }

            return newObject;
        }


#endregion PublicBaseClassOverloads

#region PrivateImplementation

        /// <summary>
        /// Configures the pet-eye collection based on the current pet-eye settings.</summary>
        /// <param name="collection">Transform collection to configure.</param>
        /// <param name="bForFulfillment">true if currrent chain belongs to a fulfillment transform list; 
        /// false if it's some other kind of transform list, such as a preview transform list.</param>
        private void SetupPeteyeCollection(TransformCollection collection, bool bForFulfillment)
        {
	        while (collection.Count > 0)
	        {
		        collection.RemoveAt(collection.Count - 1);
	        }

	        foreach (Peteye peteye in mPeteyes)
	        {
		        AddPetEyeCorrection(collection, peteye, bForFulfillment);
	        }

	        if (collection.Count == 0 && !bForFulfillment)
	        {
                InsertResSelectIntoCollection(collection, bForFulfillment);
	        }
        }


        /// <summary>
        /// Adds a resolution-select transform to the collection.</summary>
        /// <param name="collection">Transform collection to configure.</param>
        /// <param name="bForFulfillment">true if currrent chain belongs to a fulfillment transform list.</param>
        private void InsertResSelectIntoCollection(TransformCollection collection, bool bForFulfillment)
        {
		        ITransform resSelectXform = null;
		        try
		        {
			        // By default, we'll force full-res during fulfillment, but we won't
			        // do this during preview because full-res preview rendering
			        // often runs too slow (e.g., 8 sec instead of 2 to 3 sec).
			        bool bEnableResSelect = true;
			        if (bForFulfillment)
			        {
				        bEnableResSelect = Cfg.GetBool("Peteye", "ForceFullResDuringFulfillment", true);
			        }

			        if (bEnableResSelect)
			        {
				        resSelectXform = TransformPool.CheckOut(mResSelectName);
				        if (resSelectXform == null)
				        {
					        throw new Exception("TransformPool.CheckOut(\"" + mResSelectName + "\") returned null");
				        }

				        IImxResSelectOperation resSelect = (resSelectXform.Xform as IImxResSelectOperation);
				        resSelect.UseFixedResolution = false;
				        resSelect.RelativeResolution = 0;
                        collection.Add(resSelectXform);

				        if (!bForFulfillment)
				        {
					        int startHorzRes = resSelect.GetHorzResolution(0, 0);
					        int startVertRes = resSelect.GetVertResolution(0, 0);
					        resSelect.RelativeResolution = -1; // one level below full-res
					        int horzRes = resSelect.GetHorzResolution(0, 0);
					        int vertRes = resSelect.GetVertResolution(0, 0);
					        int minPreviewRes = Cfg.GetInt("Peteye", "MinPreviewRes", 500);
					        while (horzRes != startHorzRes || vertRes != startVertRes)
					        {
						        if ((horzRes > minPreviewRes) && (vertRes > minPreviewRes))
						        {
							        break;
						        }
						        resSelect.RelativeResolution = resSelect.RelativeResolution + 1;
						        horzRes = resSelect.GetHorzResolution(0, 0);
						        vertRes = resSelect.GetVertResolution(0, 0);
					        }
				        }
			        }
		        }
		        finally
		        {
			        if (resSelectXform != null) 
			        {
				        resSelectXform.Release();
				        resSelectXform = null;
			        }
		        }
        }

            /// <summary>
            /// Adds a pet-eye correction to the current setup.</summary>
            /// <param name="collection">Transform collection to configure.</param>
            /// <param name="petEye">Pet eye to add.</param>
            /// <param name="bForFulfillment">true if currrent chain belongs to a fulfillment transform list; 
            /// false if it's some other kind of transform list, such as a preview transform list.</param>
            /// <returns>null if no error; otherwise, a description of the error.</returns>
        private String AddPetEyeCorrection(TransformCollection collection, Peteye petEye, bool bForFulfillment)
        {
	        ITransform petEyeXform = null;
            if (collection.Count == 0)
            {
                InsertResSelectIntoCollection(collection, bForFulfillment);
            }
	        try
	        {
		        int petEyeCollectionPosition = collection.IndexOf(mPeteyeXformName);

		        IImxPetEyeOperation3 petEyeOp = null;
		        if (petEyeCollectionPosition < 0)
		        {
			        try
			        {
				        petEyeXform = TransformPool.CheckOut(mPeteyeXformName);
			        }
			        catch (Exception e)
			        {
				        return "EXCEPTION when checking transform \"" + (mPeteyeXformName == null ? "null" : mPeteyeXformName) + 
					        "\" out of transform pool: " + e.ToString();
			        }
			        try
			        {
				        petEyeOp = (IImxPetEyeOperation3)petEyeXform.Xform;
			        }
			        catch (Exception e)
			        {
				        return "EXCEPTION when getting IImxPetEyeOperation3 from transform wrapper for transform \"" + 
					        mPeteyeXformName + "\": " + e.ToString();
			        }
			        try
			        {
				        collection.Add(petEyeXform);
			        }
			        catch (Exception e)
			        {
				        return "EXCEPTION when adding IImxPetEyeOperation3 to transform collection: " + e.ToString();
			        }
		        }
		        else
		        {
			        try
			        {
				        petEyeXform = collection.GetXform(petEyeCollectionPosition);
				        petEyeOp = (IImxPetEyeOperation3)petEyeXform.Xform;
			        }
			        catch (Exception e)
			        {
				        return "EXCEPTION when getting IImxPetEyeOperation3 from transform wrapper for transform \"" + 
					        mPeteyeXformName + "\": " + e.ToString();
			        }
		        }


                try
                {
                    petEyeOp.SetEyeRegion(
                        petEye.mXLoc, petEye.mYLoc, petEye.mWidth, petEye.mHeight);

                    petEyeOp.CorrectionThreshhold = petEye.mCorrectionThreshhold;
                    petEyeOp.CorrectionThreshholdAdjustment = petEye.mCorrectionThreshholdAdjustment;
                    petEyeOp.CorrectionDensity = petEye.mCorrectionDensity;
                    petEyeOp.CorrectionShift = petEye.mCorrectionShift;
                    petEyeOp.GlintSize = petEye.mGlintSize;
                }
                catch (Exception e)
                {
                    return "EXCEPTION when calling IImxPetEyeOperation.SetEyeRegion(" +
                        petEye.mXLoc.ToString() + ", " + petEye.mYLoc.ToString() + ", " +
                        petEye.mWidth.ToString() + ", " + petEye.mHeight.ToString() +
                        "): " + e.ToString();
                }


		        if (petEye.mAccepted)
		        {
			        try
			        {
				        petEyeOp.AcceptCorrection(true);
			        }
			        catch (Exception e)
			        {
				        return "EXCEPTION when calling IImxPetEyeOperation.AcceptCorrection(true): " + e.ToString();
			        }
		        }
	        }
	        catch (Exception e)
	        {
		        return "UNEXPECTED EXCEPTION in outer try/catch: " + e.ToString();
	        }
	        finally
	        {
		        if (petEyeXform != null) 
		        {
			        petEyeXform.Release();
			        petEyeXform = null;
		        }
	        }
	        return null;
        }

        /// <summary>
        /// Modifies a pet-eye correction in the local collection and the transform collection.</summary>
        /// <param name="collection">The transform collection containing the pet eye correction.</param>
        /// <param name="correctionIndex">The collection index to modify.</param>
        /// <param name="parmName">The parameter to modify.</param>
        /// <returns>null if no error; otherwise, a description of the error.</returns>
        private String ModifyPetEyeCorrection(TransformCollection collection, int correctionIndex, String parmName)
        {
	        ITransform petEyeXform = null;
	        try
	        {
		        int petEyeCollectionPosition = collection.IndexOf(mPeteyeXformName);
		        if (petEyeCollectionPosition < 0)
		        {
			        return	"PeteyeHelper.ModifyPetEyeCorrection did not find expected transform, " +
				        mPeteyeXformName + ", in transform collection.";
		        }

		        IImxPetEyeOperation3 petEyeOp = null;
		        try
		        {
			        petEyeXform = collection.GetXform(petEyeCollectionPosition);
			        petEyeOp = (IImxPetEyeOperation3)petEyeXform.Xform;
		        }
		        catch (Exception e)
		        {
			        return "EXCEPTION when getting IImxPetEyeOperation2 from transform wrapper for transform \"" + 
				        mPeteyeXformName + "\": " + e.ToString();
		        }

		        try
		        {
			        if (petEyeOp != null)
			        {
				        if (parmName == parmRemoveLastCorrection)
				        {
					        petEyeOp.UndoLastCorrection();
				        }
				        else
				        {
					        Peteye peteye = mPeteyes[correctionIndex];
					        if (parmName == parmEyeRegion)
					        {
						        petEyeOp.SetEyeRegionAtIndex(correctionIndex, 
							        (double)peteye.mXLoc, (double)peteye.mYLoc, 
							        (double)peteye.mWidth, (double)peteye.mHeight);
					        }
					        else if (parmName == parmCorrectionThreshhold)
					        {
						        petEyeOp.SetCorrectionThreshholdAtIndex(correctionIndex, 
							        (int)peteye.mCorrectionThreshhold);
					        }
					        else if (parmName == parmCorrectionThreshholdAdjustment)
					        {
						        petEyeOp.SetCorrectionThreshholdAdjustmentAtIndex(correctionIndex, 
							        (int)peteye.mCorrectionThreshholdAdjustment);
					        }
					        else if (parmName == parmCorrectionDensity)
					        {
						        petEyeOp.SetCorrectionDensityAtIndex(correctionIndex, 
							        (double)peteye.mCorrectionDensity);
					        }
					        else if (parmName == parmCorrectionShift)
					        {
						        petEyeOp.SetCorrectionShiftAtIndex(correctionIndex, 
							        (int)peteye.mCorrectionShift);
					        }
					        else if (parmName == parmGlintSize)
					        {
						        petEyeOp.SetGlintSizeAtIndex(correctionIndex, 
							        (double)peteye.mGlintSize);
					        }
				        }
			        }
		        }
		        catch (Exception e)
		        {
			        return "EXCEPTION when set parameter via IImxPetEyeOperation2::Set[...]AtIndex method \"" + 
				        mPeteyeXformName + "\": " + e.ToString();
		        }
	        }
	        catch (Exception e)
	        {
		        return "UNEXPECTED EXCEPTION in outer try/catch: " + e.ToString();
	        }
	        finally
	        {
		        if (petEyeXform != null) 
		        {
			        petEyeXform.Release();
			        petEyeXform = null;
		        }
	        }
	        return null;
        }

#endregion PrivateImplementation

#region ROX

        ////////////////////////////////////////////////////////////////////////
        // DoNotAllowThumbnailRes
        // Part of the IDoNotAllowThumbnailRes interface.  If this is true it
        // indicates that no thumbnail resolution should be allowed when
        // the transform list is generated for this edit.  The UI display
        // transform list will not allow thumbnail resolution during edits
        // that return a value of true for this function.
        ////////////////////////////////////////////////////////////////////////
        public bool DoNotAllowThumbnailRes
        {
            get
            {
                return true;
            }
        }

        public override bool LoggableModification
        {
            get
            {
                return (mPeteyes.Count > 0);
            }
        }

        ////////////////////////////////////////////////////////////////////////
        // LoadFromChain
        // Part of the IImageEditHelper3 interface.  Load information about
        // settings and parameters from an existing imaging chain.
        //
        // In:
        //		chain			:	Pointer to the chain
        //		src				:	Image source. For use inside the ImageHandler
        //							only.
        // Return:
        //		bool indicating success or not
        ////////////////////////////////////////////////////////////////////////
        public bool LoadFromChain(IImxImgChain2 imageChainHolder,
                                  IImageSource src,
                                  Object order, Object busObj, Object editOpsOnImageCollection)
        {
            // Get the exit transform of the pet-eye collection
            IImxResSelectOperation petEyeCorrectionRes = (IImxResSelectOperation)FindTransform(imageChainHolder, mXformName + "_EXIT");

            if (petEyeCorrectionRes == null)
            {
                return false;
            }

            if (mPeteyes == null)
            {
                mPeteyes = new List<Peteye>();
            }

            if (mPeteyes.Count > 0)
            {
                mPeteyes.Clear();
            }

            // Get the upstream object
            String upstreamType;
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform upstreamObj = null;

            // Start progressing upstream
            upstreamObj = GetUpstreamTransform(petEyeCorrectionRes, imageChainHolder, out upstreamType);

            // Navigate along the pieline collecting the stats
            while (upstreamType != null)
            {
                if (upstreamType != mPeteyeXformName)
                {
                    break;
                }

                IImxPetEyeOperation3 tempPetEye = (upstreamObj as IImxPetEyeOperation3);

                int count = tempPetEye.NumCorrectedEyes();

                for (int i = 0; i < count; i++)
                {
                    double xLoc = 0.0;
                    double yLoc = 0.0;
                    double width = 1.0;
                    double height = 1.0;
                    int corrThreshhold = 0;
                    int corrThreshholdAdjust = 0;
                    double corrDensity = 0.0;
                    int corrShift = 0;
                    double glintSize = 0.0;
                    bool smoothCorrection = false;

                    tempPetEye.GetAcceptedCorrection2(i, ref xLoc, ref yLoc, ref width, ref height,
                                    ref corrThreshhold, ref corrThreshholdAdjust, ref corrDensity, ref corrShift, ref glintSize,
                                    ref smoothCorrection);

                    Peteye peteye = new Peteye(xLoc, yLoc, width, height, true);
                    peteye.mCorrectionThreshhold = corrThreshhold; 
                    peteye.mCorrectionThreshholdAdjustment = corrThreshholdAdjust;
                    peteye.mCorrectionDensity = corrDensity; 
                    peteye.mCorrectionShift = corrShift;
                    peteye.mGlintSize = glintSize;

                    mPeteyes.Add(peteye);
                }

                upstreamObj = GetUpstreamTransform(upstreamObj, imageChainHolder, out upstreamType);
            }

            if (mPeteyes.Count == 0)
            {
                return false;
            }

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

            return true;
        }

        #region ConvertToROXObject


        ////////////////////////////////////////////////////////////////////////
        // ConvertToROXObject
        // Part of the IRoxSupport interface.  This function is used to
        // convert an image edit helper and its settings to an ROX object.
        //
        // In:
        //		check	:	Used for caching, must be left null if used in 
        //					conjunction with the RpShoppingCart services.
        // Return:
        //		err		:	Indicates the error if the return value is null.
        //		The return value is the ROX object
        ////////////////////////////////////////////////////////////////////////
        public override Object ConvertToROXObject(
                                            ROX.Order order, Object relatedObj,
                                            ROX.SessionData sessionData,
                                            Velneto.RetailPlatform.ShoppingCart.Conversion.ICheckConversionCancellation check,
                                            out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            ///// Set up the default condition: no error
            err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.NoError;

            // Create the edit cycle
            ROX.EditCycle editCycle = new ROX.EditCycle();

            UpdateEditCycleWithUserAppliedSetting(editCycle);

            editCycle.Commit = true;
            editCycle.Renderable = false;
            editCycle.Name = new String[1];
            editCycle.Name[0] = this.Name;

            // Check if the edit is valid.  If not need to add a pass-thru edit
            // operation so that non-rendering relies work
            if ((mPeteyes == null) || (mPeteyes.Count == 0))
            {
                if (!InChain)
                {
                    editCycle.Op = new ROX.EditOp[1];
                    editCycle.Op[0] = new ROX.EditOp();
                    editCycle.Op[0].Type = ROX.EditOpType.EO_PASS_THRU;
                }
                return editCycle;
            }

            // Generate lists
            List<ROX.EditOp> opList = new List<ROX.EditOp>();
            ROX.EditOp editOp = null;

            for (int i = 0; i < mPeteyes.Count; i++)
            {
                Peteye peteye = mPeteyes[i];

                editOp = new ROX.EditOp();
                editOp.Name = parmEyeRegion;
                editOp.Value = (new Roi(peteye.mXLoc, peteye.mYLoc, peteye.mWidth, peteye.mHeight)).ToString();
                opList.Add(editOp);

                editOp = new ROX.EditOp();
                editOp.Name = parmCorrectionThreshhold;
                editOp.Value = (peteye.mCorrectionThreshhold).ToString();
                opList.Add(editOp);

                editOp = new ROX.EditOp();
                editOp.Name = parmCorrectionThreshholdAdjustment;
                editOp.Value = (peteye.mCorrectionThreshholdAdjustment).ToString();
                opList.Add(editOp);
 
                editOp = new ROX.EditOp();
                editOp.Name = parmCorrectionDensity;
                editOp.Value = (peteye.mCorrectionDensity).ToString();
                opList.Add(editOp);

                editOp = new ROX.EditOp();
                editOp.Name = parmCorrectionShift;
                editOp.Value = (peteye.mCorrectionShift).ToString();
                opList.Add(editOp);

                editOp = new ROX.EditOp();
                editOp.Name = parmGlintSize;
                editOp.Value = (peteye.mGlintSize).ToString();
                opList.Add(editOp);
            }

            ///////////////////////////////////////////////////////////////////
            // If there are pended edit operations then add a pass-thru
            // edit operation so there is something for the EditCycle to refer
            // to during cloning.
            ///////////////////////////////////////////////////////////////////
            if (!(this.InChain))
            {
                editOp = new ROX.EditOp();
                editOp.Type = ROX.EditOpType.EO_PASS_THRU;
                opList.Add(editOp);
            }

            // Set the final edit list and return the ROX edit cycle
            editCycle.Op = opList.ToArray();
            return editCycle;
        }

        #endregion ConvertToROXObject

        /// <summary>
        /// Sets an editable image parameter as defined by the helper. See The ImageHandler
        /// edit operations document for appropriate edit tags and value formats.  Was
        /// meant to be used by the EditImageEngineService when getting custom edit
        /// ops.  Is used when loading from ROX in order to call the right parameters.
        /// Relies on helpers to support this, see other helpers for examples.  Takes
        /// normal string ROX edit op parameters, converts to appropraite data type
        /// as required.
        /// </summary>
        /// <param name="paramName">
        /// Name of parameter to set</param>
        /// <param name="paramValue">
        /// Value of parameter to set</param>
        /// <returns>Void</returns>
        public override void SetParameter(String paramName, String paramValue)
        {
            if (paramName == parmEyeRegion)
            {
                mCurrentCorrectionIndex = -1;
                WriteNamedRoiParameter(paramName, Roi.Parse(paramValue));
            }
            // boolean
            else if (paramName == parmRemoveLastCorrection)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            // integers
            else if (paramName == parmCurrentCorrectionIndex)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmCorrectionThreshhold)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmCorrectionThreshholdAdjustment)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            // doubles
            else if (paramName == parmCorrectionDensity)
            {
                WriteNamedDoubleParameter(paramName, Double.Parse(paramValue));
            }
            else if (paramName == parmCorrectionShift)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else if (paramName == parmGlintSize)
            {
                WriteNamedDoubleParameter(paramName, Double.Parse(paramValue));
            }
            else
            {
                throw new Exception("Unrecognized param name \"" + paramName + "\" passed to PeteyeHelper.SetParameter");
            }
        }


#endregion ROX

#region AccessibleSuportingConstants

                    /// <summary>Name used to access read/write parameter that reports number of pet-eye corrections</summary>
        public static readonly String parmNumCorrections = "NumberOfCorrections";
                    /// <summary>Name used to access read/write pet-eye parameter</summary>
        public static readonly String parmEyeRegion = "PetEyeRegion";
                    /// <summary>Name used to access read/write pet-eye parameter</summary>
        public static readonly String parmRemoveLastCorrection = "RemoveLastCorrection";
                    /// <summary>Name used to access read/write pet-eye parameter</summary>
        public static readonly String parmCurrentCorrectionIndex = "CurrentCorrectionIndex";
                    /// <summary>Name used to access read/write pet-eye parameter</summary>
        public static readonly String parmCorrectionThreshholdAdjustment = "CorrectionThreshholdAdjustment";
                    /// <summary>Name used to access read/write pet-eye parameter</summary>
        public static readonly String parmCorrectionDensity = "CorrectionDensity";
                    /// <summary>Name used to access read/write pet-eye parameter</summary>
        public static readonly String parmGlintSize = "GlintSize";
                    /// <summary>Name used to access read/write pet-eye parameter</summary>
        public static readonly String parmCorrectionShift = "CorrectionShift";
                    /// <summary>Name used to access read/write pet-eye parameter</summary>
        public static readonly String parmCorrectionThreshhold = "CorrectionThreshhold";
        private static System.Char[] comma = new System.Char[] { ',' };
        private static String mPeteyeXformName = "PE_ManualPetEye";
        private static String mXformName = "PE_ManualPetEyeCollection";
        private static String mResSelectName = "PE_ResSelect";
#endregion AccessibleSuportingConstants


#region Attributes


        bool mChanges = false;
        bool mHaveConfigData = false;

        [NonSerialized]
        List<Peteye> mRevertPeteyes;
        List<Peteye> mPeteyes;
        int mCurrentCorrectionIndex = -1;

        /// <summary>Cached pet eye transform to avoid having to search the list for it each time.</summary>
        [NonSerialized]
        private TransformCollection mPeteyeCollectionXform = null;

#endregion Attributes


#region PrivateClasses
        [Serializable]
        class Peteye
        {
            public Peteye(double x, double y, double w, double h, bool accepted)
            {
                mXLoc = x;
                mYLoc = y;
                mWidth = w;
                mHeight = h;

                mCorrectionThreshhold = mCorrectionThreshholdDefault;
                mCorrectionThreshholdAdjustment = mCorrectionThreshholdAdjustmentDefault;
                mCorrectionDensity = mCorrectionDensityDefault;
                mCorrectionShift = mCorrectionShiftDefault;
                mGlintSize = mGlintSizeDefault;
                mSmoothCorrection = mSmoothCorrectionDefault;
                
                mAccepted = accepted;            
            }

            public Peteye(Peteye orig)
            {
                mXLoc = orig.mXLoc;
                mYLoc = orig.mYLoc;
                mWidth = orig.mWidth;
                mHeight = orig.mHeight;
                mCorrectionThreshhold = orig.mCorrectionThreshhold;
                mCorrectionThreshholdAdjustment = orig.mCorrectionThreshholdAdjustment;
                mCorrectionDensity = orig.mCorrectionDensity;
                mCorrectionShift = orig.mCorrectionShift;
                mGlintSize = orig.mGlintSize;
                mSmoothCorrection = orig.mSmoothCorrection;
                mAccepted = orig.mAccepted;           
            }

            public String GetSummary(int indentCount)
            {
                String indentation = "";
                if (indentCount > 0)
                {
                    indentation = String.Format("{0," + indentCount.ToString() + "}", "");
                }

                StringBuilder summary = new StringBuilder();
                summary.Append(indentation);
                summary.Append("Peteye\n");
                summary.Append(indentation);
                summary.Append("{\n");


                String indentation2 = indentation + "    ";
                summary.Append(indentation2);
                summary.Append("XLoc = ");
                summary.Append(mXLoc.ToString());
                summary.Append("\n");


                summary.Append(indentation2);
                summary.Append("YLoc = ");
                summary.Append(mYLoc.ToString());
                summary.Append("\n");

                summary.Append(indentation2);
                summary.Append("Width = ");
                summary.Append(mWidth.ToString());
                summary.Append("\n");

                summary.Append(indentation2);
                summary.Append("Height = ");
                summary.Append(mHeight.ToString());
                summary.Append("\n");

                summary.Append(indentation2);
                summary.Append("CorrectionThreshhold = ");
                summary.Append(mCorrectionThreshhold.ToString());
                summary.Append("\n");

                summary.Append(indentation2);
                summary.Append("CorrectionThreshholdAdjustment = ");
                summary.Append(mCorrectionThreshholdAdjustment.ToString());
                summary.Append("\n");

                summary.Append(indentation2);
                summary.Append("CorrectionDensity = ");
                summary.Append(mCorrectionDensity.ToString());
                summary.Append("\n");

                summary.Append(indentation2);
                summary.Append("CorrectionShift = ");
                summary.Append(mCorrectionShift.ToString());
                summary.Append("\n");

                summary.Append(indentation2);
                summary.Append("GlintSize = ");
                summary.Append(mGlintSize.ToString());
                summary.Append("\n");

                summary.Append(indentation2);
                summary.Append("accepted = ");
                summary.Append(mAccepted.ToString());
                summary.Append("\n");

                summary.Append(indentation);
                summary.Append("}");

                return summary.ToString();
            }

            public double mXLoc;
            public double mYLoc;
            public double mWidth;
            public double mHeight;
            public int mCorrectionThreshhold;
            public int mCorrectionThreshholdAdjustment;
            public double mCorrectionDensity;
            public int mCorrectionShift;
            public double mGlintSize;
            public bool mSmoothCorrection;

            public static int mCorrectionThreshholdDefault = 0;
            public static int mCorrectionThreshholdAdjustmentDefault = 0;
            public static double mCorrectionDensityDefault = 0.1;
            public static int mCorrectionShiftDefault = 40;
            public static double mGlintSizeDefault = 0.01;
            public static bool mSmoothCorrectionDefault = true;

            public bool mAccepted;
        }
#endregion PrivateClasses
    }
}
