/*
 * Edits a list of overlay graphics placed on an image and keeps them mirrored in a named transform
 * collection. Each GraphicItem with a graphic path has one "Graphic" compose transform at the same
 * index in that collection. A bounding-box rectangle transform, when shown, always sits last.
 * BeginEdit snapshots state into a Checkpoint and picks the current item. The Write*Parameter
 * methods change that item and push the change into its transform through
 * UpdateCurrentGraphicXform. EndEdit either keeps the changes or restores the snapshot and
 * rebuilds the collection. LoadFromChain rebuilds the items from an existing image chain, and
 * ConvertToROXObject with SetParameter turns them into named operations and replays them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;


namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
#pragma warning disable 0169  //unused private members

    /// <summary>
    /// Holds persisted state (the item list, the bounding-box flag, the last image size) in
    /// serializable fields. Transient edit-cycle state is marked NonSerialized. Writes are only
    /// accepted between BeginEdit and EndEdit, while AreModifying is true. Reads of item values go
    /// through mCurrentGraphicItem, which is null outside a cycle because EndEdit clears it.
    /// </summary>
    [Serializable]
    [System.CLSCompliant(false)]
    public class GraphicHelper : BaseUserEditHelper, IImageEditHelper3, ICheckpointDuringEditing
    {
#region Static Constructors, Methods and Members

        /// <summary>
        /// Public parameter names are taken from ParameterNames, so callers and this helper compare
        /// against the same strings in every Read/Write method and in SetParameter.
        /// </summary>
        public static readonly string parmGraphicPath       = ParameterNames.GraphicPath;
        public static readonly string parmGraphicMaskPath   = ParameterNames.GraphicMaskPath;
        public static readonly string parmGraphicOrientation= ParameterNames.GraphicOrientation;
        public static readonly string parmGraphicWidth      = ParameterNames.GraphicWidth;
        public static readonly string parmGraphicHeight     = ParameterNames.GraphicHeight;
        public static readonly string parmGraphicXLoc       = ParameterNames.GraphicXLoc;
        public static readonly string parmGraphicYLoc       = ParameterNames.GraphicYLoc;
        public static readonly string parmGraphicScaleFactor   = ParameterNames.GraphicScaleFactor;
        public static readonly string parmGraphicRotationAngle = ParameterNames.GraphicRotationAngle;
        public static readonly string parmNumGraphicItems      = ParameterNames.NumGraphicItems;
        public static readonly string parmCurrentGraphicIndex  = ParameterNames.CurrentGraphicIndex;
        /// <summary>
        /// This name is a local literal and is also the key Init reads from the config section for
        /// the initial bounding-box flag.
        /// </summary>
        public static readonly string parmShowBoundingBox      = "ShowBoundingBox";

        /// <summary>
        /// Keys into the tramp data stored on each compose transform. InsertGraphic and
        /// UpdateCurrentGraphicXform write them, and LoadFromChain reads them back. The graphic's
        /// center, its unrotated composed size, its scale factor and the background size therefore
        /// travel with the transform in the chain.
        /// </summary>
        public static readonly string GraphicXLocKey = "GraphicXLoc";
        public static readonly string GraphicYLocKey = "GraphicYLoc";
        public static readonly string UnrotatedComposedWidthKey = "UnrotatedComposedWidth";
        public static readonly string UnrotatedComposedHeightKey = "UnrotatedComposedHeight";
        public static readonly string ScaleFactorKey = "ScaleFactor";
        public static readonly string BackgroundWidthKey = "BackgroundWidth";
        public static readonly string BackgroundHeightKey = "BackgroundHeight";

        /// <summary>
        /// Name under which IdentifyTransforms registers the collection and under which it is
        /// looked up. LoadFromChain appends "_EXIT" and "_ENTRANCE" to it to find the chain markers
        /// around the collection.
        /// </summary>
        private static readonly string mCollectionName = "GraphicCollection";
        /// <summary>
        /// Used both as the pool name to check out a compose transform and as its label.
        /// LoadFromChain throws on any label inside the collection other than this one or
        /// mBoxXformName.
        /// </summary>
        private static readonly string mGraphicComposeAggName = "Graphic";
        /// <summary>
        /// Label of the rectangle transform that draws the bounding box. GetBoundingBox and
        /// RemoveBoundingBox only treat the last element of the collection as the box when its
        /// label matches this.
        /// </summary>
        private static readonly string mBoxXformName = "GraphicBoundingBox";

        /// <summary>
        /// Config section read by Init for the default scale factor, default location and initial
        /// bounding-box flag.
        /// </summary>
        [NonSerialized]
        public static readonly string mConfigPath = @"GraphicConfig\GraphicEdit";

        /// <summary>
        /// Holds all info for a "check point" to which a retouch tool can rollback an 
        /// interdependent sequence of edits.
        /// </summary>
        private class Checkpoint
        {
            //constructors
            public Checkpoint( List<GraphicItem> graphicItems, GraphicItem currGraphicItem, int currGraphicIndex,
                               bool showBoundingBox, double imageWidth, double imageHeight, bool changes )
            {
                // The constructor builds a snapshot that later edits cannot alter. Every item is
                // cloned, so changing the live items after this point leaves the checkpoint's
                // copies as they were.
                mRestored          = false;
                // Capacity matches the source list, and the loop below adds exactly one clone per
                // source entry in the same order. Snapshot indexes therefore line up with the live
                // indexes.
                mGraphicItems      = new List<GraphicItem>( graphicItems.Count );
                mCurrentGraphicItem= null;
                mCurrentGraphicIndex = currGraphicIndex;
                mShowBoundingBox   = showBoundingBox;
                mLastImageWidth    = imageWidth;
                mLastImageHeight   = imageHeight;
                mChanges           = changes;

                foreach(GraphicItem item in graphicItems)
                {
                    // The current item is usually the same object as one list entry, because
                    // BeginEdit assigns mGraphicItems[index]. Cloning it once and reusing that
                    // clone keeps the aliasing after Restore, so mCurrentGraphicItem and the list
                    // entry stay one object. Only the first reference match is used.
                    if(mCurrentGraphicItem == null && currGraphicItem != null && Object.ReferenceEquals(item, currGraphicItem)) //this item is a reference to the current graphic item
                    {
                        mCurrentGraphicItem = item.Clone();
                        mGraphicItems.Add(mCurrentGraphicItem);
                    }
                    else
                    {
                        mGraphicItems.Add(item.Clone());
                    }
                }
                // Runs when the current item is not in the list, as in New Graphic mode where it
                // is a standalone default item. It is then cloned on its own so the unsaved item
                // is restored too.
                if (mCurrentGraphicItem == null && currGraphicItem != null)
                    mCurrentGraphicItem = currGraphicItem.Clone();
            }


            //Restore
            public void Restore(out List<GraphicItem> graphicItems, out GraphicItem currGraphicItem, out int currGraphicIndex,
                                out bool showBoundingBox, out double imageWidth, out double imageHeight, out bool changes)
            {
                // Restore passes out its own list and clone without copying them and then clears
                // its fields. A second call would only yield nulls, so the flag turns it into an
                // exception instead.
                if(mRestored)
                    throw new System.Exception("Cannot call Restore more than once against the same GraphicHelper.Checkpoint object");

                // Ownership of the cloned list and current item passes to the caller. The caller's
                // fields take over these objects directly.
                graphicItems          = mGraphicItems;
                currGraphicItem       = mCurrentGraphicItem;
                currGraphicIndex      = mCurrentGraphicIndex;
                showBoundingBox       = mShowBoundingBox;
                imageWidth            = mLastImageWidth;
                imageHeight           = mLastImageHeight;
                changes               = mChanges;
                // After these resets the checkpoint holds nothing useful. GetSummary on it prints
                // null for both items and Restored = True.
                mGraphicItems         = null;
                mCurrentGraphicItem   = null;
                mCurrentGraphicIndex  = -1;
                mChanges              = false;
                mRestored             = true;
            }


            //GetSummary
            public string GetSummary(int indentCount)
            {
                //Create and initialize indent to indentCount spaces
                string indent = "";
                // The format "{0,N}" right-aligns an empty string in N characters, giving N
                // spaces. For example indentCount 4 builds "{0,4}" and yields four spaces. Zero or
                // negative counts leave the indent empty.
                if(indentCount > 0)
                    indent = String.Format("{0," + indentCount.ToString() + "}", "");

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(indent);
                sb.Append("Checkpoint\n");
                sb.Append(indent);
                sb.Append("{");
                // The opening indent is kept so the closing brace lines up with "Checkpoint" after
                // the inner lines get four extra spaces.
                String outermostIndent = indent;   //isolate indentation for culmination of summary lines

                //for successive levels, add four spaces
                indent += "    ";

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("Restored = ");
                sb.Append(mRestored.ToString());

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("Changes = ");
                sb.Append(mChanges.ToString());

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("Current GraphicItem = ");
                if(mCurrentGraphicItem != null)
                {
                    sb.Append("\n");
                    // Nested summaries are indented by indentCount + 8, which is four more spaces
                    // than the field lines at indentCount + 4.
                    sb.Append(mCurrentGraphicItem.GetSummary(indentCount + 8));
                }
                else
                {
                    sb.Append("null");
                }

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("GraphicItems = ");
                // The list is null only after Restore has handed it out.
                if(mGraphicItems == null)
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append("\n");
                    sb.Append(indent);
                    sb.Append("{");
                    foreach(GraphicItem gi in mGraphicItems)
                    {
                        sb.Append("\n");
                        sb.Append(gi.GetSummary(indentCount + 8));
                    }
                    sb.Append("\n");
                    sb.Append(indent);
                    sb.Append("}");
                }

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("ShowBoundingBox = ");
                sb.Append(mShowBoundingBox.ToString());

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("LastImageWidth = ");
                sb.Append(mLastImageWidth.ToString());

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("LastImageHeight = ");
                sb.Append(mLastImageHeight.ToString());

                sb.Append("\n");
                sb.Append(outermostIndent);
                sb.Append("}");

                return sb.ToString();
            }

            

            //data
            private bool                    mRestored;            //Normally false, but set to true upon a call to Restore
            /// <summary>
            /// Cloned copy of the helper's item list at snapshot time. It is null after Restore.
            /// </summary>
            private List<GraphicItem>       mGraphicItems;        //List of graphic items to which the helper has access
            private GraphicItem             mCurrentGraphicItem;  //Only one graphic item can be accessed at a time (and that 
                                                                  //one even has entries in list)
            private int                     mCurrentGraphicIndex; //Index of mCurrentGraphicItem in mGraphicItems
            private bool                    mShowBoundingBox;    //Flag indicating that the bounding box of the current graphic is displayed
            /// <summary>
            /// Copied from the helper's mLastImageWidth and mLastImageHeight. Restoring them keeps
            /// later normalized-size math in step with the restored items.
            /// </summary>
            private double                  mLastImageWidth;     //size of image that was last displayed
            private double                  mLastImageHeight;
            private bool                    mChanges;            //Flag indicating true if edit modifications were made in  
                                                                 //current edit cycle
        }//end private class Checkpoint

#endregion


#region Constructors

        /// <summary>
        /// Uses EditNames.GraphicName as the edit name and starts with an empty item list. Clone
        /// also builds its copy through this constructor.
        /// </summary>
        public GraphicHelper()
        : base(EditNames.GraphicName)
        {
            mGraphicItems      = new List<GraphicItem>();
        }

        /// <summary>
        /// Same as the default constructor, but the caller chooses the edit name, which
        /// IdentifyTransforms and InitTransforms check against the exclusion list.
        /// </summary>
        public GraphicHelper(string editName)
        : base(editName)
        {
            mGraphicItems      = new List<GraphicItem>();
        }

#endregion


#region Public Methods

        // Init overrides raw virtual function to setup the default settings from the config file. 
        public override void Init( string editName, IImageDataSupplier imageDataSupplier )
        {
            // The base class is initialized first. Each config read then passes the field's
            // current value as its fallback, so the field initializers (0.2, 0.5, 0.5) serve as
            // defaults. The bounding-box flag falls back to false.
            base.Init(editName, imageDataSupplier);

            mDefaultScaleFactor   = Cfg.GetDouble(  mConfigPath, ParameterNames.GraphicScaleFactor, mDefaultScaleFactor);
            mDefaultXLoc          = Cfg.GetDouble(  mConfigPath, ParameterNames.GraphicXLoc,        mDefaultXLoc);
            mDefaultYLoc          = Cfg.GetDouble(  mConfigPath, ParameterNames.GraphicYLoc,        mDefaultYLoc);
            mShowBoundingBox      = Cfg.GetBool(    mConfigPath, "ShowBoundingBox",     false);
        }


        // BeginEdit overrides raw virtual function to setup to perform the edits 
        public override void BeginEdit(object transformList)
        {
            // Save current settings to be able to restore.
            mBeginEditCheckpoint = new Checkpoint(mGraphicItems, mCurrentGraphicItem, mCurrentGraphicIndex,
                                                  mShowBoundingBox, mLastImageWidth, mLastImageHeight, false);
            
            // transient state needs to be initialized for all edits              
            if(mCurrentGraphicIndex == -1)
            {   //'New Graphic' mode
                // In New Graphic mode the current item is a standalone default item that is not
                // yet in mGraphicItems. It only joins the list when a non-empty graphic path is
                // written.
                mCurrentGraphicItem = new GraphicItem(mDefaultScaleFactor, mDefaultXLoc, mDefaultYLoc);
            }
            else
            {
                // Here the current item aliases the list entry. The write methods still update
                // both references explicitly.
                mCurrentGraphicItem = mGraphicItems[mCurrentGraphicIndex];
                Debug.Assert(mCurrentGraphicItem != null, "mCurrentGraphicItem null in BeginEdit");
            }
            // Starts the cycle with no recorded changes. EditValuesChanged reports this flag
            // during the cycle.
            mChanges = false;

            // Stores a reference to this helper's transform collection from the list, releasing
            // any previously held one. All later Write calls push their changes into that
            // collection.
            GetTransformsForEditing((ITransformList)transformList);

            base.BeginEdit(transformList);
        }


        // EndEdit overrides raw virtual function to do appropriate stuff   
        public override void EndEdit( bool bCommit )
        {
            // Intermediate checkpoints only live within one cycle. They are dropped on both commit
            // and cancel.
            if(mCheckpoints != null)
            {
                mCheckpoints.Clear();
                mCheckpoints = null;
            }

            base.EndEdit(bCommit);


            //This line needs to go here so it doesn't get undone by the restore to 
            //mBeginEditCheckpoint (below)
            mCurrentGraphicItem = null;


            // On cancel the begin-edit snapshot replaces the live state. The changes flag is
            // captured before Restore overwrites mChanges with the snapshot's false value.
            if(bCommit == false)
            {   //discard pending changes

                //if we made modifications, the collection may need to be repopulated from
                //mGraphicItems when mBeginEditCheckpoint is restored
                bool needToSetupCollection = mChanges;

                //restore
                mBeginEditCheckpoint.Restore(out mGraphicItems, 
                                             out mCurrentGraphicItem, 
                                             out mCurrentGraphicIndex,
                                             out mShowBoundingBox,
                                             out mLastImageWidth,
                                             out mLastImageHeight,
                                             out mChanges);

                // The transforms were edited in place during the cycle, so they are rebuilt from
                // the restored item list. This only happens when changes were made and the
                // collection reference is still held.
                if(needToSetupCollection && mGraphicXformCollection != null)
                    SetupCollection(mGraphicXformCollection);
            }

            // The cycle's bookkeeping is cleared on both the commit and cancel paths, and the
            // consumed snapshot is dropped.
            mChanges = false;
            mBeginEditCheckpoint = null;

            // The collection reference is released last, because the SetupCollection call above
            // still needs it.
            DiscardTransformReferences();
        }


        // This function is meant to be called only when you know the external world has released it references to
        // the transforms previously obtained by this helper as a result of a call to GetTransformsForEditing.
        public override void DiscardTransformReferences()
        {
            // A failure in Release is swallowed. The field is nulled either way, so a later call
            // never releases the same reference twice.
            if(mGraphicXformCollection != null)
            {
                try
                {
                    mGraphicXformCollection.Release();
                }
                catch {}
                mGraphicXformCollection = null;
            }//end if got a graphic transform
        }


        // GetTransformsForEditing 
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            // Any reference held from an earlier call is released before it is replaced. With a
            // null list the field stays null, and later Write calls then skip their transform
            // updates.
            DiscardTransformReferences();
            if(transformList != null)
            {
                mGraphicXformCollection = (TransformCollection) transformList[mCollectionName];
            }
        }
        

        // Check edit values for modifications.
        public override bool EditValuesChanged
        {
            // Outside an edit cycle this always reports false, whatever value mChanges still
            // holds.
            get {if(AreModifying)
                    return mChanges;
                else
                    return false;}
        }


        //Return summary of all state 
        public override string GetSummary(int indentCount)
        {
            //Create and initialize indent to indentCount spaces
            string indent = "";
            // Builds the indent the same way as Checkpoint.GetSummary: "{0,N}" pads an empty
            // string to N spaces.
            if(indentCount > 0)
                indent = String.Format("{0," + indentCount.ToString() + "}", "");

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(indent);
            sb.Append("GraphicHelper\n");

            // The base class summary is nested four spaces deeper than the "GraphicHelper"
            // heading.
            sb.Append(base.GetSummary(indentCount + 4));

            indent += "    "; //indent next line an extra four spaces

            sb.Append("\n");
            sb.Append(indent);
            sb.Append("Graphics List = ");
            if(mGraphicItems == null)
            {
                sb.Append("null");
            }
            else
            {
                foreach(GraphicItem gi in mGraphicItems)
                {
                    sb.Append("\n");
                    sb.Append(gi.GetSummary(indentCount + 8));
                }
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("}");
            }

            sb.Append("\n");
            sb.Append(indent);
            sb.Append("ShowBoundingBox = ");
            sb.Append(mShowBoundingBox.ToString());


            // The changes flag, collection, begin-edit snapshot and intermediate checkpoints only
            // matter during a cycle, so they are printed only while AreModifying is true.
            if(AreModifying == true)
            {
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("Changes = ");
                sb.Append(mChanges.ToString());

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("TransformCollection = ");
                if(mGraphicXformCollection != null)
                {
                    sb.Append("{...,Count=");
                    sb.Append(mGraphicXformCollection.Count.ToString());
                    sb.Append("}");
                }
                else
                {
                    sb.Append("null");
                }

                sb.Append("\n");
                sb.Append(indent);
                sb.Append("BeginEdit Checkpoint = ");
                if(mBeginEditCheckpoint != null)
                {
                    sb.Append("\n");
                    sb.Append(indent);
                    sb.Append("{");
                    sb.Append("\n");
                    sb.Append(mBeginEditCheckpoint.GetSummary(indentCount + 8));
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
                sb.Append("Intermediate Checkpoints = ");
                if(mCheckpoints != null)
                {
                    sb.Append("\n");
                    sb.Append(indent);
                    sb.Append("{");
                    sb.Append("\n");
                    foreach(Checkpoint cp in mCheckpoints)
                    {
                        sb.Append("\n");
                        sb.Append(cp.GetSummary(indentCount + 8));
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


        // Clone overrides raw virtual clone
        public override object Clone()
        {
            // Beyond the base members, only the item list and the current index are copied, and
            // each item is cloned. All other fields keep their constructor or initializer values
            // in the copy.
            GraphicHelper clone = new GraphicHelper();
            CloneBaseMembers(clone);

            clone.mGraphicItems = new List<GraphicItem>(mGraphicItems.Count);
            foreach(GraphicItem gi in mGraphicItems)
            {
                clone.mGraphicItems.Add(gi.Clone());
            }

            clone.mCurrentGraphicIndex = mCurrentGraphicIndex;
            return clone;
        }


        // Set values in an edit object.  Only valid inside BeginEdit-EndEdit cycle.
        public override void WriteNamedStringParameter(string parmName, string parmValue)
        {
            // Every write method rejects calls made outside a BeginEdit/EndEdit cycle with
            // InvalidOperationException.
            if (AreModifying == false)
                throw new InvalidOperationException("GraphicHelper.WriteNamedStringParameter called when not in an edit cycle (you must call one of the forms of BeginEdit against the ImageEdits or ProductEdits object before calling this function)");
            // The flag is set before the name is checked and before any early out. An unchanged
            // value or a rejected name still marks the cycle as changed.
            mChanges = true;

            if(parmName == ParameterNames.GraphicPath)
            {
                // Whether the current item already has a path decides the result. Clearing a path
                // deletes an existing graphic; setting one either creates a new graphic or renames
                // the current one.
                bool hasGraphicPath = mCurrentGraphicItem.HasGraphicPath;
                // A null or empty path deletes the current graphic. In New Graphic mode, where the
                // item has no path yet, nothing happens.
                if(parmValue == null || parmValue.Length == 0)
                {   //we're deselecting ('nulling') graphic
                    if(hasGraphicPath)
                    {
                        // The transform and the item are removed at the same index. This relies on
                        // the list and the collection keeping matching order, with the bounding
                        // box after all graphics.
                        mGraphicXformCollection.RemoveAt(mCurrentGraphicIndex);
                        mGraphicItems.RemoveAt(mCurrentGraphicIndex);
                        // Selection moves to the previous graphic. Deleting index 2 of 3 selects
                        // index 1. Deleting index 0 of 3 gives -1, which the branch below turns
                        // into 0, the new first item. Deleting the only graphic leaves -1 and a
                        // fresh default item, which is New Graphic mode.
                        --mCurrentGraphicIndex;
                        if(mGraphicItems.Count == 0)
                        {
                            mCurrentGraphicIndex = -1;
                            mCurrentGraphicItem = new GraphicItem(mDefaultScaleFactor, mDefaultXLoc, mDefaultYLoc);
                        }
                        else if(mCurrentGraphicIndex == -1)
                        {
                            mCurrentGraphicIndex = 0;
                            mCurrentGraphicItem = mGraphicItems[mCurrentGraphicIndex];
                        }
                        else
                        {
                            mCurrentGraphicItem = mGraphicItems[mCurrentGraphicIndex];
                        }
                        // The box is refitted around whichever graphic is now current.
                        if(mShowBoundingBox)
                            UpdateBoundingBox(mGraphicXformCollection);
                    }
                }
                else
                {   //parmValue is a new, non-null graphic path
                    // In New Graphic mode the path is set on the standalone item and the item is
                    // appended to the list. InsertGraphic then adds its transform and sets
                    // mCurrentGraphicIndex to the new graphic's position.
                    if (mCurrentGraphicIndex == -1)
                    {   //'New Graphic' mode
                        //Insert new transform
                        mCurrentGraphicItem.GraphicPath = parmValue;

                        mGraphicItems.Add(mCurrentGraphicItem);

                        InsertGraphic(mGraphicXformCollection, mCurrentGraphicItem, true);
                    }
                    else
                    {   //modify parm with current graphic
                        //Set the graphicpath in mCurrentGraphicItem and update the corresponding
                        //ImxCreativeDefinitions1 and ImxCreativeGraphicDefinitions1 interfaces
                        mCurrentGraphicItem.GraphicPath = parmValue;
                        // The current item normally aliases this entry. Both are still written,
                        // and the transform is updated with the new path.
                        mGraphicItems[mCurrentGraphicIndex].GraphicPath = parmValue;
                        UpdateCurrentGraphicXform(parmName);
                    }
                }//end else parmValue is a new, non-null graphic path   
            }//end GraphicPath
            else if(parmName == ParameterNames.GraphicMaskPath)
            {
                //early out
                if(mCurrentGraphicItem.GraphicMaskPath == parmValue)
                    return;

                // The early-out comparison runs on the raw value. A null path is then stored as an
                // empty string, so the item and the transform never receive null.
                if (parmValue == null)
                    parmValue = "";

                //Set the graphicmaskpath in mCurrentGraphicItem and update the corresponding
                //ImxCreativeDefinitions1 interface
                mCurrentGraphicItem.GraphicMaskPath = parmValue;
                mGraphicItems[mCurrentGraphicIndex].GraphicMaskPath = parmValue;
                UpdateCurrentGraphicXform(parmName);
            }//end else if GraphicMaskPath
            else throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.WriteNamedStringParameter.", "parmName");
        }


        // Read value from edit object. 
        public override string ReadNamedStringParameter(string parmName)
        {
            if(parmName == ParameterNames.GraphicPath)
            {
                // Returns null when there is no current item, which is the case outside an edit
                // cycle.
                return mCurrentGraphicItem==null ? null : mCurrentGraphicItem.GraphicPath;
            }
            else if(parmName == ParameterNames.GraphicMaskPath)
            {
                return mCurrentGraphicItem==null ? null : mCurrentGraphicItem.GraphicMaskPath;
            }
            throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.ReadNamedStringParameter.", "parmName");            
        }


        // Set values in an edit object.  Only valid inside BeginEdit-EndEdit cycle.
        public override void WriteNamedDoubleParameter(string parmName, double parmValue)
        {
            if (AreModifying == false)
                throw new InvalidOperationException("GraphicHelper.WriteNamedDoubleParameter called when not in an edit cycle (you must call one of the forms of BeginEdit against the ImageEdits or ProductEdits object before calling this function)");
            mChanges = true;

            // Each branch follows the same steps. It returns early on an exactly equal value,
            // writes both the current item and its list entry, then lets UpdateCurrentGraphicXform
            // recompute the transform's top-left corner, size and box.
            if(parmName == ParameterNames.GraphicXLoc)
            {
                if(mCurrentGraphicItem.XLoc == parmValue)
                    return; //early out

                mCurrentGraphicItem.XLoc = parmValue;
                mGraphicItems[mCurrentGraphicIndex].XLoc = parmValue;
                UpdateCurrentGraphicXform(parmName);
            }
            else if(parmName == ParameterNames.GraphicYLoc)
            {
                if(mCurrentGraphicItem.YLoc == parmValue)
                    return; //early out

                mCurrentGraphicItem.YLoc = parmValue;
                mGraphicItems[mCurrentGraphicIndex].YLoc = parmValue;
                UpdateCurrentGraphicXform( parmName );
            }
            else if(parmName == ParameterNames.GraphicScaleFactor)
            {
                //early out
                if (mCurrentGraphicItem.ScaleFactor == parmValue)
                    return;

                mCurrentGraphicItem.ScaleFactor = parmValue;
                mGraphicItems[mCurrentGraphicIndex].ScaleFactor = parmValue;
				UpdateCurrentGraphicXform( parmName );
            }
            else if(parmName == ParameterNames.GraphicRotationAngle)
            {
                //early out
                if (mCurrentGraphicItem.RotationAngle == parmValue)
                    return;

                mCurrentGraphicItem.RotationAngle = parmValue;
                mGraphicItems[mCurrentGraphicIndex].RotationAngle = parmValue;
                UpdateCurrentGraphicXform(parmName);
            }
            else throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.WriteNamedDoubleParameter.", "parmName");
        }


        // Read value from edit object. 
        public override double ReadNamedDoubleParameter(string parmName)
        {
            // Reads come from the current item and work outside a cycle only while
            // mCurrentGraphicItem is set.
            if(parmName == ParameterNames.GraphicXLoc)
            {
                return mCurrentGraphicItem.XLoc;
            }
            else if(parmName == ParameterNames.GraphicYLoc)
            {
                return mCurrentGraphicItem.YLoc;
            }
            else if(parmName == ParameterNames.GraphicScaleFactor)
            {
                return mCurrentGraphicItem.ScaleFactor;
            }
            else if(parmName == ParameterNames.GraphicRotationAngle)
            {
                return mCurrentGraphicItem.RotationAngle;
            }
            throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.ReadNamedDoubleParameter.", "parmName");
        }


        // Set values in an edit object.  Only valid inside BeginEdit-EndEdit cycle.
        public override void WriteNamedOrientationParameter(string parmName, Orientation parmValue)
        {
            if (AreModifying == false)
                throw new InvalidOperationException("GraphicHelper.WriteNamedOrientationParameter called when not in an edit cycle (you must call one of the forms of BeginEdit against the ImageEdits or ProductEdits object before calling this function)");
            mChanges = true;

            if(parmName == ParameterNames.GraphicOrientation)
            {
                // Maps the public orientation onto the rotation enum: orient0 to ROT_0, orient90
                // to ROT_90_CNTRCLKWISE, orient180 to ROT_90_CLKWISE, orient270 to ROT_180. Any
                // other value keeps ROT_0. ReadNamedOrientationParameter and ConvertToROXObject
                // apply the inverse mapping, so round trips return the same enum value.
                IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation imxRotation = IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_0;
                switch(parmValue)
                {
                    case Orientation.orient0:   imxRotation = IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_0; break;
                    case Orientation.orient90:  imxRotation = IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CNTRCLKWISE; break;
                    case Orientation.orient180: imxRotation = IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CLKWISE; break;
                    case Orientation.orient270: imxRotation = IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_180; break;
                }


                //early out
                if(mCurrentGraphicItem.GraphicOrientation == imxRotation)
                    return;

                mCurrentGraphicItem.GraphicOrientation = imxRotation;
                mGraphicItems[mCurrentGraphicIndex].GraphicOrientation = mCurrentGraphicItem.GraphicOrientation;
				UpdateCurrentGraphicXform( parmName );
            }
            else throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.WriteNamedOrientationParameter.", "parmName");
        }


        // Read value from edit object.  
        public override Orientation ReadNamedOrientationParameter(string parmName)
        {

            if(parmName == ParameterNames.GraphicOrientation)
            {
                Orientation returnOrientation = Orientation.orient0;
                // Inverse of the mapping in WriteNamedOrientationParameter. An unlisted rotation
                // reads back as orient0.
                switch(mCurrentGraphicItem.GraphicOrientation)
                {
                    case IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_0:              returnOrientation = Orientation.orient0; break;
                    case IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_180:            returnOrientation = Orientation.orient270; break;
                    case IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CNTRCLKWISE: returnOrientation = Orientation.orient90; break;
                    case IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CLKWISE:     returnOrientation = Orientation.orient180; break;
                }
                return returnOrientation;
            }
            throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.ReadNamedOrientationParameter.", "parmName");
        }


        // Set values in an edit object.  Only valid inside BeginEdit-EndEdit cycle.
        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (AreModifying == false)
                throw new InvalidOperationException("GraphicHelper.WriteNamedIntParameter called when not in an edit cycle (you must call one of the forms of BeginEdit against the ImageEdits or ProductEdits object before calling this function)");
            mChanges = true;

            if(parmName == ParameterNames.GraphicWidth)
            {
                // SizeIsReadOnly is set by InsertGraphic and LoadFromChain for graphics whose
                // source type is not a custom graphic. Their size comes from the transform and
                // cannot be written.
                if(mCurrentGraphicItem.SizeIsReadOnly == true)
                    throw new System.InvalidOperationException("GraphicHelper : Width of this graphic is not modifiable (i.e.,it's not a RAW file)");
                if(mCurrentGraphicItem.Width == parmValue)
                    return; //early out

                mCurrentGraphicItem.Width = parmValue;

                mGraphicItems[mCurrentGraphicIndex].Width = parmValue;
                UpdateCurrentGraphicXform(parmName);
            }
            else if(parmName == ParameterNames.GraphicHeight)
            {
                if(mCurrentGraphicItem.SizeIsReadOnly == true)
                    throw new System.InvalidOperationException("GraphicHelper : Height of this graphic is not modifiable (i.e.,it's not a RAW file)");
                if(mCurrentGraphicItem.Height == parmValue)
                    return; //early out

                mCurrentGraphicItem.Height = parmValue;
                mGraphicItems[mCurrentGraphicIndex].Height = parmValue;
                UpdateCurrentGraphicXform(parmName);
            }
            else if(parmName == ParameterNames.CurrentGraphicIndex)
            {
                // The valid range excludes the bounding box. With 3 graphics plus the box, Count
                // is 4, maxIndex becomes 3, and the accepted values are -1 to 2. With an empty
                // collection only -1 passes.
                int maxIndex = mGraphicXformCollection.Count;
                if(maxIndex > 0 && mShowBoundingBox == true)
                    --maxIndex;

                if(parmValue < -1 || parmValue >= maxIndex)
                    throw new ArgumentOutOfRangeException("parmValue", parmValue, "Index can take values from 0 to " + (maxIndex-1) + ".");

                mCurrentGraphicIndex = parmValue;

                // Index -1 selects New Graphic mode, with a fresh default item that is not in the
                // list.
                if(parmValue == -1)
                {
                    mCurrentGraphicItem = new GraphicItem(mDefaultScaleFactor, mDefaultXLoc, mDefaultYLoc);
                }
                else
                {
                    mCurrentGraphicItem = mGraphicItems[mCurrentGraphicIndex];
                    // A null list entry is replaced by a default item stored back at that index,
                    // so the current item always aliases the list entry.
                    if(mCurrentGraphicItem == null)
                    {
                        mCurrentGraphicItem = new GraphicItem(mDefaultScaleFactor, mDefaultXLoc, mDefaultYLoc);
                        mGraphicItems[mCurrentGraphicIndex] = mCurrentGraphicItem;
                    }

                    // The box moves to the newly selected graphic. Selecting -1 leaves it where it
                    // was.
                    if(mShowBoundingBox)
                        UpdateBoundingBox(mGraphicXformCollection);
                }
            }
            else 
                throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.WriteNamedIntParameter.", "parmName");
        }


        // Read value from edit object. 
        public override int ReadNamedIntParameter(string parmName)
        {
            if(parmName == ParameterNames.GraphicWidth)
            {
                return mCurrentGraphicItem.Width;
            }
            else if(parmName == ParameterNames.GraphicHeight)
            {
                return mCurrentGraphicItem.Height;
            }
            else if(parmName == ParameterNames.CurrentGraphicIndex)
            {
                return mCurrentGraphicIndex;
            }
            else if(parmName == ParameterNames.NumGraphicItems)
            {
                // The count comes from the transform collection, not from mGraphicItems. It is 0
                // when no collection is held, and one is subtracted for the box whenever the flag
                // is on.
                if(mGraphicXformCollection == null)
                    return 0;

                int numGraphicItems = mGraphicXformCollection.Count;
                if(mShowBoundingBox == true)
                    --numGraphicItems;

                return numGraphicItems;
            }
            throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.ReadNamedIntParameter.", "parmName");
        }


        // Set values in an edit object. Only valid inside BeginEdit-EndEdit cycle.
        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            if (AreModifying == false)
                throw new InvalidOperationException("GraphicHelper.WriteNamedBoolParameter called when not in an edit cycle (you must call one of the forms of BeginEdit against the ImageEdits or ProductEdits object before calling this function)");
            mChanges = true;

            if(parmName == GraphicHelper.parmShowBoundingBox)
            {
                // Showing the box calls UpdateBoundingBox, which appends the rectangle transform
                // through GetBoundingBox if it is missing. Hiding it removes the last transform
                // only when that transform is the box.
                if(mShowBoundingBox == parmValue)
                    return; //early out

                mShowBoundingBox = parmValue;
                if(mShowBoundingBox == true)
                {
                    UpdateBoundingBox(mGraphicXformCollection);
                }
                else
                {
                    RemoveBoundingBox();
                }
            }
            else throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.WriteNamedBoolParameter.", "parmName");
        }


        // Read value from edit object. 
        public override bool ReadNamedBoolParameter(string parmName)
        {
            // A null name is rejected before comparison. This read, unlike the writes, works
            // outside an edit cycle.
            if(parmName == null)
                throw new System.ArgumentException("null string passed to GraphicHelper.ReadNamedBoolParameter.", "parmName");

            if(parmName == GraphicHelper.parmShowBoundingBox)
            {
                return mShowBoundingBox;
            }

            throw new System.ArgumentException("The parameter name \"" + parmName + "\" is invalid for GraphicHelper.ReadNamedBoolParameter.", "parmName");
        }


        /// <summary>
        /// A new array is built on each get. The third constructor argument is true only for
        /// NumGraphicItems, which no write method accepts.
        /// </summary>
        public override EditParameterDescription[] Parameters
		{
			get {return new EditParameterDescription[] 
								  {
								         new EditParameterDescription (parmGraphicPath,       typeof (string), false),
								         new EditParameterDescription (parmGraphicMaskPath,   typeof (string), false),
								         new EditParameterDescription (parmGraphicOrientation,typeof (Orientation),false),
								         new EditParameterDescription (parmGraphicWidth,      typeof (int), false),
								         new EditParameterDescription (parmGraphicHeight,     typeof (int), false),
								         new EditParameterDescription (parmGraphicXLoc,       typeof (double), false),
								         new EditParameterDescription (parmGraphicYLoc,       typeof (double), false),
								         new EditParameterDescription (parmGraphicScaleFactor,      typeof (double), false),
								         new EditParameterDescription (parmGraphicRotationAngle,      typeof (double), false),
								         new EditParameterDescription (parmNumGraphicItems,   typeof(int), true),
								         new EditParameterDescription (parmCurrentGraphicIndex, typeof(int), false),
								         new EditParameterDescription (parmShowBoundingBox,   typeof (bool), false),
								   };
			}
		}


        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // The helper adds nothing when its name appears in the comma-separated exclusion list.
            // Otherwise it registers its single transform collection by name.
            if (CSV.Contains(editExclusions, Name))
                return;

            xformList.Add(mCollectionName);
        }


        // Directs implementers to safely re-initialize any state data members necessary to validate the edit
        // for the current situation.
		public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions )
		{
            // Follows the same exclusion rule as IdentifyTransforms. The collection is rebuilt
            // from mGraphicItems, and an error string from SetupCollection becomes an exception.
            if (CSV.Contains(editExclusions, Name))
                return;

            TransformCollection xformCol = null;
            
            try
            {
                xformCol = (TransformCollection)xformList[mCollectionName];
                string init = SetupCollection(xformCol);
                if(init != null)     
                    throw new Exception(init);
            }
            finally
            {//release references to transforms
                // The local collection reference is released on both success and failure, so this
                // method holds nothing afterwards.
                if (xformCol != null)
                {
                    xformCol.Release();
                    xformCol = null;
                }
            }
        }


        // SetupCollection ...
        private string SetupCollection(TransformCollection collection)
        {
            //clear old collection
            if(collection == null)
                return "null collection passed to internal method GraphicHelper.SetupCollection";

            // Removes transforms from the end until the collection is empty, bounding box
            // included.
            while(collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
            }

            //set up collection based on grahic items
            foreach(GraphicItem item in mGraphicItems)
            {
                if(item != null)
                {
                    try
                    {
                        // When the box flag is on, the first insert makes GetBoundingBox append a
                        // fresh box. Every graphic is then inserted before it, so the box stays
                        // last.
                        InsertGraphic(collection, item, false);
                    }
                    catch(Exception e)
                    {
                        // The first failing item stops the rebuild. Its summary and the exception
                        // text come back as the error string, and items after it are not inserted.
                        return "While in GraphicHelper.SetupCollection, exception caught when setting up transform for graphic:\n" 
                               + item.GetSummary(0) + "\n\nException is:\n" + e.ToString();
                    }
                }
            }

            return null;
        }


        // LoggableModification ...
        public override bool LoggableModification 
        { 
            get 
            {
                // True as soon as any item has a graphic path. An empty list or only path-less
                // items give false.
                foreach(GraphicItem item in mGraphicItems)
                    if(item != null && item.HasGraphicPath == true)
                        return true;

                return false;
            } 
        }


        //Load from image chain
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, 
                                  IImageSource src, 
                                  object order, 
                                  object busObj, 
                                  object editOpsOnImageCollection)
        {

            //Find end of graphic transform collection
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder,
                                                                             mCollectionName + "_EXIT");
            // Without the exit marker there is nothing to load, and the method returns false
            // without touching the current state.
            if(xform == null)
                return false;


            //Reset transient state (some collection data is transient, such as current graphic. When we load from a 
            //loaded image chain, we don't know whether ReadNamedOrientation and all the others are going to be called after
            //the load. We don't want the latest one to have overwritten the state restored from the image chain, so initialize

            if(mGraphicItems == null)
                mGraphicItems = new List<GraphicItem>();

            // Existing items are discarded and the box flag reset before reading, so the loaded
            // chain fully defines the result.
            if(mGraphicItems.Count > 0)
                mGraphicItems.Clear();

            mShowBoundingBox = false;

            string endLabel = mCollectionName + "_ENTRANCE";            
            string xformLabel;
            // Walks upstream from the exit marker toward the entrance marker. A null label means
            // the chain ended first, which is reported by the exception after the loop.
            xform = GetUpstreamTransform(xform, imageChainHolder, out xformLabel);
            while(xformLabel != null && xformLabel != endLabel)
            {
                // A rectangle labelled as the box turns the flag on. Its frame size is cached so
                // GetBoundingBox reuses it instead of recomputing it from the image size.
                if(xformLabel != null && xformLabel == mBoxXformName)
                {
                    mShowBoundingBox = true;
                    IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation rectOp = (xform as IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation);
                    mBoxFrameWidth = rectOp.FrameWidth;
                    mBoxFrameHeight = rectOp.FrameHeight;
                }
                else
                {
                    // Inside the collection only graphic compose transforms and the box are
                    // expected. Any other label aborts the load.
                    if(xformLabel != mGraphicComposeAggName)
                        throw new Exception("GraphicHelper.LoadFromChain found transform with label " + xformLabel + "in its " + mCollectionName + " collection.");

                    //Copy graphic settings into GraphicItems list

                    IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg composeAgg = (IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg)xform;
                    // Rebuilds one item from the transform's creative definition: size,
                    // orientation, path, mask path and scale factor.
                    GraphicItem newGraphicItem = new GraphicItem();

                    //store creative width and height
                    IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeDefinition creativeDefinition = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeDefinition;
                    newGraphicItem.Width        = creativeDefinition.CreativeWidth;
                    newGraphicItem.Height       = creativeDefinition.CreativeHeight;

                    //store graphic orientation
                    IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition createGraphicDefinition = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition;
                    newGraphicItem.GraphicOrientation = createGraphicDefinition.Orientation;
 
                    //store graphic path
                    newGraphicItem.GraphicPath  = createGraphicDefinition.GraphicPath;

                    //store graphic mask path
                    newGraphicItem.GraphicMaskPath = createGraphicDefinition.GraphicMaskPath;

                    //store scale factor
                    newGraphicItem.ScaleFactor  = createGraphicDefinition.ScaleFactor;


                    //store graphic xloc and yloc
                    IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData trampData = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData;

                    // With tramp data, the center location, unrotated size and background size are
                    // read directly. Each missing key falls back to the value passed in: 1.0 for
                    // the sizes, or the item's and helper's current values.
                    if(trampData != null) //tramp data holds the unrotated size, scale factor, location and background size
                    {
                        double unrotatedComposedWidth = 1.0;
                        double unrotatedComposedHeight = 1.0;
                        double scaleFactor = 1.0;

                        unrotatedComposedWidth = GetTrampData(trampData, UnrotatedComposedWidthKey,     unrotatedComposedWidth);
                        unrotatedComposedHeight= GetTrampData(trampData, UnrotatedComposedHeightKey,    unrotatedComposedHeight);
                        scaleFactor            = GetTrampData(trampData, ScaleFactorKey,                scaleFactor);

                        newGraphicItem.UnrotatedComposedWidth = unrotatedComposedWidth;
                        // The composed size starts equal to the unrotated size. AdjustSizeForAngle
                        // below enlarges it when the rotation angle is non-zero.
                        newGraphicItem.ComposedWidth          = newGraphicItem.UnrotatedComposedWidth;
                        newGraphicItem.UnrotatedComposedHeight= unrotatedComposedHeight;
                        newGraphicItem.ComposedHeight         = newGraphicItem.UnrotatedComposedHeight;

                        //store graphic xloc and yloc
                        newGraphicItem.XLoc = GetTrampData(trampData, GraphicXLocKey, newGraphicItem.XLoc);
                        newGraphicItem.YLoc = GetTrampData(trampData, GraphicYLocKey, newGraphicItem.YLoc);

                        //store image width and height
                        mLastImageWidth  = GetTrampData(trampData, BackgroundWidthKey, mLastImageWidth);
                        mLastImageHeight = GetTrampData(trampData, BackgroundHeightKey, mLastImageHeight);
                    }
                    else
                    {
                        // Without tramp data, the composed size is read from the transform and
                        // aspect-adjusted. The stored top-left corner is turned back into a
                        // center. For example, XLocation 0.3 with composed width 0.2 gives XLoc
                        // 0.4.
                        IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio composite = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio;
                        composite.GetComposedSize(ref newGraphicItem.ComposedWidth, ref newGraphicItem.ComposedHeight);
                        AdjustComposedSize(newGraphicItem);
                        newGraphicItem.XLoc                   = createGraphicDefinition.XLocation + 0.5 * newGraphicItem.ComposedWidth;
                        newGraphicItem.YLoc                   = createGraphicDefinition.YLocation + 0.5 * newGraphicItem.ComposedHeight;
                    }

                    //store rotation angle
                    IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation editRotation = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation;
                    newGraphicItem.RotationAngle = editRotation.RotationAngle;
                    // Must run after RotationAngle is set. For a non-zero angle it replaces the
                    // composed size with the rotated bounding size.
                    AdjustSizeForAngle(newGraphicItem);

                    //store source type
                    newGraphicItem.SourceType      = creativeDefinition.SourceType;
                    // Graphics that are not custom sources get read-only size, so
                    // WriteNamedIntParameter rejects width and height for them.
                    if(newGraphicItem.SourceType != IMXDIWGRAPHICCOMPOSEAGGLib.ImxCreativeSourceType.ImxCreativeSourceType_CUSTOM_GRAPHIC)
                        newGraphicItem.SizeIsReadOnly = true;

                    //Wrap up
                    mGraphicItems.Add(newGraphicItem);
                }

                xform = GetUpstreamTransform(xform, imageChainHolder, out xformLabel);
            }

            if(xformLabel == null)
                throw new Exception("GraphicHelper.LoadFromChain found transform with label " + mCollectionName 
                                    + "_EXIT, but not " + endLabel);

            // Markers with no graphics between them count as nothing loaded.
            if(mGraphicItems.Count < 1)
                return false;

            // Items were collected from the exit backwards. Reversing puts the first transform at
            // index 0, restoring the index match between the list and the collection.
            mGraphicItems.Reverse();

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            return true;
        }

        //ConvertToROXObject
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            // Produces one committed, renderable edit cycle. The operation sequence replays the
            // items through SetParameter.
            err =ConversionErrorType.NoError;

            ROX.EditCycle editCycle = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting (editCycle);

            editCycle.Commit = true;
            editCycle.Renderable = true;
            editCycle.Name = new string[1];
            editCycle.Name[0] = Name;    // this is GraphicHelper
            
            List<ROX.EditOp> opList = new List<ROX.EditOp>();

            ROX.EditOp op = null;

            // Each graphic starts with a "NewGraphic" operation, which SetParameter turns into
            // selecting index -1. The GraphicPath operation must come next: it inserts the item,
            // and the operations after it write through mGraphicItems[mCurrentGraphicIndex], which
            // is only valid once the item exists.
            foreach(GraphicItem graphicItem in mGraphicItems)
            {
                //New Graphic
                op = new ROX.EditOp();
                op.Name = "NewGraphic";
                op.Value = null;
                opList.Add(op);

                //GraphicPath
                op = new ROX.EditOp();
                op.Name = parmGraphicPath;
                op.Value = graphicItem.GraphicPath.ToString();
                opList.Add(op);

                //GraphicMaskPath
                op = new ROX.EditOp();
                op.Name = parmGraphicMaskPath;
                op.Value = graphicItem.GraphicMaskPath.ToString();
                opList.Add(op);

                //GraphicOrientation
                op = new ROX.EditOp();
                op.Name = parmGraphicOrientation;

                // Uses the same rotation-to-orientation mapping as ReadNamedOrientationParameter.
                // The name written by ToString is what Enum.Parse in SetParameter reads back.
                Orientation orient = Orientation.orient0;
                switch(graphicItem.GraphicOrientation)
                {
                    case IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_0:              orient = Orientation.orient0; break;
                    case IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_180:            orient = Orientation.orient270; break;
                    case IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CNTRCLKWISE: orient = Orientation.orient90; break;
                    case IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CLKWISE:     orient = Orientation.orient180; break;
                }
                op.Value = orient.ToString();
                opList.Add(op);
         
                //GraphicWidth
                if (!graphicItem.SizeIsReadOnly)
                {
                    op = new ROX.EditOp();
                    op.Name = parmGraphicWidth;
                    op.Value = graphicItem.Width.ToString();
                    opList.Add(op);

                    //GraphicHeight
                    op = new ROX.EditOp();
                    op.Name = parmGraphicHeight;
                    op.Value = graphicItem.Height.ToString();
                    opList.Add(op);
                }

                //GraphicXLoc
                op = new ROX.EditOp();
                op.Name = parmGraphicXLoc;
                // Numbers are written with ToString and read back with int.Parse and double.Parse,
                // both in the current culture.
                op.Value = graphicItem.XLoc.ToString();
                opList.Add(op);


                //GraphicYLoc
                op = new ROX.EditOp();
                op.Name = parmGraphicYLoc;
                op.Value = graphicItem.YLoc.ToString();
                opList.Add(op);

                //GraphicScaleFactor
                op = new ROX.EditOp();
                op.Name = parmGraphicScaleFactor;
                op.Value = graphicItem.ScaleFactor.ToString();
                opList.Add(op);

                //GraphicRotationAngle
                op = new ROX.EditOp();
                op.Name = parmGraphicRotationAngle;
                op.Value = graphicItem.RotationAngle.ToString();
                opList.Add(op);
            }


            //CurrentGraphicIndex
            op = new ROX.EditOp();
            op.Name = parmCurrentGraphicIndex;
            op.Value = mCurrentGraphicIndex.ToString();
            opList.Add(op);


            //ShowBoundingBox
            op = new ROX.EditOp();
            op.Name = parmShowBoundingBox;
            op.Value = mShowBoundingBox.ToString();
            opList.Add(op);
          
            editCycle.Op = opList.ToArray();

            return editCycle;
        }


        //SetParameter
        public override void SetParameter (string paramName, string paramValue )
		{
			// Routes each named operation to the matching typed write method, parsing the string
			// value. Parse failures propagate as exceptions, and an unknown name throws.
			if (paramName == parmCurrentGraphicIndex)
				this.WriteNamedIntParameter(paramName, int.Parse(paramValue));

            else if (paramName == "NewGraphic")
                this.WriteNamedIntParameter(parmCurrentGraphicIndex, -1);

			else if (paramName == parmGraphicPath)
				this.WriteNamedStringParameter(paramName, paramValue);

			else if (paramName == parmGraphicMaskPath)
				this.WriteNamedStringParameter(paramName, paramValue);

			else if (paramName == parmGraphicOrientation)
				this.WriteNamedOrientationParameter(paramName, (Orientation)Enum.Parse(typeof(Orientation), paramValue));

            else if (paramName == parmGraphicWidth)
                this.WriteNamedIntParameter(paramName, int.Parse(paramValue));

            else if (paramName == parmGraphicHeight)
                this.WriteNamedIntParameter(paramName, int.Parse(paramValue));

            else if (paramName == parmGraphicXLoc)
                this.WriteNamedDoubleParameter(paramName, double.Parse(paramValue));

            else if (paramName == parmGraphicYLoc)
                this.WriteNamedDoubleParameter(paramName, double.Parse(paramValue));

            else if (paramName == parmGraphicScaleFactor)
                this.WriteNamedDoubleParameter(paramName, double.Parse(paramValue));

            else if (paramName == parmGraphicRotationAngle)
                this.WriteNamedDoubleParameter(paramName, double.Parse(paramValue));

            else if (paramName == parmShowBoundingBox)
                this.WriteNamedBoolParameter (paramName, bool.Parse(paramValue));

			else         
				throw new Exception("Unrecognized param name \"" + paramName + "\" passed to TextHelper.SetParameter");
		}


        // InsertGraphic ...
        private void InsertGraphic(TransformCollection collection, GraphicItem item, bool isNewGraphic)
        {
            //early out
            if(collection == null || item == null || !item.HasGraphicPath)
                return;

            // Does nothing for a null collection, a null item or an item without a path. Otherwise
            // it builds one compose transform from the item and adds it to the collection.
            ITransform xform = null;
            ITransform boundingBoxXform = null;
            try
            {
                // Checks out a compose transform from the pool. A null result is reported as an
                // exception rather than inserting nothing.
                xform = TransformPool.CheckOut(mGraphicComposeAggName);
                if(xform == null)
                    throw new Exception("In GraphicHelper.InsertTransform, TransformPool.CheckOut(\"" + mGraphicComposeAggName + "\" returned null");

                IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg composeAgg = (IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg)xform.Xform;
                IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData trampDataForClear = xform.Xform as IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData;

                // Clears any tramp data the checked-out transform already holds before this item's
                // keys are written.
                if(trampDataForClear != null)
                    trampDataForClear.ClearTrampData();

                composeAgg.Label = mGraphicComposeAggName;

                IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeDefinition creativeDefinition = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeDefinition;

                // Set the width and height for the core, centered image)
                creativeDefinition.CreativeWidth  = item.Width;
                creativeDefinition.CreativeHeight = item.Height;

                IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition createGraphicDefinition = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition;
                createGraphicDefinition.GraphicPath     = item.GraphicPath;
                createGraphicDefinition.GraphicMaskPath = item.GraphicMaskPath;
                createGraphicDefinition.ScaleFactor     = item.ScaleFactor;
                createGraphicDefinition.Orientation     = item.GraphicOrientation;

                if(trampDataForClear != null)
                {
                    // The center location and scale factor go into tramp data so LoadFromChain can
                    // read them back directly.
                    trampDataForClear.SetTrampData( GraphicXLocKey, item.XLoc);
                    trampDataForClear.SetTrampData( GraphicYLocKey, item.YLoc);
                    trampDataForClear.SetTrampData( ScaleFactorKey, item.ScaleFactor);
                }

                composeAgg.StatusOK();

                // A new graphic records the current image size, which GetImageWidth reads and
                // caches. A rebuilt graphic reuses the cached size, so the stored background size
                // stays the one the item's normalized values were based on.
                if(isNewGraphic)
                {
                    trampDataForClear.SetTrampData(BackgroundWidthKey, GetImageWidth());
                    trampDataForClear.SetTrampData(BackgroundHeightKey, GetImageHeight());
                }
                else
                {
                    trampDataForClear.SetTrampData(BackgroundWidthKey, mLastImageWidth);
                    trampDataForClear.SetTrampData(BackgroundHeightKey, mLastImageHeight);
                }

                item.SourceType = creativeDefinition.SourceType;
                // For a non-custom source, the transform decides the size. The item takes that
                // size and becomes read-only.
                if(creativeDefinition.SourceType != IMXDIWGRAPHICCOMPOSEAGGLib.ImxCreativeSourceType.ImxCreativeSourceType_CUSTOM_GRAPHIC)
                {
                    item.Width  = creativeDefinition.CreativeWidth;
                    item.Height = creativeDefinition.CreativeHeight;

                    item.SizeIsReadOnly = true;

                    // A newly added read-only graphic takes its composed size from the transform.
                    // Width and height are swapped for quarter-turn orientations, then
                    // aspect-adjusted, and the result is stored as the unrotated size.
                    if(isNewGraphic)
                    {
                        //this is a read only (protected) graphic
                        //display it in its 'natural' size
                        IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio composite = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio;
                        composite.GetComposedSize(ref item.ComposedWidth, ref item.ComposedHeight);
                        if(item.GraphicOrientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CLKWISE || item.GraphicOrientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CNTRCLKWISE)
                        {
                            double exchange = item.ComposedWidth;
                            item.ComposedWidth = item.ComposedHeight;
                            item.ComposedHeight = exchange;
                        }

                        AdjustComposedSize(item);

                        item.UnrotatedComposedWidth = item.ComposedWidth;
                        item.UnrotatedComposedHeight = item.ComposedHeight;

                    }
                }

                // Position and unrotated size are only written once the unrotated size is known.
                // The top-left corner is the center minus half the composed size: XLoc 0.5 with
                // composed width 0.2 gives XLocation 0.4.
                if(item.UnrotatedComposedWidth != 0 && item.UnrotatedComposedHeight != 0)
                {
                    trampDataForClear.SetTrampData(UnrotatedComposedWidthKey,   item.UnrotatedComposedWidth);
                    trampDataForClear.SetTrampData(UnrotatedComposedHeightKey,  item.UnrotatedComposedHeight);

                    createGraphicDefinition.XLocation = item.XLoc - 0.5 * item.ComposedWidth;
                    createGraphicDefinition.YLocation = item.YLoc - 0.5 * item.ComposedHeight;
                }

                // The rotation angle is applied on every insert, including rebuilds.
                IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation editRotation = composeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation;
                editRotation.RotationAngle = item.RotationAngle;

                // When the box is shown, GetBoundingBox appends one if it is missing, and the
                // graphic is inserted just before it. With 2 graphics plus the box, Count becomes
                // 4 and the new index is 2.
                if(mShowBoundingBox)
                {
                    //If a bounding box is being displayed, it must be the last item, so insert new transform before that
                    boundingBoxXform = GetBoundingBox(collection);

                    // The box is fitted to this graphic's top-left corner and composed size, so it
                    // surrounds the graphic just inserted.
                    IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation rectOp    = (IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation)boundingBoxXform.Xform;
                    rectOp.Xorigin = createGraphicDefinition.XLocation;
                    rectOp.Yorigin = createGraphicDefinition.YLocation;
                    rectOp.RectWidth = item.ComposedWidth;
                    rectOp.RectHeight = item.ComposedHeight;
                    collection.Insert(collection.Count - 1, xform);

                    mCurrentGraphicIndex = collection.Count - 2;
                }
                else
                {
                    // Without a box the graphic is appended, and its index is the last position.
                    collection.Add(xform);
                    mCurrentGraphicIndex = collection.Count - 1;
                }
            } 
            finally
            {//release references to transforms obtained
                // Releases this method's own references to the new transform and the box whether
                // or not an exception occurred.
                if(xform != null)
                {
                    xform.Release();
                    xform = null;
                }

                if(boundingBoxXform != null)
                {
                    boundingBoxXform.Release();
                    boundingBoxXform = null;
                }
            }
        }



        // UpdateCurrentGraphicXform ...
        private void UpdateCurrentGraphicXform(string parmName)
        {
            //Early Out - neither a transform collection nor a valid current graphic to operate on
            if(mGraphicXformCollection == null || mCurrentGraphicIndex < 0)
                return;


            // Returns early when there is no collection or in New Graphic mode (index -1), where
            // the current item has no transform yet.
            ITransform currentGraphicItem = null;
            try
            {
                //Get reference to current graphic transform
                currentGraphicItem = mGraphicXformCollection[mCurrentGraphicIndex];


                //We really shouldn't be getting a NULL back for an Element we should have for sure!!! All items should have received an IImxGraphicComposeAgg
                if(currentGraphicItem == null)
                    throw new Exception("Unexpected NULL xform in GraphicHelper's GraphicCollection");

                IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg imxGraphicComposeAgg = (IMXDIWGRAPHICCOMPOSEAGGLib.IImxGraphicComposeAgg)currentGraphicItem.Xform;
                IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeDefinition                imxCreativeDefinition     = imxGraphicComposeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeDefinition;
                IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition         imxCreativeGraphicDefinition = imxGraphicComposeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IImxCreativeGraphicDefinition;
                IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData trampData = imxGraphicComposeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData;

                // Quarter-turn changes swap the stored unrotated width and height. For example,
                // ROT_0 changed to ROT_90_CLKWISE sets the flag, while ROT_0 to ROT_180 does not.
                bool doSwapWidthHeight = false; //swap small/large dims if we change from landscape to portrait (or vice versa)

                if(parmName == ParameterNames.GraphicPath)
                {
                    imxCreativeGraphicDefinition.GraphicPath = mCurrentGraphicItem.GraphicPath;
                }
                else if(parmName == ParameterNames.GraphicMaskPath)
                {
                    imxCreativeGraphicDefinition.GraphicMaskPath = mCurrentGraphicItem.GraphicMaskPath;
                }
                else if(parmName == ParameterNames.GraphicWidth)
                {
                    imxCreativeDefinition.CreativeWidth = mCurrentGraphicItem.Width;
                }
                else if(parmName == ParameterNames.GraphicHeight)
                {
                    imxCreativeDefinition.CreativeHeight = mCurrentGraphicItem.Height;
                }
                else if(parmName == ParameterNames.GraphicScaleFactor)
                {
                    imxCreativeGraphicDefinition.ScaleFactor = mCurrentGraphicItem.ScaleFactor;
                }
                else if(parmName == ParameterNames.GraphicOrientation)
                {
                    // The transform's old orientation is compared with the item's new one before
                    // the new orientation is written below. That comparison needs the old value
                    // still in place.
                    if(imxCreativeGraphicDefinition.Orientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_0 ||
                        imxCreativeGraphicDefinition.Orientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_180)
                    {
                        if( mCurrentGraphicItem.GraphicOrientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CLKWISE ||
                            mCurrentGraphicItem.GraphicOrientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CNTRCLKWISE)
                        {
                            doSwapWidthHeight = true;
                        }
                    }
                    else
                    {
                        if(mCurrentGraphicItem.GraphicOrientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_0 ||
                            mCurrentGraphicItem.GraphicOrientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_180)
                        {
                            doSwapWidthHeight = true;
                        }
                    }

                    imxCreativeGraphicDefinition.Orientation = mCurrentGraphicItem.GraphicOrientation;
                }

                // All size and position updates depend on StatusOK returning true. Otherwise only
                // the direct property write above reaches the transform.
                if(imxGraphicComposeAgg.StatusOK())
                {
                    IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio composite = imxGraphicComposeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditCompositeFixedAspectRatio;
                    composite.GetComposedSize(ref mCurrentGraphicItem.ComposedWidth, ref mCurrentGraphicItem.ComposedHeight);

                    // Quarter-turn orientations swap the composed width and height read from the
                    // transform, in the same way as InsertGraphic.
                    if( mCurrentGraphicItem.GraphicOrientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CLKWISE || mCurrentGraphicItem.GraphicOrientation == IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation.ROT_90_CNTRCLKWISE)
                    {
                        double exchange = mCurrentGraphicItem.ComposedWidth;
                        mCurrentGraphicItem.ComposedWidth = mCurrentGraphicItem.ComposedHeight;
                        mCurrentGraphicItem.ComposedHeight = exchange;
                    }
                    if(doSwapWidthHeight)
                    {
                        double exchange                       = mCurrentGraphicItem.UnrotatedComposedWidth;
                        mCurrentGraphicItem.UnrotatedComposedWidth  = mCurrentGraphicItem.UnrotatedComposedHeight;
                        mCurrentGraphicItem.UnrotatedComposedHeight = exchange;
                    }


                    AdjustComposedSize(mCurrentGraphicItem);

                    // When no unrotated size is known yet, it is taken from the composed size and
                    // saved with the scale factor. Later scale changes then have a base to rescale
                    // from.
                    if(mCurrentGraphicItem.UnrotatedComposedWidth == 0 || mCurrentGraphicItem.UnrotatedComposedHeight == 0)
                    {
                        mCurrentGraphicItem.UnrotatedComposedWidth = mCurrentGraphicItem.ComposedWidth;
                        mCurrentGraphicItem.UnrotatedComposedHeight = mCurrentGraphicItem.ComposedHeight;
                        trampData.SetTrampData(UnrotatedComposedWidthKey,   mCurrentGraphicItem.UnrotatedComposedWidth);
                        trampData.SetTrampData(UnrotatedComposedHeightKey,  mCurrentGraphicItem.UnrotatedComposedHeight);
                        trampData.SetTrampData(ScaleFactorKey,              mCurrentGraphicItem.ScaleFactor);

                        DumpTrampData(trampData);
                    }

                    if(parmName == ParameterNames.GraphicXLoc)
                    {
                        // The transform stores a top-left corner, so the item's center is shifted
                        // by half the composed size, and the center itself goes into tramp data.
                        double graphicXOrigin = mCurrentGraphicItem.XLoc - 0.5 * mCurrentGraphicItem.ComposedWidth;
                        imxCreativeGraphicDefinition.XLocation = graphicXOrigin;
                        if(trampData != null)
                        {
                            trampData.SetTrampData(GraphicXLocKey, mCurrentGraphicItem.XLoc);
                        }
                    }
                    else if(parmName == ParameterNames.GraphicYLoc)
                    {
                        double graphicYOrigin = mCurrentGraphicItem.YLoc - 0.5 * mCurrentGraphicItem.ComposedHeight;
                        imxCreativeGraphicDefinition.YLocation = graphicYOrigin;
                        if(trampData != null)
                        {
                            trampData.SetTrampData(GraphicYLocKey, mCurrentGraphicItem.YLoc);
                        }
                    }
                    else if(parmName == ParameterNames.GraphicScaleFactor)
                    {
                        // The unrotated size is rescaled by the ratio of new to old scale factor,
                        // with the old factor taken from tramp data. For example, width 0.3 at
                        // stored scale 0.2 with new scale 0.3 becomes 0.45. The new factor is then
                        // stored as the next base.
                        if(trampData != null)
                        {
                            double unrotatedComposedWidth = mCurrentGraphicItem.UnrotatedComposedWidth;
                            double unrotatedComposedHeight = mCurrentGraphicItem.UnrotatedComposedHeight;
                            double oldScaleFactor = mCurrentGraphicItem.ScaleFactor;

                            unrotatedComposedWidth = GetTrampData(trampData, UnrotatedComposedWidthKey,     unrotatedComposedWidth);
                            unrotatedComposedHeight= GetTrampData(trampData, UnrotatedComposedHeightKey,    unrotatedComposedHeight);
                            oldScaleFactor         = GetTrampData(trampData, ScaleFactorKey,                oldScaleFactor);

                            mCurrentGraphicItem.UnrotatedComposedWidth = unrotatedComposedWidth * mCurrentGraphicItem.ScaleFactor / oldScaleFactor;
                            mCurrentGraphicItem.UnrotatedComposedHeight = unrotatedComposedHeight * mCurrentGraphicItem.ScaleFactor / oldScaleFactor;

                            trampData.SetTrampData(UnrotatedComposedWidthKey,   mCurrentGraphicItem.UnrotatedComposedWidth);
                            trampData.SetTrampData(UnrotatedComposedHeightKey,  mCurrentGraphicItem.UnrotatedComposedHeight);
                            trampData.SetTrampData(ScaleFactorKey,              mCurrentGraphicItem.ScaleFactor);
                        }
                    }

                    // The corner is set from the unrotated composed size first. It is set again
                    // below after AdjustSizeForAngle enlarges the size, so the graphic's center
                    // stays fixed as it rotates.
                    imxCreativeGraphicDefinition.XLocation = mCurrentGraphicItem.XLoc - 0.5 * mCurrentGraphicItem.ComposedWidth;
                    imxCreativeGraphicDefinition.YLocation = mCurrentGraphicItem.YLoc - 0.5 * mCurrentGraphicItem.ComposedHeight;

                    if(parmName == ParameterNames.GraphicRotationAngle)
                    {
                        IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation editRotation = imxGraphicComposeAgg as IMXDIWGRAPHICCOMPOSEAGGLib.IEKCKioskEditRotation;
                        editRotation.RotationAngle = mCurrentGraphicItem.RotationAngle;
                    }

                    // For non-zero angles this replaces the composed size with the rotated
                    // bounding size, which the corner and box calculations then use.
                    AdjustSizeForAngle(mCurrentGraphicItem);

                    imxCreativeGraphicDefinition.XLocation = mCurrentGraphicItem.XLoc - 0.5 * mCurrentGraphicItem.ComposedWidth;
                    imxCreativeGraphicDefinition.YLocation = mCurrentGraphicItem.YLoc - 0.5 * mCurrentGraphicItem.ComposedHeight;

                    // Keeps the box around the current graphic after every change to its size or
                    // position.
                    if(mShowBoundingBox == true)
                        UpdateBoundingBox(mGraphicXformCollection);
                }
            }
            finally
            {
                // Releases this method's reference to the current compose transform on every exit
                // path.
                if(currentGraphicItem != null)
                {
                    currentGraphicItem.Release();
                    currentGraphicItem = null;
                }
            }
        }


        // UpdateBoundingBox ...
        private void UpdateBoundingBox(TransformCollection collection)
        {
            // Positions the box over the current item's composed rectangle. For example, XLoc 0.5
            // with composed width 0.3 gives Xorigin 0.35 and RectWidth 0.3.
            IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation rectOp = null;
            ITransform bbXform = null;
            try
            {
                bbXform = GetBoundingBox(collection);
                rectOp = bbXform.Xform as IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation;

                // The rectangle interface is required. A last element that lacks it raises an
                // exception instead of being positioned.
                if(rectOp == null)
                    throw new Exception("Expected last xform in GraphicHelper's GraphicCollection to be a DrawRectOperation");

                if(rectOp != null)
                {
                    rectOp.Xorigin = mCurrentGraphicItem.XLoc - 0.5 * mCurrentGraphicItem.ComposedWidth;
                    rectOp.Yorigin = mCurrentGraphicItem.YLoc - 0.5 * mCurrentGraphicItem.ComposedHeight;
                    rectOp.RectWidth = mCurrentGraphicItem.ComposedWidth;
                    rectOp.RectHeight = mCurrentGraphicItem.ComposedHeight;
                }
            }
            finally
            {
                if(bbXform != null)
                {
                    bbXform.Release();
                    bbXform = null;
                }
            }
        }



        /// <summary>
        /// Reads the width from the collection's transform through GetWidth(0) and caches it. With
        /// no collection, or when the read throws, the last cached width is returned. It starts at
        /// 1.0.
        /// </summary>
        private double GetImageWidth()
        {
            if(mGraphicXformCollection == null)
                return mLastImageWidth;

            try
            {
                IMXRESSELECTOPERATIONCTRLLib.IImxTransform firstTransform = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)mGraphicXformCollection.Xform;
                mLastImageWidth = firstTransform.GetWidth(0);
            }
            catch
            {
                //keep the stored width if the current width can't be read
            }

            return mLastImageWidth;
        }


        /// <summary>
        /// Mirrors GetImageWidth for the height. A successful read also updates the cached
        /// mLastImageHeight used elsewhere.
        /// </summary>
        private double GetImageHeight()
        {
            if(mGraphicXformCollection == null)
                return mLastImageHeight;

            try
            {
                IMXRESSELECTOPERATIONCTRLLib.IImxTransform firstTransform = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)mGraphicXformCollection.Xform;
                mLastImageHeight = firstTransform.GetHeight(0);
            }
            catch
            {
                //keep the stored height if the current height can't be read
            }

            return mLastImageHeight;
        }



        /// <summary>
        /// Returns the box transform, creating and appending one when the collection is empty or
        /// its last element is not the box. The caller must release the returned reference, as
        /// every caller does in a finally block.
        /// </summary>
        private ITransform GetBoundingBox( TransformCollection collection)
        {
            IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation        rectOp      = null;
                        
            ITransform boxXform = null;

            //If zero-length collection or end of collection is not the bounding box, create and append
            //a bevel-less red rectangle to the collection.
            if(collection.Count == 0 || collection.LabelOf(collection.Count - 1) != mBoxXformName)
            {
                boxXform = TransformPool.CheckOut(mBoxXformName);
                if(boxXform == null)
                    throw new Exception("In GraphicHelper.InsertTransform, TransformPool.CheckOut(\"" + mBoxXformName + "\" returned null");
                
                collection.Add(boxXform);
                rectOp = (IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation)boxXform.Xform;
                rectOp.Label = mBoxXformName;

                // A new box is styled as a plain frame, without bevel or offset, drawn inside the
                // rectangle with full opacity.
                rectOp.FrameBevel              = false;
                rectOp.FrameColorTopR          = 192;
                rectOp.FrameColorTopG          = 0;
                rectOp.FrameColorTopB          = 0;
                rectOp.FrameOpacity            = 1;
                rectOp.FrameOffset             = false;
                rectOp.FrameOutside            = false;

                // The frame thickness is computed once and then reused. The long axis gets 0.004
                // and the short axis is scaled by the aspect ratio. For a 1.5 by 1.0 image, width
                // is 0.004 and height 0.006, and both equal 0.006 in absolute units.
                if(mBoxFrameHeight == 0 || mBoxFrameWidth == 0)
                {
                    double imageWidth = GetImageWidth();
                    double imageHeight = GetImageHeight();
                    mBoxFrameWidth = 0.004;
                    mBoxFrameHeight = 0.004 * imageWidth / imageHeight;
                    if(imageWidth < imageHeight)
                    {
                        mBoxFrameWidth = 0.004 * imageHeight / imageWidth;
                        mBoxFrameHeight = 0.004;
                    }
                }

                rectOp.FrameWidth              = mBoxFrameWidth;
                rectOp.FrameHeight             = mBoxFrameHeight;
            }
            else
            {
                // An existing box is returned as found, keeping its current style and frame size.
                boxXform = collection[collection.Count - 1];
                rectOp = boxXform.Xform as IMXDRAWRECTOPERATIONCTRLLib.IImxDrawRectOperation;
            }

            return boxXform;
        }



        /// <summary>
        /// Only a last element labelled as the box is removed. When no box exists, nothing changes.
        /// </summary>
        private void RemoveBoundingBox()
        {
            if(mGraphicXformCollection == null || mGraphicXformCollection.Count == 0)
                return;

            if(mGraphicXformCollection.LabelOf(mGraphicXformCollection.Count - 1) == mBoxXformName)
                mGraphicXformCollection.RemoveAt(mGraphicXformCollection.Count - 1);
        }



        /// <summary>
        /// Converts degrees to radians for the trigonometry in AdjustSizeForAngle. For example, 90
        /// degrees gives π/2.
        /// </summary>
        private double Degrees2Radians(double degrees)
        {
            return (degrees) * Math.PI / 180.0;
        }


        // AdjustComposedSize
        private void AdjustComposedSize(GraphicItem item)
        {
            // Scales the composed size along the image's longer side by the aspect ratio. On a 1.5
            // by 1.0 image, composed width 0.3 becomes 0.2. On a 1.0 by 1.5 image, composed height
            // 0.3 becomes 0.2. A square image leaves the size unchanged.
            double currentImageWidth = GetImageWidth();
            double currentImageHeight = GetImageHeight();

            if(currentImageWidth > currentImageHeight)
            {
                item.ComposedWidth  = item.ComposedWidth * currentImageHeight / currentImageWidth;
            }
            else
            {
                item.ComposedHeight = item.ComposedHeight * currentImageWidth / currentImageHeight;
            }
        }


        // AdjustSizeForAngle
        private void AdjustSizeForAngle(GraphicItem item)
        {
            // An angle of 0 leaves the composed size unchanged. Otherwise the normalized unrotated
            // size is converted to absolute units with the cached image size, the rotated bounding
            // size is computed, and the result is normalized again.
            if(item.RotationAngle != 0)
            {
                double imageWidth   = mLastImageWidth;
                double imageHeight  = mLastImageHeight;

                double unrotatedComposedWidthInches = item.UnrotatedComposedWidth * imageWidth;
                double unrotatedComposedHeightInches = item.UnrotatedComposedHeight * imageHeight;
            
                double radians = Degrees2Radians(item.RotationAngle);
                double cosine = Math.Abs(Math.Cos(radians));
                double sine = Math.Abs(Math.Sin(radians));

                // On a 1 by 1 image, an unrotated 0.2 by 0.1 rotated by 90 degrees gives 0.1 by
                // 0.2. At 45 degrees both sides become 0.3 × 0.7071 ≈ 0.212. Absolute values of
                // the cosine and sine keep negative angles symmetric.
                double rotatedComposedWidthInches = unrotatedComposedHeightInches * sine + unrotatedComposedWidthInches * cosine;
                double rotatedComposedHeightInches = unrotatedComposedHeightInches * cosine + unrotatedComposedWidthInches * sine;

                item.ComposedWidth = rotatedComposedWidthInches / imageWidth;
                item.ComposedHeight = rotatedComposedHeightInches / imageHeight;
            }
        }



        // GetTrampData ...
        private double GetTrampData(IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData trampData, string key, double defaultValue)
        {
            // Returns the default when the key yields null. The stored value must be a boxed
            // double to unbox. Any failure in the read or the cast surfaces as an
            // ArgumentException naming the key.
            object tempVal = null;
            double returnVal = defaultValue;
            
            try
            {
                trampData.GetTrampData(key, ref tempVal);
                if (tempVal != null)
                    returnVal = (double) tempVal;
            }
            catch
            {
                throw new System.ArgumentException("GraphicHelper.GetTrampData: key " + key + " not found");
            }
            return returnVal;
        }


        // DumpTrampData ...
        private void DumpTrampData(IMXDIWGRAPHICCOMPOSEAGGLib.IImxTrampData trampData)
        {
            // Reads every key through GetTrampData and discards the values. The only effect is
            // that a key whose value cannot be read as a double throws here.
            object tempVal = null;
            trampData.GetTrampDataKeyNames(ref tempVal);
            string[] keys = (string[])tempVal;

            foreach(string key in keys)
            {
                double dummy = 0;
                dummy = GetTrampData(trampData, key, dummy);
            }
        }


#endregion //Public Methods


#region Checkpoint Management
        /// <summary>
        /// Counts only intermediate checkpoints, not the begin-edit snapshot. It is 0 when none
        /// have been created.
        /// </summary>
        public int NumberOfCheckpoints
        {
            get {return mCheckpoints == null ? 0 : mCheckpoints.Count;}
        }


        /// <summary>
        /// Only allowed during a cycle. The snapshot includes the current changes flag, so rolling
        /// back also restores whether the cycle counted as changed.
        /// </summary>
        public void CreateCheckpoint()
        {
            if(AreModifying == false)
                throw new Exception("GraphicHelper.CreateCheckpoint - Intermediate checkpoints can only be created (and only live) while in an edit cycle");

            if(mCheckpoints == null)
                mCheckpoints = new List<Checkpoint>();

            mCheckpoints.Add(new Checkpoint(mGraphicItems, mCurrentGraphicItem, mCurrentGraphicIndex,
                                            mShowBoundingBox, mLastImageWidth, mLastImageHeight, mChanges));
        }


        /// <summary>
        /// Null lists and out-of-range indexes are ignored silently, unlike the rollback methods,
        /// which throw.
        /// </summary>
        public void DeleteCheckpoint(int index)
        {
            if(mCheckpoints == null)
                return;

            if(index < 0 || index >= mCheckpoints.Count)
                return;

            mCheckpoints.RemoveAt(index);
        }
        

        /// <summary>
        /// Empties the list but keeps it allocated. EndEdit is what sets it to null.
        /// </summary>
        public void DeleteAllCheckpoints()
        {
            if(mCheckpoints != null)
                mCheckpoints.Clear();
        }


        /// <summary>
        /// With an empty but allocated list, the index passed is -1, which RollbackToCheckpoint
        /// rejects.
        /// </summary>
        public void RollbackToLastCheckpoint()
        {
            if(mCheckpoints == null)
                throw new Exception("GraphicHelper.RollbackToCheckpoint called, but there are no checkpoints");

            RollbackToCheckpoint(mCheckpoints.Count - 1);
        }


        /// <summary>
        /// Rolling back to index i discards every later checkpoint and consumes i itself, because
        /// Restore is one-shot. With 3 checkpoints, rolling back to 1 leaves only checkpoint 0.
        /// </summary>
        public void RollbackToCheckpoint(int index)
        {
            if (AreModifying == false)
                throw new Exception("GraphicHelper.RollbackToCheckpoint - Intermediate checkpoints can only be created (and only live) while in an edit cycle");

            if (mCheckpoints == null)
                throw new Exception("GraphicHelper.RollbackToCheckpoint called, but there are no checkpoints");

            if ((index < 0) || (index >= mCheckpoints.Count))
                throw new Exception("Invalid index " + index + " passed to GraphicHelper.RollbackToCheckpoint (there are " + mCheckpoints.Count + " check points");

            //discard checkpoints newer than the requested one
            while(mCheckpoints.Count > (index + 1))
                mCheckpoints.RemoveAt(mCheckpoints.Count - 1);

            //short-circuit everythig and just restore from the last remaining
            Checkpoint latestCheckpoint = mCheckpoints[mCheckpoints.Count - 1];
            // The checkpoint is removed before restoring, since its contents move into the live
            // fields and it cannot be used again.
            mCheckpoints.RemoveAt(mCheckpoints.Count - 1);

            latestCheckpoint.Restore(out mGraphicItems, out mCurrentGraphicItem, out mCurrentGraphicIndex, 
                                     out mShowBoundingBox, out mLastImageWidth, out mLastImageHeight, out mChanges);

            // After the restore, the transforms are rebuilt from the restored item list so they
            // match it again.
            if(mGraphicXformCollection != null)
                SetupCollection(mGraphicXformCollection);
        }
#endregion //Checkpoint Management



#region Data - Persisted State
        /// <summary>
        /// These fields are serialized with the helper and survive between edit cycles.
        /// </summary>
        private bool                    mChanges;          //true if edit modifications were made in current edit cycle
        private List<GraphicItem>       mGraphicItems;     //List of graphic items to which the helper has access
                                                           //Only one graphic item can be accessed at a time (and
                                                           //that one even has entries in list)
        private bool                    mShowBoundingBox;  //Set to true if a red rectangle is drawn around the
                                                           //current graphic
        private double mLastImageWidth  = 1.0;    //size of image that was last displayed
        /// <summary>
        /// Both sizes start at 1.0, so AdjustSizeForAngle and GetBoundingBox divide by non-zero
        /// values before a real image size has been read.
        /// </summary>
        private double mLastImageHeight = 1.0;
#endregion


#region Data - Transient State
        /// <summary>
        /// The collection reference is only held during a cycle. It is acquired by
        /// GetTransformsForEditing and released by DiscardTransformReferences.
        /// </summary>
        [NonSerialized]
        private TransformCollection     mGraphicXformCollection;    //Points to xform collection used when the helper has already been initialized
        [NonSerialized]
        private GraphicItem             mCurrentGraphicItem = null; //Only one graphic item can be accessed at a time (and
                                                                    //that one even has entries in mGraphicItems list)
        [NonSerialized]
        private int                     mCurrentGraphicIndex = -1;  //Index of mCurrentGraphicItem in mGraphicItems
        /// <summary>
        /// Snapshot taken at BeginEdit. EndEdit restores it on cancel and drops it afterwards.
        /// </summary>
        [NonSerialized]
        private Checkpoint              mBeginEditCheckpoint= null; //Checkpoint at the moment of call to BeginEdit
        /// <summary>
        /// Stack of intermediate snapshots taken by CreateCheckpoint. Rollbacks pop from the end,
        /// and EndEdit clears it.
        /// </summary>
        [NonSerialized]
        private List<Checkpoint>        mCheckpoints        = null; //List of additional pending check point stacked on top of mBeginEditCheckpoint

        /// <summary>
        /// Defaults for New Graphic mode items. Init can override them from config.
        /// </summary>
        [NonSerialized]
        private double                  mDefaultScaleFactor= 0.2;    //Default size (scale factor) of graphic before zoom, rotation, etc
        [NonSerialized]
        private double                  mDefaultXLoc       = 0.5;    //Default normalized x-location of graphic in the image
        [NonSerialized]
        private double                  mDefaultYLoc       = 0.5;    //Default normalized y-location of graphic in the image
        /// <summary>
        /// Cached box frame thickness in normalized units. Zero means not yet computed. It is set
        /// by LoadFromChain from a loaded box or by GetBoundingBox, and unlike the transient fields
        /// it is serialized.
        /// </summary>
        private double                  mBoxFrameWidth;
        private double                  mBoxFrameHeight;
#endregion
    }//end public class GraphicHelper
}
