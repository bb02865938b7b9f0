/*
 * Keeps an ordered stack of layered objects over an optional background and links each layer's
 * Source to the layer below it, with the first layer linked to the background. Rendering asks only
 * the top layer, or the background when there are no layers, for its transform chain, so the whole
 * stack is reached through those Source links. Add, insert, move and single removal re-link the
 * positions they affect through SetLayeredObjectSources. Clearing the list does not re-link.
 * Conversion calls go to every layer that implements the matching interface, and an error code is
 * collected along the way. The nested list types add a clamped Move and a numeric-suffix naming
 * helper.
 */
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using System;
using System.Collections;
using IMXCKEYANALYSISOPERATIONCTRLLib;
using IMXCKEYCHROMAEDITOPERATIONCTRLLib;
using FileReaderLib;
using StoryDocComLib;
using IMXRESSELECTOPERATIONCTRLLib;
using IMXDIWUSERIMAGEAGGLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXREORIENTOPERATIONCTRLLib;
using Velneto.RetailPlatform.BusinessObjects;
using IMXVIDEOFRAMESOURCECTRLLib;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.BusinessObjects.Inserters;
using Velneto.RetailPlatform.Config;
using IMXCKEYTAGIMAGESOURCECTRLLib;
using IMXNOPOPERATIONCTRLLib;
using IMXRESAMPLEOPERATIONCTRLLib;
using IMXCKEYCHROMACUTOPERATIONCTRLLib;
using ImaTextMeasurement;
using IMXDIWMASKCOMPOSEAGGLib;
using ImxCKeyCalibrationInfoCtrlLib;
using IMXIMAGECHAINHOLDERLib;
using EPXCROPCALCULATORLib;
using IMXPNGIMAGESINKCTRLLib;
using IMXCROPOPERATIONCTRLLib;
using IMXMEMORYSOURCECTRLLib;
using IMXMEMORYSINKCTRLLib;
using IMXRAWIMAGESOURCECTRLLib;
using IMXDISPLAYABLEIMAGECTRLLib;
using IMXDIWGRAPHICCOMPOSEAGGLib;
using IMXLUTOPERATIONCTRLLib;
using System.Windows.Forms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using IMXCOMFILESINKCTRLLib;
using IMXDIWCREATIVETEXTCOMPOSEAGGLib;
using IMXFILESOURCECTRLLib;
using IMXPNGIMAGESOURCECTRLLib;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using IMXDIWBGSCENECOMPOSEAGGLib;
using IMXDIWTEXTRENDERCOMPOSEAGGLib;
using IMXDIWFGSCENECOMPOSEAGGLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    #region LayeredCompositeEditor

    /// <summary>
    /// A composite of layered objects stacked over an optional background.
    /// </summary>
    [Serializable]
    public class LayeredCompositeEditor : ILayeredComposite, IRenderable, ISummarize, IConvertLayeredObject, IPrepareForConversion
    {
        // ivars
        private LayeredObjectArrayList mLayeredObjects;
        /// <summary>
        /// Source for the layer at index 0. It may be null, and then the first layer gets a null
        /// Source.
        /// </summary>
        private ILayeredBackground mBackground;
        /// <summary>
        /// Not serialized, so it is null after deserialization and is rebuilt on first use through
        /// Log.
        /// </summary>
        [NonSerialized]
        private LoggingHelper mEventLogger;
        // Constructors
        /// <summary>
        /// Constructor with no args
        /// </summary>
        public LayeredCompositeEditor()
        {
            mLayeredObjects = new LayeredObjectArrayList();
            mBackground = null;
        }

        /// <summary>
        /// Constructor with one arg, ILayeredBackground bkgnd
        /// </summary>
        /// <param name="bkgnd"></param>
        public LayeredCompositeEditor(ILayeredBackground bkgnd)
        {
            mLayeredObjects = new LayeredObjectArrayList();
            mBackground = bkgnd;
        }

        /// <summary>
        /// Creates the helper lazily, which also covers instances that were deserialized with a
        /// null logger field.
        /// </summary>
        protected LoggingHelper Log
        {
            get
            {
                if (mEventLogger == null)
                {
                    mEventLogger = new LoggingHelper("LayeredCompositeEditor");
                }
                return mEventLogger;
            }
        }

        /// <summary>
        /// Set/get background
        /// </summary>
        public ILayeredBackground Background
        {
            set
            {
                mBackground = value;

                // Only layer 0 reads the background directly. Every other layer's Source points at
                // the layer below, so only index 0 is re-linked here.
                if (0 < mLayeredObjects.Count)
                {
                    ILayeredObject obj = (ILayeredObject)mLayeredObjects[0];
                    if (obj != null)
                    {
                        obj.Source = mBackground;
                    }
                }
            }
            get { return mBackground; }
        }

        /// <summary>
        /// Clone method of class, returns a deep copy of this object instance...
        /// </summary>
        /// <returns></returns>
        public ILayeredComposite Clone()
        {
            LayeredCompositeEditor clone = new LayeredCompositeEditor();
            if (Background != null)
            {
                // The background is cloned through ILayeredObject.Clone and cast back. It is set
                // before any layer is added, so the first cloned layer is linked to the cloned
                // background.
                clone.Background = (ILayeredBackground)((ILayeredObject)Background).Clone();
            }
            for (int i = 0; i < LayeredObjectCount; i++)
            {
                ILayeredObject obj = GetLayeredObject(i);
                // A layer whose Clone returns null is skipped, so the copy can have fewer layers.
                // AddLayeredObject links each copied layer to the copy below it, not to the
                // original.
                ILayeredObject cloneObj = obj.Clone();
                if (cloneObj != null)
                {
                    clone.AddLayeredObject(cloneObj);
                }
            }
            return clone;
        }

        /// <summary>
        /// Add a layer object, zero based, to existing list of layered objects
        /// </summary>
        /// <param name="obj">A layered object</param>
        /// <returns></returns>
        public bool AddLayeredObject(ILayeredObject obj)
        {
            // Adding the same instance twice is refused with false and leaves the list unchanged.
            if (mLayeredObjects.Contains(obj))
            {
                Log.LogErr("AddLayeredObject input object instance already has been added");
                return false;
            }
            try
            {
                mLayeredObjects.Add(obj);
                // Only the new last entry needs linking, which is the range [Count-1, Count). For
                // example, when the count becomes 3, index 2 gets index 1 as its Source. When the
                // list was empty, index 0 gets the background.
                SetLayeredObjectSources(
                    mLayeredObjects.Count - 1,
                    mLayeredObjects.Count);
            }
            catch (Exception ex)
            {
                Log.LogErr("AddLayeredObject exception {0}", ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get a layer object within the composite by it's index within the list of layered objects
        /// </summary>
        /// <param name="index">Index of layered object in the stack</param>
        /// <returns></returns>
        public ILayeredObject GetLayeredObject(int index)
        {
            try
            {
                // An out-of-range index makes ArrayList throw, which is logged and gives null. An
                // entry that is not an ILayeredObject also gives null through the as cast.
                return mLayeredObjects[index] as ILayeredObject;
            }
            catch (Exception ex)
            {
                Log.LogErr("GetLayeredObject exception {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get the layer object index for a specific layered object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int GetLayeredObject(ILayeredObject obj)
        {
            try
            {
                // Returns -1 when the object is not in the list.
                return mLayeredObjects.LastIndexOf(obj);
            }
            catch (Exception ex)
            {
                Log.LogErr("GetLayeredObject exception {0}", ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Insert a new layered object into the existing list at specified index
        /// </summary>
        /// <param name="obj">Layered object to insert</param>
        /// <param name="index">Index of layered object to insert before</param>
        /// <returns></returns>
        public bool InsertLayeredObject(ILayeredObject obj, int index)
        {
            if (mLayeredObjects.Contains(obj))
            {
                Log.LogErr("AddLayeredObject input object instance already has been added");
                return false;
            }
            try
            {
                mLayeredObjects.Insert(index, obj);
                // The range [index, index+2) links the inserted object to the entry below it, or
                // to the background at 0, and links the entry now above it to the inserted object.
                // For example, inserting X at 1 into [A,B,C] gives [A,X,B,C] with X.Source=A and
                // B.Source=X. An index past Count throws and returns false.
                SetLayeredObjectSources(
                    index,
                    index + 2);
            }
            catch (Exception ex)
            {
                Log.LogErr("InsertLayeredObject exception {0}", ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get the count of layered object within the composite
        /// </summary>
        public int LayeredObjectCount
        {
            get { return mLayeredObjects.Count; }
        }

        /// <summary>
        /// Move a layered object in index, removing from existing layer index
        /// to the new index.
        /// </summary>
        /// <param name="objectIndex">Object being moved to another layer</param>
        /// <param name="numLayersToMove">Number of layers to move, can be negative</param>
        /// <returns></returns>
        public bool MoveLayeredObject(int objectIndex, int numLayersToMove)
        {
            // Move the object
            try
            {
                // Move can shift every position between the old and new index, so all layers are
                // re-linked from 0.
                mLayeredObjects.Move(objectIndex, numLayersToMove);
                SetLayeredObjectSources(
                    0,
                    mLayeredObjects.Count);
            }
            catch (Exception ex)
            {
                Log.LogErr("MoveLayeredObject exception {0}", ex.Message);
                return false;
            }
            // Object has been moved
            return true;
        }

        /// <summary>
        /// Remove a single layer from the existing layered object composite
        /// </summary>
        /// <param name="index">Index of object within composite</param>
        /// <returns></returns>
        public bool RemoveLayeredObject(int index)
        {
            try
            {
                mLayeredObjects.RemoveAt(index);
                // After RemoveAt, the entry that slid into index is linked to the entry below it.
                // For example, removing 1 from [A,B,C] gives [A,C] with C.Source=A. Removing the
                // last entry leaves nothing to link, because the loop's i < Count check fails
                // straight away.
                SetLayeredObjectSources(
                    index,
                    index + 1);
            }
            catch (Exception ex)
            {
                Log.LogErr("RemoveLayeredObject exception {0}", ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Remove all layered objects from the list
        /// </summary>
        /// <returns></returns>
        public bool RemoveLayeredObjects()
        {
            try
            {
                mLayeredObjects.Clear();
            }
            catch (Exception ex)
            {
                Log.LogErr("RemoveLayeredObjects exception {0}", ex.Message);
                return false;
            }
            return true;
        }

        // ISummarize...
        public string GetSummary(int indentCount)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string indentation = "";
            if (indentCount > 0)
            {
                // The alignment format "{0,N}" pads an empty string to N spaces, so indentCount 4
                // gives four spaces.
                indentation = string.Format(
                    "{0," + indentCount + "}",
                    "");
            }

            sb.Append(indentation);
            sb.Append("LayeredCompositeEditor\n");
            indentation += "    ";
            // The extra indent is written even when there is no background, and it then comes
            // before the first layer's own summary.
            sb.Append(indentation);
            if (Background != null)
            {
                // Only a LayeredBackgroundScene produces a nested summary. Any other background
                // gets one fixed line.
                if (Background is LayeredBackgroundScene)
                {
                    sb.Append(((ISummarize)Background).GetSummary(indentCount + 4));
                }
                else
                {
                    sb.Append("Background = IImageDataSupplier\n");
                }
            }
            int layeredObjectCount = mLayeredObjects.Count;
            for (int i = 0; i < layeredObjectCount; i++)
            {
                // Layers that do not implement ISummarize are left out of the summary.
                ISummarize o = mLayeredObjects[i] as ISummarize;
                if (o == null)
                {
                    continue;
                }
                sb.Append(o.GetSummary(indentCount + 4));
            }
            return sb.ToString();
        }



        // IRenderable...
        // ==============

        public System.Drawing.Image GetImage(uint maxSize)
        {
            // Always throws. Callers are expected to check SuppliesChain and use GetChain.
            throw new NotImplementedException("LayeredCompositeEditor implements IRenderable.GetChain instead of IRenderable.GetImage");
        }

        public ITransform GetChain(string colorSpace, ImageSize res, string  editExclusions)
        {
            ITransform chain = null;
            try
            {
                // The top layer's chain reaches the whole stack through the Source links. With no
                // layers the background's chain is used, and with neither the result is null. An
                // exception is logged and the chain built so far, usually null, is returned.
                if (mLayeredObjects.Count == 0)
                {
                    ILayeredObject obj = mBackground;
                    if (obj != null)
                    {
                        chain = obj.GetChainForLayer(colorSpace, res, editExclusions);
                    }
                }
                else
                {
                    ILayeredObject obj = (ILayeredObject)mLayeredObjects[mLayeredObjects.Count - 1];

                    if (obj != null)
                    {
                        chain = obj.GetChainForLayer(colorSpace, res, editExclusions);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("GetChain - Exception {0}", ex.Message);
            }
            return chain;
        }

        // ISourceImage...
        // ==============

        public bool SuppliesChain
        {
            // Always true, which directs callers to GetChain instead of GetImage.
            get { return true; }
        }

        /// <summary>
        /// Re-links positions in [indexStart, endIndex), cut off at Count. Index 0 gets the
        /// background and every later index gets the entry before it. Exceptions are logged and not
        /// rethrown, so the calling mutator still returns true.
        /// </summary>
        private void SetLayeredObjectSources(int indexStart, int endIndex)
        {
            try
            {
                for (int i = indexStart; i < endIndex && i < mLayeredObjects.Count; i++)
                {
                    if (i == 0)
                    {
                        ILayeredObject obj = (ILayeredObject)mLayeredObjects[i];
                        obj.Source = mBackground;
                    }
                    else
                    {
                        ILayeredObject src = (ILayeredObject)mLayeredObjects[i - 1];
                        ILayeredObject obj = (ILayeredObject)mLayeredObjects[i];
                        obj.Source = src;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("SetLayeredObjectSources - Exception {0}", ex.Message);
            }
        }


        #region IPrepareForConversion members

        public IBusinessObj PrepareForConversion(IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.SUCCESS;
            // Layers are visited from bottom to top. CANCELLED stops the loop at once and returns
            // null. Any other non-success code is kept, with a later one overwriting an earlier
            // one, and the loop goes on. An exception sets FAILED and the loop also goes on. The
            // method returns null in every case.
            for (int i = 0; i < mLayeredObjects.Count; i++)
            {
                IPrepareForConversion obj = mLayeredObjects[i] as IPrepareForConversion;
                if (obj != null)
                {
                    try
                    {
                        ConversionErrorType inner_err;
                        obj.PrepareForConversion(order, check, out inner_err);
                        if (inner_err == ConversionErrorType.CANCELLED)
                        {
                            err = ConversionErrorType.CANCELLED;
                            return null;
                        }
                        else if (inner_err != ConversionErrorType.SUCCESS)
                        {
                            err = inner_err;
                            // order.Id is read for the log message, so order must be non-null
                            // whenever a layer reports an error or throws.
                            Log.LogErr("Error in PrepareForConversion for layered object {0} for order with id = {1} (conversion error = {2})", i, order.Id, inner_err);
                        }
                    }
                    catch (Exception ex)
                    {
                        err = ConversionErrorType.FAILED;
                        Log.LogErr("Exception caught in LayeredCompositeEditor.PrepareForConversion when calling PrepareForConversion against layered object {0} in order with id = {1}: {2}", i, order.Id, ex.ToString());
                    }
                }
            }
            return null;
        }

        #endregion

        #region IConvertLayeredObject implementation

        public IBusinessObj AddLayeredObjectToOrder(
            IBusinessObj order, IBusinessObj product, IBusinessObj layeredObj,
            ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.SUCCESS;
            // Exceptions from a layer are not caught here and pass to the caller. err keeps the
            // last non-success code: if layer 0 reports FAILED and layer 1 reports SUCCESS, err
            // stays FAILED. Once err is CANCELLED the loop stops and returns null.
            for (int i = 0; i < mLayeredObjects.Count; i++)
            {
                IConvertLayeredObject converter = null;
                converter = mLayeredObjects[i] as IConvertLayeredObject;
                if (converter != null)
                {
                    ConversionErrorType inner_err;
                    converter.AddLayeredObjectToOrder(order, product, layeredObj, check, out inner_err);
                    if (inner_err != ConversionErrorType.SUCCESS)
                    {
                        err = inner_err;
                    }
                    if (err == ConversionErrorType.CANCELLED)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            // Passes the same flag to every layer that implements IConvertLayeredObject. Other
            // layers are skipped.
            for (int i = 0; i < mLayeredObjects.Count; i++)
            {
                IConvertLayeredObject converter = null;
                converter = mLayeredObjects[i] as IConvertLayeredObject;
                if (converter != null)
                {
                    converter.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
                }
            }
        }

        #endregion

        #region ArrayList2

        /// <summary>
        /// Override methods of ArrayList so that it functions
        /// like an Index/Remove collection is expected to.
        /// </summary>
        [Serializable()]
        public class ArrayList2 : ArrayList
        {
            /// <summary>
            /// Move method to relocate an object position within existing list
            /// </summary>
            /// <param name="currentIndex">position in the list</param>
            /// <param name="stepsToMove">number of moves, can be negative</param>
            public void Move(int currentIndex, int stepsToMove)
            {
                // Three cases are no-ops: a zero step, a negative step from the first position,
                // and a non-negative step from the last position.
                if (stepsToMove == 0)
                {
                    return;
                }
                // No need to move the first index back, it's already there
                if (currentIndex == 0 && 0 > stepsToMove)
                {
                    return;
                }
                // No need to move the last position up, it's already there
                if (Count == currentIndex + 1 && 0 <= stepsToMove)
                {
                    return;
                }
                // The item is removed first, so Count is one smaller when newIndex is compared. A
                // target at or past the end appends, and a negative target is clamped to 0. For
                // example, Move(1,5) on [A,B,C,D] removes B to give [A,C,D], then 6 >= 3 appends
                // it, giving [A,C,D,B].
                object obj = this[currentIndex];
                this.RemoveAt(currentIndex);
                int newIndex = currentIndex + stepsToMove;
                if (newIndex >= Count)
                {
                    Add(obj);
                    return;
                }
                if (0 > newIndex)
                {
                    newIndex = 0;
                }
                Insert(newIndex, obj);
                return;
            }
        }
        #endregion arraylist2

        #region LayeredObjectArrayList

        /// <summary>
        /// Adds a naming helper on top of ArrayList2's Move and is the list type used for the
        /// editor's layers.
        /// </summary>
        [Serializable()]
        public class LayeredObjectArrayList : LayeredCompositeEditor.ArrayList2
        {
            /// <summary>
            /// Default method to assign an unused name to the layered object 
            /// </summary>
            /// <param name="obj">Object to assign a name</param>
            /// <returns></returns>
            public bool AssignName(object obj)
            {
                // A null argument passes the cast and returns false. A non-null object that is not
                // an ILayeredObject throws InvalidCastException.
                ILayeredObject layeredObj = (ILayeredObject)obj;
                if (layeredObj == null)
                {
                    return false;
                }
                string baseName = layeredObj.Name;
                int cnt = Count;
                ArrayList list = new ArrayList();
                // Build a list of similarly named objects
                for (int i = 0; i < cnt; i++)
                {
                    ILayeredObject currObj = (ILayeredObject)this[i];
                    if (currObj == null)
                    {
                        continue;
                    }
                    string name2 = currObj.Name;
                    // This is a substring test, so base name "Text" matches "Text_1" and also any
                    // name that contains "Text" elsewhere.
                    if (name2.Contains(baseName))
                    {
                        list.Add(name2);
                    }
                }
                // Include a numeric with the name
                int num = 0;
                // If more than 0, sort the list after putting in order input
                if (0 < list.Count)
                {
                    // The matching names are sorted as strings, and the text after the last '_' of
                    // the last one is parsed. For example, "Text_0" and "Text_1" give num 2. If
                    // that text is not a number, num stays 0.
                    list.Sort();
                    string[] splitList = list[list.Count - 1].ToString().Split('_');
                    int lastNum;
                    if (0 < splitList.Length && int.TryParse(splitList[splitList.Length - 1], out lastNum))
                    {
                        num = lastNum + 1;
                    }
                }
                // The name is changed in place with a numeric suffix. The object is not added to
                // the list here.
                layeredObj.Name = layeredObj.Name + "_" + num;
                return true;
            }
        }
        #endregion LayeredObjectArrayList
    }
    #endregion LayeredCompositeEditor
}
