using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //-----------------------------------------------------------------------------------
    public interface IHoleDescriptor : IHoleDescriptorBase
    {
        //-----------------------------------------------------------------------------------
        IProductCompoundInput Input { get; set; }

        //-----------------------------------------------------------------------------------
        /// <summary>
        /// The roi (region of interest) is defined within the input domain (Pixels at the
        /// resolution of the supplied input).  This matches how the other Torins define
        /// their rois.
        ////    By default the roi is large enough to encompass the entire supplied input
        /// content.
        /// </summary>
        Roi InputNonNormalizedRoi
        {
            get;    //  Defines the 'space' within the output region where the composite content will occupy.
                    //  This value may be large enough to handle all the content, or it may be adjusted to
                    //  crop (zoom-in) or to scale/stretch the content.
            set;
        }

        //-----------------------------------------------------------------------------------
        RoiStruct? OrigInputNonNormalizedRoi { get; }

        //-----------------------------------------------------------------------------------
        ITextBoxRois TextBoxInputNonNormalizedRois
        {
            get;
        }

        //-----------------------------------------------------------------------------------
        ITextBoxRois[] CaptionsNonNormalizedRois
        {
            get;
            set;
        }

        //-----------------------------------------------------------------------------------
        HoleTypeEnum HoleType { get; }

        //-----------------------------------------------------------------------------------
        bool IsForAnImage { get; }

        //-----------------------------------------------------------------------------------
        bool IsForATextBox { get; }

        //-----------------------------------------------------------------------------------
        string InputStorageKey { get; }

        //-----------------------------------------------------------------------------------
        void CalcTextRoisAndDisplayableText(int? maxCaptionLineCount, bool enableDropShadows);

        //-----------------------------------------------------------------------------------
        void OnSaving(IObjectStore store);

        //-----------------------------------------------------------------------------------
        void OnSaved();

        //-----------------------------------------------------------------------------------
        void OnLoaded(IObjectStore store);

        //-----------------------------------------------------------------------------------
        bool EnableDefaultCrop { get; set; }

        //-----------------------------------------------------------------------------------
        bool EnableChangeHoleRoiPerCropThreshold { get; }

        /// <summary>
        /// Indicates whether to upside upright
        /// </summary>
        bool AutoReorient { get; }
    }
}
