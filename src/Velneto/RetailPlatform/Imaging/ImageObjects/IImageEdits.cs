using System.Drawing;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// IImageEdits is a top level interface that provides support for image editing
    /// and query.
    /// </summary>
    /// 
    /// AnalysisEdits has not been implemented.
    /// 
    /// Image has been tested for:
    /// Edit SAVE:
    /// * BorderFill
    /// * OnFarAround Image Frame
    /// * LinesAroundFrame
    /// * LinesAroundImage
    /// 
    /// Image also contains edits that are tested insepct / query
    /// content only:
    /// * ColorCorrect - Symphonic
    /// * Brightness
    /// * Contrast
    /// 
    /// 
    /// IMPORTANT USAGE NOTE
    /// 
    /// The ImageEdits (more specifically the UserEdits and its list of UserEditHelpers) 
    /// is indeed sensitive to in-order editing operations.
    /// 
    /// Given the example:
    ///     Brightness = 25
    ///     Contrast = 50
    ///     Saturation = 75
    /// 
    /// Alphabetical editing will result in editing of Brightness first, followed by Contrast
    /// and Saturation.  If, for example, we choose to edit Brightness again after the initial editing
    /// the alphabetical order would be:
    /// 
    ///     Brightness, Brightness, Contrast, Saturation
    /// 
    /// The purpose of this support is to ensure maximum image quality, by applying editing
    /// transforms in a known order.  The considerations are related to addition of a
    /// modification of a UserApplied (each editable component is required to be implemented
    /// by some class of type IEditHelper).  An IEditHepler class is responsible for maintaining
    /// a subset of the ROXParameters in a user edit collection of the ROX.ImageEdits class.
    /// For example, ROXLevels and ROXContrast are responsible for the ROXColorCorrection
    /// component.
    /// 
    /// So, BeginEdit and EndEdit reorder operations to ensure a specific recipe order.  This
    /// is to make sure that any take RGB and turn it into YCbCr does it before the next 
    /// operation, and then re-converts YCbCr to RGB after that filter (if needed) at the
    /// end of that block of Edit operations.
    public interface IImageEdits : IBaseImageEditor, IEditImage2, IImageDataSupplier, 
        IRenderable2, IRenderableNeedsABoost, ITraitCollection, 
        IEditImageInternal, ICacheScreenResImageData, ISuppressOnRampEdits
    {
        //-----------------------------------------------------------------------------------
        IImageEdits Clone2();

        //-----------------------------------------------------------------------------------
        /// <summary>
        /// This method is very similar to BeginEdit, except that the caller manages the EndEdit
        /// since they own the IImageEditHelper.
        /// 
        /// OnRamp is responsible for loading the source image, making sure it is pushed out
        /// to the owner of the IImageEditHelper:
        /// IImageEditHelper.BeginEdit(transforms);
        /// 
        /// ROX -> OnRamp -> ROX
        /// 
        /// If an owner initializes more than one transform, they will be concatenated and need
        /// to have their original state intact so they all remain early in the chain of edits.
        /// 
        /// This in unlike PPS, which requires that edits come in and out again.  A transform
        /// can come in and not go out thru the IImageEditHelper.
        /// 
        /// If an owner of the editor chooses not to init or put to a transform back this will
        /// leave things in an indeterminate state.
        /// </summary>
        /// <param name="editName"></param>
        IImageEditHelper BeginSlaveEdit(string editName, object ownerProductEdits);

        //-----------------------------------------------------------------------------------
        void EndSlaveEdit(bool bCommit);

        //-----------------------------------------------------------------------------------
        IImageSource Source
        {
            get;
        }

        //-----------------------------------------------------------------------------------
        void ResetOnRamp();
    }
}
