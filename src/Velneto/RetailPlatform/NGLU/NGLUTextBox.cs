/*
 * Wraps one text box, identified by its layout info, its number and a product item id. It keeps
 * its geometry, rotation and alignment values as attributes on an associated region object, not in
 * its own fields. Each property builds its key from a fixed name plus the text box number, so
 * several boxes can share one region without overwriting each other. Getters fall back to a
 * default when no region is attached or the key is absent, and setters do nothing without a
 * region. SetMyObject must therefore come before any geometry is written. SaveNGLURegion and
 * RestoreNGLURegion swap a single saved region reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.NGLU
{
    #region NGLUTextBox

    /// <summary>
    /// NGLUTextBox represents an object of type Text.
    /// It has extra fields for the textbox size/location that may be
    /// different than the text region size/location, which is important
    /// for color-out-of-gamut checking.  These are only available via the
    /// NGLU interface, not through LabelEffect RenderInfo.
    /// </summary>
    [Serializable]
    public class NGLUTextBox : NGLUObject, INGLUTextBox
    {
        /// <summary>
        /// Holds every NGLU-controlled property value below; while it is null, getters return their
        /// defaults and setters are silently ignored.
        /// </summary>
        private NGLUObject _MyRegion;

        /// <summary>
        /// One-slot backup for the region reference: a second SaveNGLURegion overwrites the first,
        /// and RestoreNGLURegion before any save sets the region to null.
        /// </summary>
        private NGLUObject _savedRegion;

        private ITextBoxLayoutInfo _TextboxLayoutInfo;

        /// <summary>
        /// Appended to every attribute key; it has no setter, so the keys this object uses stay
        /// fixed for its lifetime.
        /// </summary>
        private int _textBoxNumber;

        private string _productItemID = "";

        /// <summary>
        /// Leaves the region unset, so every geometry property reads its default until SetMyObject
        /// is called.
        /// </summary>
        public NGLUTextBox(ITextBoxLayoutInfo textboxLayoutInfo, int textBoxNumber, string productItemId)
        {
            this.TextWasClipped = false;

            this._TextboxLayoutInfo = textboxLayoutInfo;
            this._productItemID = productItemId;
            this._textBoxNumber = textBoxNumber;
        }

        /// <summary>
        /// Copies the identity fields and builds a new dictionary holding the same attribute
        /// values, but not the region or saved region, so the copy starts detached and reads only
        /// defaults.
        /// </summary>
        public NGLUTextBox(NGLUTextBox origTextBox)
        {
            this.TextWasClipped = false;

            this._productItemID = origTextBox._productItemID;
            this._TextboxLayoutInfo = origTextBox._TextboxLayoutInfo;
            this._textBoxNumber = origTextBox._textBoxNumber;

            // shallow copy of the attributes
            this.mAttributes = new Dictionary<string, object>(origTextBox.mAttributes);
        }

        /// <summary>
        /// Unlike the copy constructor, this carries over the region reference, so the clone reads
        /// and writes the same region attributes as the original.
        /// </summary>
        public NGLUTextBox Clone()
        {
            NGLUTextBox retVal = new NGLUTextBox(this._TextboxLayoutInfo, this._textBoxNumber, this._productItemID);

            // now make copies of the mAttributes hashtable
            if (mAttributes != null && 0 < mAttributes.Count)
            {
                // Non-string values are added as the same reference, so a mutable attribute value
                // is shared between the original and the clone.
                foreach (string key in mAttributes.Keys)
                {
                    // Any failure while adding an entry, such as an ArgumentException for a key
                    // already present, skips only that entry and the loop continues with the next
                    // key.
                    try
                    {
                        string iCloneable = mAttributes[key] as string;
                        if (null != iCloneable)
                        {
                            retVal.mAttributes.Add(key, iCloneable.Clone());
                        }
                        else
                        {
                            retVal.mAttributes.Add(key, mAttributes[key]);
                        }
                    }
                    catch (System.Exception)
                    {
                        // did not work, do not need it anyway :-)
                    }
                }
            }

            // now add other objects
            retVal.SetMyObject(this.GetMyObject());

            // The clone now points at the same region, so these assignments write the values back
            // under the same keys. A key missing from the region is read as 0 and then stored as
            // an explicit 0. Rotation, alignment and MeasureTextWidth are not copied but remain
            // visible through the shared region.
            retVal.InnerHeight = this.InnerHeight;
            retVal.InnerWidth = this.InnerWidth;
            retVal.InnerXloc = this.InnerXloc;
            retVal.InnerYloc = this.InnerYloc;
            retVal.OuterHeight = this.OuterHeight;
            retVal.OuterWidth = this.OuterWidth;
            retVal.OuterXloc = this.OuterXloc;
            retVal.OuterYloc = this.OuterYloc;

            return retVal;
        }

        /// <summary>
        /// Stored on the object itself rather than in the region. Both constructors set it to
        /// false, so a clone starts unclipped even when the source was clipped.
        /// </summary>
        public bool TextWasClipped { get; set; }

        /// <summary>
        /// Shared by reference with copies and clones, since neither constructor copies the layout
        /// object itself.
        /// </summary>
        public ITextBoxLayoutInfo TextboxLayoutInfo
        {
            get { return this._TextboxLayoutInfo; }
            set { this._TextboxLayoutInfo = value; }
        }

        public int TextBoxNumber
        {
            get { return this._textBoxNumber; }
        }

        /// <summary>
        /// Store a reference to an NGLU region, associated with this textbox.
        /// This allows us to easily pop down to that region later,
        /// to operate with that region directly.
        /// </summary>
        public override void SetMyObject(NGLU.NGLUObject ngluObj)
        {
            // No property caches a value, so replacing the region at once changes what every
            // geometry, rotation and alignment property returns.
            this._MyRegion = ngluObj;
        }

        /// <summary>
        /// Get a reference to (traverse to) an associated NGLU region.
        /// </summary>
        public override NGLUObject GetMyObject()
        {
            return this._MyRegion;
        }

        #region methods for saving/restoring inner and outer locations, sizes, text rotation, etc.

        /// <summary>
        /// Saves only the reference, not the attribute values, so changes made through the
        /// properties to the saved region are still present after a restore.
        /// </summary>
        internal void SaveNGLURegion()
        {
            _savedRegion = this._MyRegion;
        }

        internal void RestoreNGLURegion()
        {
            _MyRegion = _savedRegion;
        }

        #endregion

        #region getters and setters for NGLU controlled fields

        #region text box inner and outer sizes and locations
        /// <summary>
        /// For text box number 3 the key is "InnerXloc3". The getter unboxes with a double cast, so
        /// a value stored under that key as another type, such as an int, throws
        /// InvalidCastException.
        /// </summary>
        public double InnerXloc
        {
            get
            {
                string sKey = "InnerXloc" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "InnerXloc" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        /// <summary>
        /// Same key scheme and fallback as InnerXloc, keyed on "InnerYloc" plus the box number.
        /// </summary>
        public double InnerYloc
        {
            get
            {
                string sKey = "InnerYloc" + this._textBoxNumber.ToString(); ;
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "InnerYloc" + this._textBoxNumber.ToString(); ;
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        /// <summary>
        /// Together with InnerXloc, InnerYloc and InnerHeight this describes the inner box; nothing
        /// here checks that it lies within the outer box.
        /// </summary>
        public double InnerWidth
        {
            get
            {
                string sKey = "InnerWidth" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "InnerWidth" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }

        /// <summary>
        /// MeasureTextWidth is the width that we were unable to fit in the inner textbox.
        /// Take the difference between this and the inner textbox width to get the amount
        /// by which the text exceeded the inner textbox width.
        /// </summary>
        public double MeasureTextWidth
        {
            // Returns 0 when unset. For example, an inner width of 100 and a measured width of 130
            // give an excess of 30, while an unset value gives a difference of -100.
            get
            {
                string sKey = "MeasureTextWidth" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "MeasureTextWidth" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        /// <summary>
        /// Defaults to 0 when no region or key exists, the same as the other size and location
        /// fields.
        /// </summary>
        public double InnerHeight
        {
            get
            {
                string sKey = "InnerHeight" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "InnerHeight" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }

        /// <summary>
        /// The outer box is stored under its own keys, separate from the inner box, so the two can
        /// differ.
        /// </summary>
        public double OuterXloc
        {
            get
            {
                string sKey = "OuterXloc" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "OuterXloc" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        /// <summary>
        /// Keyed on "OuterYloc" plus the box number, with 0 when absent.
        /// </summary>
        public double OuterYloc
        {
            get
            {
                string sKey = "OuterYloc" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "OuterYloc" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        /// <summary>
        /// Written only through the setter or Clone; no code here derives it from the inner width.
        /// </summary>
        public double OuterWidth
        {
            get
            {
                string sKey = "OuterWidth" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "OuterWidth" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        /// <summary>
        /// Defaults to 0 without a region, which gives a zero-height outer box rather than an
        /// error.
        /// </summary>
        public double OuterHeight
        {
            get
            {
                string sKey = "OuterHeight" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "OuterHeight" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Defaults to 0 when absent and is unboxed as a double like the geometry fields.
        /// </summary>
        public double TextRotation
        {
            get
            {
                string sKey = "TextRotation" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 0;
                }
                return (double)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "TextRotation" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }

        #region text justification/alignment fields

        /// <summary>
        /// Unlike the geometry fields, the fallback here is 1 rather than 0. The getter unboxes
        /// with an int cast, so a double stored under this key throws InvalidCastException.
        /// </summary>
        public int TextJustification
        {
            get
            {
                string sKey = "TextJustification" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 1;
                }
                return (int)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "TextJustification" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        /// <summary>
        /// Also falls back to 1 when no region or key exists, and is stored as an int.
        /// </summary>
        public int TextAlignHorizontal
        {
            get
            {
                string sKey = "TextAlignHorizontal" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 1;
                }
                return (int)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "TextAlignHorizontal" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        /// <summary>
        /// Same fallback of 1 and int storage as the horizontal alignment, keyed on
        /// "TextAlignVertical" plus the box number.
        /// </summary>
        public int TextAlignVertical
        {
            get
            {
                string sKey = "TextAlignVertical" + this._textBoxNumber.ToString();
                if (_MyRegion == null || !_MyRegion.HasAttribute(sKey))
                {
                    return 1;
                }
                return (int)_MyRegion.GetAttribute(sKey);
            }

            set
            {
                if (_MyRegion != null)
                {
                    string sKey = "TextAlignVertical" + this._textBoxNumber.ToString();
                    _MyRegion.SetAttribute(sKey, value);
                }
            }
        }
        #endregion

        #endregion
    }

    #endregion
}
