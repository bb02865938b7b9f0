using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ObjectServices;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //! A declarative specification of where the photo or text object will go within a greeting card layout.
    //! In theory, this object can also be used by other product types, e.g. the layout of passport templates is driven by this class.
    [Serializable]
    public class SafeRegion : ISafeRegion, IPersistentObject
    {
        #region Member
        //! A collection of actual photo or text objects that can be placed in this safe region.
        private ObjRefList<IProductCompoundInput> mOwnedInputs = new ObjRefList<IProductCompoundInput>();
        #endregion

        #region Ctor

        //! Only the layout factory will instantiate this class
        public SafeRegion(string id, Roi regionRoi, int numInputsAllowed, bool bIsHardRestriction, Roi suggestedImageRoi, Roi suggestedTextRoi)
        {
            ID = id;
            ROI = regionRoi;
            NumOfInputAllowed = numInputsAllowed;
            IsHardRestriction = bIsHardRestriction;
            SuggestedRoiForImageInput = suggestedImageRoi;
            SuggestedRoiForTextInput = suggestedTextRoi;

            // The SafeRegion's roi is created from the LayoutRegion element in the XML.  Under some scenarios (e.g. layout_iconic.xml),
            // cards are defined much larger than what is used by their templates.  Therfore this ROI can be bigger than the width and
            // height of an image going into the safe region.  In these scenarios, the suggested ROI for an image input can be less
            // than the ROI, but when a zero-based zeroth LOD image is created, its dimensions can be greater than what the 
            // suggested roi's width and height dictate.  When this happens, it causes problems in other classes.  Therefore,
            // clip the suggested roi's widths and heights properly.
            ClipInnerRoiToOuterRoi(SuggestedRoiForImageInput, ROI);
            ClipInnerRoiToOuterRoi(SuggestedRoiForTextInput, ROI);

            Dirty = true;
        }

        #endregion

        #region Properties

        public string ID { get; private set; }
        public Roi ROI { get; private set; }

        //! If it is a hard restriction, inputs packed into it must be of the exact sizes; 
        //! if not, the PortraitStyleAdjuster will attempt to adjust the input image sizes to fit
        public bool IsHardRestriction { get; private set; }

        //! The suggested ROI has image... (don't confusse it with "safe region's ROI"
        //! if an image input is packed into this safe region, the layout pack will follow this suggestion.
        //! If the card doesn't define it, the value will be null
        public Roi SuggestedRoiForImageInput { get; private set; }

        //! The suggested ROI has text... (don't confusse it with "safe region's ROI"
        //! if a text input is packed into this safe region, the layout pack will follow this suggestion.
        //! If the card doesn't define it, the value will be null
        public Roi SuggestedRoiForTextInput { get; private set; }

        //! How many inputs can go into this safe region.  Who says only one?
        public int NumOfInputAllowed { get; private set; }

        public int NumOwnedInputs
        {
            get 
            {
                return mOwnedInputs.Count;    
            }
        }

        #endregion

        #region Methods

        public IHoleDescriptor AddInput(IProductCompoundInput input, Roi inputRoiRelativeToSafeRegion, bool bOwnIt)
        {
            if (input == null)
                throw new ArgumentNullException(@"input");

            //! Check to see if we can own anymore inputs
            if (bOwnIt)
            {
                if (NumOwnedInputs == NumOfInputAllowed)
                {
                    throw new InvalidOperationException(string.Format(@"SafeRegion(""{0}"") cannot accept any more inputs", ID));
                }
            }

            if (input.InputType != LayoutInputType.ImageInput
                && input.InputType != LayoutInputType.TextBlockInput)
            {
                throw new ArgumentException(string.Format(@"Input type, {0}, cannot be added to a SafeRegion", input.InputType.ToString()));
            }

            //! If the input roi is NOT given, then we need to contrive one
            if (inputRoiRelativeToSafeRegion == null)
            {
                if (input.InputType ==  LayoutInputType.ImageInput)
                {
                    if (SuggestedRoiForImageInput != null)
                    {
                        // We are assuming that only one image input will be put into safe regions that have a suggested roi.
                        // Furthermore, this input will be placed in the safe region using a fit...no scaling beyond unity.
                        inputRoiRelativeToSafeRegion = CalculateImageFitRoi(input.ProductInputImage, SuggestedRoiForImageInput.Width, SuggestedRoiForImageInput.Height);

                        if (Roi.Zero.Equals(inputRoiRelativeToSafeRegion))
                        {
                            throw new Exception(string.Format(@"A roi with all zero values was contrived given a null input ROI and SuggestedRoiForImageInput = ""{0}""", SuggestedRoiForImageInput.ToCSVString()));
                        }

                        //! The suggested ROI depicts where the safe region's interior should reside within the entire card
                        //! So, we add it to the contrived ROI to "move" the ROI to the right place.
                        inputRoiRelativeToSafeRegion.XLoc += SuggestedRoiForImageInput.XLoc;
                        inputRoiRelativeToSafeRegion.YLoc += SuggestedRoiForImageInput.YLoc;
                    }
                    else
                    {
                        // If we can't determine the input ROI at this point by some "scaling approach", then use the roi as as default
                        inputRoiRelativeToSafeRegion = CalculateImageFitRoi(input.ProductInputImage, ROI.Width, ROI.Height);
                    }
                }
                //! If the suggested text roi was defined, set it equal to the roi relative to the safe region
                //! The reason why this is a seperate if-statement instead of being inside of the previous
                //! if-statement is because it is possible that a safe region can have zero image inputs packed
                //! into it, but does have a suggested roi for text.
                else if (input.InputType == LayoutInputType.TextBlockInput)
                {
                    if (SuggestedRoiForTextInput != null)
                    {
                        inputRoiRelativeToSafeRegion = new Roi(SuggestedRoiForTextInput);
                    }
                    
                    //! If after the last if-statement, the roi is still null, then the suggested roi for text was not
                    //! defined and the API user is forced to give that information
                    if (inputRoiRelativeToSafeRegion == null)
                    {
                        throw new Exception(@"An input ROI was NOT given when adding a text to the safe region, but a suggested roi for text input is not defined....check your database properties for this card.");
                    }
                }
            }

            //! Lastly, it the roi is still NULL, we just late out on the user and throw an exception
            if (inputRoiRelativeToSafeRegion == null)
            {
                throw new Exception(@"An input ROI was NOT given when adding to the safe region and a default one could not be contrived ");
            }
            else if (inputRoiRelativeToSafeRegion != null && Roi.Zero.Equals(inputRoiRelativeToSafeRegion))
            {
                //! If the roi is NOT null, but all of the Roi's values are zero, throw an exception also
                throw new Exception(@"A roi with all zero values was either contrived or given as an input ROI");
            }
            else
            {
                if (!SafeRegionContainsInputRoi(inputRoiRelativeToSafeRegion))
                {
                    throw new ArgumentException(string.Format(@"The inputRoi, {0}, is not contained within the SafeRegion's Roi, {1}", inputRoiRelativeToSafeRegion.ToString(), ROI.ToString()), @"inputRoi");
                }
            }

            IHoleDescriptor hole = CreateHoleDescriptor(input, inputRoiRelativeToSafeRegion);

            if (bOwnIt)
            {
                mOwnedInputs.Add(input);
                this.Dirty = true;
            }
            
            return hole;
        }

        public IHoleDescriptor AddInput(IProductCompoundInput input, bool bOwnIt)
        {
            return AddInput(input, null, bOwnIt);
        }

        public bool RemoveInput(IProductCompoundInput input)
        {
            bool result = OwnsInput(input);
            if (result)
            {
                mOwnedInputs.Remove(input);
                Dirty = true;
            }

            return result;
        }

        public bool OwnsInput(IProductCompoundInput input)
        {
            return mOwnedInputs.Contains(input);
        }

        public IProductCompoundInput[] OwnedInputs
        {
            get 
            { 
                return mOwnedInputs.ToArray(); 
            }
        }

        #endregion
        
        #region Helpers

        private void ClipInnerRoiToOuterRoi(Roi innerRoi, Roi outerRoi)
        {
            if (innerRoi == null || outerRoi == null)
            {
                return; 
            }

            if (innerRoi.XLoc + innerRoi.Width > outerRoi.Width)
            {
                innerRoi.Width = outerRoi.Width - innerRoi.XLoc;
            }
            
            if (innerRoi.YLoc + innerRoi.Height > outerRoi.Height)
            {
                innerRoi.Height = outerRoi.Height - innerRoi.YLoc;
            }
        }

        private IHoleDescriptor CreateHoleDescriptor(IProductCompoundInput input, Roi inputRoi, TextBoxRois[] textBoxRois = null)
        {
            HoleDescriptor newHole = null;

            if (input.InputType == LayoutInputType.TextBlockInput)
            {
                TextBoxRP textBox = input.TextBoxes != null ? input.TextBoxes[0] as TextBoxRP : null;
                if (textBox == null)
                {
                    throw new ArgumentException(string.Format("The input is supposed to be a text block but its collection doesn't contain a TextBoxRP"));
                }

                textBox.WidthInInches = (float)inputRoi.Width;
                textBox.HeightInInches = (float)inputRoi.Height;

                newHole = new HoleDescriptor(HoleTypeEnum.TextBoxHole, input, inputRoi, null, 0.0, false, false, false, false);
            }
            else
            {
                newHole = new HoleDescriptor(HoleTypeEnum.ImageHole, input, inputRoi, textBoxRois,
                    0.0, false, false, false, false);   
            }
            return newHole;
        }

        //! The width and height of the safe region the image will be going into are indeed of practical importance
        private Roi CalculateImageFitRoi(IProductInputImage imageInput, double widthOfRegionImageIsGoingInto, double heightOfRegionImageIsGoingInto)
        {
            double imageWidth = 0.0;
            object widthAsObject = imageInput.GetAttribute("Width");
            if (widthAsObject != null)
            {
                imageWidth = (double)widthAsObject; 
            }

            double imageHeight = 0.0;
            object heightAsObject = imageInput.GetAttribute("Height");
            if (heightAsObject != null)
            {
                imageHeight = (double)heightAsObject;
            }

            double aspect = imageHeight != 0.0 ? imageWidth/imageHeight : 1.0;
            
            double roiXLoc;
            double roiYLoc;
            double roiWidth;
            double roiHeight;
            DefaultRoiCalculator.CalculateDefaultRoi(widthOfRegionImageIsGoingInto, heightOfRegionImageIsGoingInto, aspect, out roiXLoc, out roiYLoc, out roiWidth, out roiHeight, false, 0.5, 0.5);

            Roi roi = new Roi(roiXLoc, roiYLoc, roiWidth, roiHeight);

            return roi;
        }

        private bool SafeRegionContainsInputRoi(Roi inputRoi)
        {
            return (   (inputRoi.XLoc+inputRoi.Width <= this.ROI.Width)
                    && (inputRoi.YLoc+inputRoi.Height <= this.ROI.Height)
                    && (inputRoi.XLoc >= 0.0) 
                    && (inputRoi.YLoc >= 0.0)
                   );                    
        }

        #endregion


        #region IPersistentObject Implementation

        public long DBRecordId { get; set; }

        public bool Dirty { get; set; }
        public DateTime LastModified { get; set; }

        public void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            if (this.mOwnedInputs != null)
                this.mOwnedInputs.OnLoaded(store);

            this.Dirty = false;
        }

        public void OnSaved(IObjectStore store, IObjectRecord record)
        {
            if (this.mOwnedInputs != null)
                this.mOwnedInputs.OnSaved();

            this.Dirty = false;
        }

        public void OnSaving(IObjectStore store, IObjectRecord record)
        {
            if (this.mOwnedInputs != null)
                this.mOwnedInputs.OnSaving(store);
        }

        public string StorageName
        {
            get { return "SafeRegion"; }
        }

        #endregion
    }
}
