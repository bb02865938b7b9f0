/*
 * Keeps a list of text overlays (PieceOfText2 entries) and mirrors them into a pooled
 * TransformCollection, one text transform per entry, each followed by a frame transform when
 * bounding boxes are shown. Callers work on the entry at mCurrIndex through typed named parameters
 * or SetParameter strings. Each setter changes that entry, sets mChanges and, while a collection
 * is checked out between BeginEdit and EndEdit, replaces that entry's transforms through
 * InsertTransform. Checkpoints deep-copy the entries so that EndEdit(false) and
 * RollbackToCheckpoint can restore them and rebuild the collection with SetupCollection. The state
 * is written as a ROX edit cycle whose ops replay through SetParameter, read back from a built
 * chain by LoadFromChain, and drawn into an ARGB bitmap by GenerateImageOfText.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

using Velneto.RetailPlatform.Imaging.Common;

using Brush = System.Drawing.Brush;

using PointF                    = System.Drawing.PointF;
using Orientation               = Velneto.RetailPlatform.Imaging.Common.Orientation;
using Roi                       = Velneto.RetailPlatform.Imaging.Common.Roi;
using TransformPool             = Velneto.RetailPlatform.Imaging.Transforms.TransformPool;
using Transform                 = Velneto.RetailPlatform.Imaging.Transforms.Transform;
using ITransform                = Velneto.RetailPlatform.Imaging.Transforms.ITransform;
using ITransformList            = Velneto.RetailPlatform.Imaging.Transforms.ITransformList;
using TransformCollection       = Velneto.RetailPlatform.Imaging.Transforms.TransformCollection;

using ConversionErrorType       = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType;
using ICheckConversionCancelation  = Velneto.RetailPlatform.ShoppingCart.Conversion.ICheckConversionCancellation;


namespace Velneto.RetailPlatform.Imaging.EditHelpers
{

    /// <summary>
    /// Serves more than one edit name: the tables filled in the static constructor map each name to
    /// its own collection, text and frame transform names, and any other name falls back to the
    /// TextContainerName entries. Most setters need an active edit cycle (AreModifying) and at
    /// least one entry, and they throw before touching any state when either is missing.
    /// </summary>
    [Serializable]
    [CLSCompliantAttribute(false)]
    public class TextContainerHelper : BaseUserEditHelper, Velneto.RetailPlatform.Imaging.ImageObjects.IImageEditHelper3, Velneto.RetailPlatform.Imaging.Common.IEditFormHelper2, Velneto.RetailPlatform.Imaging.ImageObjects.ISetParameter, ITextContainerHelper, ICheckpointDuringEditing, IEditFormHelperTextHelper
    {
        #region Construction

        /// <summary>
        /// Binds the helper to TextContainerName; Clone also builds its copy through this
        /// constructor before CloneBaseMembers runs.
        /// </summary>
        public TextContainerHelper()
            : this(Velneto.RetailPlatform.Imaging.Common.EditNames.TextContainerName)
        {
        }

        /// <summary>
        /// editName selects the entries in the static name tables; a name not listed there gets the
        /// TextContainerName collection and transform names.
        /// </summary>
        public TextContainerHelper(string editName)
            : base(editName)
        {
        }

        #endregion


        #region Parameters               

        #region Parameter names
        
        /// <summary>
        /// These are set once in the static constructor, and the Read/Write methods compare
        /// incoming names against them with ==. Most come from ParameterNames, while the image size
        /// and background fill names are literal strings set in this class.
        /// </summary>
        public static readonly string parmAddPOT;
        public static readonly string parmCaption;
        public static readonly string parmColors;
        public static readonly string parmCurrentColor;
        public static readonly string parmCurrentColorIndex;
        public static readonly string parmCurrentFont;
        public static readonly string parmCurrentFontIndex;
        public static readonly string parmCurrentLanguage;
        public static readonly string parmCurrPOTIndex;
        public static readonly string parmFonts;
        public static readonly string parmImageWidth;
        public static readonly string parmImageHeight;
        public static readonly string parmMaxColorIndex;
        public static readonly string parmMaxFontIndex;
        public static readonly string parmNumTextOps;
        public static readonly string parmRegionOfInterest;
        public static readonly string parmRemovePOT;
        public static readonly string parmReorientVal;
        public static readonly string parmShowBoundingBoxes;
        public static readonly string parmTextJustification;
        public static readonly string parmBgFillColor;
        public static readonly string parmBgFillOpacity;

        #endregion

        /// <summary>
        /// Builds a new array on every read. The third argument is true exactly for the color and
        /// font lists, the two Max indices and NumTextOps, which this class only reads and never
        /// writes; a fourth argument appears only on the color and font index entries.
        /// </summary>
        public override EditParameterDescription[] Parameters
        {
            get
            {
                return new EditParameterDescription[]
                {
                    new EditParameterDescription(parmAddPOT,            typeof(bool),           false),
                    new EditParameterDescription(parmCaption,           typeof(string),         false),
                    new EditParameterDescription(parmColors,            typeof(ColorArray),     true),
                    new EditParameterDescription(parmCurrentColor,      typeof(Color),          false),
                    new EditParameterDescription(parmCurrentColorIndex, typeof(int),            false, true),
                    new EditParameterDescription(parmCurrentFont,       typeof(string),         false),
                    new EditParameterDescription(parmCurrentFontIndex,  typeof(int),            false, true),
                    new EditParameterDescription(parmCurrentLanguage,   typeof(string),         false),
                    new EditParameterDescription(parmCurrPOTIndex,      typeof(int),            false),
                    new EditParameterDescription(parmFonts,             typeof(StringArray),    true),
                    new EditParameterDescription(parmImageHeight,       typeof(double),         false),
                    new EditParameterDescription(parmImageWidth,        typeof(double),         false),
                    new EditParameterDescription(parmMaxColorIndex,     typeof(int),            true),
                    new EditParameterDescription(parmMaxFontIndex,      typeof(int),            true),
                    new EditParameterDescription(parmNumTextOps,        typeof(int),            true),
                    new EditParameterDescription(parmRegionOfInterest,  typeof(Roi),            false),
                    new EditParameterDescription(parmRemovePOT,         typeof(bool),           false),
                    new EditParameterDescription(parmReorientVal,       typeof(Orientation),    false),
                    new EditParameterDescription(parmShowBoundingBoxes, typeof(bool),           false),
                    new EditParameterDescription(parmTextJustification, typeof(TextJustification), false),
                    new EditParameterDescription(parmBgFillColor,       typeof(Color),          false),
                    new EditParameterDescription(parmBgFillOpacity,     typeof(double),         false)
                };
            }
        }   //End Parameters property

        #endregion

        #region Static Constructor
        /// <summary>
        /// Runs once before the type is first used, so the parameter name fields and the three name
        /// tables exist before any instance property reads them. Each table gets two keys through
        /// Dictionary.Add, which would throw if the two edit names were equal.
        /// </summary>
        static TextContainerHelper()
        {	//Parameter Names

            parmAddPOT			    = ParameterNames.AddPOT;
		    parmCaption             = ParameterNames.Caption;
            parmColors			    = ParameterNames.Colors;
            parmCurrentColor	    = ParameterNames.CurrentColor;
            parmCurrentColorIndex   = ParameterNames.CurrentColorIndex;
            parmCurrentFont         = ParameterNames.CurrentFont;
            parmCurrentFontIndex    = ParameterNames.CurrentFontIndex;
            parmCurrentLanguage     = ParameterNames.CurrentLanguage;
            parmCurrPOTIndex        = ParameterNames.CurrPOTIndex;
            parmFonts			    = ParameterNames.Fonts;
            parmImageWidth          = "ImageWidth";
            parmImageHeight         = "ImageHeight";
            parmMaxColorIndex       = ParameterNames.MaxColorIndex;
            parmMaxFontIndex        = ParameterNames.MaxFontIndex;
            parmNumTextOps          = ParameterNames.NumTextOps;
            parmRegionOfInterest    = ParameterNames.RegionOfInterest;
            parmRemovePOT           = ParameterNames.RemovePOT;
            parmReorientVal         = ParameterNames.ReorientVal;
            parmShowBoundingBoxes   = ParameterNames.ShowBoundingBoxes;
            parmTextJustification   = ParameterNames.TextJustification;
            parmBgFillColor         = "BgFillColor";
            parmBgFillOpacity       = "BgFillOpacity";

            //Initialize the lookup dictionaries for the different helper types
            mCollectionNames    = new Dictionary<String, string>();
            mTextXformNames     = new Dictionary<String, string>();
            mTextBoxXformNames  = new Dictionary<String, string>();

            // CollectionName, TextXformName and TextBoxXformName look up mEditName in these tables
            // and fall back to the TextContainerName entry, so they never throw on an unlisted
            // name.
            mCollectionNames.Add(EditNames.TextContainerName, "TC_TextAnnotationCollection");
            mCollectionNames.Add(EditNames.PageNumberTextName, "PN_TextAnnotationCollection");

            mTextXformNames.Add(EditNames.TextContainerName, "TC_TextAnnotation");
            mTextXformNames.Add(EditNames.PageNumberTextName, "PN_TextAnnotation");

            mTextBoxXformNames.Add(EditNames.TextContainerName, "TC_TextBoundingBox");
            mTextBoxXformNames.Add(EditNames.PageNumberTextName, "PN_TextBoundingBox");

        }   //End static constructor
        #endregion


        #region Construction of internal collections

        // The design baseline supports more than one BaseUserEditHelper instance that
        // performs editing of text. The TextContainerHelper was originally only to edit
        // texts integrated with the print image, the PageNumberTextHelper is used to edit
        // texts on pages in photobooks. These two helpers are quite similar, but a few
        // adjustments have to be done to handle distinct collections and transforms.

        private string CollectionName
        {
            get
            {   //Return the collection name based on the object type
                // For example, a helper built with PageNumberTextName reads the PN_ collection
                // name, while one built with any name not in the table reads the TC_ name.
                if (mCollectionNames.ContainsKey(mEditName))
                    return (mCollectionNames[mEditName]);   //[TextContainerName=>TC_TextAnnotationCollection]    [PageNumberTextName=>PN_TextAnnotationCollection]
                else 
                    return (mCollectionNames[EditNames.TextContainerName]);
            }
        } //End CollectionName Property

        /// <summary>
        /// Wrapped in percent signs, this is also the label prefix GetTextAgg writes and
        /// LoadFromChain matches, so a chain only loads back into a helper with the same edit name
        /// mapping.
        /// </summary>
        private string TextXformName
        {
            get
            {   //Return the xform name based on the object type
                if (mTextXformNames.ContainsKey(mEditName))
                    return(mTextXformNames[mEditName]);     //TextContainerName=TC_TextAnnotation   PageNumberTextName=PN_TextAnnotation
                else
                    return(mTextXformNames[EditNames.TextContainerName]);
            }
        }   //End TextXformName property

        /// <summary>
        /// Pool key of the frame transform that InsertTransform checks out for each entry when
        /// bounding boxes are shown.
        /// </summary>
        private string TextBoxXformName
        {
            get
            {   //Get the text box xform name based on object type
                if (mTextBoxXformNames.ContainsKey(mEditName))
                    return(mTextBoxXformNames[mEditName]);   
                else
                    return(mTextBoxXformNames[EditNames.TextContainerName]);  //TextContainerName=TC_TextBoundingBox   PageNumberTextName=PN_TextBoundingBox
            }
        }   //End TextBoxXformName


        #region Static dictionaries for different collections based on helper type

        /// <summary>
        /// These tables are static, shared by every instance, and filled only by the static
        /// constructor.
        /// </summary>
        [NonSerialized]
        private static Dictionary<string, string> mCollectionNames;
        [NonSerialized]
        private static Dictionary<string, string> mTextXformNames;
        [NonSerialized]
        private static Dictionary<string, string> mTextBoxXformNames;

        #endregion

        #endregion

        #region Override of Initializer
        // These have been changed from the baseline to enable use of TextContainerHelper for text editing on
        // pages. (mixed with photo images).

        public override void Init(string editName, Velneto.RetailPlatform.Imaging.ImageObjects.IImageDataSupplier imageDataSupplier)
		{
            // base.Init runs first. mMaxCaptionLength defaults to 0, which the Caption setter
            // treats as no limit. The defaults object created here feeds the first entry added to
            // an empty list, every getter when there are no entries, and each entry LoadFromChain
            // rebuilds.
            base.Init(editName, imageDataSupplier);
            mMaxCaptionLength       = Config.Cfg.GetInt(TextCharacteristicData.ConfigPath, "MaxCaptionLength", 0);
            mDefaultTextCharacteristics = new TextCharacteristicData();

            // Only when both arguments are null is the helper marked as chained;
            // ConvertToROXObject then leaves out its closing Render op.
            if (editName == null && imageDataSupplier == null)
            {   //Used without edit name and image data supplier: treat as part of a chain
                mInChain = true;
            }

		}   // End Init methods
        #endregion

        #region Overrides of Edit Support methods
        
        //Overrides the Edit Support methods in the BaseUserEditHelper 
        #region BeginEdit, EndEdit, etc

        public override void BeginEdit(object transformList)
        {   // Get a "Checkpoint" for use when aborting the edit (restore the original)

            // Deep-copies the entries with changes recorded as false, so restoring it in
            // EndEdit(false) also resets mChanges. The Checkpoint constructor reads the list's
            // Count, so mPiecesOfText must not be null here.
            mBeginEditCheckpoint = new Checkpoint(mPiecesOfText,
                mCurrIndex, mLastImageWidth, mLastImageHeight, mShowBoundingBoxes, false);

            // Checks the collection out of the pool under CollectionName. It stays checked out,
            // and setters write through it, until EndEdit calls DiscardTransformReferences.
            GetTransformsForEditing((ITransformList)transformList);

            //base.BeginEdit must be called after the call to GetTransformsForEditing because 
            //CheckOutViews (called by base.BeginEdit) needs access to the transforms
            base.BeginEdit(transformList);
        }   // End BeginEdit

        public override void EndEdit(bool bCommit)
        {
            // base.EndEdit runs first, while mTextCollectionXform is still held, so the rebuild
            // below still has a collection to write into.
            base.EndEdit(bCommit);

            if (!bCommit)
            {   // Abort the edit by restoring our state from the checkpoint taken at BeginEdit

                // mChanges is saved before Restore overwrites it with the checkpoint's false. The
                // collection is rebuilt only when something had changed, because otherwise it
                // already matches the restored entries.
                bool saveChanges = mChanges;

                mBeginEditCheckpoint.Restore(out mPiecesOfText, out mCurrIndex, out mLastImageWidth, out mLastImageHeight, out mShowBoundingBoxes, out mChanges);


                if ((saveChanges) && (mTextCollectionXform != null))
                    SetupCollection(mTextCollectionXform);
            }

            // Cleared on both commit and abort, together with the checkpoint, so the next cycle
            // starts with no recorded changes and a fresh checkpoint from BeginEdit.
            mChanges = false;
            mBeginEditCheckpoint = null;        //Remove edit checkpoint
            DiscardTransformReferences();       //Release xforms
        }   //End EndEdit


        /// <summary>
        /// Errors from Release are swallowed and the field is cleared anyway, so calling this
        /// twice, or with nothing checked out, has no effect.
        /// </summary>
        public override void DiscardTransformReferences()
        {   //Release xforms checked out by GetTransformsForEditing()
            if (mTextCollectionXform != null)
            {
                try
                {mTextCollectionXform.Release(); }
                catch{;}
                mTextCollectionXform = null;
            }
        }   //End DiscardTransformReferences

        /// <summary>
        /// Get saved reference to Transform Collection, these are checked out from the pool and must be released
        /// </summary>
        /// <param name="transformList"></param>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            //Get saved references to Transforms for the xform list (these are checked out from pool and must be released/discarded)
            DiscardTransformReferences();

            // A null list leaves mTextCollectionXform null, so every setter then changes only the
            // entries and skips the transform work.
            if (transformList != null)
                mTextCollectionXform = (TransformCollection)transformList[CollectionName];  //NOTE:  Getter checks out from pool.
        }   //End GetTransformsForEditing

        /// <summary>
        /// Reports mChanges only inside an edit cycle; outside one it returns false whatever
        /// mChanges holds.
        /// </summary>
        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                    return false;

                return mChanges;
            }
        }   //End EditValuesChanged Property




        /// <summary>
        /// Builds an indented multi-line dump. The padding comes from a format width: indentCount 4
        /// builds "{0,4}", which pads an empty string to four spaces. Nested parts are indented 4
        /// more (base) and 8 more (entries and checkpoint).
        /// </summary>
        public override string GetSummary(int indentCount)
        {
            string spaces = "";
            
            if (indentCount > 0)
                spaces = String.Format("{0," + indentCount.ToString() + "}", "");

            StringBuilder sb = new StringBuilder();
            
            sb.Append(spaces); sb.Append("TextContainerHelper\n"); sb.Append(base.GetSummary(indentCount+4));
            spaces += "    ";

            sb.Append("\n");
            sb.Append(spaces); sb.Append("LastImageWidth = "); sb.Append(mLastImageWidth.ToString());
            sb.Append("\n");
            sb.Append(spaces); sb.Append("LastImageHeight = "); sb.Append(mLastImageHeight.ToString());
            sb.Append("\n");
            sb.Append(spaces); sb.Append("Text List = ");
            if (mPiecesOfText == null)
                sb.Append("null");
            else
            {
                sb.Append("\n"); sb.Append(spaces); sb.Append("{\n");
                foreach (PieceOfText2 pot in mPiecesOfText)
                {
                    sb.Append("\n");
                    sb.Append(pot.GetSummary(indentCount + 8));
                }
                sb.Append("\n"); sb.Append(spaces); sb.Append("}");
            }

            // Change flag, collection and checkpoint are written only inside an edit cycle.
            if (this.AreModifying)
            {
                sb.Append("\n");
                sb.Append(spaces); sb.Append("Changes = "); sb.Append(mChanges.ToString());
                sb.Append("\n");
                sb.Append(spaces); sb.Append("TransformCollection = "); 
                if (mTextCollectionXform != null)
                {
                    sb.Append("{...,Count="); sb.Append(mTextCollectionXform.Count.ToString()); sb.Append("}");
                }
                else
                    sb.Append("null");
                sb.Append("\n");
                sb.Append(spaces); sb.Append("BeginEdit Checkpoint = ");

                if (mBeginEditCheckpoint != null)
                {
                    sb.Append("\n"); sb.Append(spaces); sb.Append("{");
                    sb.Append("\n");
                    sb.Append(mBeginEditCheckpoint.GetSummary(indentCount + 8));
                    sb.Append("\n"); sb.Append(spaces); sb.Append("}");
                }
                else
                    sb.Append("null");
            }


            return (sb.ToString());
        }   //End GetSummary


        #region ICheckpointDuringEditing: the states of the pieces of text a screen keeps while it edits (e.g. the add text screen)

        /// <summary>
        /// Filled lazily through Checkpoints, so after deserialization leaves this NonSerialized
        /// field null, the property starts a new empty list.
        /// </summary>
        [NonSerialized]
        private List<Checkpoint> mCheckpoints;

        private List<Checkpoint> Checkpoints
        {
            get { return mCheckpoints ?? (mCheckpoints = new List<Checkpoint>()); }
        }

        public int NumberOfCheckpoints
        {
            get { return Checkpoints.Count; }
        }

        /// <summary>
        /// Deep-copies the entries and keeps the current mChanges, unlike the BeginEdit checkpoint,
        /// which records false. Checkpoints act as a stack with the newest at the end of the list.
        /// </summary>
        public void CreateCheckpoint()
        {
            Checkpoints.Add(new Checkpoint(mPiecesOfText, mCurrIndex, mLastImageWidth, mLastImageHeight, mShowBoundingBoxes, mChanges));
        }

        /// <summary>
        /// Drops one checkpoint without restoring it; List.RemoveAt throws
        /// ArgumentOutOfRangeException for an index outside the list.
        /// </summary>
        public void DeleteCheckpoint(int index)
        {
            Checkpoints.RemoveAt(index);
        }

        public void DeleteAllCheckpoints()
        {
            Checkpoints.Clear();
        }

        /// <summary>
        /// With no checkpoints this passes -1 and the list indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void RollbackToLastCheckpoint()
        {
            RollbackToCheckpoint(Checkpoints.Count - 1);
        }

        /// <summary>
        /// Example: with three checkpoints, index 1 removes entries 1 and 2 from the list and
        /// restores the state held by entry 1, leaving only entry 0 to roll back to later. Removing
        /// them matters because each Checkpoint can be restored only once.
        /// </summary>
        public void RollbackToCheckpoint(int index)
        {
            // the checkpoint and the later ones are used up
            Checkpoint checkpoint = Checkpoints[index];
            Checkpoints.RemoveRange(index, Checkpoints.Count - index);
            checkpoint.Restore(out mPiecesOfText, out mCurrIndex, out mLastImageWidth, out mLastImageHeight, out mShowBoundingBoxes, out mChanges);
            // mChanges is forced to true whatever the checkpoint held, so an EndEdit(false) after
            // a rollback still rebuilds the collection from the BeginEdit state.
            mChanges = true;
            if (mTextCollectionXform != null)
                SetupCollection(mTextCollectionXform);
        }

        #endregion

        // Internal helper class for temporary storage of edit state
		private class Checkpoint
		{
	        /// <summary>
	        /// Holds a private copy of the edit state. mRestored guards the single hand-over in
	        /// Restore, after which the object's fields are cleared.
	        /// </summary>
	        private bool mRestored;
			private List<PieceOfText2> mPiecesOfText;
			private int                mCurrIndex;
			private double             mLastImageWidth;
			private double             mLastImageHeight;
			private bool               mShowBoundingBoxes;
			private bool               mChanges;
			
			public Checkpoint(List<PieceOfText2> piecesOfText, int currIndex, double lastImageWidth, double lastImageHeight, bool showBoundingBoxes, bool changes)
			{
                mRestored          = false;
				// Each entry is copied through the PieceOfText2 copy constructor rather than
				// keeping the caller's list, so later edits to the live entries do not reach the
				// checkpoint.
				mPiecesOfText      = new List<PieceOfText2>(piecesOfText.Count);
                mCurrIndex         = currIndex;
				mLastImageWidth    = lastImageWidth;
				mLastImageHeight   = lastImageHeight;
				mShowBoundingBoxes = showBoundingBoxes;
                mChanges           = changes;
				
				foreach (PieceOfText2 pot in piecesOfText)
					mPiecesOfText.Add(new PieceOfText2(pot));
			}
			
			/// <summary>
			/// Hands its own list to the caller instead of copying it again, then clears its
			/// fields; that is why a second call throws, and why GetSummary shows the list as null
			/// afterwards.
			/// </summary>
			public void Restore(out List<PieceOfText2> piecesOfText, out int currIndex, out double lastImageWidth, out double lastImageHeight, out bool showBoundingBoxes, out bool changes)
			{
                if (this.mRestored)
                 throw new System.Exception("Cannot call Restore more than once against the same TextHelper.Checkpoint object");

				piecesOfText      = mPiecesOfText;
                currIndex         = mCurrIndex;
				lastImageWidth    = mLastImageWidth;
				lastImageHeight   = mLastImageHeight;
				showBoundingBoxes = mShowBoundingBoxes;
                changes           = mChanges;

				mPiecesOfText      = null;
				mCurrIndex         = -1;
				mLastImageWidth    = (double)0;
				mLastImageHeight   = (double)0;
				mShowBoundingBoxes = false;
                mChanges           = false;
                mRestored          = true;
			}   //End Restore

            /// <summary>
            /// Same layout as the outer GetSummary: spaces2 keeps the outer indentation for the
            /// closing brace while the fields are indented four more.
            /// </summary>
            public string GetSummary(int indentCount)
            {
                string spaces = "";
                
                if (indentCount > 0)
                    spaces = String.Format("{0," + indentCount.ToString() + "}", "");

                StringBuilder sb = new StringBuilder();
                sb.Append(spaces); sb.Append("Checkpoint\n"); sb.Append(spaces); sb.Append("{"); 
                string spaces2 = spaces; spaces += "    ";
                sb.Append("\n");
                sb.Append(spaces); sb.Append("Restored = "); sb.Append(mRestored.ToString());
                sb.Append("\n");
                sb.Append(spaces); sb.Append("Changes = "); sb.Append(mChanges.ToString());
                sb.Append("\n");
                sb.Append(spaces); sb.Append("LastImageWidth = "); sb.Append(mLastImageWidth.ToString());
                sb.Append("\n");
                sb.Append(spaces); sb.Append("LastImageHeight = "); sb.Append(mLastImageHeight.ToString());
                sb.Append("\n");
                sb.Append(spaces); sb.Append("ShowBoundingBoxes = "); sb.Append(mShowBoundingBoxes.ToString());
                sb.Append("\n");
                sb.Append(spaces); sb.Append("CurrIndex = "); sb.Append(mCurrIndex.ToString());
                sb.Append("\n");
                sb.Append(spaces); sb.Append("Pieces of Text = ");
                if (mPiecesOfText == null)
                    sb.Append("null");
                else
                {
                    sb.Append("\n"); sb.Append(spaces); sb.Append("{");
                    foreach (PieceOfText2 pot in mPiecesOfText)
                    {
                        sb.Append("\n");
                        sb.Append(pot.GetSummary(indentCount + 8));
                    }
                    sb.Append("\n"); sb.Append(spaces); sb.Append("}");
                }
                sb.Append("\n"); sb.Append(spaces2); sb.Append("}");


                return (sb.ToString());
            }   //End GetSummary

		}   //End sub class Checkpoint

       #endregion
        #endregion


        // Overrides of methods used to read/write edit supplier parameters
        #region Edit Parameter support methods
        // Will throw an exception if we are not modifying
        #region RetailPlatform edit capabilities
        #region  == Reading / Writing named parameters
        
        public override bool ReadNamedBoolParameter(string parmName)
        {
            // AddPOT and RemovePOT are action triggers, so they always read back false;
            // ShowBoundingBoxes is the only stored bool.
            if (parmName == parmAddPOT)
                return false;
            
            if (parmName == parmRemovePOT)
                return (false);

            if (parmName == parmShowBoundingBoxes)
                return (mShowBoundingBoxes);

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.ReadNamedBoolParameter", "parmName");
        }   //End Read bool

        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            // Writing true adds an entry and writing false does nothing. The add and remove
            // actions both throw outside an edit cycle.
            if (parmName == parmAddPOT)  //XN180
            {
                if (parmValue == true)
                    AddPOT();

                return;
            }

            if (parmName == parmRemovePOT)
            {
                if (parmValue == true)
                    RemovePOT();

                return;
            }

            if (parmName == parmShowBoundingBoxes)
            {
                // The flag changes the collection layout from one slot per entry to a text slot
                // followed by a frame slot, so the whole collection is rebuilt, even when the
                // value did not change.
                mShowBoundingBoxes = parmValue;
                if (mTextCollectionXform != null)
                    SetupCollection(mTextCollectionXform);

                return;
            }

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.WriteNamedBoolParameter", "parmName");
        }


        /// <summary>
        /// The image size names are defined in this class rather than in ParameterNames. Opacity
        /// reads the current entry, or the default when there are no entries.
        /// </summary>
        public override double ReadNamedDoubleParameter(string parmName)
        {
            if (parmName == parmImageWidth)
                return (ImageWidth);

            if (parmName == parmImageHeight)
                return (ImageHeight);

            if (parmName == parmBgFillOpacity)
                return (BgFillOpacity);

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.ReadNamedDoubleParameter", "parmName");
        }

        public override void WriteNamedDoubleParameter(string parmName, double parmValue)
        {
            // The ImageWidth and ImageHeight setters reject zero and negative values, which
            // CalculateWidth, CalculateHeight and the Orientation setter divide by.
            if (parmName == parmImageWidth)  //XN180
            {
                ImageWidth = parmValue;
                return;
            }

            if (parmName == parmImageHeight)  //XN180
            {
                ImageHeight = parmValue;
                return;
            }

            if (parmName == parmBgFillOpacity)
            {
                BgFillOpacity = parmValue;
                return;
            }

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.WriteNamedDoubleParameter", "parmName");
        }   //End Write double parameter


        /// <summary>
        /// NumTextOps reports Count. The Max indices are one less than the current entry's color or
        /// font count, or the defaults' count when there are no entries, so they are -1 when that
        /// count is 0.
        /// </summary>
        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == parmCurrPOTIndex)
                return (CurrPOTIndex);

            if (parmName == parmNumTextOps)
                return (Count);

            if (parmName == parmCurrentColorIndex)
                return (TextColorIndex);

            if (parmName == parmCurrentFontIndex)
                return (FontNameIndex);

            if (parmName == parmMaxColorIndex)
                return (MaxTextColorIndex);

            if (parmName == parmMaxFontIndex)
                return (MaxFontNameIndex);

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.ReadNamedIntParameter", "parmName");
        }   //End Read Int Param

        /// <summary>
        /// Only the three stored indices can be written; the Max and NumTextOps names fall through
        /// to the exception.
        /// </summary>
        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (parmName == parmCurrPOTIndex)
            {
                CurrPOTIndex = parmValue;
                return;
            }

            if (parmName == parmCurrentColorIndex)
            {
                TextColorIndex = parmValue;
                return;
            }

            if (parmName == parmCurrentFontIndex)
            {
                FontNameIndex = parmValue;
                return;
            }


            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.WriteNamedIntParameter", "parmName");
        }   //End write int param


        /// <summary>
        /// Each of these falls back to the defaults or null when there are no entries, through the
        /// properties they read.
        /// </summary>
        public override string ReadNamedStringParameter(string parmName)
        {
            if (parmName == parmCaption)
                return (Caption);

            if (parmName == parmCurrentFont)
                return (FontName);

            if (parmName == parmCurrentLanguage)
                return (CurrentLanguage);

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.ReadNamedStringParameter", "parmName");
        }   //End Read String

        /// <summary>
        /// CurrentLanguage can be written with no entries, then updating only the defaults, whereas
        /// Caption and CurrentFont throw unless an entry exists.
        /// </summary>
        public override void WriteNamedStringParameter(string parmName, string parmValue)
        {
            if (parmName == parmCaption)
            {
                Caption = parmValue;
                return;
            }

            if (parmName == parmCurrentFont)
            {
                FontName = parmValue;
                return;
            }

            if (parmName == parmCurrentLanguage)
            {
                CurrentLanguage = parmValue;
                return;
            }


            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.WriteNamedStringParameter", "parmName");
        }   //End write String

        /// <summary>
        /// The getter returns a copy of the current region, or a new full-image Roi(0, 0, 1, 1)
        /// when there is no entry or no region.
        /// </summary>
        public override Roi ReadNamedRoiParameter(string parmName)
        {
            if (parmName == parmRegionOfInterest)
                return(RegionOfInterest);

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.ReadNamedRoiParameter", "parmName");
        } //End ReadNamedRoiParameter

        public override void WriteNamedRoiParameter(string parmName, Roi parmValue)
        {
            if (parmName == parmRegionOfInterest)
            { RegionOfInterest = parmValue; return; }

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.WriteNamedRoiParameter", "parmName");
        }  //End WriteNamedRoiParameter


        /// <summary>
        /// Reading maps the current entry's angle to the nearest quarter turn, so a stored angle of
        /// 100 reads as Rotated90CW.
        /// </summary>
        public override Orientation ReadNamedOrientationParameter(string parmName)
        {
            if (parmName == parmReorientVal)
                return (Orientation);

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.ReadNamedOrientationParameter", "parmName");
        }   //End read Orientation

        public override void WriteNamedOrientationParameter(string parmName, Orientation parmValue)
        {
            if (parmName == parmReorientVal)
            { Orientation = parmValue; return; }

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.WriteNamedOrientationParameter", "parmName");
        }  //End write orientation


        /// <summary>
        /// Both colors come from the current entry, or from the defaults when the list is empty.
        /// </summary>
        public override Color ReadNamedColorParameter(string parmName)
        {
            if (parmName == parmCurrentColor)
                return (TextColor);

            if (parmName == parmBgFillColor)
                return (BgFillColor);

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.ReadNamedColorParameter", "parmName");
        }  //End Read Colors

        public override void WriteNamedColorParameter(string parmName, Color parmValue)
        {
            if (parmName == parmCurrentColor)
            { TextColor = parmValue; return; }

            if (parmName == parmBgFillColor)
            { BgFillColor = parmValue; return; }

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.WriteNamedColorParameter", "parmName");
        }   //End write colors


        /// <summary>
        /// Colors and fonts come from the current entry's own defaults rather than the helper's,
        /// and those can differ because each entry copies the defaults of the entry current when it
        /// was added. Justification is wrapped in a new TextJustification on each read.
        /// </summary>
        public override IEditParameter ReadNamedEditParameter(string parmName)
        {
            if (parmName == parmColors)
            {
                if (Count == 0)
                    return (mDefaultTextCharacteristics.Colors);

                return (CurrPieceOfText.mDefaults.Colors);
            }

            if (parmName == parmFonts)
            {
                if (Count == 0)
                    return (mDefaultTextCharacteristics.FontNames);

                return (CurrPieceOfText.mDefaults.FontNames);
            }

            if (parmName == parmTextJustification)
                return (new TextJustification(Justification));

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.ReadNamedEditParameter", "parmName");
        }   //End Read edit parameter

        /// <summary>
        /// A parameter of any other type makes the cast throw before the setter runs.
        /// </summary>
        public override void WriteNamedEditParameter(string parmName, IEditParameter parmValue)
        {
            if (parmName == parmTextJustification)
            { Justification = ((TextJustification)parmValue).Value; return; }

            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.WriteNamedEditParameter", "parmName");
        }   //End write edit parameter
        #endregion
        #region == Incrementing
        /// <summary>
        /// Steps up by one only while below the maximum, so it stops at the top instead of
        /// wrapping, and the write goes through WriteNamedIntParameter with all its checks. With
        /// Count 3 and mCurrIndex 2, maxValue is 2 and nothing happens. With no entries the entry
        /// index is -1 against a maximum of -1, so nothing happens either.
        /// </summary>
        public override void IncrementParameter(string parmName)
        {
            int maxValue   = 0;
            int currValue = 0;

            if (parmName == parmCurrentColorIndex)
            {
                maxValue = MaxTextColorIndex;
                currValue = TextColorIndex;
            }
            else if (parmName == parmCurrentFontIndex)
            {
                maxValue = MaxFontNameIndex;
                currValue = FontNameIndex;
            }
            else if (parmName == parmCurrPOTIndex)
            {
                maxValue = Count - 1;
                currValue = mCurrIndex;
            }
            else
                throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.IncrementParameter", "parmName");

            if (currValue < maxValue)
                WriteNamedIntParameter(parmName, currValue+ 1);
        }  //End IncrementParameter

        /// <summary>
        /// Stops at zero instead of going negative. There is no upper check because currValue comes
        /// from the stored index; with mCurrIndex at -1 nothing is written.
        /// </summary>
        public override void DecrementParameter(string parmName)
        {
            int currValue = 0;

            if (parmName == parmCurrentColorIndex)
                currValue = TextColorIndex;
            else if (parmName == parmCurrentFontIndex)
                currValue = FontNameIndex;
            else if (parmName == parmCurrPOTIndex)
                currValue = mCurrIndex;
            else
                throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to TextContainerHelper.DecrementParameter", "parmName");

            if (currValue > 0)
                WriteNamedIntParameter(parmName, currValue - 1);
        }   //End DecrementParameter
        #endregion

        #endregion
        #endregion

        #region Transform setup

        /// <summary>
        /// Contributes only the collection name, and nothing at all when editExclusions lists this
        /// helper's Name.
        /// </summary>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, Name))
                return;

            xformList.Add(CollectionName);
        }   //End IdentifyTransforms

        /// <summary>
        /// Seeds mLastImageWidth and mLastImageHeight from the size the collection's underlying
        /// transform reports for index 0, then rebuilds the collection from the entries. The
        /// collection is released in finally, because the list getter checks it out.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, Name))
                return;

            TransformCollection collection = null;
            try
            {
                collection = (TransformCollection)xformList[CollectionName];
                IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = collection.Xform as IMXRESSELECTOPERATIONCTRLLib.IImxTransform;

                try
                {
                    // Both values are read before either field is assigned, so a failure in either
                    // call keeps the previous pair, 1.0 by 1.0 on a new helper.
                    double width  = xform.GetWidth(0);
                    double height = xform.GetHeight(0);
                    mLastImageWidth  = width;
                    mLastImageHeight = height;
                }
                catch { }

                SetupCollection(collection);
            }
            finally
            {
                if (collection != null)
                {
                    collection.Release();
                    collection = null;
                }
            }
        }   //End InitTransforms

        /// <summary>
        /// Entries and defaults are deep-copied through copy constructors. mChanges,
        /// mMaxCaptionLength, the checkpoints and the checked-out collection are left at their
        /// starting values in the clone.
        /// </summary>
        public override object Clone()
        {
            TextContainerHelper clone = new TextContainerHelper();
            CloneBaseMembers(clone);

            clone.mPiecesOfText = new List<PieceOfText2>(Count);
            foreach (PieceOfText2 pot in mPiecesOfText)
                clone.mPiecesOfText.Add(new PieceOfText2(pot));

            clone.mCurrIndex                    = mCurrIndex;
            clone.mDefaultTextCharacteristics   = new TextCharacteristicData(mDefaultTextCharacteristics);
            clone.mShowBoundingBoxes            = mShowBoundingBoxes;
            clone.mLastImageWidth               = mLastImageWidth;
            clone.mLastImageHeight              = mLastImageHeight;

            return (clone);
        }   //End Clone

        #endregion

        #region Support Members
        // We have moved the edit-related members from the editor to the edit helper.
        private bool                    mShowBoundingBoxes;     //Whether bounding boxes are shown while editing
        /// <summary>
        /// Zero or below means captions are stored without truncation.
        /// </summary>
        private int                     mMaxCaptionLength;      //Configured maximum
        /// <summary>
        /// Set by every change made inside an edit cycle. EndEdit(false) uses it to decide whether
        /// the collection must be rebuilt after restoring.
        /// </summary>
        private bool                    mChanges;               //Changes have been made to text (to conditionally discard when aborting)

        /// <summary>
        /// Created in Init. It is the template for an entry added to an empty list, the source of
        /// every getter's value when there are no entries, and the base of each entry LoadFromChain
        /// rebuilds.
        /// </summary>
        private TextCharacteristicData  mDefaultTextCharacteristics;
        /// <summary>
        /// Non-null only between GetTransformsForEditing and DiscardTransformReferences. Every
        /// setter tests it, so edits made without a checked-out collection change only
        /// mPiecesOfText.
        /// </summary>
        [NonSerialized]
        private TransformCollection mTextCollectionXform;       //Gets saved ref only during edit cycle
        [NonSerialized]
        private Checkpoint mBeginEditCheckpoint;                //State taken at begin edit


        #endregion

        #region Internal Properties    
        /// <summary>
        /// Kept in chain order: entry i maps to collection index i, or 2*i when frames are shown,
        /// as POTIndex2AggIndex computes.
        /// </summary>
        private List<PieceOfText2>  mPiecesOfText   = new List<PieceOfText2>();
        /// <summary>
        /// CurrPieceOfText indexes the list with this value directly, so it has to be a valid index
        /// whenever Count is above zero.
        /// </summary>
        private int                 mCurrIndex      = -1;           // -1 represents the case where there are no Pieces Of Text
        
        /// <summary>
        /// Only the ratio of width to height matters to the geometry here; LoadFromChain sets the
        /// height to 1.0 and the width to the stored ratio.
        /// </summary>
        private double              mLastImageWidth     = 1.0;      //Needed by CalculateHeight / Width and in GetTextAgg()
        private double              mLastImageHeight    = 1.0;

        //The caption's size, a fraction of the picture's longer side; 0 fits it to its region
        protected virtual double TextSize
        {
            // GetTextAgg sends this value to the text transform through SetTrampData only when
            // useROI is true; the mask render in GenerateImageOfText passes 0.0 regardless.
            // Subclasses may override it.
            get { return (0.0); }
        }

        /// <summary>
        /// Returns null for an empty list; otherwise it indexes the list with mCurrIndex.
        /// </summary>
        private PieceOfText2 CurrPieceOfText
        {
            get
            {
                if (Count == 0)
                    return (null);

                return (mPiecesOfText[mCurrIndex]);
            }
        }   //End CurrPieceOfText property

        #endregion

        #region Constants
        
        //Frame colors of the bounding boxes (selected / unselected piece of text)
        private static readonly double  SelectedBoundingBoxRed = (double)192;
        private static readonly double  SelectedBoundingBoxGrn = (double)0;
        private static readonly double  SelectedBoundingBoxBlu = (double)0;

        /// <summary>
        /// InsertTransform and UpdateBoundingBoxColor copy these into the frame transform's top
        /// color channels, choosing the selected triple for the current entry and the unselected
        /// one for all others.
        /// </summary>
        private static readonly double  UnselectedBoundingBoxRed = (double)0;
        private static readonly double  UnselectedBoundingBoxGrn = (double)0;
        private static readonly double  UnselectedBoundingBoxBlu = (double)192;

        #endregion

        #region SetParameter
        /// <summary>
        /// Parses string values and routes them to the typed write methods, which is how the ops
        /// written by ConvertToROXObject replay. An unknown name throws a plain Exception, unlike
        /// the ArgumentException of the typed methods, and malformed values throw from the Parse
        /// call that reads them.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmAddPOT)
            { WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue)); return; }

            // CaptionLine is not a declared parameter: each call appends one line to the current
            // caption after a newline, so the per-line ops of a multi-line caption rebuild it.
            // Example: ops "A" then "B" on a null caption give "A\nB".
            if ("CaptionLine" == paramName)
            {
                string s = Caption;

                if (s == null)
                { WriteNamedStringParameter(parmCaption, paramValue); return; }

                WriteNamedStringParameter(parmCaption, s + "\n" + paramValue);
                return;
            }

            if (paramName == parmCaption)
            { WriteNamedStringParameter(paramName, paramValue); return; }

            if (paramName == parmCurrentColor)
            { WriteNamedColorParameter(paramName, TextHelper.ColorFromString(paramValue)); return; }

            if (paramName == parmCurrentColorIndex)
            { WriteNamedIntParameter(paramName, Int32.Parse(paramValue)); return; }

            if (paramName == parmCurrentFont)
            { WriteNamedStringParameter(paramName, paramValue); return; }

            if (paramName == parmCurrentFontIndex)
            { WriteNamedIntParameter(paramName, Int32.Parse(paramValue)); return; }

            if (paramName == parmCurrPOTIndex)
            { WriteNamedIntParameter(paramName, Int32.Parse(paramValue)); return; }

            if (paramName == parmRegionOfInterest)
            { WriteNamedRoiParameter(paramName, Roi.Parse(paramValue)); return; }

            if (paramName == parmRemovePOT)
            { WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue)); return; }

            if (paramName == parmReorientVal)
            { WriteNamedOrientationParameter(paramName, (Orientation)Enum.Parse(typeof(Orientation), paramValue)); return; }

            if (paramName == parmTextJustification)
            { WriteNamedEditParameter(paramName, new TextJustification(paramValue)); return; }
            
            if (paramName == parmImageWidth)
            { WriteNamedDoubleParameter(paramName, Double.Parse(paramValue)); return; }

            if (paramName == parmImageHeight)
            { WriteNamedDoubleParameter(paramName, Double.Parse(paramValue)); return; }

            if (paramName == parmCurrentLanguage)
            { WriteNamedStringParameter(paramName, paramValue); return; }

            if (paramName == parmShowBoundingBoxes)
            { WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue)); return; }

            if (paramName == parmBgFillColor)
            { WriteNamedColorParameter(paramName, TextHelper.ColorFromString(paramValue)); return; }

            if (paramName == parmBgFillOpacity)
            { WriteNamedDoubleParameter(paramName, Double.Parse(paramValue)); return; }

            throw new System.Exception("Unrecognized param name \"" + paramName + "\" passed to TextContainerHelper.SetParameter");
        }   //End SetParameter
        #endregion

        #region ROX Methods
        #region ConvertToROXObject()
        /// <summary>
        /// Writes ops in the order SetParameter must replay them: the image size first, because the
        /// Orientation setter needs it, then for each entry an AddPOT followed by that entry's
        /// attributes, which apply to the newly added current entry. err is set to NoError and not
        /// changed afterwards.
        /// </summary>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancelation check, out ConversionErrorType err)
        {   //Write the edit state as a list of edit ops that can be replayed through SetParameter
            err = ConversionErrorType.NoError;

            ROX.EditCycle editCycle = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(editCycle);
            editCycle.Commit        = true;
            editCycle.Renderable    = false;
            editCycle.Name          = new string[1];
            editCycle.Name[0]       = Name;

            List<ROX.EditOp> ops = new List<ROX.EditOp>();

            // Image size is written every time, even when it is still the 1.0 starting value.
            ops.Add(NewEditOp(parmImageWidth, mLastImageWidth.ToString()));
            ops.Add(NewEditOp(parmImageHeight, mLastImageHeight.ToString()));

            // A false flag writes no op.
            if (mShowBoundingBoxes)
                ops.Add(NewEditOp(parmShowBoundingBoxes, mShowBoundingBoxes.ToString()));

            string lastLanguage = null;
            for (int potIndex = 0; potIndex < Count; potIndex++)
            {
                PieceOfText2 pot = mPiecesOfText[potIndex];

                ops.Add(NewEditOp(parmAddPOT, "true"));

                //Only write the language when it changes
                string language = pot.mDefaults.CurrentLanguage;
                // lastLanguage carries across entries, so a run of entries with the same language
                // emits one CurrentLanguage op. On replay, each new entry copies the defaults of
                // the entry before it, which carries the language forward. Example: languages A,
                // A, B write ops at the first and third entries.
                if (language != null)
                {
                    if (lastLanguage == null || lastLanguage != language)
                    {
                        lastLanguage = language;
                        ops.Add(NewEditOp(parmCurrentLanguage, lastLanguage));
                    }
                }

                // A null caption writes no op, leaving the replayed entry's caption as AddPOT
                // created it.
                string caption = GetCaption(pot);
                if (caption != null)
                {
                    // Split keeps empty pieces, so a caption ending in a newline writes a final
                    // empty CaptionLine op, and the appending on replay restores the trailing
                    // newline.
                    if (caption.IndexOf('\n') >= 0)
                    {   //Multi-line captions are written one line at a time
                        string[] lines = caption.Split(new char[] { '\n' });
                        foreach (string line in lines)
                            ops.Add(NewEditOp("CaptionLine", line));
                    }
                    else
                        ops.Add(NewEditOp(parmCaption, caption));
                }

                // Rotation is written as the nearest Orientation, so a stored angle of 100 replays
                // as exactly 90. It comes before the region, so the region swap done by the
                // Orientation setter on replay is then overwritten by the saved region.
                ops.Add(NewEditOp(parmReorientVal, Angle2Orientation(pot.mRotationAngle).ToString()));

                Roi roi = pot.mROI;
                if (roi != null)
                    ops.Add(NewEditOp(parmRegionOfInterest, roi.ToString()));

                // The color and font are written by value, not as indices; ColorToString leaves
                // out alpha.
                ops.Add(NewEditOp(parmCurrentColor, ColorToString(pot.TextColor)));
                ops.Add(NewEditOp(parmCurrentFont, pot.FontName));
                ops.Add(NewEditOp(parmTextJustification, pot.mTextJustification.ToString()));
                ops.Add(NewEditOp(parmBgFillColor, ColorToString(pot.BgFillColor)));
                ops.Add(NewEditOp(parmBgFillOpacity, pot.BgFillOpacity.ToString()));
            }

            // The Render op is appended only when the helper is not part of a chain.
            if (!InChain)
            {
                ROX.EditOp renderOp = new ROX.EditOp();
                renderOp.Type = ROX.EditOpType.Render;
                ops.Add(renderOp);
            }

            editCycle.Op = ops.ToArray();
            return (editCycle);
        }   //End ConvertToROXObject

        /// <summary>
        /// Builds one named op; the render op above is built separately because it carries a type
        /// instead of a name and value.
        /// </summary>
        private static ROX.EditOp NewEditOp(string name, string value)
        {
            ROX.EditOp op = new ROX.EditOp();
            op.Name  = name;
            op.Value = value;
            return (op);
        }   //End NewEditOp

        /// <summary>
        /// Writes the form "{R, G, B}", for example "{255, 128, 0}", which SetParameter passes to
        /// TextHelper.ColorFromString on replay.
        /// </summary>
        private static string ColorToString(Color color)
        {
            return ("{" + color.R.ToString() + ", " + color.G.ToString() + ", " + color.B.ToString() + "}");
        }   //End ColorToString
        #endregion

        #region LoadFromChain()
        /// <summary>
        /// Rebuilds mPiecesOfText from a built chain by finding the collection's exit label and
        /// walking upstream to its entrance, turning each text transform met on the way into an
        /// entry. Frame transforms and other labels in between are skipped. Returns false when the
        /// exit is missing or no text was found, throws when the walk runs out before the entrance,
        /// and otherwise selects entry 0.
        /// </summary>
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, Velneto.RetailPlatform.Imaging.ImageObjects.IImageSource src, object order, object busObj, object editOpsOnImageCollection)
        {   //Load the Edit state from an Edit Chain (Hooked up to transforms that already exist)
            string transformLabel;                          //Label of each transform read from chain
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform transform = FindTransform(imageChainHolder, CollectionName + "_EXIT");
            
            if (transform == null)
                return(false);
            // Existing entries are dropped before the walk, so a false return after this point
            // leaves the list empty.
            if (Count > 0)
                mPiecesOfText.Clear();

            string entranceLabel = (CollectionName + "_ENTRANCE");


            //Walk through chain - extracting Pieces of Text.  I.E. Reconstruct mPiecesOfText from chain
            transform = GetUpstreamTransform(transform, imageChainHolder, out transformLabel);

            //Each Text object is committed as an independent Transform labelled "%<text xform name>%<language>"
            // - Walk through chain backwards until the entrance of the collection

            string textXformPrefix = "%" + TextXformName + "%";   //TC_TextAnnotation or PN_TextAnnotation
            // Only the first text transform met, the one nearest the exit, sets the image size.
            bool getImageWidthAndHeight = true;  //Load size only once
            
            // A null label means the walk left the chain without meeting the entrance; the loop
            // ends and the check below throws.
            while (transformLabel != null && transformLabel != entranceLabel)
            {   //Recreate PieceOfText objects as we go
                if (transformLabel.StartsWith(textXformPrefix))
                {   //Found one of our text transforms - Rebuild each piece of text one at a time (going backwards to match mPiecesOfText ordering)
                    IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg textAgg = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg)transform;
                    
                    //We don't know the width and height of the image yet.
                    if (getImageWidthAndHeight)
                    {   getImageWidthAndHeight = false;
                        GetImageWidthAndHeight(textAgg);
                    }   //End width and height

                    //Extract language
                    string language         = transformLabel.Substring(textXformPrefix.Length);
                    PieceOfText2 pieceOfText = CreatePieceOfTextFromTextAgg(textAgg, language);    //Capture the state of the xform into a new PIECE of text
                    // The walk runs from exit toward entrance, so inserting at the front restores
                    // forward order. Example: chain order T0, T1, T2 is met as T2, T1, T0 and ends
                    // as [T0, T1, T2].
                    mPiecesOfText.Insert(0, pieceOfText);                                           //Iterating backwards, so insert at the front
                }

                //Set pointer to the next Upstream transform
                transform = GetUpstreamTransform(transform, imageChainHolder, out transformLabel);
            }   //End while := Walking through chain


            // Reached only when the exit label was found but the walk reached the start of the
            // chain without finding the entrance label.
            if (transformLabel == null)
                throw new System.Exception("TextContainerHelper.LoadFromChain found transform with label " + CollectionName + "_EXIT, but not " + entranceLabel);

            if (Count < 1)
                return(false);


            // The first entry becomes current, unlike AddPOT, which selects the newest.
            mCurrIndex = 0;
            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
        

            return(true);
        }   //End LoadFromChain
        
        private void GetImageWidthAndHeight(IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg agg)
        {   //Subroutine of LoadFromChain - Derives the image proportions from the reference aspect ratio of the Text Agg
            // The chain keeps only the ratio, so height is fixed at 1.0 and width set to the
            // ratio; a ratio of 1.5 gives width 1.5 and height 1.0. This mirrors GetTextAgg, which
            // stores width over height as ReferenceAspectRatio when placing text in its region.
            double aspectRatio = ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposedPosition)agg).ReferenceAspectRatio;
            this.mLastImageWidth = aspectRatio;
            this.mLastImageHeight = 1.0;
        }   //End GetImageWidthAndHeight

        private PieceOfText2 CreatePieceOfTextFromTextAgg(IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg agg, string language)
        {   //Subroutine of LoadFromChain - Takes a bunch of params from the agg and sets up a piece of text
            // Starts from the helper defaults, not from any earlier entry's defaults, and takes
            // the language from the transform label. The font and color indices are left as the
            // PieceOfText2 constructor sets them.
            PieceOfText2 pot = new PieceOfText2(this.mDefaultTextCharacteristics);                      //Get a default pot
            
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite compose = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite)agg;
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation      rot = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation)agg;
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg4 textAgg = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg4)agg;
            
            //Extract pullable attributes from the text agg param
            double red = agg.Red;
            double grn = agg.Green;
            double blu = agg.Blue;
            
            SetCaption(pot, agg.Caption);
            pot.mDefaults.SetCurrentLanguage(language);
            pot.TextColor = Color.FromArgb((int)red, (int)grn, (int)blu);
            pot.FontName = agg.FontName;
            // The angle is stored as read, not rounded to a quarter turn.
            pot.mRotationAngle = rot.RotationAngle;
            pot.mTextJustification = new TextJustification((int)textAgg.Justification);
            pot.BgFillColor = Color.FromArgb((int)textAgg.BgFillRed, (int)textAgg.BgFillGreen, (int)textAgg.BgFillBlue);
            pot.BgFillOpacity = textAgg.BgFillOpacity;
            
            double width  = compose.ComposedWidth;
            double height = compose.ComposedHeight;

            double xLoc = compose.XLocation;
            double yLoc = compose.YLocation;

            double roiWidth = width;
            double roiHeight = height;

            // GetTextAgg stored quarter-turned text with width and height swapped through the
            // pixel ratio, and this applies the inverse. Example: W 1.5, H 1, composed width 0.2
            // and height 0.6 give roiWidth 0.6*1/1.5 = 0.4 and roiHeight 0.2*1.5/1 = 0.3. Only
            // angles of exactly 90 or 270 are converted.
            if (( pot.mRotationAngle == 90.0) || ( pot.mRotationAngle == 270.0))
            {   //Rotated text: convert the composed size back to the unrotated region of interest
                roiWidth = (height * mLastImageHeight) / mLastImageWidth;
                roiHeight = (width * mLastImageWidth) / mLastImageHeight;
            }

            pot.mROI = new Roi(xLoc, yLoc, roiWidth, roiHeight);
            
            return (pot);
        }   //End CreatePieceOfTextFromTextAgg()
        #endregion

        #endregion


        #region Internal Properties

        /// <summary>
        /// Needs no edit cycle, so a standalone caller can set the size before editing; a change is
        /// recorded only inside a cycle.
        /// </summary>
        public double ImageWidth
        {
            get { return (mLastImageWidth); }
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("ImageWidth", "ImageWidth " + value.ToString() + " passed to TextContainerHelper must be greater than zero");
                mLastImageWidth = value;

                if (AreModifying)
                    mChanges = true;
            }
        }   //End ImageWidth property

        public double ImageHeight
        {
            get { return (mLastImageHeight); }
            set 
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("ImageHeight", "ImageHeight " + value.ToString() + " passed to TextContainerHelper must be greater than zero");
                mLastImageHeight = value;

                if (AreModifying)
                    mChanges = true;
            }
        }   //End ImageHeight property


        // Operates on the CURRENT piece of text (CurrPOTIndex), only
        public string CurrentLanguage
        {
            get
            {
                if (Count == 0)
                    return (mDefaultTextCharacteristics.CurrentLanguage);

                return (CurrPieceOfText.mDefaults.CurrentLanguage);
            }   //End getter


            // Works on an empty list too, updating only the defaults, so the next entry added
            // picks up the language. With an entry present, the entry's defaults change, its font
            // index is reset to 0 when it no longer fits, and its transform is replaced so the new
            // label and font list take effect.
            set
            {
                if (!AreModifying)
                    throw new System.Exception("TextContainer.CurrentLanguage can only be set while in an edit cycle.");

                mChanges = true;

                if (Count != 0)
                {
                    PieceOfText2 pot = CurrPieceOfText;
                    pot.mDefaults.SetCurrentLanguage(value);
                    // Example: font index 5 under a language with 3 fonts becomes 0.
                    if (pot.mFontIndex >= pot.mDefaults.NumberOfFonts) 
                        pot.mFontIndex = 0;

                    if (mTextCollectionXform != null)
                        InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), pot);
                }

                // The helper defaults follow the latest language as well, so entries later added
                // to an empty list use it.
                mDefaultTextCharacteristics.SetCurrentLanguage(value);
            }   //End Setter

        } // end property CurrentLanguage
        #endregion


        #region ITextContainerHelper Members
        /// <summary>
        /// Page-number helpers never count; any other helper counts once at least one entry has a
        /// non-empty caption.
        /// </summary>
        public override bool LoggableModification
        {
            get
            {
                if (mEditName == EditNames.PageNumberTextName)
                    return false;

                foreach (PieceOfText2 pt in mPiecesOfText)
                {
                    string text = GetCaption(pt);
                    if ((text != null) && (text.Length > 0))
                        return true;
                }

                return false;
            }
        }   //End LoggableModification


        public int Count
        {
            get
            {
                return mPiecesOfText.Count;
            }
        }

        /// <summary>
        /// The captions of all the pieces of text.
        /// </summary>
        public List<string> Captions
        {
            // A new list on each read, in entry order; entries without a caption add null.
            get
            {
                List<string> captions = new List<string>();
                if (mPiecesOfText != null)
                {
                    foreach (PieceOfText2 pot in mPiecesOfText)
                        captions.Add(GetCaption(pot));
                }
                return captions;
            }
        }

        /// <summary>
        /// Out-of-range values throw, so every set throws on an empty list; setting the same value
        /// returns early and records no change. With frames shown, only the old and new frames are
        /// recolored instead of rebuilding the collection.
        /// </summary>
        public int CurrPOTIndex
        {
            get
            {
                return mCurrIndex;
            }
            set
            {
                if (value < 0 || value >= Count)
                    throw new ArgumentOutOfRangeException("CurrPOTIndex", "Invalid value " + value.ToString() + " for CurrPOTIndex of TextContainerHelper with " + Count.ToString() + " pieces of text");

                if (mCurrIndex == value)
                    return;

                int prevIndex = mCurrIndex;
                mCurrIndex = value;

                if (AreModifying)
                {
                    mChanges = true;

                    if (mShowBoundingBoxes && mTextCollectionXform != null)
                    {
                        UpdateBoundingBoxColor(prevIndex, mTextCollectionXform);
                        UpdateBoundingBoxColor(mCurrIndex, mTextCollectionXform);
                    }
                }
            }
        }

        /// <summary>
        /// InsertNewPieceOfText appends the entry, gives it transforms at the end of the collection
        /// and makes it current.
        /// </summary>
        public void AddPOT()
        {   if (!AreModifying)
                throw new System.Exception("TextContainerHelper.AddPOT - Cannot add a piece of text while outside of an edit cycle.");

            mChanges = true;
            InsertNewPieceOfText();
        }   // end method AddPOT

        /// <summary>
        /// Removes the current entry, then selects the last remaining one rather than a neighbour;
        /// removing the only entry leaves mCurrIndex at -1.
        /// </summary>
        public void RemovePOT()
        {   if (!AreModifying)
                throw new System.Exception("TextContainerHelper.RemovePOT - Cannot remove a piece of text while outside of an edit cycle.");
            if (Count == 0)
                return;

            mChanges = true;

            mPiecesOfText.RemoveAt(mCurrIndex);

            int prevIndex = mCurrIndex;
            mCurrIndex = Count - 1;

            if (mTextCollectionXform != null)
            {
                // With frames, each entry fills two slots, so removing at the same collection
                // index twice drops the text transform and then the frame that moved into its
                // place. Example: removing entry 1 removes collection index 2 twice, clearing the
                // old slots 2 and 3.
                mTextCollectionXform.RemoveAt(POTIndex2AggIndex(prevIndex));

                if (mShowBoundingBoxes)
                {
                    mTextCollectionXform.RemoveAt(POTIndex2AggIndex(prevIndex));
                    // Only the new current entry's frame is recolored as selected; the shifted
                    // frames of the other entries keep their colors.
                    if (mCurrIndex >= 0)
                        UpdateBoundingBoxColor(mCurrIndex, mTextCollectionXform);
                }
            }
        }   // end method RemovePOT


        public string Caption
        {
            get
            {
                if (Count == 0)
                    return (null);

                return (GetCaption(CurrPieceOfText));
            }
            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.Caption while not in an edit cycle");

                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.Caption - no piece of text define (use AddPOT first)");

                mChanges = true;

                // XN-150 - Truncate the caption to what could actually be imported.
                string caption = value;
                // Truncation applies only with a positive configured limit: a limit of 10 cuts a
                // 15-character caption to its first 10 characters. A null value is stored as null.
                if ((mMaxCaptionLength > 0) && caption != null && (caption.Length > mMaxCaptionLength))
                    caption = caption.Substring(0, mMaxCaptionLength);

                PieceOfText2 text = CurrPieceOfText;
                SetCaption(text, caption);

                // Replaces only this entry's transforms, at the collection index POTIndex2AggIndex
                // gives for it.
                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }
        }   // end property Caption

        public Roi RegionOfInterest
        {
            get 
            {
                if (Count == 0)
                    return(new Roi(0, 0, 1, 1));

                Roi zeRoi = CurrPieceOfText.mROI;

                if(zeRoi == null)
                    return (new Roi(0, 0, 1, 1));

                return (new Roi(zeRoi));
            }
            set 
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.RegionOfInterest while not in an edit cycle");

                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.RegionOfInterest - no piece of text define (use AddPOT first)");

                mChanges = true;

                // The setter takes the value as given, with no range check on its position or
                // size.
                PieceOfText2 text = CurrPieceOfText;
                text.mROI = value;

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }   //End set RegionOfInterest
        }   // end property RegionOfInterest


        public string FontName
        {
            get
            {
                if (Count == 0)
                    return(mDefaultTextCharacteristics.DefaultFontName);

                return(CurrPieceOfText.FontName);
			}
            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.FontName while not in an edit cycle");
                    
                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.FontName - no piece of text define (use AddPOT first)");

                // Null is rejected before mChanges is set, so a failed set leaves the change flag
                // as it was.
                if (value == null)
                    throw new System.Exception("Cannot set TextContainerHelper.FontName to null");

                mChanges = true;

                PieceOfText2 text = CurrPieceOfText;
                text.FontName = value;

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }   // end setter
        }   // end property FontName


        public int FontNameIndex
        {
            get
            {
                if (Count == 0)
                    return(mDefaultTextCharacteristics.DefaultFontIndex);

                return(CurrPieceOfText.mFontIndex);
            }
            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.FontNameIndex while not in an edit cycle");

                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.FontNameIndex - no piece of text define (use AddPOT first)");

                // Valid range is 0 to MaxFontNameIndex, one less than the current entry's font
                // count: four fonts allow 0 to 3.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("FontNameIndex", "Invalid TextContainerHelper.FontNameIndex " + value.ToString());

                if (value > MaxFontNameIndex)
                    throw new ArgumentOutOfRangeException("FontNameIndex", "Invalid TextContainerHelper.FontNameIndex " + value.ToString() + " MaxFontNameIndex for current piece of text is " + MaxFontNameIndex.ToString());

                mChanges = true;

                PieceOfText2 text = CurrPieceOfText;
                text.mFontIndex = value;

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }   //End setter
        }   // end property FontNameIndex


        /// <summary>
        /// Gives -1 when the font list is empty, which makes every FontNameIndex set throw.
        /// </summary>
        public int MaxFontNameIndex
        {
            get
            {
                if (Count == 0)
                    return(mDefaultTextCharacteristics.NumberOfFonts - 1);

                return(CurrPieceOfText.mDefaults.NumberOfFonts - 1);
            }
        }   // end property MaxFontNameIndex


        /// <summary>
        /// Reads the font list of the current entry's defaults, or of the helper defaults when
        /// there are no entries.
        /// </summary>
        public string[] FontNameValues
        {
            get
            {
                if (Count == 0)
                    return (mDefaultTextCharacteristics.FontNames.Strings);

                return(CurrPieceOfText.mDefaults.FontNames.Strings);
            }
        }   // end property FontNameValues


        public Color TextColor
        {
            get
            {
                if (Count == 0)
                    return(mDefaultTextCharacteristics.DefaultTextColor);

                return(CurrPieceOfText.TextColor);
            }
            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.TextColor while not in an edit cycle");

                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.TextColor - no piece of text define (use AddPOT first)");

                mChanges = true;
                
                PieceOfText2 text = CurrPieceOfText;
                text.TextColor = value;

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }
        }   // end property TextColor

        /// <summary>
        /// Same order of checks as FontNameIndex: edit cycle, an entry, then the range 0 to
        /// MaxTextColorIndex.
        /// </summary>
        public int TextColorIndex
        {
            get
            {
                if (Count == 0)
                    return(mDefaultTextCharacteristics.DefaultColorIndex);

                return(CurrPieceOfText.mColorIndex);
            }
            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.TextColorIndex while not in an edit cycle");

                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.TextColorIndex - no piece of text define (use AddPOT first)");

                if (value < 0)
                    throw new ArgumentOutOfRangeException("TextColorIndex", "Invalid TextContainerHelper.TextColorIndex " + value.ToString());

                if (value > MaxTextColorIndex)
                    throw new ArgumentOutOfRangeException("TextColorIndex", "Invalid TextContainerHelper.TextColorIndex " + value.ToString() + " MaxTextColorIndex for current piece of text is " + MaxTextColorIndex.ToString());


                mChanges = true;

                PieceOfText2 text = CurrPieceOfText;
                text.mColorIndex = value;

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }   //End setter
        }   // end property TextColorIndex

        
        /// <summary>
        /// One less than the color count, so -1 for an empty color list.
        /// </summary>
        public int MaxTextColorIndex
        {
            get
            {
                if (Count == 0)
                    return(mDefaultTextCharacteristics.NumberOfColors - 1);

                return(CurrPieceOfText.mDefaults.NumberOfColors - 1);
            }
        }   // end property MaxTextColorIndex

        public Color[] TextColorValues
        {
            get
            {   
                if (Count == 0)
                    return(mDefaultTextCharacteristics.Colors.Colors);

                return(CurrPieceOfText.mDefaults.Colors.Colors);
            }
        }   // end property TextColorValues


        /// <summary>
        /// An empty list reads as UpRightSideUp.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                if (Count == 0)
                    return(Orientation.UpRightSideUp);

                return(Angle2Orientation(CurrPieceOfText.mRotationAngle));
            }
            // Needs a positive image size, because a quarter turn converts the region through
            // pixel units. Only a switch between the upright pair (0 or 180) and the sideways pair
            // (90 or 270) reshapes the region; 0 to 180 or 90 to 270 changes just the angle.
            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.Orientation while not in an edit cycle");

                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.Orientation - no piece of text define (use AddPOT first)");

                if (mLastImageWidth <= 0)
                    throw new System.Exception("Cannot set TextContainerHelper.Orientation - unknown background image width (if you are using this edit helper in standalone mode, you need to set ImageWidth)");

                if (mLastImageHeight <= 0)
                    throw new System.Exception("Cannot set TextContainerHelper.Orientation - unknown background image height (if you are using this edit helper in standalone mode, you need to set ImageHeight)");

                PieceOfText2 text = CurrPieceOfText;
                Orientation origOrientation = Angle2Orientation(text.mRotationAngle);

                if (value == origOrientation)
                    return;

                // If we reach here, we are dealing with a legit change

                mChanges = true;

                text.mRotationAngle = Orientation2Angle(value);

                bool shouldChangeROI = false;
                if ((origOrientation == Orientation.UpRightSideUp) || (origOrientation == Orientation.UpRightSideUp180))
                {
                    shouldChangeROI = (value == Orientation.Rotated90CW) || (value == Orientation.Rotated90CCW);
                }
                else
                {
                    shouldChangeROI = (value == Orientation.UpRightSideUp) || (value == Orientation.UpRightSideUp180);
                }

                if (shouldChangeROI)
                {
                    // The region is changed in place; when there is none, a full-image region is
                    // created first.
                    if (text.mROI == null)
                        text.mROI = new Roi(0, 0, 1, 1);

                    // Scaling to pixel units lets the box keep its real shape when width and
                    // height swap; it turns about its center and is scaled back. Example: W 2, H
                    // 1, region (0.1, 0.2, 0.2, 0.2) is 0.4 by 0.2 pixels centered at (0.4, 0.3)
                    // and becomes (0.15, 0.1, 0.1, 0.4). The result is not clamped to the 0 to 1
                    // range.
                    double xLoc = text.mROI.XLoc * mLastImageWidth;
                    double yLoc = text.mROI.YLoc * mLastImageHeight;
                    double width = text.mROI.Width * mLastImageWidth;
                    double height = text.mROI.Height * mLastImageHeight;

                    double xCenter = xLoc + (width / 2);
                    double yCenter = yLoc + (height / 2);

                    double newXLoc = xCenter - (height / 2);
                    double newYLoc = yCenter - (width / 2);
                    double newWidth = height;
                    double newHeight = width;

                    text.mROI.XLoc = newXLoc / mLastImageWidth;
                    text.mROI.YLoc = newYLoc / mLastImageHeight;
                    text.mROI.Width = newWidth / mLastImageWidth;
                    text.mROI.Height = newHeight / mLastImageHeight;
                }

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }   // end setter
        }   // end property Orientation


        /// <summary>
        /// Only 1, 2 and 3 are accepted, and any other value throws before mChanges is set; the
        /// message prints the Left, Center and Right constants of TextJustification.
        /// </summary>
        public int Justification
        {
            get
            {
                if (Count == 0)
                    return(mDefaultTextCharacteristics.DefaultJustification.Value);

                return(CurrPieceOfText.mTextJustification.Value);
            }
            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.Justification while not in an edit cycle");

                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.Justification - no piece of text define (use AddPOT first)");

                // Validate allowed values
                switch (value)
                {
                    case 1: break;
                    case 3: break;
                    case 2: break;
                    default:
                        throw new System.Exception("Invalid value " + value.ToString() + " for TextContainerHelper.Justification (must be " + ((int)TextJustification.Left).ToString() + "=LEFT, " + ((int)TextJustification.Center).ToString() + "=CENTER, or " + ((int)TextJustification.Right).ToString() + "=RIGHT)");
                }

                mChanges = true;

                PieceOfText2 text = CurrPieceOfText;
                text.mTextJustification = new TextJustification(value);

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }  //End setter
        }  // end property Justification

        /// <summary>
        /// Reads the current entry's fill color, or the default fill when the list is empty.
        /// </summary>
        public Color BgFillColor
        {   //Background Color
            get
            {
                if (Count == 0)
                    return(mDefaultTextCharacteristics.BgFillColorDefault);

                return(CurrPieceOfText.BgFillColor);
            }

            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.BgFillColor while not in an edit cycle");

                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.BgFillColor - no piece of text define (use AddPOT first)");

                mChanges = true;

                PieceOfText2 text = CurrPieceOfText;
                text.BgFillColor = value;

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }   //End setter

        }   //End property BgFillColor

        public double BgFillOpacity
        {   //Background Opacity

            get
            {   if (Count == 0)
                    return (mDefaultTextCharacteristics.BgFillOpacityDefault);
                return (CurrPieceOfText.BgFillOpacity);
            }   //End Getter

            set
            {
                if (!AreModifying)
                    throw new System.Exception("Cannot set TextContainerHelper.BgFillOpacity while not in an edit cycle");
                if (Count == 0)
                    throw new System.Exception("Cannot set TextContainerHelper.BgFillOpacity - no piece of text define (use AddPOT first)");

                // The range is inclusive, so 0.0 and 1.0 are both accepted.
                if ((value < 0.0) || (value > 1.0))
                    throw new ArgumentOutOfRangeException("Connot set TextContainerHelper.BgFillOpacity - value must be in range [0.0, 1.0]");

                mChanges = true;

                PieceOfText2 text = CurrPieceOfText;
                text.BgFillOpacity = value;

                if (mTextCollectionXform != null)
                    InsertTransform(mTextCollectionXform, POTIndex2AggIndex(mCurrIndex), text);
            }   //End setter
        }   //End BgFillOpacity property


        /// <summary>
        /// Delegates to the current entry; CalculateWidth and CalculateHeight use it and throw
        /// through it when there are no entries.
        /// </summary>
        public double AspectRatio
        {   //Get the aspect ratio of the current piece of text
            get 
            {
                if(Count == 0)
                    throw new System.Exception("TextContainerHelper.AspectRatio - no current piece of text (use AddPOT and set a Caption first)");
                return (CurrPieceOfText.AspectRatio);
            }   //End getter
        }   //End AspectRatio property



        #region Width or Height Calculator
        /// <summary>
        /// Turns a height given as a fraction of the image height into a width given as a fraction
        /// of the image width that keeps the entry's aspect ratio. Example: W 1.5, H 1, aspect 3
        /// and height 0.1 give 0.1*1*3/1.5 = 0.2.
        /// </summary>
        public double CalculateWidth(double normalizedHeight)
        {
            if (Count == 0)
	        	throw new System.Exception("TextContainerHelper.CalculateWidth called, but there is not piece of text defined");

            if (mLastImageWidth <= (double)0)
                throw new System.Exception("TextContainerHelper.CalculateWidth - unknown background image width (if you are using this edit helper in standalone mode, you need to set ImageWidth)");

            if (mLastImageHeight <= (double)0)
                throw new System.Exception("TextContainerHelper.CalculateWidth - unknown background image height (if you are using this edit helper in standalone mode, you need to set ImageHeight)");
            
            return (normalizedHeight * mLastImageHeight * this.AspectRatio /mLastImageWidth);
        }   //End CalculateWidth()


        /// <summary>
        /// The inverse of CalculateWidth: with W 1.5, H 1 and aspect 3, width 0.2 gives 0.2*1.5/3/1
        /// = 0.1.
        /// </summary>
        public double CalculateHeight(double normalizedWidth)
        {
            if (Count == 0)
                throw new System.Exception("TextContainerHelper.CalculateHeight called, but there is not piece of text defined");

            if (mLastImageWidth <= (double)0)
                throw new System.Exception("TextContainerHelper.CalculateHeight - unknown background image width (if you are using this edit helper in standalone mode, you need to set ImageWidth)");
            
            if (mLastImageHeight <= (double)0)
                throw new System.Exception("TextContainerHelper.CalculateHeight - unknown background image height (if you are using this edit helper in standalone mode, you need to set ImageHeight)");
            
            return(normalizedWidth * mLastImageWidth / this.AspectRatio / mLastImageHeight);
        }   //End CalculateHeight()
        #endregion End w/h calculations

        /// <summary>
        /// Draws entry potIndex as an ARGB bitmap: its color channels hold a solid fill of the text
        /// color and its alpha holds the text drawn white on black, so only the glyphs show. The
        /// height follows the region's shape in image units. Views and pool transforms are released
        /// in finally, and the bitmap is disposed when any step throws; on success the caller owns
        /// it.
        /// </summary>
        public Bitmap GenerateImageOfText(int potIndex, int bitmapWidth)
        {
            if (potIndex < 0)
                throw new ArgumentOutOfRangeException("potIndex", "Invalid potIndex " + potIndex.ToString() + " passed to TextContainerHelper.GenerateImageOfText");
            if (potIndex >= Count)
                throw new ArgumentOutOfRangeException("potIndex", "Invalid potIndex " + potIndex.ToString() + " passed to TextContainerHelper.GenerateImageOfText with " + Count.ToString() + " pieces of text");
            if (bitmapWidth <= 0)
                throw new ArgumentOutOfRangeException("bitmapWidth", "Invalid bitmapWidth " + bitmapWidth.ToString() + " passed to TextContainerHelper.GenerateImageOfText");

            Bitmap result                               = null;
            ITransform srcChain                         = null;
            ITransform textChain                        = null;
            IMXDISPLAYABLEIMAGECTRLLib.ImxDisplayableImage disp  = null;
            try
            {
                //Get the piece of text
                PieceOfText2 pot                        = mPiecesOfText[potIndex];
                Color color                             = pot.TextColor;
                
                // Figure out the pixel size
                double width                            = (double)1;
                double height                           = (double)1;
                double aspectRatio                      = (double)1;
                
                // Without a region the aspect stays 1 and the bitmap is square.
                if (pot.mROI != null)
                {
                    width                               = pot.mROI.Width  * mLastImageWidth;
                    height                              = pot.mROI.Height * mLastImageHeight;
                    aspectRatio                         = width / height;
                }
                
                // Rounds to the nearest pixel: a 0.4 by 0.1 region on a W 1.5, H 1 image gives
                // aspect 0.6/0.1 = 6, so a bitmap 300 wide is (int)(50 + 0.5) = 50 high. A height
                // that rounds to 0 makes the Bitmap constructor throw.
                int bitmapHeight                        = (int)((double)bitmapWidth / aspectRatio + 0.5);

                // Build an image source for the text chain, filled with the text color
                srcChain                                = TransformPool.CheckOut("ConstantSource_sRGB-8");
                IMXCONSTANTSOURCECTRLLib.IImxConstantSource constSource = (IMXCONSTANTSOURCECTRLLib.IImxConstantSource)srcChain.Xform;
                constSource.Channels                    = 3;
                constSource.Code0                       = (double)color.R;
                constSource.Code1                       = (double)color.G;
                constSource.Code2                       = (double)color.B;
                constSource.DataType                    = IMXCONSTANTSOURCECTRLLib.ImxDataType.kiDTUByte;
                constSource.ImageWidth                  = (double)bitmapWidth;
                constSource.ImageHeight                 = (double)bitmapHeight;

                // Get a snapshot of the image source's content
                result                                  = new Bitmap(bitmapWidth, bitmapHeight, PixelFormat.Format32bppArgb);
                disp                                    = new IMXDISPLAYABLEIMAGECTRLLib.ImxDisplayableImageClass();

                // The first view paints the constant source, so every pixel of result gets the
                // text color; only the alpha bytes are written afterwards.
                disp.InitView(constSource, 0, bitmapWidth, bitmapHeight);
                disp.OffsetX                            = 0;
                disp.OffsetY                            = 0;
                disp.DisplayWidth                       = bitmapWidth;
                disp.DisplayHeight                      = bitmapHeight;

                Graphics g                              = Graphics.FromImage(result);
                IntPtr hdc                              = (IntPtr)0;
                try
                {
                    hdc                                 = g.GetHdc();
                    disp.Repaint(hdc.ToInt32(), 0, 0, bitmapWidth, bitmapHeight);
                }
                finally
                {
                    if (hdc != (IntPtr)0)
                        g.ReleaseHdc(hdc);
                    g.Dispose();
                }

                //Change the source to black
                constSource.Code0                       = (double)0;
                constSource.Code1                       = (double)0;
                constSource.Code2                       = (double)0;


                // Render the text in white on the black source; the result serves as the alpha mask.
                // When we overlay the text on the background image, the text's alpha path will determine how
                // transparent / opaque the text will be.
                textChain                               = GetTextAgg(pot, Color.White, false);

                // GetTextAgg is called with useROI false, so the text fills the whole output and
                // the region's pixel shape becomes the reference ratio, matching the bitmap's own
                // shape.
                IMXRESSELECTOPERATIONCTRLLib.IImxTransform textAggTransform = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)textChain.Xform;
                // Connects the text transform to the constant source by its control name, so
                // painting the text chain draws over the black source.
                textAggTransform.ImageSource            = constSource.ControlName();

                // We are copying the aggregation's mask to the alpha channel
                // of the image for correct operation of the final render step.
                AddAlphaChannel(result, textChain);

            }   //End try
            catch
            {   //Clean up result if anything fails
                // The partial bitmap is disposed before rethrowing, so callers only ever receive a
                // finished bitmap.
                if (result != null)
                {
                    result.Dispose();
                    result = null;
                }

                throw;
            }   //End catch
            finally
            {   //Release the views and transforms
                
                // ReleaseComObject is called until its count reaches zero, so the display view's
                // COM object is freed at once instead of at finalization.
                if (disp != null)
                {
                    while (System.Runtime.InteropServices.Marshal.ReleaseComObject((object)disp) > 0) {;}
                    disp = null;
                }

                if (textChain != null)
                {
                    textChain.Release();
                    textChain = null;
                }

                if (srcChain != null)
                {
                    srcChain.Release();
                    srcChain = null;
                }

            }   //End finally

            return(result);
        }   //End GenerateImageOfText()

        #endregion


        #region Internal Functions

        /// <summary>
        /// All caption access goes through these two methods; GetCaption reads a null entry as a
        /// null caption.
        /// </summary>
        private void SetCaption(PieceOfText2 pot, string caption)
        {
            pot.mCaption = caption;
        }   // end method SetCaption

        private string GetCaption(PieceOfText2 pot)
        {
            if (pot == null)
                return(null);
                
            return(pot.mCaption);
        }   // end method GetCaption


        /// <summary>
        /// The new entry copies the defaults of the current entry, or of the helper when there is
        /// none, and each style attribute is either carried over from the current entry or taken
        /// from those defaults, as the static CarriesOver switches decide. Region and caption are
        /// not set here. The new frame is first drawn unselected, since mCurrIndex still names the
        /// old entry; the CurrPOTIndex set at the end recolors both frames.
        /// </summary>
        private void InsertNewPieceOfText()
        {
            mChanges = true;

            PieceOfText2 pot = null;
            PieceOfText2 prevPieceOfText = null;
            if (mCurrIndex < 0)
                pot = new PieceOfText2(mDefaultTextCharacteristics);
            else
            {
                prevPieceOfText = CurrPieceOfText;
                pot = new PieceOfText2(prevPieceOfText.mDefaults);
            }

            if ((BasePieceOfText.FontIndexCarriesOver) && (prevPieceOfText != null))
                pot.mFontIndex = prevPieceOfText.mFontIndex;
            else
                pot.mFontIndex = pot.mDefaults.DefaultFontIndex;

            if ((BasePieceOfText.ColorIndexCarriesOver) && (prevPieceOfText != null))
                pot.mColorIndex = prevPieceOfText.mColorIndex;
            else
                pot.mColorIndex = pot.mDefaults.DefaultColorIndex;

            if ((BasePieceOfText.RotationCarriesOver) && (prevPieceOfText != null))
                pot.mRotationAngle = prevPieceOfText.mRotationAngle;
            else
                pot.mRotationAngle = 0.0;

            if ((BasePieceOfText.JustificationCarriesOver) && (prevPieceOfText != null))
                pot.mTextJustification = prevPieceOfText.mTextJustification;
            else
                pot.mTextJustification = pot.mDefaults.DefaultJustification;

            if ((BasePieceOfText.IsBoldCarriesOver) && (prevPieceOfText != null))
                pot.IsBold = prevPieceOfText.IsBold;
            else
                pot.IsBold = pot.mDefaults.IsBoldDefault;

            if ((BasePieceOfText.IsItalicCarriesOver) && (prevPieceOfText != null))
                pot.IsItalic = prevPieceOfText.IsItalic;
            else
                pot.IsItalic = pot.mDefaults.IsItalicDefault;

            if ((BasePieceOfText.IsUnderlineCarriesOver) && (prevPieceOfText != null))
                pot.IsUnderline = prevPieceOfText.IsUnderline;
            else
                pot.IsUnderline = pot.mDefaults.IsUnderlineDefault;

            if ((BasePieceOfText.BgFillColorCarriesOver) && (prevPieceOfText != null))
                pot.BgFillColor = prevPieceOfText.BgFillColor;
            else
                pot.BgFillColor = pot.mDefaults.BgFillColorDefault;

            if ((BasePieceOfText.BgFillOpacityCarriesOver) && (prevPieceOfText != null))
                pot.BgFillOpacity = prevPieceOfText.BgFillOpacity;
            else
                pot.BgFillOpacity = pot.mDefaults.BgFillOpacityDefault;

            mPiecesOfText.Add(pot);

            if (mTextCollectionXform != null)
                InsertTransform(mTextCollectionXform, mTextCollectionXform.Count, pot);

            CurrPOTIndex = Count - 1;
        }  // end method InsertNewPieceOfText

        /// <summary>
        /// With frames, entry 3 has its text at collection index 6 and its frame at 7; without
        /// frames it is index 3.
        /// </summary>
        private int POTIndex2AggIndex(int potIndex)
        {
            if (mShowBoundingBoxes)
                return (2 * potIndex);
            else
                return potIndex;
        }   // end method POTIndex2AggIndex

        /// <summary>
        /// Empties the collection from the end, then appends each entry's transforms in order, so
        /// the layout matches mPiecesOfText and the current frame flag. Frame colors follow
        /// mCurrIndex at the time of the rebuild.
        /// </summary>
        private void SetupCollection(TransformCollection collection)
        {   //Rebuild the collection from the pieces of text
            if (collection == null)
                return;

            while (collection.Count > 0)
                collection.RemoveAt(collection.Count - 1);

            foreach (PieceOfText2 pot in mPiecesOfText)
                InsertTransform(collection, collection.Count, pot);
        }   // end method SetupCollection

        /// <summary>
        /// Builds fresh transforms for one entry and places them at collection index index. The
        /// four branches keep the slot layout: append at or past the end, replace the last single
        /// slot, replace the last pair, or replace in the middle. Both checked-out transforms are
        /// released in finally whether or not they were added.
        /// </summary>
        private void InsertTransform(TransformCollection collection, int index, PieceOfText2 pot)
        {
            if (collection == null || pot == null)
                return;

            string caption = GetCaption(pot);

            if (caption == null)
               caption = "";


            ITransform gotTransform = null;  //We need two variables so that we don't clobber
            ITransform boxGotXform = null;  
            try
            {
                // Created placed in the entry's region on the full image (useROI true).
                gotTransform = GetTextAgg(pot, pot.TextColor, true);

                // Check out and initialize the text bounding box if necessary
                IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation drawRectOp = null;
                if (mShowBoundingBoxes)
                {
                    boxGotXform = TransformPool.CheckOut(TextBoxXformName);
                    if (boxGotXform == null)
                        throw new System.Exception("In TextHelper.InsertTransform, TransformPool.CheckOut(\"" + TextBoxXformName + "\" returned null");
                    drawRectOp = (IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation)boxGotXform.Xform;
                }

                if (drawRectOp != null)
                {
                    drawRectOp.FrameBevel = false;
                    // The frame is drawn as selected when index is the current entry's slot; the
                    // comparison uses the mapped collection index, not the entry index.
                    if (index == POTIndex2AggIndex(mCurrIndex))
                    {
                        drawRectOp.FrameColorTopR = SelectedBoundingBoxRed;
                        drawRectOp.FrameColorTopG = SelectedBoundingBoxGrn;
                        drawRectOp.FrameColorTopB = SelectedBoundingBoxBlu;
                    }
                    else
                    {
                        drawRectOp.FrameColorTopR = UnselectedBoundingBoxRed;
                        drawRectOp.FrameColorTopG = UnselectedBoundingBoxGrn;
                        drawRectOp.FrameColorTopB = UnselectedBoundingBoxBlu;
                    }
                    drawRectOp.FrameOpacity = (double)1;
                    drawRectOp.FrameOffset = false;
                }

                if (drawRectOp != null)
                {
                    double xORigin = 0.0;
                    double yORigin = 0.0;
                    double rectWidth = 1.0;
                    double rectHeight = 1.0;

                    if (pot.mROI != null)
                    {
                        xORigin = pot.mROI.XLoc;
                        yORigin = pot.mROI.YLoc;
                        rectWidth = pot.mROI.Width;
                        rectHeight = pot.mROI.Height;
                    }

                    //Frame thickness is normalized per axis, so scale it to keep the same pixel thickness
                    double frameWidth  = 0.004;
                    // Example: W 1.5, H 1 gives frameWidth 0.004 and frameHeight 0.006; a portrait
                    // W 1, H 2 gives frameWidth 0.008 and frameHeight 0.004.
                    double frameHeight = 0.004 * mLastImageWidth / mLastImageHeight;
                    
                    if (mLastImageWidth < mLastImageHeight)
                    {
                        frameWidth = 0.004 * mLastImageHeight / mLastImageWidth;
                        frameHeight = 0.004;
                    }

                    drawRectOp.Xorigin      = xORigin;
                    drawRectOp.Yorigin      = yORigin;
                    drawRectOp.RectWidth    = rectWidth;
                    drawRectOp.RectHeight   = rectHeight;
                    drawRectOp.FrameOutside = false;
                    drawRectOp.FrameWidth   = frameWidth;
                    drawRectOp.FrameHeight  = frameHeight;
                }

                // An index at or past Count appends; InsertNewPieceOfText passes the current Count
                // for this.
                if (index >= collection.Count)
                {
                    collection.Add(gotTransform);
                    if (boxGotXform != null)
                        collection.Add(boxGotXform);
                }
                else if (boxGotXform == null && index == collection.Count - 1)
                {   //Last transform in collection
                    // For the last single slot, removing and adding at the end keeps the order;
                    // middle slots use Insert instead.
                    collection.RemoveAt(index);
                    collection.Add(gotTransform);
                }
                else if (boxGotXform != null && index == collection.Count - 2)
                {
                    collection.RemoveAt(collection.Count - 1);
                    collection.RemoveAt(collection.Count - 1);
                    collection.Add(gotTransform);
                    collection.Add(boxGotXform);
                }
                else
                {
                    // In the middle the text slot is replaced first, then the frame slot right
                    // after it.
                    collection.RemoveAt(index);
                    collection.Insert(index, gotTransform);
                    if (boxGotXform != null)
                    {
                        collection.RemoveAt(index + 1);
                        collection.Insert(index + 1, boxGotXform);
                    }
                }
            } //End try
            finally
            {
                if (gotTransform != null)
                {
                    gotTransform.Release();
                    gotTransform = null;
                }   //End gotXform

                if (boxGotXform != null)
                {
                    boxGotXform.Release();
                    boxGotXform = null;
                }   //End Release gotxform
            }   //End finally
        }   //End InsertTransform

        /// <summary>
        /// Checks out a text transform and sets all its properties from the entry; the caller owns
        /// it and must Release it. With useROI true the text is placed in the entry's region on the
        /// full image; with false it fills the whole output and the region's pixel shape becomes
        /// the reference ratio. On any failure the transform is released and the exception
        /// rethrown.
        /// </summary>
        private ITransform GetTextAgg(PieceOfText2 pot, Color color, bool useROI)
        {
            if (pot == null)
                return (null);

            string caption = GetCaption(pot);
            if (caption == null)
                caption = "";

            ITransform textAgg          = null;
            string language             =   pot.mDefaults.CurrentLanguage;
            // A missing language gets a fixed fallback name, so the label always carries a
            // language suffix.
            if (language == null || language.Length == 0)
                language                = "Default Font List";
            string xformLang            = language;

            try
            {   // Get the text agg
                textAgg                 = TransformPool.CheckOut(TextXformName);
                if (textAgg == null)
                    throw new System.Exception("In TextHelper.GetTextAgg, TransformPool.CheckOut(\"" + TextXformName + "\" returned null");

                IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg       agg  = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg)textAgg.Xform;
                // LoadFromChain recognizes this label by its "%name%" prefix and reads the
                // language from the rest.
                agg.Label                           = "%" + TextXformName + "%" + xformLang;
                agg.Caption                         = caption;
                agg.FontName                        = pot.FontName;
                agg.Red                             = (double)color.R;
                agg.Green                           = (double)color.G;
                agg.Blue                            = (double)color.B;
                ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)agg).SetTrampData("TextSize", useROI ? TextSize : 0.0);

                IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation             rot  = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation)agg;
                rot.RotationAngle                   = pot.mRotationAngle;

                IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg2      agg2 = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg2)agg;
                agg2.Justification                  = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.ImxTextJustification) pot.mTextJustification.Value;

                IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg4 agg4    = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg4)agg;
                agg4.BgFillRed                      = (double)(pot.BgFillColor.R);
                agg4.BgFillGreen                    = (double)(pot.BgFillColor.G);
                agg4.BgFillBlue                     = (double)(pot.BgFillColor.B);
                agg4.BgFillOpacity                  = pot.BgFillOpacity;

                double roiXorigin                   = (double)0;
                double roiYorigin                   = (double)0;
                double roiWidth                     = (double)1;
                double roiHeight                    = (double)1;
                double xPixPerYPix                  = mLastImageWidth;
                double yPixPerXPix                  = mLastImageHeight;

                if (useROI)
                {
                    if (pot.mROI != null)
                    {
                        roiXorigin                  = pot.mROI.XLoc;
                        roiYorigin                  = pot.mROI.YLoc;
                        roiWidth                    = pot.mROI.Width;
                        roiHeight                   = pot.mROI.Height;
                    }
                }
                else
                {
                    if (pot.mROI != null)
                    {
                        xPixPerYPix                 = pot.mROI.Width * mLastImageWidth;
                        yPixPerXPix                 = pot.mROI.Height * mLastImageHeight;
                    }
                }

                IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite compose      = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite)agg;
                // Only exactly 0 or 180 keeps the region size; any other angle swaps width and
                // height through the pixel ratio. Example: W 1.5, H 1 and a 0.4 by 0.3 region at
                // 90 degrees give composed width 0.3*1/1.5 = 0.2 and height 0.4*1.5/1 = 0.6.
                if ((pot.mRotationAngle == 0.0) || (pot.mRotationAngle == 180.0))
                {
                    compose.ComposedWidth           = roiWidth;
                    compose.ComposedHeight          = roiHeight;
                }
                else
                {
                    compose.ComposedWidth           = (roiHeight * yPixPerXPix) / xPixPerYPix;
                    compose.ComposedHeight          = (roiWidth * xPixPerYPix) / yPixPerXPix;
                }

                IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposedPosition    comPos = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposedPosition)agg;
                comPos.XLocation                    = roiXorigin;
                comPos.YLocation                    = roiYorigin;
                // Width over height of the reference frame; GetImageWidthAndHeight reads it back
                // during LoadFromChain.
                comPos.ReferenceAspectRatio         = xPixPerYPix / yPixPerXPix;

            }   //End try
            catch
            {
                if (textAgg != null)
                {
                    textAgg.Release();
                    textAgg = null;
                }
                throw;
            }   //End Catch

            return (textAgg);
        }   //End GetTextAgg



        /// <summary>
        /// Any value outside the four named orientations maps to 0 degrees.
        /// </summary>
        private double Orientation2Angle(Orientation orient)
        {
            Orientation zeOrient = orient;
            switch (zeOrient)
            {
                case Orientation.UpRightSideUp      : return (0.0);
                case Orientation.Rotated90CW        : return (90.0);
                case Orientation.UpRightSideUp180   : return (180.0);
                case Orientation.Rotated90CCW       : return (270.0);
                default                             : return(0.0);
            }   //End switch

        }   //End Orientation2Angle 

        /// <summary>
        /// Rounds to the nearest quarter turn, with ties going to the lower one: 45 gives
        /// UpRightSideUp and 46 Rotated90CW, while anything above 315 and any negative angle give
        /// UpRightSideUp.
        /// </summary>
        private Orientation Angle2Orientation(double angle)
        {
            if (angle <= 45.0)
                return(Orientation.UpRightSideUp);
            else if (angle <= 135.0)
                return(Orientation.Rotated90CW);
            else if (angle <= 225.0)
                return(Orientation.UpRightSideUp180);
            else if (angle <= 315.0)
                return(Orientation.Rotated90CCW);

            return(Orientation.UpRightSideUp);
        }   //End Angle2Orientation


        /// <summary>
        /// Recolors an entry's frame in place without rebuilding the collection. It returns quietly
        /// when frames are off, the index is negative or there is no collection, and errors from
        /// the lookup or the cast are swallowed.
        /// </summary>
        private void UpdateBoundingBoxColor(int potIndex, TransformCollection collection)
        {
            if (!mShowBoundingBoxes)
                return;
            
            if (potIndex < 0)
                return;
            
            if (collection == null)
                return;

            if (potIndex >= collection.Count)
                return;


            ITransform gotXform    = null;
            try
            {
                // With frames on, the frame sits right after its text slot, at 2*potIndex+1.
                gotXform                                = collection[POTIndex2AggIndex(potIndex) + 1];
                IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation drawRectOp = (IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation)gotXform.Xform;
                if (potIndex == mCurrIndex)
                {
                    drawRectOp.FrameColorTopR           = TextContainerHelper.SelectedBoundingBoxRed;
                    drawRectOp.FrameColorTopG           = TextContainerHelper.SelectedBoundingBoxGrn;
                    drawRectOp.FrameColorTopB           = TextContainerHelper.SelectedBoundingBoxBlu;
                }
                else
                {
                    drawRectOp.FrameColorTopR           = TextContainerHelper.UnselectedBoundingBoxRed;
                    drawRectOp.FrameColorTopG           = TextContainerHelper.UnselectedBoundingBoxGrn;
                    drawRectOp.FrameColorTopB           = TextContainerHelper.UnselectedBoundingBoxBlu;
                }
            }   //End try
            catch { }
            finally
            {
                if (gotXform != null)
                {
                    gotXform.Release();
                    gotXform                            = null;
                }
            }   //End gotXform

        }   //End  UpdateBoundingBoxColor


        /// <summary>
        /// Paints the text chain into a 24-bit bitmap the size of result, then copies one of its
        /// channels into result's alpha; the view and mask are freed in finally.
        /// </summary>
        private void AddAlphaChannel(Bitmap result, ITransform chain)
        {
            Bitmap mask                                 = null;
            IMXDISPLAYABLEIMAGECTRLLib.ImxDisplayableImage disp  = null;


            try
            {   //Snapshot of the image chain (Text Agg), placed into a bitmap
                mask                                    = new Bitmap(result.Width, result.Height, PixelFormat.Format24bppRgb);
                
                disp                                    = new IMXDISPLAYABLEIMAGECTRLLib.ImxDisplayableImageClass();
                disp.InitView(chain.Xform, 0, mask.Width, mask.Height);
                disp.OffsetX                            = 0;
                disp.OffsetY                            = 0;
                disp.DisplayWidth                       = mask.Width;
                disp.DisplayHeight                      = mask.Height;
                Graphics g                              = Graphics.FromImage(mask);
                
                IntPtr hdc                              = (IntPtr)0;
                try
                {
                    //Copy the text chain into the bitmap
                    hdc                                 = g.GetHdc();     //Handle to Device Context
                    disp.Repaint(hdc.ToInt32(), 0, 0, mask.Width, mask.Height);
                }   //End try
                finally
                {
                    if (hdc != (IntPtr)0)
                        g.ReleaseHdc(hdc);
                    g.Dispose();
                }   //End finally

                CopyMaskToAlpha(result, mask);

            }   //End try
            finally
            {
                if (disp != null)
                {
                    while (System.Runtime.InteropServices.Marshal.ReleaseComObject((object)disp) > 0) {;}
                    disp = null;
                }

                if (mask != null)
                {
                    mask.Dispose();
                    mask = null;
                }
            }   //End finally
        }   //End AddAlphaChannel

        /// <summary>
        /// Rows are walked by stride because rows can be padded. In each row the result pointer
        /// starts at byte 3, the alpha of the first 32-bit pixel, and steps 4 bytes, while the mask
        /// pointer steps 3 from byte 0, the blue byte in 24-bit layout. Example: pixel 2 writes
        /// result byte 11 from mask byte 6. With a white-on-black mask all three mask channels
        /// agree, so taking one is enough.
        /// </summary>
        private unsafe void CopyMaskToAlpha(Bitmap result, Bitmap mask)
        {   //Copy the first mask channel into the alpha channel
            BitmapData resultData                       = null;
            BitmapData maskData                         = null;

            try
            {
                int cols                                = result.Width;
                int rows                                = result.Height;
                Rectangle r                             = new Rectangle(0, 0, cols, rows);

                resultData                              = result.LockBits(r, ImageLockMode.ReadWrite,   PixelFormat.Format32bppArgb);
                maskData                                = mask.LockBits(r,   ImageLockMode.ReadOnly,    PixelFormat.Format24bppRgb);

                for (int row = 0; row < rows; row++)
                {
                    byte* pResult                       = ((byte*)resultData.Scan0) + (row * resultData.Stride) + 3;
                    byte* pMask                         = ((byte*)maskData.Scan0) + (row * maskData.Stride);

                    int i                               = 0;
                    int j                               = 0;
                    for (int col = 0; col < cols; col++)
                    {
                        *(pResult + i)                  = *(pMask + j);
                        i                               = i + 4;
                        j                               = j + 3;
                    }
                }
            }
            finally
            {
                if (resultData != null)
                {
                    result.UnlockBits(resultData);
                    resultData = null;
                }
                if (maskData != null)
                {
                    mask.UnlockBits(maskData);
                    maskData = null;
                }
            }
        }   //End CopyMaskToAlpha
        #endregion
    }   // end class TextContainerHelper
}   // end namespace
