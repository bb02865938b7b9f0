/*
 * Holds an ordered list of text boxes that serves as the text-block input of a product layout, and
 * tracks whether the list or any box needs saving. The list is created lazily by TextBoxList, so
 * every member works on a non-null list. Each mutating member sets the collection's own dirty
 * flag; Dirty also reports any dirty box, and writing Dirty pushes the value to all boxes.
 * Persistence and serialization callbacks clear the flags after a load or save. Conversion to ROX
 * walks the boxes in order, converting each as a TextBoxRP and stopping at the first error, and
 * ConvertToROXProductCompoundInput wraps that result. LoadFromROXObject rebuilds the list from a
 * ROX collection, reusing a box when the ROX side already carries one.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class TextBoxCollection : IProductCompoundInput, IProductCompoundInputLayoutInfo, ITextBoxCollection,
                                     IList<ITextBox>, ICloneable,
                                     IPersistentObject, IConvertToROXObject, ILoadFromROXObject<ROX.TextBoxCollection>,
                                     IConvertToROXProductCompoundInput, IConvertToCustomerProject
    {
        /// <summary>
        /// Own change flag, set by every list mutation in this class. It is not serialized, so a
        /// deserialized instance starts at false, and the OnDeserialized callback then also clears
        /// the boxes' flags.
        /// </summary>
        [NonSerialized]
        private bool mDirty = false;

        /// <summary>
        /// Backing list, null until first touched through TextBoxList. Only Clone reads it
        /// directly, so cloning an untouched collection does not create an empty list.
        /// </summary>
        private List<ITextBox> mTextBoxList;

        #region IPersistentObject Members
        /// <summary>
        /// Writing Dirty clears this flag and the flag of each deserialized box, so a freshly read
        /// object does not report unsaved changes.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        public void SetValuesOnDeserialized( System.Runtime.Serialization.StreamingContext context )
        {
            Dirty = false;
        }

        /// <summary>
        /// After serialization the written state counts as saved, so the same cascade clears all
        /// flags.
        /// </summary>
        [System.Runtime.Serialization.OnSerialized]
        public void SetValuesOnSerialized( System.Runtime.Serialization.StreamingContext contex )
        {
            Dirty = false;
        }

        /// <summary>
        /// True when mDirty is set or any box reports Dirty, so one dirty box makes the collection
        /// dirty even while mDirty is false. Setting it overwrites the flag on every box, so
        /// setting true also marks boxes that did not change.
        /// </summary>
        public bool Dirty
        {
            get
            {
                ITextBox tb = TextBoxList.FirstOrDefault( x => x.Dirty );
                return mDirty || tb != null;
            }
            set
            {
                mDirty = value;

                foreach( ITextBox tb in TextBoxList )
                {
                    tb.Dirty = value;
                }
            }
        }

        /// <summary>
        /// A store load or save marks the collection and all its boxes clean; OnSaving changes
        /// nothing.
        /// </summary>
        public void OnLoaded( IObjectStore store, IObjectRecord record )
        {
            this.Dirty = false;
        }

        public void OnSaved( IObjectStore store, IObjectRecord record )
        {
            this.Dirty = false;
        }

        public void OnSaving( IObjectStore store, IObjectRecord record )
        {
        }

        /// <summary>
        /// Uses the literal type name, so a derived class still stores under TextBoxCollection.
        /// </summary>
        public string StorageName
        {
            get
            {
                return typeof( TextBoxCollection ).Name;
            }
        }

        public DateTime LastModified
        {
            get;
            set;
        }

        public long DBRecordId
        {
            get;
            set;
        }
        #endregion

        #region IProductCompoundInputLayoutInfo Members

        /// <summary>
        /// Returns the live list itself rather than a snapshot, so enumerating after a change sees
        /// the change.
        /// </summary>
        public IEnumerable<ITextBoxLayoutInfo> TextBoxLayoutInfos
        {
            get
            {
                return TextBoxList;
            }
        }

        #endregion

        #region IProductCompoundInput Members

        public IProductInputImage ProductInputImage
        {
            get { return null; }
        }

        public IImageAnalysis ImageAnalysis
        {
            get
            {
                return null;
            }
            set
            {
                throw new NullReferenceException();
            }
        }

        public LayoutInputType InputType
        {
            get
            {
                return LayoutInputType.TextBlockInput;
            }
        }

        public int? Emphasis
        {
            get;
            set;
        }

        public double? Priority
        {
            get;
            set;
        }

        #endregion

        #region ITextBoxCollection Members

        /// <summary>
        /// Returns this instance, so calls made through TextBoxes, such as Clear and Add in
        /// LoadFromROXObject, run through this class and set mDirty.
        /// </summary>
        public ITextBoxCollection TextBoxes
        {
            get
            {
                return this;
            }
        }

        public bool AllOutsideTextBoxesEnabled
        {
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool AllInsideTextBoxesEnabled
        {
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool AllTextBoxesEnabled
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool SomeTextBoxesEnabled
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Resets every box's width and height to zero inches; an empty list makes this a no-op.
        /// </summary>
        public void InitTextBoxes()
        {
            if( TextBoxList.Count == 0 )
            {
                return;
            }

            foreach( ITextBox tb in TextBoxList )
            {
                tb.WidthInInches  = 0.0f;
                tb.HeightInInches = 0.0f;
            }
        }

        /// <summary>
        /// Pairs box i with textBoxRois[i] by position and clips the box to that roi's inner width
        /// and height, passing null for the first two Clip arguments. Extra rois are ignored, but a
        /// shorter array throws before any box is clipped; for example, 3 boxes with 2 rois gives
        /// the count message with 2 and 3. An empty list returns before the array is read, so a
        /// null array passes in that case.
        /// </summary>
        public void ClipTextBoxes( ITextBoxRois[] textBoxRois, bool bMustBeVisibleToBeClipped )
        {
            if( TextBoxList.Count == 0 )
            {
                return;
            }

            if( textBoxRois.Length < TextBoxList.Count )
            {
                throw new Exception( string.Format( "The count of the given array of rois \"{0}\"  is less than the number of text boxes \"{1}\"", textBoxRois.Length, TextBoxList.Count ) );
            }

            for( int i=0; i<TextBoxList.Count; i++ )
            {
                if( bMustBeVisibleToBeClipped )
                {
                    if( !bMustBeVisibleToBeClipped )
                    {
                        continue;
                    }
                    // A null Visible counts as visible. Only an explicit false skips the box, and
                    // only when bMustBeVisibleToBeClipped is true.
                    if( !(TextBoxList[i].Visible ?? true) )
                    {
                        continue;
                    }
                }
                TextBoxList[i].Clip( null, null, (float)textBoxRois[i].InnerRoi.Width, (float)textBoxRois[i].InnerRoi.Height );
            }
        }

        #endregion
      
        #region IList<ITextBox> Members
        
        private List<ITextBox> TextBoxList  // Only way to guarantee that mTextBoxList is non-null
        {
            get
            {
                if( mTextBoxList == null )
                {
                    mTextBoxList = new List<ITextBox>();
                }
                return mTextBoxList;
            }
        }

        public int IndexOf( ITextBox item )
        {
            return TextBoxList.IndexOf( item );
        }

        /// <summary>
        /// Each mutator sets mDirty before calling the list, so the flag is already set if the list
        /// call then throws, for example on an index out of range.
        /// </summary>
        public void Insert( int index, ITextBox item )
        {
            mDirty = true;
            TextBoxList.Insert( index, item );
        }

        public void RemoveAt( int index )
        {
            mDirty = true;
            TextBoxList.RemoveAt( index );
        }

        public ITextBox this[int index]
        {
            get
            {
                return TextBoxList[index];
            }
            set
            {
                mDirty = true;
                TextBoxList[index] = value;
            }
        }

        #endregion

        #region ICollection<ITextBox> Members

        public void Add( ITextBox item )
        {
            mDirty = true;
            TextBoxList.Add( item );
        }

        public void Clear()
        {
            mDirty = true;
            TextBoxList.Clear();
        }

        public bool Contains( ITextBox item )
        {
            return TextBoxList.Contains( item );
        }

        public void CopyTo( ITextBox[] array, int arrayIndex )
        {
            TextBoxList.CopyTo( array, arrayIndex );
        }

        public int Count
        {
            get
            {
                return TextBoxList.Count;
            }
        }

        /// <summary>
        /// A List&lt;T&gt; is writable, so this reports false.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return ((ICollection<ITextBox>)TextBoxList).IsReadOnly;
            }
        }

        /// <summary>
        /// Marks the collection dirty even when the item is absent and false is returned.
        /// </summary>
        public bool Remove( ITextBox item )
        {
            mDirty = true;
            return TextBoxList.Remove( item );
        }

        #endregion

        #region IEnumerable<ITextBox> Members

        public IEnumerator<ITextBox> GetEnumerator()
        {
            return TextBoxList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return TextBoxList.GetEnumerator();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a new collection holding a clone of each box, in order. Because Add sets mDirty,
        /// the copy is dirty whenever there was at least one box. Emphasis, Priority, LastModified
        /// and DBRecordId keep their defaults on the copy.
        /// </summary>
        public object Clone()
        {
            TextBoxCollection copy = new TextBoxCollection();
            if( mTextBoxList != null )
            {
                foreach( ITextBox tb in mTextBoxList )
                {
                    copy.Add( (ITextBox)tb.Clone() );
                }
            }
            return copy;
        }

        #endregion

        #region IConvertToROXObject Members

        /// <summary>
        /// Returns a ROX.TextBoxCollection with one converted ROX.TextBoxRP per box in list order,
        /// or null with err set. A missing sessionData or check gives Error, and a raised
        /// cancellation gives Cancelled, before any box is converted.
        /// </summary>
        public object ConvertToROXObject( ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err )
        {
            err = ConversionErrorType.NoError;

            // validate
            try
            {
                if( sessionData == null )
                {
                    err = ConversionErrorType.Error;
                    return null;
                }
                if( check == null )
                {
                    err = ConversionErrorType.Error;
                    return null;
                }
                if( check.ConversionCancelled )
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }

                List<ROX.TextBoxRP> roxTextBoxList = new List<ROX.TextBoxRP>();

                // Each item is cast to TextBoxRP. An item of another ITextBox type throws
                // InvalidCastException, which the catch turns into Error. A box that converts with
                // NoError but yields something other than ROX.TextBoxRP is left out of the result.
                foreach( TextBoxRP tb in TextBoxList )
                {
                    object obj = tb.ConvertToROXObject( order, relatedObj, sessionData, check, out err );
                    if( err == ConversionErrorType.NoError )
                    {
                        ROX.TextBoxRP roxTb = obj as ROX.TextBoxRP;
                        if( roxTb != null )
                        {
                            roxTextBoxList.Add( roxTb );
                        }
                    }
                    else
                    {
                        // Stops at the first failing box and returns null. err keeps that box's
                        // code, so a cancellation seen by a box surfaces here as Cancelled.
                        return null;
                    }
                }

                ROX.TextBoxCollection roxTBC = new ROX.TextBoxCollection();
                roxTBC.TextBoxes = roxTextBoxList.ToArray();

                return roxTBC;
            }
            catch( Exception )
            {
                err = ConversionErrorType.Error;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Asks each box, cast to TextBoxRP, to drop its ROX labels. A box of another type throws
        /// InvalidCastException here, and nothing catches it.
        /// </summary>
        public void DumpROXLabels()
        {
            foreach( TextBoxRP tb in TextBoxList )
            {
                tb.DumpROXLabels();
            }
        }

        #region ILoadFromROXObject Members

        /// <summary>
        /// Replaces the list with the boxes of obj, in order. The labels of the current boxes are
        /// dropped before those boxes are removed. A null obj throws only after that step, a null
        /// TextBoxes array leaves the collection empty, and null entries are skipped.
        /// </summary>
        public void LoadFromROXObject( ROX.TextBoxCollection obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker )
        {
            DumpROXLabels();

            if( obj == null )
            {
                throw new NullReferenceException();
            }

            this.TextBoxes.Clear();

            if( obj.TextBoxes == null )
            {
                return; 
            }

            foreach( ROX.TextBoxRP rtb in obj.TextBoxes )
            {
                if( rtb == null )
                {
                    continue;
                }

                TextBoxRP tb = null;

                // make a replacement TextBoxRP object
                ROX.TextBoxRP relatedObj = rtb.Resolve( sessionData );
                
                // When the resolved ROX box already carries a retail object, that instance is
                // reused as is. Otherwise a new TextBoxRP is loaded from rtb, the entry as listed,
                // not from relatedObj.
                if( relatedObj.RetailObject != null )
                {
                    tb = (TextBoxRP)relatedObj.RetailObject;
                }
                else
                {
                    tb = new TextBoxRP();
                    tb.LoadFromROXObject( rtb, order, sessionData, tracker );
                }
            
                if( tb != null )
                {
                    this.TextBoxes.Add( tb );
                }
            }
        }

        #endregion

        #region IConvertToROXProductCompoundInput Members

        /// <summary>
        /// Wraps the ConvertToROXObject result in a ROX.ProductCompoundInput. Only check is
        /// validated here; sessionData is left to ConvertToROXObject. Any err other than NoError
        /// yields null with that code passed through, so Cancelled stays Cancelled.
        /// </summary>
        public ROX.ProductCompoundInput ConvertToROXProductCompoundInput( ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err )
        {
            err = ConversionErrorType.NoError;

            // validate
            try
            {
                if( check == null )
                {
                    err = ConversionErrorType.Error;
                    return null;
                }

                if( check.ConversionCancelled )
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }

                ROX.ProductCompoundInput roxPCI = new ROX.ProductCompoundInput();

                roxPCI.TextBoxCollection = (ROX.TextBoxCollection)ConvertToROXObject( order, relatedObj, sessionData, check, out err );
                if( err == ConversionErrorType.Cancelled )
                {
                    return null;
                }
                else if( err != ConversionErrorType.NoError )
                {
                    return null;
                }

                return roxPCI;
            }
            catch( Exception )
            {
                err = ConversionErrorType.Error;
            }
            return null;
        }

        #endregion

        #region IAddToCustomerProjectStory Members

        /// <summary>
        /// Always returns null for this input type.
        /// </summary>
        public StoryDocComLib.ISdkObject AddObjectToCustomerProject( StoryDocComLib.IStorySegment segment, ICustomerProjectContext context )
        {
            return null;
        }

        #endregion
    }
}
