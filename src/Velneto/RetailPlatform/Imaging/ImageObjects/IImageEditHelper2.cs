using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// User Applied Calibration and KC:
    /// 
    /// This interface provides support for user applied, single instance, Color Correct editing.
    /// 
    /// This editing provides support for CalibrationFilename and KC file.
    /// 
    /// For reading, a concept of concurrent edits has been introduced.  Color Correct does not allows concurrent edit.  
    /// Therefore, if user applied calibration file exists in ROX then in ImageEdits.LoadFromROX() the calibration
    /// file is read and loaded but kc calibration should not exists in the ROX if user applied calibration exists in 
    /// ROX.  For each edit class that does not support concurrent edit, there is a property named 
    /// "ConcurrentEdits", which lists other edits that may exist concurrently in the image.
    /// 
    /// IMPLEMENTATION NOTE: the following edit ColorCorrect calibration, KC calibration and ColorCorrect analysis
    /// needs to be readable concurrently.
    /// </summary>
    public interface IImageEditHelper2
    {
        /// <summary>
        /// ConcurrentEdits is like SupersetEdits?  We should implement these kinds of connectivity
        /// between edits using some well-defined named edits which our readers and OpListRewirers
        /// should use.  This way our ConcurrentEdits are more like SupersetEditsOps since we govern
        /// what the solid state would be; maybe not all of their edit op candidates are valid though
        /// and I've added InitTransforms to support that at load time?
        /// 
        /// 
        /// ********************************************************************************************
        /// ********************************************************************************************
        /// 
        /// For now, a concurrent edit is an edit that can be applied to an image whose type is different
        /// from the type of this edit.
        /// 
        /// When we change to PDC domain in SDK, a receiver of a ROX eidt don't know if and which order
        /// the edit must be applied if the image to which it is to be applied is .cos in comparison to
        /// the case of a sibling .jpg image.  In such a scenario, how does the SDK identify which concurrent
        /// edits supports what file type, so that an impactful order could be applied?
        /// 
        /// ********************************************************************************************
        /// ********************************************************************************************
        /// 
        /// </summary>
        string ConcurrentEdits
        {
            get;
        }

        void BeginEdit2(IEditImage editContainer, object transformList);

        void BeginEditComplete();
    }
}
