using System;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable()]
    public class TextBoxRois : ITextBoxRois, IConvertToROXObject, ILoadFromROXObject<ROX.TextBoxRois>
    {
        // A TextBoxRois is constructed, the two variables below are set.
        // It cannot be constructed without them.  Both regions are in
        // Non-Normalized coordinates.

        /// <summary>
        /// A single region of the text block in non-normalized coordinates.
        /// This is a rectangle into which all the text can be written. This rectangle defines the wrap limits for the
        /// text.  This rectangle shall not be made larger to accommodate the text.  This rectangle defines the font
        /// used for the text as described by the metadata.
        /// </summary>
        private Roi mOuterRoi;		

		/// <summary>
        /// A single region of the Text Block in non-normalized coordinates.
        /// This region defines the wrap limits of the text.  This rectangle is inside of the image_region or the usershape
        /// (if knockout objects will support textboxes).  There is no limit as to the larger size that this rectangle 
        /// may grow to, as long as it stays within the image_region or usershape. 
        /// This rectangle SHALL NOT have a larger font size than that specified by the metadata or the 
        /// TEXT_BLOCK field_resource.  The font size will be computed per the metadata unless a different font size 
        /// has been specified in the site configurator by the user.
        /// To keep backwards compatibility, the inner Roi can be NULL.
        /// </summary>
        private Roi mInnerRoi;


        public TextBoxRois(Roi outerRoi, Roi innerRoi)
        {
            mOuterRoi = outerRoi;
            mInnerRoi = innerRoi;
        }

        /// <summary>
        /// Convenience accessor for OuterRoi
        /// </summary>
        public Roi OuterRoi
        {
            get { return (mOuterRoi); }
            set { mOuterRoi = value; }
        }

		/// <summary>
        /// Convenience accessor for InnerRoi
        /// </summary>
        public Roi InnerRoi
        {
            get { return (mInnerRoi); }
            set { mInnerRoi = value; }
        }

        public object ConvertToROXObject(Order order, 
                                         object relatedObj, 
                                         SessionData sessionData, 
                                         ICheckConversionCancellation check, 
                                         out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            err = ConversionErrorType.GeneralError;

            if (sessionData == null)
            {
                err = ConversionErrorType.Bug;
                return null;
            }

            if (check == null)
            {
                err = ConversionErrorType.Bug;
                return null;
            }

            if (check.ConversionCancelled)
            {
                err = ConversionErrorType.Cancelled;
                return null;
            }

            ROX.TextBoxRois textBox = new ROX.TextBoxRois();

            if (OuterRoi != null)
            {
                textBox.OuterRoi = OuterRoi.ToCSVString();
            }
            else
            {
                textBox.OuterRoi = null;
            }

            if (InnerRoi != null)
            {
                textBox.InnerRoi = InnerRoi.ToCSVString();
            }
            else
            {
                textBox.InnerRoi = null;
            }

            return textBox;
        }

        public void DumpROXLabels()
        {
            //NOTE: Since this object really doesn't live in the ROX file as
            //it's own object, this routine isn't really necessary.  We need
            //something here, however, by interface requirements.
            return;
        }

        public void LoadFromROXObject(ROX.TextBoxRois obj, Order order, SessionData sessionData, 
                                      ITrackLoadProgress tracker)
        {
            DumpROXLabels();
            
            if (obj == null)
            {
                throw new NullReferenceException();
            }

            if (string.IsNullOrEmpty(obj.OuterRoi))
            {
                OuterRoi = null;
            }
            else
            {
                OuterRoi = Roi.TryParseCSV(obj.OuterRoi);
                if (OuterRoi == null)
                    OuterRoi = Roi.TryParse(obj.OuterRoi);
            }

            if (string.IsNullOrEmpty(obj.InnerRoi))
            {
                InnerRoi = null;
            }
            else
            {
                InnerRoi = Roi.TryParseCSV(obj.InnerRoi);
                if (InnerRoi == null)
                    InnerRoi = Roi.TryParse(obj.InnerRoi);
            }
        }
    }
}
