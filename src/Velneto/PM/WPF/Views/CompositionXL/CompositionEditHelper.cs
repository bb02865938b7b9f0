using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The picture edits of the content based composition (FormContentBasedCompositionXLController): the product
    /// item whose picture the edit tray edits, whether a crop keeps the hole's aspect ratio, and which edits the
    /// kiosk offers (ImageEdit settings, all on by default; the task's "image-edit-filter" takes more away).
    /// </summary>
    public class CompositionEditHelper
    {
        private const string EDIT_SETTINGS = "ImageEdit";

        /// <summary>The item being edited (null: none).</summary>
        public IProductItem CurrentProductItem { get; set; }

        /// <summary>True: a crop keeps the aspect ratio of the hole.</summary>
        public bool PreserveCropAspectRatio { get; set; }

        public bool ShowEditEnhancement { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowEnhancement", true); } }
        public bool ShowEditColorEffects { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowColorEffects", true); } }
        public bool ShowEditBrightnessContrast { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowBrightnessContrast", true); } }
        public bool ShowEditColorAdjust { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowColorAdjust", true); } }
        public bool ShowEditRedeye { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowRedeye", true); } }
        public bool ShowEditPeteye { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowPeteye", true); } }
        public bool ShowEditRetouch { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowRetouch", true); } }
        public bool ShowEditZoomCrop { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowZoomCrop", true); } }
        public bool ShowEditText { get { return Cfg.GetBool(EDIT_SETTINGS, "ShowText", true); } }
    }
}
