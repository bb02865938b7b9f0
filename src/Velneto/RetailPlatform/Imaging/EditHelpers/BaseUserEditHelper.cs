using System;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Base class for user image edit helpers.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public abstract class BaseUserEditHelper : IImageEditHelper, System.ICloneable, IEditFormHelper2, IEditFormHelper4, IEditFormHelper, IImageEditHelper6, IInitTransforms, IConvertObject, IConvertToROXObject, ISetParameter, ISetParameterDuringROXLoad
    {
        /// <summary>
        /// A flag that indicates that the BeginEdit( ) method has been invoked by an external
        /// client and the EndEdit( ) method has not yet been invoked to terminate the edit.
        /// </summary>
        protected bool mAreModifying;

        /// <summary>
        /// The name of this edit, used for keying deferred-initialization information stored in the EditHelper.config file.
        /// </summary>
        protected string mEditName;

        protected EditHelperOriginalState mOriginalState = EditHelperOriginalState.NonExistent;
        protected bool mInChain;
        /// <summary>
        /// A flag that indicates when an the user has enabled the edit.
        /// i.e., the Userapplied variable of EditCycle object should be true.
        /// </summary>
        protected bool mUserApplied;
        protected bool mRevertUserApplied;

        protected int mPrecedence;
        protected bool mIsMaskEdit;

        [NonSerialized] protected IBusinessObj mLastOrder;
        [NonSerialized] protected IBusinessObj mLastParentBO;
        [NonSerialized] protected IBusinessObj mBO;
        [NonSerialized] protected ConversionErrorType mLastErr;

        public abstract void DiscardTransformReferences();

        public abstract void GetTransformsForEditing(ITransformList transformList);

        public abstract bool EditValuesChanged { get; }

        public abstract void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions);

        public abstract void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions);

        public abstract object Clone();

        public abstract object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err);

        /// <summary>
        /// The default constructor, which provides no deferred-initialization information.  The Init( ) method expects to be invoked immediately
        /// after construction to initialize the edit.
        /// </summary>
        protected BaseUserEditHelper()
        { }

        /// <summary>
        /// A constructor that accepts the name of this edit, used for keying deferred-initialization 
        /// information stored in the EditHelper.config file.  The Init( ) method expects to be invoked immediately
        /// after construction to initialize the edit.  The editName passed may be null.
        /// </summary>
        /// <param name="editName">The name of this edit, used for keying deferred-initialization 
        /// information stored in the EditHelper.config file</param>
        protected BaseUserEditHelper(string editName)
        {
            mEditName = editName;
        }

        /// <summary>
        /// Returns a human-readable summary string that captures the primary state within this object.
        /// </summary>
        public override string ToString()
        {
            return GetSummary(0);
        }

        /// <summary>
        /// Property controlling the <cref>mAreModifying</cref> data member (flag).  A decendent class may opt to
        /// override this property in order to gain control over the setting of this flag.
        /// </summary>
        protected virtual bool AreModifying 
        {
            get { return mAreModifying; }
            set { mAreModifying = value;}
        }

        /// <summary>
        /// Provides deferred-initialization and must be called by the client immediately after construction.
        /// </summary>
        /// <param name="editName">Used to associate this EditHelper instance with a named set of deferred initialization data 
        /// as stored in the EditHelper.config file.</param>
        /// <param name="imageDataSupplier">The supplier of image data for the edited image.</param>
        public virtual void Init(string editName, IImageDataSupplier imageDataSupplier) 
        {
            if ((editName != null) && (editName.Length > 0)
                && Cfg.KeyExists(string.Concat(@"Edits\", editName)))
            {
                mEditName = editName;
            }

            if ((mEditName != null) && (mEditName.Length > 0)
                && Cfg.KeyExists(string.Concat(@"Edits\", mEditName)))
            {
                string precedenceDriver = Cfg.GetString(string.Concat(@"Edits\", mEditName), "PrecedenceDriver" , null);
                if ((precedenceDriver != null) && (precedenceDriver.Length > 0))
                {
                    mPrecedence = Cfg.GetInt(string.Concat(@"Transforms\",precedenceDriver),"Precedence",0);
                }

                mIsMaskEdit = Cfg.GetBool(string.Concat(@"Edits\", mEditName), "IsMaskEdit" , false);
            }
            else
            {
                mEditName = null;
                return;
            }
        }

        /// <summary>
        /// A property that identifies the edit by name, for use in logging.  No other semantics are associated with this information.
        /// </summary>
        public virtual string Name
        {
            get 
            {
                if (mEditName != null)
                {
                    return mEditName;
                }
                return "[unidentified-edit]";
            }
        }

        /// <summary>
        /// A property that provides access to an enumeration used to indicate the intended state of the 
        /// built-in transform at the end of its work in Init2Transforms( ).  Provides control for building cached filter chains.
        /// </summary>
        public virtual EditHelperOriginalState OriginalState 
        { 
            get { return mOriginalState; }
            set { mOriginalState = value;}
        }

        /// <summary>
        /// Returns a flag that indicates if the current object was successfully placed within a filter/transform chain by IdentifyTransforms( ).
        /// </summary>
        public virtual bool InChain 
        {
            get { return mInChain; }
            set {mInChain = value;}
        }

        /// <summary>
        /// A method invoked by a client to indicate that state monitoring for all transforms identified by this edit helper should begin.
        /// This is necessary in order to support cancel functionality in an editing scenario.
        /// </summary>
        /// <param name="transformList">Communicates the active image transforms and filters for the current edit session.</param>
        public virtual void BeginEdit(object transformList)
        {
            AreModifying = true;
            mRevertUserApplied = mUserApplied;
            mUserApplied = true;
        }

        /// <summary>
        /// A method invoked by a client to indicate that a series of state changes is being abandoned or committed.
        /// </summary>
        /// <param name="bCommit">A flag that identifies the commit versus rollback operation that should be 
        /// carried out upon termination of editing.  A value of TRUE instructs the edit helper to commit any changes
        /// applied since the last BeginEdit call.  A value of FALSE instructs the edit helper to abandon all changes since
        /// the corresponding BeginEdit call.</param>
        public virtual void EndEdit(bool bCommit)
        {
            AreModifying = false;
            if ( ! bCommit )
            {
                RevertEdits();
            }
        }

        /// <summary>
        /// A protected, internal method that reverts any changes to the configuration of the transforms managed 
        /// by the inehriting instance.
        /// </summary>
        protected virtual void RevertEdits()
        {
            mUserApplied = mRevertUserApplied;
        }

        /// <summary>
        /// Returns a human-readable summary string that captures the primary state within this object.
        /// </summary>
        /// <param name="indentCount">The number of blank characters that should preceed each line of the composed summary string.</param>
        public virtual string GetSummary(int indentCount)
        {
            string indent = null;
            if ( indentCount > 0 )
            {
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }
            StringBuilder sb = new StringBuilder();

            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("BaseUserEditHelper\n");
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("EditName = \"");
            if ( mEditName != null )
            {
                sb.Append(mEditName);
            }
            sb.Append("\"\n");
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("InChain = ");
            sb.Append(mInChain.ToString());
            sb.Append("\n");
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("Precedence = ");
            sb.Append(mPrecedence.ToString());
            sb.Append("\n");
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("UserApplied = ");
            sb.Append(mUserApplied.ToString());
            sb.Append("\n");
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("AreModifying = ");
            sb.Append(mAreModifying.ToString());
            sb.Append("\n");

            if ( mAreModifying )
            {
                if ( indentCount > 0 )
                {
                    sb.Append(indent);
                }
                sb.Append("OriginalState = ");
                sb.Append(mOriginalState.ToString());
                sb.Append("\n");
                if ( indentCount > 0 )
                {
                    sb.Append(indent);
                }
                sb.Append("RevertUserApplied = ");
                sb.Append(mRevertUserApplied.ToString());
                sb.Append("\n");
            }
            
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("LastOrder = ");
            if ( mLastOrder != null )
            {
                sb.Append("{...,id=");
                sb.Append(mLastOrder.Id.ToString());
                sb.Append("}\n");
            }
            else
            {
                sb.Append("null\n");
            }
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            string currentEditOpTag = GetEditOpTag();
            sb.Append("CurrentEditOpTag = ");
            if ( currentEditOpTag != null )
            {
                sb.Append('"');
                sb.Append(currentEditOpTag);
                sb.Append("\"\n");
            }
            else
            {
                sb.Append("null\n");
            }
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("LastParentBO = ");
            if ( mLastParentBO != null )
            {
                sb.Append("{...,id=");
                sb.Append(mLastParentBO.Id.ToString());
                sb.Append("}\n");
            }
            else
            {
                sb.Append("null\n");
            }
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("BO = ");
            if ( mBO != null )
            {
                sb.Append("{...,id=");
                sb.Append(mBO.Id.ToString());
                sb.Append("}\n");
            }
            else
            {
                sb.Append("null\n");
            }
            if ( indentCount > 0 )
            {
                sb.Append(indent);
            }
            sb.Append("LastConversionErr = ");
            sb.Append(mLastErr.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// A property that indicates if BeginEdit has been called but EndEdit has not been called.
        /// </summary>
        public bool Editing {get { return mAreModifying;}}

        /// <summary>
        /// A property that indicates if the user has enabled an edit.
        /// i.e., the Userapplied variable of EditCycle object should be true.
        /// </summary>
        public virtual bool UserApplied {
            get { 
                return mUserApplied; 
            }
            set { 
                mUserApplied = value; 
            }
        }

        /// <summary>
        /// The precedence value that should be applied by anyone that needs to prioritize a collection of editors.
        /// </summary>
        public virtual int Precedence {get { return mPrecedence;}}

        /// <summary>
        /// Returns an indication as to whether this edit is identified as a mask operation.
        /// </summary>
        public bool IsMaskEdit {get { return mIsMaskEdit;}}
   
        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <returns>A 32 bit integer.</returns>
        public virtual int ReadNamedIntParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be written.</param>
        /// <param name="parmValue">A 32 bit integer.</param>
        public virtual void WriteNamedIntParameter(string parmName, int parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");    
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <returns>A double precision floating point number.</returns>
        public virtual double ReadNamedDoubleParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be written.</param>
        /// <param name="parmValue">A double precision floating point number.</param>
        public virtual void WriteNamedDoubleParameter(string parmName, double parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <returns>A boolean value.</returns>
        public virtual bool ReadNamedBoolParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be written.</param>
        /// <param name="parmValue">A boolean value.</param>
        public virtual void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <returns>A string value.</returns>
        public virtual string ReadNamedStringParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be written.</param>
        /// <param name="parmValue">A string value.</param>
        public virtual void WriteNamedStringParameter(string parmName, string parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <returns>A Roi object.</returns>
        public virtual Roi ReadNamedRoiParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be written.</param>
        /// <param name="parmValue">A Roi object.</param>
        public virtual void WriteNamedRoiParameter(string parmName, Roi parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <returns>A orientation object.</returns>
        public virtual Orientation ReadNamedOrientationParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <param name="parmValue">A orientation object.</param>
        public virtual void WriteNamedOrientationParameter(string parmName, Orientation parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <returns>A color object.</returns>
        public virtual System.Drawing.Color ReadNamedColorParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <param name="parmValue">A color object.</param>
        public virtual void WriteNamedColorParameter(string parmName, System.Drawing.Color parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// This method causes the value of the provided parameter to move up one step in the order or progression.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter that is to be incremented.</param>
        public virtual void IncrementParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// This method causes the value of the provided parameter to move down one step in the order or progression.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter that is to be decremented.</param>
        public virtual void DecrementParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// An array of descriptions of each of the possible parameters that may be modified on this edit.
        /// </summary>
        public virtual EditParameterDescription[] Parameters
        {
            get 
            {
                return new EditParameterDescription[0];
            }
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be read.</param>
        /// <returns>An EditParameter object.</returns>
        public virtual IEditParameter ReadNamedEditParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// A name-based alternative to the TParm property.
        /// </summary>
        /// <param name="parmName">The logical name of the parameter to be written.</param>
        /// <param name="parmValue">An EditParameter object.</param>
        public virtual void WriteNamedEditParameter(string parmName, IEditParameter parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        public virtual short ReadNamedShortParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        public virtual void WriteNamedShortParameter(string parmName, short parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }


        public virtual float ReadNamedFloatParameter(string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        public virtual void WriteNamedFloatParameter(string parmName, float parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        public virtual short[] ReadNamedArrayOfShortsParameter (string parmName)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        public virtual void WriteNamedArrayOfShortsParameter(string parmName, short[] parmValue)
        {
            throw new System.InvalidOperationException("Invalid parameter type for this edit.");
        }

        /// <summary>
        /// Builds and initializes (excluding assignment of any ownerFactoryId) a new VBO that may be associated with the identified ExportOaram object. 
        /// </summary>
        /// <param name="order">Identifies a VBO of type Order, to which this edit helpers VBO shall be added as a child relation.</param>
        /// <param name="relatedObject">Identifies a second vbo, with which this edit helpers VBO shall be associated.</param>
        /// <param name="check">A check conversion cancellation object that provides an ability to request cancellation of the conversion of gigantic or looping image objects.</param>
        /// <param name="err">An error indication, reporting success and error conditions.</param>
        /// <returns>A vbo (internal factory object), uninitialized.</returns>
        public virtual IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            string editOpTag = GetEditOpTag();

            if ((object.ReferenceEquals(order, mLastOrder)) && (object.ReferenceEquals(relatedObject, mLastParentBO)))
            {
                if ((mBO != null) && (editOpTag == null))
                {
                    // This edit has been disabled. Remove the previously added BO.
                    RemoveObjectFromOrder();
                }
                else if ((mBO == null) && (editOpTag != null) && (mLastErr == ConversionErrorType.None))
                {
                    // This edit was previously not applied and has since been enabled. Add it now.
                }
                else
                {
                    err = mLastErr;
                    return mBO;
                }
            }

            mLastOrder = order;
            mLastParentBO = relatedObject;
            mBO = null;
            mLastErr = err = ConversionErrorType.ConversionError; // Clear this now and set to success at the very end of this method.
            
            if (editOpTag == null)
            {
                mLastErr = err = ConversionErrorType.None; // Perfect success.
                return null;               
            }

            object editOpsCollection = ((IRow)mLastParentBO).GetChild("EditOpsOnImageCollection");
            IRowCollection ops = (IRowCollection)editOpsCollection;
            IRow op = ops.AddRow("EditOpsOnImage");
            op["edittype"] = editOpTag;
            mBO = op;

            mLastErr = err = ConversionErrorType.None; // Complete success.
            return mBO;
        }

        /// <summary>
        /// A possible override for inheriting classes - supplies a string that identifies this edit in the context of VBOs.
        /// </summary>
        public virtual string GetEditOpTag()
        {
            // Return null when this edit should NOT be added to the business object
            if (!mInChain)
            {
                return null;
            }

            if (!mUserApplied)
            {
                return null;
            }

            string result = Cfg.GetString("Edits\\" + mEditName, "EditOpTag", "");
            if ((result == null) || (result.Length == 0))
            {
                return null;
            }

            if (!LoggableModification)
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// A property that indicates if this modification should be committed to the object model.
        /// </summary>
        public virtual bool LoggableModification
        {
            get {return true;}
        }

        /// <summary>
        /// Nulls any cached business object references within this object.  This method is part of the object duplication (i.e., save as...) and conversion demand/support function.
        /// </summary>
        /// <param name="bForwardCallToUpstreamObjects">The signal passed by a client to an IImageEditHelper object instructing it to simply forward this method invocation to
        /// any upstream (contained) objects.</param>
        public virtual void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastOrder = null;
            mLastParentBO = null;
            mBO = null;
            mLastErr = default(ConversionErrorType);
        }

        /// <summary>
        /// Used to remove a business object associated with this edit from the collection of EditOpsOnImage rows in the business object model.
        /// This is currently used when an edit representing a default transformation is added to the image.
        /// </summary>
        public virtual void RemoveObjectFromOrder()
        {

            if ((mLastParentBO == null) || (mBO == null))
            {
                return;
            }

            try
            {

                object editOpsCollection = ((IRow)mLastParentBO).GetChild("EditOpsOnImageCollection");
                IRowCollectionBase ops = (IRowCollectionBase)editOpsCollection;
                ops.DeleteRow((IRow)mBO);
            }
            finally
            {
                DumpCachedBOReferences(false);
            }
        }

        /// <summary>
        /// A property that returns the last conversion error reported by AddObjectToOrder( ).
        /// </summary>
        public virtual ConversionErrorType LastConversionError
        {
            get 
            {
                return mLastErr;
            }
        }

        /// <summary>
        /// Supports implementations of SetNamedParmValue, which is accepting user input.  Reads a value from an appropriate EditConfigHelper.
        /// The configData will normally be referenced in a member variable.
        /// </summary>
        /// <param name="buttonName">The button identifer string e.g. "MotifButton"</param>
        /// <param name="configData">The data provided by the EditConfigHelper for the button specified by parameter.</param>
        /// <param name="buttonValue">The parameter value (i.e. 0-100).</param>
        /// <returns>A "real" value for the edit parameter.</returns>
        protected float ReadButtonValue(string buttonName, EditConfigHelper configData, int buttonValue) 
        {
            EditConfigHelper.Button referenceButton = null;
            referenceButton = configData.FindByButtonName(buttonName);
            if (referenceButton == null)
            {
                throw new Exception("Invalid configuration data: can't find" + buttonName + "button data.");
            }
            EditConfigHelper.Step[] referenceSteps = referenceButton.Steps;
            foreach(EditConfigHelper.Step step in referenceSteps)
            {
                if (step.ButtonVal == buttonValue)
                {
                    return step.ParmVal;
                }
            }
            throw new Exception("Invalid configuration data: can't find requested" + buttonName + "button value.");
        }

        /// <summary>
        /// Supports implementations of GetNamedParmValue, which is providing user information.  Translates a "real" value for the parameter to 
        /// a user input value based on data provided in an EditConfigHelper.  The configData will normally be referenced in a member variable.
        /// </summary>
        /// <param name="buttonName">The button identifer string e.g. "MotifButton"</param>
        /// <param name="configData">The data provided by the EditConfigHelper for the button specified by parameter.</param>
        /// <param name="parmValue">The "real" value for the edit parameter.</param>
        /// <returns>A value in the range specified in button config.</returns>
        protected int ReadParmValue(string buttonName, EditConfigHelper configData, float parmValue)
        {
            EditConfigHelper.Button referenceButton = null;
            referenceButton = configData.FindByButtonName(buttonName);
            if (referenceButton == null)
            {
                throw new Exception("Invalid configuration data: can't find \"" + buttonName + "\" button data.");
            }
            EditConfigHelper.Step[] referenceSteps = referenceButton.Steps;
            float epsilon = 0.001f;
            foreach (EditConfigHelper.Step step in referenceSteps)
            {
                // Use epsilon for comparison since serialization causes minor round-off errors in transform values
                float delta = System.Math.Abs(step.ParmVal - parmValue);
                if (delta <= epsilon)
                {
                    return step.ButtonVal;
                }
            }
            throw new Exception("can't find parameter value " + parmValue + " in config data for button named \"" + buttonName + "\"");
        }

        /// <summary>
        /// Protected, internal method used to clone base members within the inheriting class.  Implemented to provide cleaner code across the multiple clone
        /// methods that must migrate this base class data.
        /// </summary>
        /// <param name="clone">The clone object to which the base class members should be initialized.</param>
        protected virtual void CloneBaseMembers(BaseUserEditHelper clone)
        {
            clone.mAreModifying = false; // The clone is never modifying.
            clone.mEditName = mEditName; // (shallow)
            clone.mOriginalState = mOriginalState;
            clone.mInChain = mInChain;
            clone.mUserApplied = mUserApplied;
            clone.mPrecedence = mPrecedence;
            clone.mIsMaskEdit = mIsMaskEdit;
        }

        /// <summary>
        /// A helper method that uses the provided IImxImageChainHolder and label to look up the indicated transform.
        /// </summary>
        /// <param name="chainHolder">The IImxImageChainHolder through which the indicated transform may be accessed.</param>
        /// <param name="label">The transform's label, to be used for resolving it via a Holder interface.</param>
        /// <returns>The requested transform or null on any error.</returns>
        protected IMXRESSELECTOPERATIONCTRLLib.IImxTransform FindTransform(IMXIMAGECHAINHOLDERLib.IImxImgChain2 chainHolder, string label) 
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform result = null;
            try 
            {
                object elem = chainHolder.FindElement(label);
                result = elem as IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
            }
            catch(Exception xptn)
            {
                xptn.ToString();
            }
            return result;
        }

        /// <summary>
        /// A helper method that determines the label for the transform upstream of the passed transform regardless of any intervening filters, and 
        /// returns the corresponding transform via the passed holder.
        /// </summary>
        /// <param name="xform">The transform for which, the label of the upstream transform should be returned to the caller.</param>
        /// <param name="chainHolder">The holder that provides the accessor to the requested upstream transform's label.</param>
        /// <param name="label">The label to be returned by this method if a non-null object is returned and the upstream transform is to be 
        /// acquired from a proxy separate from the chainHolder.</param>
        /// <returns>The IImxTransform for the transform immediately upstream of the indicated transform - null if no tranfsorm stands immediately upstream.</returns>
        protected IMXRESSELECTOPERATIONCTRLLib.IImxTransform GetUpstreamTransform(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform, IMXIMAGECHAINHOLDERLib.IImxImgChain2 chainHolder, out string label)
        {
            label = null;
            if ( xform == null ) // Upstream of nothing is nothing.
            {
                return null;
            }

            // Follow the image source property to the next upstream holder.  This holder may provide lookup for the next upstream transform,
            // or it may natively be that transform.  In any case, if this propery value is null, there can be no upstream transform or upstream
            // indirection.
            string imageSource = xform.ImageSource;
            if ( imageSource == null || imageSource.Length == 0 )
            {
                return null;
            }

            // Request lookup (indirection resolution) within the image chain from the mediating object specified by the ImageSource property.
            // Then test for the result being a transform.
            object trueUpstreamTransform = chainHolder.LookupControl(imageSource);
                
            xform = trueUpstreamTransform as IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
            if ( xform == null ) // isn't a transform - currently faulting out we can't get back to a working holder.
            {
                return null;
            }

            label = xform.Label;
            return xform;
        }

        /// <summary>
        /// A protected helper method that can be used after the VBO has been served by the client during doc/order load.
        /// This method updates the cached BO data necessary to support IConvertToVBO.GetVBO
        /// </summary>
        /// <param name="order">The root VBO Order object, as provided by the client.</param>
        /// <param name="busObj">The root VBO flow/OrderImageEl/etJobAction object, as provided by the client.</param>
        /// <param name="editOpsOnImageCollection">The collection of EditOpsOnImage row TBOs, as provided by the client.</param>
        protected void UpdateCachedBusObjReferencesDuringLoad(object order, object busObj, object editOpsOnImageCollection)
        {
            mLastOrder = (IBusinessObj)order;
            mLastParentBO = (IBusinessObj)busObj;
            mBO = null;
            mLastErr = ConversionErrorType.None;

            // Edits are considered user-applied if they are not flagged as default edits.
            mUserApplied = !Cfg.GetBool("Edits\\" + mEditName, "IsDefaultEdit", false);
            
            if ( editOpsOnImageCollection == null )
            {
                return;
            }

            string editOpTag = Cfg.GetString( "Edits\\" + mEditName, "EditOpTag", null);
            if ( editOpTag != null)
            {
                StringBuilder sb = new StringBuilder(256);
                sb.Append("ownerid = ");
                sb.Append(mLastParentBO.Id.ToString());
                sb.Append(" AND ownerfactoryid = '");
                sb.Append(EscapeFilterValue(mLastParentBO.Name));
                sb.Append("' AND edittype = '");
                sb.Append(EscapeFilterValue(editOpTag));
                sb.Append("'");
                IRow[] rows = ((IRowCollectionBase)editOpsOnImageCollection).FindRows( sb.ToString() );
                if ( rows.Length > 0)
                {
                    mBO = rows[0];
                    mUserApplied = true;  // Edits are only added to a BO if they're user-applied.
                }
            }
        }

        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        protected void UpdateEditCycleWithUserAppliedSetting(ROX.EditCycle editCycle)
        {
            editCycle.UserApplied = UserApplied;
            editCycle.UserAppliedSpecified = (false == UserApplied);
        }

        /// <summary>
        /// A method used for unit level testing of state after LoadDOM/ConvertToObject.
        /// </summary>
        public virtual void DumpROXLabels()
        {
        }
        /// <summary>
        /// A method that gives the hosting system a chance to set edit-object-
        /// specific static parameters.  These parameters are typically read from 
        /// an intialization file and are only read once, during initialization.
        /// </summary>
        /// <param name="paramName">The the parameter's name.  The value of this 
        /// string is known to both the client and the edit host, the edit host 
        /// has a number of them, potentially.  The client uses the names to 
        /// identify one that needs to be set.</param>
        /// <param name="paramValue">The string conveying the value to be set.  
        /// This method will process the string to convert it to the appropriate
        /// type.</param>
        public virtual void SetParameter(string paramName, string paramValue)
        {
            throw new NotImplementedException("BaseUserEditHelper does not implement the SetParameter method");
        }

        public virtual void SetParameterDuringROXLoad(string paramName, string paramValue)
        {
            SetParameter(paramName, paramValue);
        }

    }
}
