/*
 * Describes a placeholder on a CTS-based page that a product input fills, either as an image hole
 * or as a text box hole, built on ProductInputManualHole and its HoleDescriptor. Image holes keep
 * two extra rectangles beside the hole's input rectangle, one for the image with a border and one
 * with a shadow, and these may share a single Roi instance when no separate rectangle is given.
 * When a new input is assigned and the descriptor lets the production engine change the hole
 * rectangle, the setter first restores both rectangles to their first-seen values and then shifts
 * and resizes them by how far the input rectangle has moved from its original.
 */
using System;
using System.Xml.Serialization;
using System.Linq;

using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class ProductInputCTSHole : ProductInputManualHole, IProductInputCTSHole
    {
        private Roi mImageWithBorderNonNormalizedRoi;

        private Roi mImageWithShadowNonNormalizedRoi;

        private bool mbWritableTextHole;

        /// <summary>
        /// Convenience image-hole constructor: the image Roi is passed as both border and shadow
        /// rectangle, so both fields refer to the same instance as the argument.
        /// </summary>
        public ProductInputCTSHole(Roi imageNonNormalizedRoi, double pageWidth, double pageHeight, Roi [] captionsRois = null)
            : this(imageNonNormalizedRoi, pageWidth, pageHeight, captionsRois, imageNonNormalizedRoi, imageNonNormalizedRoi, false, false, null)
        {
        }

        /// <summary>
        /// Image hole without captions but with explicit border and shadow rectangles; either may
        /// be null, and the main constructor then falls back to another rectangle.
        /// </summary>
        public ProductInputCTSHole(Roi imageNonNormalizedRoi, double pageWidth, double pageHeight, Roi imageWithBorderNonNormalizedRoi,
            Roi imageWithShadowNonNormalizedRoi) : 
            this(imageNonNormalizedRoi, pageWidth, pageHeight, null, imageWithBorderNonNormalizedRoi, imageWithShadowNonNormalizedRoi, false, false, null)
        {
        }

        /// <summary>
        /// This constructor is used for single image holes
        /// </summary>
        /// <param name="imageNonNormalizedRoi">The hole roi to render into</param>
        /// <param name="pageWidth">width of the host page</param>
        /// <param name="pageHeight">height of the host page</param>
        /// <param name="imageWithBorderNonNormalizedRoi">the roi when the image has a border applied</param>
        /// <param name="imageWithShadowNonNormalizedRoi">the roi when the image has a shadow behind it</param>
        /// <param name="enableChangeHoleRoiPerCropThreshold">whether the production engine can change the roi of the hole</param>
        public ProductInputCTSHole(Roi imageNonNormalizedRoi, double pageWidth, double pageHeight, Roi[] captionsRois, 
            Roi imageWithBorderNonNormalizedRoi,
            Roi imageWithShadowNonNormalizedRoi, bool autoReorient = false,  bool enableChangeHoleRoiPerCropThreshold = false, string inputLayerLabel = null) :
            base(new HoleDescriptor(HoleTypeEnum.ImageHole, null, imageNonNormalizedRoi, null, 0, false, true, autoReorient, enableChangeHoleRoiPerCropThreshold), pageWidth, pageHeight)
        {
            if (captionsRois != null)
            {
                // Each caption Roi is used to build both rectangles of a TextBoxRois entry.
                this.HoleDescriptor.CaptionsNonNormalizedRois = captionsRois.Select(x => new TextBoxRois(new Roi(x), new Roi(x))).ToArray<ITextBoxRois>();
            }
    
            // A null border falls back to the image Roi and a null shadow to the border, so both
            // fields can end up as the very same instance; the Input setter checks for this
            // sharing before shifting.
            if (imageWithBorderNonNormalizedRoi != null)
                mImageWithBorderNonNormalizedRoi = imageWithBorderNonNormalizedRoi;
            else
                mImageWithBorderNonNormalizedRoi = imageNonNormalizedRoi;


            if (imageWithShadowNonNormalizedRoi != null)
                mImageWithShadowNonNormalizedRoi = imageWithShadowNonNormalizedRoi;
            else
                mImageWithShadowNonNormalizedRoi = ImageWithBorderNonNormalizedRoi;

            // Only this constructor sets the label; the other constructors either pass null or
            // never reach it.
            InputLayerLabel = inputLayerLabel;
        }


        /// <summary>
        /// this constructor is used for text holes.  The first parameter, inputNonNormalizedRoi, holds
        /// xloc, yloc, width and height together.
        /// </summary>
        public ProductInputCTSHole(Roi inputNonNormalizedRoi, double pageWidth, double pageHeight, 
            bool isTextHole, bool isWritableTextHole = false, bool enableChangeHoleRoiPerCropThreshold = false)
            : base (isTextHole ?  new HoleDescriptor(HoleTypeEnum.TextBoxHole, inputNonNormalizedRoi) :
                                  new HoleDescriptor(HoleTypeEnum.ImageHole, null, inputNonNormalizedRoi, null, 0, false, true, true,  enableChangeHoleRoiPerCropThreshold), pageWidth, pageHeight)
        {
            // Text holes keep only the writable flag and leave the border and shadow fields null;
            // image holes built here get two new Roi objects, separate from each other, and the
            // base call passes true in the position the main constructor uses for autoReorient.
            if (isTextHole)
            {               
                mbWritableTextHole = isWritableTextHole;
            }
            else
            {
                mImageWithBorderNonNormalizedRoi = new Roi(inputNonNormalizedRoi);
                mImageWithShadowNonNormalizedRoi = new Roi(inputNonNormalizedRoi);
            }
        }

        /// <summary>
        /// True only for an image hole that has at least one caption rectangle.
        /// </summary>
        public override bool Captionable
        {
            get
            {
                //calendar holes on calendar based ctd
                return this.HoleDescriptor.IsForAnImage && this.HoleDescriptor.CaptionsNonNormalizedRois != null && this.HoleDescriptor.CaptionsNonNormalizedRois.Length > 0;
            }
        }

        /// <summary>
        /// Cts based holes can only be fixed aspect ratio
        /// </summary>
        public override bool IsFixedAspectRatio
        {
            get
            {
                return true;
            }
            // Always throws: holes on CTS-based pages keep a fixed aspect ratio.
            set
            {
                throw new Exception("IsFixedAspectRatio is not settable on a hole on a cts based page");
            }
        }

        /// <summary>
        /// This will be null for text holes, if text holes choose to implement this interface (to get
        /// at some useful properties here), then this must not throw an exception
        /// </summary>
        public override Roi ImageNonNormalizedRoi
        {
            get
            {
                // Text holes return null here rather than their text rectangle.
                if (!this.HoleDescriptor.IsForAnImage)
                    return null;

                return this.HoleDescriptor.InputNonNormalizedRoi;
            }
        }

        public override IProductCompoundInput Input
        {
            get
            {
                return base.Input;
            }

            // Order matters: border and shadow are reset to their first-seen values before the new
            // input is stored, and the shift below is measured from that reset state, so repeated
            // assignments do not add up offsets.
            set
            {
                //consider ipd holes that were stretched to be bigger by the production engine with an ideal locate hole
                //if there is a new image, then the production engine gets to reset the hole's roi to the default
                if (HoleDescriptor.EnableDefaultCrop && HoleDescriptor.EnableChangeHoleRoiPerCropThreshold &&  HoleDescriptor.IsForAnImage)
                {
                    if (OrigImageWithBorderNonNormalizedRoi != null)
                    {
                        if (!mImageWithBorderNonNormalizedRoi.Equals(OrigImageWithBorderNonNormalizedRoi.Value.Roi))
                        {
                            mImageWithBorderNonNormalizedRoi = new Roi(OrigImageWithBorderNonNormalizedRoi.Value.Roi);                       
                        }
                    }
                    else
                    {
                        // First qualifying assignment: stores a RoiStruct built from the current
                        // border rectangle as its original; later assignments restore from it.
                        OrigImageWithBorderNonNormalizedRoi = new RoiStruct(new Roi(mImageWithBorderNonNormalizedRoi));
                    }

                    if (OrigImageWithShadowNonNormalizedRoi != null)
                    {
                        if (!mImageWithShadowNonNormalizedRoi.Equals(OrigImageWithShadowNonNormalizedRoi.Value.Roi))
                        {
                            mImageWithShadowNonNormalizedRoi = new Roi(OrigImageWithShadowNonNormalizedRoi.Value.Roi);
                        }
                    }
                    else
                    {
                        OrigImageWithShadowNonNormalizedRoi = new RoiStruct(new Roi(ImageWithShadowNonNormalizedRoi));
                    }
                }                
                HoleDescriptor.Input = value;

                //if new image assigned, reset things
                if (value != null)
                {
                    //actual roi coming from old input showing up at beginning
                    if (HoleDescriptor.EnableDefaultCrop && HoleDescriptor.EnableChangeHoleRoiPerCropThreshold && HoleDescriptor.IsForAnImage
                        && HoleDescriptor.OrigInputNonNormalizedRoi != null)
                    {
                        // Example: original input (10, 10, 100 by 100) and current input (5, 5,
                        // 110 by 110) give xOffset = yOffset = -5 and wDiff = hDiff = -10, so
                        // border and shadow move 5 left and up and grow by 10 in width and height.
                        if (!HoleDescriptor.InputNonNormalizedRoi.Equals(HoleDescriptor.OrigInputNonNormalizedRoi.Value.Roi))
                        {
                            double xOffset = HoleDescriptor.InputNonNormalizedRoi.XLoc - HoleDescriptor.OrigInputNonNormalizedRoi.Value.Roi.XLoc;
                            double yOffset = HoleDescriptor.InputNonNormalizedRoi.YLoc - HoleDescriptor.OrigInputNonNormalizedRoi.Value.Roi.YLoc;
                            double wDiff = HoleDescriptor.OrigInputNonNormalizedRoi.Value.Roi.Width - HoleDescriptor.InputNonNormalizedRoi.Width;
                            double hDiff = HoleDescriptor.OrigInputNonNormalizedRoi.Value.Roi.Height - HoleDescriptor.InputNonNormalizedRoi.Height;
                            mImageWithBorderNonNormalizedRoi.XLoc += xOffset;
                            mImageWithBorderNonNormalizedRoi.YLoc += yOffset;
                            mImageWithBorderNonNormalizedRoi.Width -= wDiff;
                            mImageWithBorderNonNormalizedRoi.Height -= hDiff;
                            // When shadow and border are the same instance, adjusting both would
                            // apply the shift twice.
                            if (!ReferenceEquals(mImageWithShadowNonNormalizedRoi, mImageWithBorderNonNormalizedRoi))
                            {
                                mImageWithShadowNonNormalizedRoi.XLoc += xOffset;
                                mImageWithShadowNonNormalizedRoi.YLoc += yOffset;
                                mImageWithShadowNonNormalizedRoi.Width -= wDiff;
                                mImageWithShadowNonNormalizedRoi.Height -= hDiff;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Null until the first qualifying Input assignment; afterwards holds the border rectangle
        /// restored on each new input.
        /// </summary>
        private RoiStruct? OrigImageWithBorderNonNormalizedRoi
        {
            get;
            set;
        }
        public override Roi ImageWithBorderNonNormalizedRoi
        {
            get
            {
                return mImageWithBorderNonNormalizedRoi;
            }
        }

        /// <summary>
        /// Same role as the border original, for the shadow rectangle.
        /// </summary>
        private RoiStruct? OrigImageWithShadowNonNormalizedRoi
        {
            get;
            set;
        }
        public override Roi ImageWithShadowNonNormalizedRoi
        {
            get
            {
                return mImageWithShadowNonNormalizedRoi;
            }
        }        

        /// <summary>
        /// Always false for image holes; set only by the text-hole constructor.
        /// </summary>
        public override bool IsWritableDesignTextBlock
        {
            get
            {
                return mbWritableTextHole;
            }
        }

        /// <summary>
        /// Set only through the main image-hole constructor; holes built by the text-hole
        /// constructor leave it null.
        /// </summary>
        public string InputLayerLabel
        {
            get;
            private set;
        }
    }
}
