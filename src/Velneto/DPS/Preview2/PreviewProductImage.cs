/*
 * Wraps one product's image for a preview screen: it holds display and ordering flags, quantities
 * and passport values as public fields, and turns slider-style integer and boolean settings into
 * reads and writes on named edits in the image's edit chain. Assigning Image is the entry point:
 * it takes the edit chain from the product, reads the colour and brightness/contrast limits, and
 * snapshots the current values so ResetEdits can restore them later. Edit setters and rotations
 * each open a BeginEdit/EndEdit cycle, on the edit chain for colour, tone, orientation and
 * effects, or on the product itself for crop and full-image settings. In these accessors a caught
 * exception is logged and clears _editable, after which the getters return 0 or false and the
 * setters do nothing.
 */
#region Using directive
using System;
using System.Diagnostics;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ShoppingCart;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Velneto.RetailPlatform.BiometricIDImage;

#endregion

namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// Summary description for PreviewProductImage.
    /// </summary>
    public class PreviewProductImage
    {
        #region "Instance veriables"

        /// <summary>
        /// Gates every edit accessor. It starts true and is set false by any exception caught in
        /// those accessors, and nothing in this class sets it back to true.
        /// </summary>
        public bool _editable = true;			//Show edit menu
        public bool _accepted;			// Accept checkbox is selected
        public bool _previewed;			// Has been previewed
        public bool _selected;			//is it currently the product we are editing?
        public bool _quantityupdatable = true;		//quantity updatable
        public bool _moresizeable = true;		//user should be able to print more sizes

        public bool _cropable;						//Can be cropped
        public bool _rotatecropboxable;				//user can rotate the crop region

        public bool _duplexproduct;					//Is a duplex product
        public bool _duplexgreetingcard;			//Is part of a greetingcard

        public float _productPassportCenterPercent;	//The current ProductPassport values from MonitorWorker
        public float _productPassportCrownPercent;
        public float _productPassportChinPercent;

        public bool _productPassportInError;
        public string _productPassportCountry = "";
        public bool _productPassportAdultRules = true;

        public int _maxqty;						//Maximum allowable quantity
        /// <summary>
        /// This is the value that SaveEdits and the Image setter copy into _orgQty, and that
        /// ResetEdits writes back.
        /// </summary>
        public int _currentqty;					//Current quantity
        public int _maxmakeoverqty;				//Maximum makeover quantity

        public string _orderedproduct = "";			//Product spec(BP4_5) - Kind of superfluos
        public string _productName = "";				//5x7 - Another one of the superfluos 

        public string _filename = "";				//Thumbnail file on disk
        public string _productUID = "";				//Product GUID
        public int _pagenumber = -1;					//Index. NOT useful!
        public decimal _productPrice = 0.0m;			//Price: For display only
        /// <summary>
        /// The ImageProcessing setter keeps this in step, and the getter returns it as is, so it
        /// reads None until a mode is set.
        /// </summary>
        public string _imageProcessing = "None";			//OnRamp Processing Mode

        /// <summary>
        /// These limits are read once from the ColorShift and BrightnessContrast edits when Image
        /// is assigned. This class only stores them, and the setters below write values without
        /// checking them against the limits.
        /// </summary>
        public int _minR;						//Edit Limits
        public int _maxR;
        public int _minG;
        public int _maxG;
        public int _minB;
        public int _maxB;
        public int _minCon;
        public int _maxCon;
        public int _minBright;
        public int _maxBright;

        /// <summary>
        /// SaveEdits writes these snapshots and ResetEdits restores them. They stay 0 until
        /// SaveEdits runs on an editable product.
        /// </summary>
        public int _orgR;						//Original edits.  Used by slider ResetEdits - Need this because we can't edit the edits!
        public int _orgG;
        public int _orgB;
        public int _orgCon;
        public int _orgBright;
        public int _orgQty;

        public List<PreviewProductImage> _subspecs = new List<PreviewProductImage>();	//List of subspecs - used for greetingcards and Mugs PreviewProductImages

        /// <summary>
        /// _image is the product-level edit object, used for crop and full-image settings. _edits
        /// is its Source chain, used for colour, tone, orientation and effect edits.
        /// </summary>
        private ProductEdits _image = null;		
        public ImageEdits _edits = null;
        public IRenderable _irenderable;

        /// <summary>
        /// Holds the crop saved when PrintFullImage is switched on, and writes it back when it is
        /// switched off. It starts as the full frame (0,0)-(1,1), so switching off without an
        /// earlier switch on sets a full-frame crop.
        /// </summary>
        private Roi _defaultCrop = new Roi(0.0, 0.0, 1.0, 1.0);

        private ProductInfo _productinfo;

        public bool _explosive;					//Used for prints - not sure if it is still used
        public int _multipartpagenum;

        //Biometric properties (first current one) -- note that i'm relying on IBiometricIDImage.biometriccropcoords to store this information...
        public IBiometricIDImage _biometricIDImage;
        public bool _bPassedBiometricAnalysis;
        public bool _bBiometricImageAdjusted;
        #endregion


        #region "ImageEdit Veriables - Not really useful because they have to be recalculated after certain things happen!"

        private bool _needsnewedits;
        private bool _hasnewedits;

        #endregion

        #region "Private Veriables"
        private LoggingHelper _log = null;
        #endregion

        /// <summary>
        /// PreviewProductImage Constructor
        /// </summary>
        public PreviewProductImage()
        {
            // Every catch block in the class logs through this helper, so it has to exist before
            // any accessor runs.
            _log = new LoggingHelper("PreviewProductImage");
        }

        /// <summary>
        /// Gets and sets the ImageEdits associated with this PreviewProductImage.
        /// </summary>
        public ImageEdits Edits
        {
            get
            {
                return _edits;
            }
            // Replaces the chain used by the colour, tone, orientation, black-and-white, sepia and
            // whitener accessors, without touching _image or the stored limits. A later Image
            // assignment on an editable product overwrites it with the product's Source.
            set
            {
                _edits = value;
            }
        }

        /// <summary>
        /// Gets and sets the ProductImage associated with this PreviewProductImage.
        /// Get will return the ProductImage
        /// Set will configure the PPI with the ProductImage data and get edit limits associated with the product
        /// </summary>
        public ProductEdits Image
        {
            get
            {
                return _image;
            }
            set
            {
                // The product is stored before the try, so it is kept even when reading the limits
                // fails and the product is marked not editable.
                _image = value;
                try
                {
                    if (_editable)
                    {
                        // All later colour, tone and effect reads and writes go through this
                        // Source chain, while crop and full-image settings go through _image.
                        _edits = _image.Source;

                        // Each BeginEdit here is paired with EndEdit(false) because these blocks
                        // only read limit parameters, the same pattern the getters below use.
                        IEditFormHelper colorshifthelper = _edits.BeginEdit(EditNames.ColorShiftName, false);
                        _minR = colorshifthelper.ReadNamedIntParameter(ParameterNames.MinRed);
                        _minG = colorshifthelper.ReadNamedIntParameter(ParameterNames.MinGreen);
                        _minB = colorshifthelper.ReadNamedIntParameter(ParameterNames.MinBlue);
                        _maxR = colorshifthelper.ReadNamedIntParameter(ParameterNames.MaxRed);
                        _maxG = colorshifthelper.ReadNamedIntParameter(ParameterNames.MaxGreen);
                        _maxB = colorshifthelper.ReadNamedIntParameter(ParameterNames.MaxBlue);
                        _edits.EndEdit(false);


                        IEditFormHelper brightconhelper = _edits.BeginEdit(EditNames.BrightnessContrastName, false);
                        _minBright = brightconhelper.ReadNamedIntParameter(ParameterNames.MinBrightness);
                        _minCon = brightconhelper.ReadNamedIntParameter(ParameterNames.MinContrast);
                        _maxBright = brightconhelper.ReadNamedIntParameter(ParameterNames.MaxBrightness);
                        _maxCon = brightconhelper.ReadNamedIntParameter(ParameterNames.MaxContrast);
                        _edits.EndEdit(false);

                        // Snapshots the current slider values as the originals for ResetEdits. It
                        // must run after _edits is set, because the edit getters read from it.
                        this.SaveEdits();
                    }
                }
                catch (Exception exe)
                {
                    _log.LogInfo("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                // Runs whether or not the product is editable or its limits could be read, so a
                // reset goes back to the quantity at assignment time; e.g. _currentqty 3 at
                // assignment, later changed to 5, resets to 3.
                _orgQty = _currentqty;
            }
        }

        /// <summary>
        /// Saves the current slider values.  This becomes the new Default value for each slider
        /// </summary>
        public void SaveEdits()
        {
            try
            {
                if (_editable)
                {
                    // Each getter opens its own read cycle. A getter whose edit is not in the
                    // chain yields 0, and that 0 becomes the saved original.
                    _orgR = RedEdit;
                    _orgG = GreenEdit;
                    _orgB = BlueEdit;
                    _orgBright = BrightEdit;
                    _orgCon = ConEdit;
                }
            }
            catch (Exception exe)
            {
                _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                _editable = false;
            }
            // Quantity is saved outside the guard, so it is snapshotted even for products that are
            // not editable.
            _orgQty = _currentqty;
        }

        /// <summary>
        /// Reset the edits to the last saved values.  If there is no saved values then they will all be defaulted to zero
        /// </summary>
        public void ResetEdits()
        {
            try
            {
                if (_editable)
                {
                    // Each setter opens a committed edit cycle, so values that already match are
                    // skipped to avoid a write; e.g. with _orgR 0 and RedEdit 12, only red is
                    // rewritten if the other four already match.
                    if (this.RedEdit != _orgR)
                    {
                        this.RedEdit = _orgR;
                    }
                    if (this.GreenEdit != _orgG)
                    {
                        this.GreenEdit = _orgG;
                    }
                    if (this.BlueEdit != _orgB)
                    {
                        this.BlueEdit = _orgB;
                    }
                    if (this.BrightEdit != _orgBright)
                    {
                        this.BrightEdit = _orgBright;
                    }
                    if (this.ConEdit != _orgCon)
                    {
                        this.ConEdit = _orgCon;
                    }
                }
            }
            catch (Exception exe)
            {
                _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                _editable = false;
            }
            // Quantity is restored even when edits are disabled or one of the writes above threw.
            this._currentqty = _orgQty;
        }

        /// <summary>
        /// Red Edit
        /// </summary>
        public int RedEdit
        {
            get
            {
                try
                {
                    if (_editable)
                    {
                        int redval = 0;
                        // When the ColorShift edit is not in the chain, no cycle is opened and 0
                        // is returned.
                        if (_edits.EditIsInChain(EditNames.ColorShiftName))
                        {
                            IEditFormHelper editHelper = _edits.BeginEdit(EditNames.ColorShiftName, false);
                            redval = editHelper.ReadNamedIntParameter(ParameterNames.Red);
                            _edits.EndEdit(false);
                        }
                        return redval;
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return 0;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        // Unlike the getter, the setter opens the ColorShift edit without checking
                        // EditIsInChain, then commits with EndEdit(true).
                        CheckforNewImageEdits();
                        IEditFormHelper editHelper = _edits.BeginEdit(EditNames.ColorShiftName, false);
                        editHelper.WriteNamedIntParameter(ParameterNames.Red, value);
                        _edits.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Green edit
        /// </summary>
        public int GreenEdit
        {
            get
            {
                try
                {
                    if (_editable)
                    {
                        int greenval = 0;
                        // Same read pattern as RedEdit, returning 0 when ColorShift is absent.
                        if (_edits.EditIsInChain(EditNames.ColorShiftName))
                        {
                            IEditFormHelper editHelper = _edits.BeginEdit(EditNames.ColorShiftName, false);
                            greenval = editHelper.ReadNamedIntParameter(ParameterNames.Green);
                            _edits.EndEdit(false);
                        }
                        return greenval;
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return 0;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        CheckforNewImageEdits();
                        IEditFormHelper editHelper = _edits.BeginEdit(EditNames.ColorShiftName, false);
                        editHelper.WriteNamedIntParameter(ParameterNames.Green, value);
                        _edits.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Blue Edit
        /// </summary>
        public int BlueEdit
        {
            get
            {
                try
                {
                    if (_editable)
                    {
                        int blueval = 0;
                        if (_edits.EditIsInChain(EditNames.ColorShiftName))
                        {
                            IEditFormHelper editHelper = _edits.BeginEdit(EditNames.ColorShiftName, false);
                            blueval = editHelper.ReadNamedIntParameter(ParameterNames.Blue);
                            _edits.EndEdit(false);
                        }
                        return blueval;
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return 0;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        CheckforNewImageEdits();
                        IEditFormHelper editHelper = _edits.BeginEdit(EditNames.ColorShiftName, false);
                        editHelper.WriteNamedIntParameter(ParameterNames.Blue, value);
                        _edits.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Brightness Edit
        /// </summary>
        public int BrightEdit
        {
            get
            {
                try
                {
                    if (_editable)
                    {
                        int brightval = 0;
                        // Brightness and contrast share the BrightnessContrast edit, so each read
                        // opens that edit and takes one parameter from it.
                        if (_edits.EditIsInChain(EditNames.BrightnessContrastName))
                        {
                            IEditFormHelper editHelper = _edits.BeginEdit(EditNames.BrightnessContrastName, false);
                            brightval = editHelper.ReadNamedIntParameter(ParameterNames.Brightness);
                            _edits.EndEdit(false);
                        }
                        // The stored brightness has the opposite sign of the slider value, so a
                        // stored -15 is returned as 15.
                        return brightval * -1;
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return 0;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        CheckforNewImageEdits();
                        IEditFormHelper editHelper = _edits.BeginEdit(EditNames.BrightnessContrastName, false);
                        // Negated on write to match the getter: writing 15 stores -15, and reading
                        // gives 15 back.
                        editHelper.WriteNamedIntParameter(ParameterNames.Brightness, value * -1);
                        _edits.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Contrast Edit
        /// </summary>
        public int ConEdit
        {
            get
            {
                try
                {
                    if (_editable)
                    {
                        int conval = 0;
                        if (_edits.EditIsInChain(EditNames.BrightnessContrastName))
                        {
                            IEditFormHelper editHelper = _edits.BeginEdit(EditNames.BrightnessContrastName, false);
                            conval = editHelper.ReadNamedIntParameter(ParameterNames.Contrast);
                            _edits.EndEdit(false);
                        }
                        // Contrast is stored and returned with the same sign, unlike brightness.
                        return conval;
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return 0;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        CheckforNewImageEdits();
                        IEditFormHelper editHelper = _edits.BeginEdit(EditNames.BrightnessContrastName, false);
                        editHelper.WriteNamedIntParameter(ParameterNames.Contrast, value);
                        _edits.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Rotates the image 90 degrees 
        /// </summary>
        /// <param name="rotateleft">Which way to rotate the image</param>
        public void RotateImage(Boolean rotateleft)
        {
            try
            {
                if (_editable)
                {
                    CheckforNewImageEdits();
                    IEditFormHelper editHelper = _edits.BeginEdit(EditNames.ReorientName, false);
                    // Orientation is read and written through the literal parameter name
                    // "Orientation" rather than a ParameterNames constant.
                    Orientation origOrientation = editHelper.ReadNamedOrientationParameter("Orientation");
                    Orientation newOrientation = Orientation.UnorientedNormal;
                    // Right turns step UnorientedNormal to Rotated90, Rotated180, Rotated270 and
                    // back to UnorientedNormal, and left turns go the other way; e.g. Rotated90
                    // turned left becomes UnorientedNormal. Any value outside these four cases
                    // leaves newOrientation at UnorientedNormal.
                    switch (origOrientation)
                    {
                        case Orientation.UnorientedNormal:
                            newOrientation = rotateleft ? Orientation.Rotated270 : Orientation.Rotated90;
                            break;

                        case Orientation.Rotated90:
                            newOrientation = rotateleft ? Orientation.UnorientedNormal : Orientation.Rotated180;
                            break;

                        case Orientation.Rotated180:
                            newOrientation = rotateleft ? Orientation.Rotated90 : Orientation.Rotated270;
                            break;

                        case Orientation.Rotated270:
                            newOrientation = rotateleft ? Orientation.Rotated180 : Orientation.UnorientedNormal;
                            break;
                    }
                    editHelper.WriteNamedOrientationParameter("Orientation", newOrientation);
                    _edits.EndEdit(true);
                }
            }
            catch (Exception exe)
            {
                _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                _editable = false;
            }
        }

        /// <summary>
        /// Rotates the image crop 90 degrees
        /// </summary>
        /// <param name="rotateleft"></param>
        public void RotateCropROI(Boolean rotateleft)
        {
            try
            {
                if (_editable)
                {
                    CheckforNewImageEdits();
                    // The crop lives on _image, not on _edits, so this cycle is opened and closed
                    // on the product.
                    IEditFormHelper cropedit = _image.BeginEdit(EditNames.CropName, false);
                    Roi roi = cropedit.ReadNamedRoiParameter(ParameterNames.CropRegion);
                    // Left passes 90 and right passes 270 to Roi.Rotate, and Roi.Rotate defines
                    // which way those degrees turn.
                    int rotation = rotateleft ? 90 : 270;
                    roi.Rotate(rotation);
                    cropedit.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);

                    _image.EndEdit(true);
                }
            }
            catch (Exception exe)
            {
                _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                _editable = false;
            }
        }

        /// <summary>
        /// Gets and sets whether the full image is printed
        /// </summary>
        /// <returns>
        /// Whether or not to print full image
        /// </returns>
        public Boolean PrintFullImage
        {
            get
            {
                // Stays false when the product is not editable or the read throws.
                Boolean printfullimage = false;

                try
                {
                    if (_editable)
                    {
                        // read without an edit cycle: the cells ask while the render thread builds the picture's chain
                        // from the same edits (an edit cycle changes them under it: "Collection was modified")
                        printfullimage = _image.PrintFullImage;
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return printfullimage;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        CheckforNewImageEdits();
                        IEditFormHelper cropedit = _image.BeginEdit(EditNames.CropName, false);

                        if (value)
                        {
                            // The current crop is kept so that switching full image off can
                            // restore it. Switching on twice in a row overwrites it with the full
                            // frame written the first time, so a later switch off restores the
                            // full frame.
                            _defaultCrop = cropedit.ReadNamedRoiParameter(ParameterNames.CropRegion);
                            cropedit.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1, 1));
                        }
                        else
                        {
                            cropedit.WriteNamedRoiParameter(ParameterNames.CropRegion, _defaultCrop);
                        }

                        // The flag is written after the crop in the same cycle, so both change in
                        // one committed EndEdit.
                        cropedit.WriteNamedBoolParameter(ParameterNames.PrintFullImage, value);
                        _image.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Gets whether or not the product has the dblack white edit property.
        /// </summary>
        public Boolean BandWEdit
        {
            get
            {
                Boolean bisblackwhite = false;

                try
                {
                    if (_editable)
                    {
                        // Black-and-white and sepia share the BWSepia edit. Black-and-white means
                        // the edit is in the chain with IsSepia false, so this returns false when
                        // the edit is absent.
                        if (_edits.EditIsInChain(EditNames.BWSepiaName))
                        {
                            IEditFormHelper helper = _edits.BeginEdit(EditNames.BWSepiaName, false);
                            bisblackwhite = !helper.ReadNamedBoolParameter(ParameterNames.IsSepia);
                            _edits.EndEdit(false);
                        }
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return bisblackwhite;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        CheckforNewImageEdits();
                        IEditFormHelper helper = _edits.BeginEdit(EditNames.BWSepiaName, false);
                        // Writing true stores IsSepia false. Writing false removes the whole
                        // shared edit, which also clears any sepia setting.
                        helper.WriteNamedBoolParameter(ParameterNames.IsSepia, !value);
                        /* 
                        * We want to turn OFF BWSepia editing, so, if value is FALSE, in above call to helper, the result of !false = TRUE sets sepia TRUE...which turns off BWSepia editing.
                        * But, per Bugzilla #8737, the EndEdit() below still treats BWSepia is in use and continues to do Black & White. If we remove the edits, BWSepia does off.
                        */
                        if (value == false)
                        {
                            _edits.RemoveEdit(EditNames.BWSepiaName);
                        }
                        // EndEdit still closes the cycle opened above, even after the edit was
                        // removed.
                        _edits.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Sepia Edit calls the BWSepia edit and sets isSepia
        /// </summary>
        public Boolean SepiaEdit
        {
            get
            {
                Boolean bissepia = false;

                try
                {
                    if (_editable)
                    {
                        // True only when the shared BWSepia edit is present with IsSepia true.
                        if (_edits.EditIsInChain(EditNames.BWSepiaName))
                        {
                            IEditFormHelper helper = _edits.BeginEdit(EditNames.BWSepiaName, false);
                            bissepia = helper.ReadNamedBoolParameter(ParameterNames.IsSepia);
                            _edits.EndEdit(false);
                        }
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return bissepia;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        CheckforNewImageEdits();
                        IEditFormHelper helper = _edits.BeginEdit(EditNames.BWSepiaName, false);
                        // Turning sepia on turns black-and-white off, because both read the same
                        // IsSepia flag; e.g. after SepiaEdit = true, BandWEdit reads false.
                        helper.WriteNamedBoolParameter(ParameterNames.IsSepia, value);

                        /* 
                        * We want to turn OFF BWSepia editing, so, if value is FALSE, the call to helper reutrns FALSE and does nothing. 
                        * But, per Bugzilla #8737, the EndEdit() below still treats BWSepia is in use and continues to do sepia. If we remove the edits, BWSepia does off.
                        */
                        if (value == false)
                        {
                            _edits.RemoveEdit(EditNames.BWSepiaName);
                        }
                        _edits.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Edits attempted on a product that is not editable. " + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Gets and sets whether or not to whiten the background of the image.
        /// </summary>
        public Boolean BGWhitenerEdit
        {
            get
            {
                Boolean whitenbg = false;

                try
                {
                    if (_editable)
                    {
                        // The whitener counts as on exactly when its edit is in the chain; no
                        // parameter is read.
                        whitenbg = _edits.EditIsInChain(EditNames.BackdropWhitenerName);
                    }

                }
                catch (Exception exe)
                {
                    _log.LogErr("Error in get BGWhitenerEdit" + exe.Message + exe.StackTrace);
                    _editable = false;
                }
                return whitenbg;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        // The helper from BeginEdit is discarded. For false, the edit is removed
                        // inside the open cycle, and either way EndEdit(true) commits. This setter
                        // does not call CheckforNewImageEdits.
                        _edits.BeginEdit(EditNames.BackdropWhitenerName, false);
                        if (value == false)
                        {
                            _edits.RemoveEdit(EditNames.BackdropWhitenerName);
                        }

                        _edits.EndEdit(true);
                    }
                }
                catch (Exception exe)
                {
                    _log.LogErr("Error in set BGWhitenerEdit" + exe.Message + exe.StackTrace);
                    _editable = false;
                }
            }
        }

        /// <summary>
        /// Gets and sets the image's processing
        /// </summary>
        public String ImageProcessing
        {
            get
            {
                return _imageProcessing;
            }
            set
            {
                try
                {
                    if (_editable)
                    {
                        // Walks the supplier chain down from the product and stops at the first
                        // link that is an IImageEdits, whether or not that link's supplier is an
                        // IImageSource3.
                        IImageDataSupplier chain = this.Image;
                        while (chain != null)
                        {
                            IImageEdits editChain = chain as IImageEdits;
                            if (editChain != null)
                            {
                                IImageSource3 imageSource = chain.Supplier as IImageSource3;
                                if (imageSource != null)
                                {
                                    // The override is written only when it differs, but
                                    // ResetOnRamp runs either way, so setting the same mode again
                                    // still resets OnRamp processing.
                                    if (imageSource.OnRampEnhanceModeOverride != value)
                                    {
                                        imageSource.OnRampEnhanceModeOverride = value;
                                    }

                                    editChain.ResetOnRamp();
                                }
                                break;
                            }
                            chain = chain.Supplier;
                        }
                    }
                    // The mode is stored even for products that are not editable. If the walk
                    // throws, it is not stored, and unlike the other accessors _editable is left
                    // unchanged.
                    _imageProcessing = value;
                }
                catch (Exception exc)
                {
                    _log.LogErr("Exception caught trying to set image processing OnRampEdits. {0} ", exc.ToString());
                }
            }
        }

        /// <summary>
        /// If sharing image edits refresh needsnewedits
        /// </summary>
        public bool SharesImageEdits
        {
            set { _needsnewedits = value; }
        }

        /// <summary>
        /// If the productimage has new edits
        /// </summary>
        public bool HasNewEdits
        {
            get { return _hasnewedits; }
        }

        void CheckforNewImageEdits()
        {
        }

        /// <summary>
        /// Gets and sets ProductInfoRecord.  Used to allow access to all of the Productinfo Properties.
        /// </summary>
        public ProductInfo ProductInfoRecord
        {
            get
            {
                return _productinfo;
            }
            set
            {
                _productinfo = value;
            }
        }
    }
}
