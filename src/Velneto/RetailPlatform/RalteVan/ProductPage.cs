/*
 * Represents one page image of an order: its file path, rotation, and page-specific attributes and
 * modifiers. GetProductEdits wraps the page's image source in edit objects and adds a reorient
 * edit when the page is rotated. The source is created on first use and cached until DumpSourceObj
 * clears it, which the products do after each attempt to add to the cart.
 */
namespace Velneto.RetailPlatform.RalteVan
{
	using Velneto.RetailPlatform.Imaging.Common;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.Logging;
	using System.Collections.Generic;
	using System;

	public class ProductPage
    {
        private ISource _Source = null;
        private string _strFilepath = "";
        private Orientation _rotation = Orientation._0;
        private LoggingHelper _log = new LoggingHelper("RalteVan");
        private Dictionary<string, string> _productAttributes = new Dictionary<string, string>();
        private List<string> _productModifiers = new List<string>();

        public ProductPage(string strFilepath)
        {
            _strFilepath = strFilepath;
        }

        /// <summary>
        /// Returns the live dictionary, so callers see, and can change, the page's current
        /// attributes.
        /// </summary>
        public Dictionary<string, string> ProductSpecificAttributes { get { return _productAttributes; } }

        public List<string> ProductSpecificModifiers { get { return _productModifiers; } }

        public void AddAttribute(string attrName, string attrValue)
        {
            // Dictionary.Add throws ArgumentException when the name already exists, so each
            // attribute name can be added once per page.
            _productAttributes.Add(attrName, attrValue);
        }

        public void AddModifier(string modifier)
        {
            _productModifiers.Add(modifier);
        }

        //-------------
        // Get methods
        //-------------
        public string ImageFilepath { get { return _strFilepath; } }

        public ProductEdits GetProductEdits(InputMedia mediaObj, string strOnRampEnhanceMode)
        {
            try
            {
                // The cast to ImageSource throws if the source is of another type; the catch then
                // logs it and the method returns null.
                ProductEdits peg = new ProductEdits(new ImageEdits((ImageSource)GetSource(mediaObj, strOnRampEnhanceMode)));

                // Add the orientation
                if (Orientation._0 != Rotation)
                {
                    ((BaseImageEditor)peg).BeginEdit(EditNames.ReorientName, false).WriteNamedOrientationParameter(Imaging.EditHelpers.ReorientHelper.parmOrientation, Rotation);
                    ((BaseImageEditor)peg).EndEdit(true);
                }

                return peg;
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception when applying edits to image \"{0}\". {1}", _strFilepath, ex.ToString());
            }

            return null;
        }

        public void DumpSourceObj()
        {
            _Source = null;
        }

        // Properties
        public Orientation Rotation { get { return _rotation; } set { _rotation = value; } }

        // Private methods
        private ISource GetSource(InputMedia mediaObj, string strOnRampEnhanceMode)
        {
            // Source not yet created, create one
            if (null == _Source)
            {
                try
                {
                    _Source = SourceCreator.CreateInputSource("FileCaptureDatastorePrivate\\FileExtensionMappings", _strFilepath);

                    //Override the OnRampEnhanceMode if it has been specified in the order XML (or order wizard - thus the condition is (!= null))
                    if (null != strOnRampEnhanceMode)
                    {
                        FileImageSource fis = _Source as FileImageSource;
                        if (null != fis)
                        {
                            fis.OnRampEnhanceModeOverride = strOnRampEnhanceMode;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    _log.LogErr("Exception getting the image source for image \"{0}\". {1}", _strFilepath, ex.ToString());
                    // Left null so that a later call tries to create the source again.
                    _Source = null;
                }
            }

            // Set the inputMedia for the source
            if (null != _Source && null == _Source.MediaObj && null != mediaObj)
                _Source.MediaObj = (IInputMedia)mediaObj;

            return _Source;
        }
    }
}
