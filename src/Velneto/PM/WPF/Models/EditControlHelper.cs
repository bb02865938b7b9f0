/*
 * Builds the descriptors for a photo edit screen's buttons and routes their presses to listeners.
 * GetEditButtonInfo turns one EditOptions value into a title key, a localization key, a command,
 * an optional active-state key and button helper, and a visibility flag, then hands them to
 * ContentItem_EditButton.Create. The commands are made once in the constructor, and each one calls
 * a handler that either raises NavigationRequired with a launch name or invokes one of the public
 * Action fields. The State given to the latest GetEditButtonInfo call is kept and later read by
 * the text, zoom-crop and border handlers.
 */
using System.Windows.Input;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Models
{
    using System;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;

    /// <summary>
    /// One instance serves every edit button on a screen. The same command objects are handed out
    /// on every call, so a listener attached here hears presses from all of them.
    /// </summary>
    public class EditControlHelper
    {
        protected LoggingHelper _logger;

        /// <summary>
        /// Overwritten by every GetEditButtonInfo call, so the most recent caller's State wins. The
        /// AddText, ZoomCrop and AddBorder handlers read "image-to-edit" from it, so
        /// GetEditButtonInfo must have run before any of those buttons is pressed.
        /// </summary>
        private State _state;

        /// <summary>
        /// InitModelCommands must run here because GetEditButtonInfo copies the command fields into
        /// each descriptor. If it did not, every descriptor would carry a null command.
        /// </summary>
        public EditControlHelper()
        {
            this._logger = new LoggingHelper("EditControlHelper");
            
            this.InitModelCommands();
        }

        #region Protected Members

        protected LoggingHelper Log
        {
            get { return this._logger; }
        }

        #endregion

        /// <summary>
        /// Each local starts at a default: null title, key and command, an empty active state, no
        /// helper, visible, and not hidden for accessibility. Each case overrides only what its
        /// button needs, and a value that matches no case reaches Create with those defaults.
        /// </summary>
        public ContentItem_EditButton GetEditButtonInfo(EditOptions editCode, TnProduct currentThumbnailProd,
                                                        State state)
        {
            this._state = state;

            string title = null;
            ICommand command = null;
            string localizationCode = null;
            string activeState = "";
            bool hideForAccessibility = false;
            IEditButton helper = null;
            bool visibility = true;

            switch (editCode)
            {
                // None still yields a labelled descriptor, but with no command or helper, and it
                // logs an error on every call.
                case EditOptions.None:
                    Log.LogErr("Error on initializing edit button command.  No command for EditOptions.None.");
                    title = "None";
                    localizationCode = "None";
                    break;
                case EditOptions.ColorEffects:
                    title = "Edit.ColorEffects";
                    localizationCode = "Edit.ColorEffects";
                    command = this._colorEffectsCommand;
                    activeState = "UM_EDIT_SEPIA_ENABLED";
                    // NOTE: This is correct. It uses the Sepia button for black and white and sepia.
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                // MoreEdits, RotatePicture, MakeCopy and DoublePrints set no active-state key or
                // helper, so they keep the empty string and null.
                case EditOptions.MoreEdits:
                    title = "Edit.MoreEdits";
                    localizationCode = "Edit.MoreEdits";
                    command = this._moreEditsCommand;
                    break;
                case EditOptions.Enhance:
                    title = "Edit.Enhancement";
                    localizationCode = "Edit.Enhancement";
                    command = this._enhanceEditCommand;
                    activeState = "UM_AUTO_ENHANCE_ENABLED";
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                case EditOptions.FullImageCrop:
                    // The label flips with the product's mode. In full image mode the button reads
                    // as the undo action ("Edit.NoFullImageCrop"), yet both labels share one
                    // command, and its handler does not tell them apart.
                    if (currentThumbnailProd != null && currentThumbnailProd.FullImageMode)
                    {
                        title = "Edit.NoFullImageCrop";
                        localizationCode = "Edit.NoFullImageCrop";
                    }
                    else
                    {
                        title = "Edit.FullImageCrop";
                        localizationCode = "Edit.FullImageCrop";
                    }

                    command = this._fullImageCropCommand;
                    // The button is hidden only when the product item has a creative. With no
                    // thumbnail product it stays visible.
                    visibility = currentThumbnailProd != null ? !currentThumbnailProd.ProductItemHasCreative : true;
                    hideForAccessibility = true;
                    break;
                case EditOptions.RotateFrame:

                    title = "Edit.RotateFrame";
                    localizationCode = "Edit.RotateFrame";
                    command = this._rotateFrameCommand;
                    hideForAccessibility = true;
                    // The button is visible only when the product is neither in full image mode
                    // nor has a creative. For example, FullImageMode true and
                    // ProductItemHasCreative false gives false. A null product gives true.
                    visibility = currentThumbnailProd != null
                                     ? !currentThumbnailProd.FullImageMode &&
                                       !currentThumbnailProd.ProductItemHasCreative
                                     : true;

                    break;
                case EditOptions.RotatePicture:
                    title = "Edit.RotatePicture";
                    localizationCode = "Edit.RotatePicture";
                    command = this._rotatePictureCommand;

                    break;
                case EditOptions.AddText:
                    title = "Edit.AddText";
                    localizationCode = "Edit.AddText";
                    command = this._addTextCommand;
                    activeState = "UM_EDIT_TEXT_ENABLED";
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                case EditOptions.AdjustColor:
                    title = "Edit.AdjustColor";
                    localizationCode = "Edit.AdjustColor";
                    command = this._adjustColorCommand;
                    activeState = "UM_EDIT_COLOR_ENABLED";
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                case EditOptions.BrightnessContrast:
                    title = "Edit.BrightnessContrast";
                    localizationCode = "Edit.BrightnessContrast";
                    command = this._brightnessContrastCommand;
                    activeState = "UM_EDIT_BRITCONT_ENABLED";
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                // ColorRestore uses the vibrancy keys, and its handler navigates to
                // "vibrancy-edit".
                case EditOptions.ColorRestore:
                    title = "Edit.Vibrancy";
                    localizationCode = "Edit.Vibrancy";
                    command = this._colorRestoreCommand;
                    activeState = "UM_EDIT_COLOR_RESTORE_ENABLED";

                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                case EditOptions.Redeye:
                    title = "Edit.RedEye";
                    localizationCode = "Edit.RedEye";
                    command = this._redEyeCommand;
                    activeState = "UM_EDIT_REDEYE_ENABLED";
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                case EditOptions.ZoomCrop:
                    title = "Edit.ZoomCrop";
                    localizationCode = "Edit.ZoomCrop";
                    command = this._zoomCropCommand;
                    activeState = "UM_EDIT_ZOOMCROP_ENABLED";
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                case EditOptions.Peteye:
                    title = "Edit.PetEye";
                    localizationCode = "Edit.PetEye";
                    command = this._peteyeCommand;
                    activeState = "UM_EDIT_PETEYE_ENABLED";
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                // This is the only case whose title key ("Common.Retouch") differs from its
                // localization key ("Edit.FacialRetouch").
                case EditOptions.Retouch:
                    title = "Common.Retouch";
                    localizationCode = "Edit.FacialRetouch";
                    command = this._retouchCommand;
                    activeState = "UM_EDIT_RETOUCH_ENABLED";
                    helper = new BaseEditButtonHelper(activeState, state);
                    break;
                case EditOptions.AddBorder:
                    title = "Edit.AddBorder";
                    localizationCode = "Edit.AddBorder";
                    command = this._addBorderCommand;
                    activeState = "UM_EDIT_ADD_BORDER_ENABLED";
                    hideForAccessibility = true;
                    // AddBorder is the only case that uses AddBorderButton rather than
                    // BaseEditButtonHelper. Both receive the active-state key and the caller's
                    // State.
                    helper = new AddBorderButton(activeState, state);
                    break;
                case EditOptions.MakeCopy:
                    title = "Edit.MakeCopy";
                    localizationCode = "Edit.MakeCopy";
                    command = this._makeCopyCommand;
                    hideForAccessibility = true;
                    break;
                case EditOptions.DoublePrints:
                    title = "Edit.DoublePrints";
                    localizationCode = "Edit.DoublePrints";
                    command = this._doublePrintsCommand;
                    hideForAccessibility = true;
                    break;
            }

            // For None the command and helper passed here are null, and for buttons without an
            // active state the key is the empty string.
            ContentItem_EditButton requestedItem = ContentItem_EditButton.Create(localizationCode, title, editCode,
                                                                                 command, activeState,
                                                                                 hideForAccessibility, helper,
                                                                                 visibility);
            return requestedItem;
        }

        #region Delegate Commands

        private void InitModelCommands()
        {
            // Every can-execute predicate returns true, so no command is ever disabled through
            // ICommand.CanExecute. Whether a button shows is carried only by the visibility flag
            // from GetEditButtonInfo.
            _enhanceEditCommand = new DelegateCommand(o => this.EnhanceEditButtonPressed(o), o => true);
            _rotatePictureCommand = new DelegateCommand(o => this.RotatePicturePressed(o), o => true);
            _rotateFrameCommand = new DelegateCommand(o => this.RotateFramePressed(o), o => true);
            _moreEditsCommand = new DelegateCommand(o => this.MoreEditsPressed(o), o => true);
            _fullImageCropCommand = new DelegateCommand(o => FullImageCropPressed(o), o => true);
            _colorEffectsCommand = new DelegateCommand(o => this.ColorEffectsPressed(o), o => true);
            _zoomCropCommand = new DelegateCommand(o => this.ZoomCropPressed(o), o => true);
            _addTextCommand = new DelegateCommand(o => this.AddTextPressed(o), o => true);
            _colorRestoreCommand = new DelegateCommand(o => this.ColorRestorePressed(o), o => true);
            _redEyeCommand = new DelegateCommand(o => this.RedeyePressed(o), o => true);
            _brightnessContrastCommand = new DelegateCommand(o => this.BrightContrastPressed(o), o => true);
            _adjustColorCommand = new DelegateCommand(o => this.AdjustColorPressed(o), o => true);
            _peteyeCommand = new DelegateCommand(o => this.PeteyePressed(o), o => true);
            _retouchCommand = new DelegateCommand(o => this.RetouchPressed(o), o => true);
            _addBorderCommand = new DelegateCommand(o => this.AddBorderPressed(o), o => true);
            _makeCopyCommand = new DelegateCommand(o => this.MakeCopyPressed(o), o => true);
            _doublePrintsCommand = new DelegateCommand(o => this.DoublePrintsPressed(o), o => true);
        }

        #region Commands

        private DelegateCommand _enhanceEditCommand;
        private DelegateCommand _moreEditsCommand;
        private DelegateCommand _colorEffectsCommand;
        private DelegateCommand _rotatePictureCommand;
        private DelegateCommand _rotateFrameCommand;
        private DelegateCommand _fullImageCropCommand;
        private DelegateCommand _zoomCropCommand;
        private DelegateCommand _addTextCommand;
        private DelegateCommand _colorRestoreCommand;
        private DelegateCommand _redEyeCommand;
        private DelegateCommand _brightnessContrastCommand;
        private DelegateCommand _adjustColorCommand;
        private DelegateCommand _peteyeCommand;
        private DelegateCommand _retouchCommand;
        private DelegateCommand _addBorderCommand;
        private DelegateCommand _makeCopyCommand;
        private DelegateCommand _doublePrintsCommand;

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// These are public delegate fields rather than events, so any holder of this object can
        /// replace or invoke them directly. Each one may be null, and the handlers check for that,
        /// so a press with no listener does nothing.
        /// </summary>
        public Action<string> NavigationRequired;
        public Action FullImageCropRequested;
        public Action RotateFrameRequested;
        public Action RotatePictureRequested;
        public Action MoreEditsRequested;
        public Action ColorEffectsEditRequested;
        public Action DoublePrintsRequested;
        public Action MakeCopyRequested;
        /// <summary>
        /// Copies nothing before the null check and simply forwards the launch name, so a listener
        /// receives exactly the strings the handlers below pass.
        /// </summary>
        private void RaiseNavigationRequired(string launchName)
        {
            if (NavigationRequired != null)
            {
                NavigationRequired(launchName);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Auto-enhance goes straight to navigation. It does not inspect the current image or
        /// state.
        /// </summary>
        void EnhanceEditButtonPressed(object o)
        {
            this.RaiseNavigationRequired("autoEnhance");
        }

        /// <summary>
        /// Serves both the "full image crop" and "no full image crop" labels. Whoever listens to
        /// FullImageCropRequested must decide which way to toggle.
        /// </summary>
        void FullImageCropPressed(object o)
        {
            if (this.FullImageCropRequested != null)
            {
                this.FullImageCropRequested();
            }

            return;
        }

        void RotateFramePressed(object o)
        {
            if (this.RotateFrameRequested != null)
            {
                this.RotateFrameRequested();
            }
        }

        void RotatePicturePressed(object o)
        {
            if (this.RotatePictureRequested != null)
            {
                this.RotatePictureRequested();
            }
        }

        private void MoreEditsPressed(object o)
        {
            if (this.MoreEditsRequested != null)
            {
                this.MoreEditsRequested();
            }
        }

        private void ColorEffectsPressed(object o)
        {
            if (this.ColorEffectsEditRequested != null)
            {
                this.ColorEffectsEditRequested();
            }
        }

        /// <summary>
        /// Adjust color, brightness/contrast, red-eye, vibrancy, pet-eye and retouch each navigate
        /// to one fixed launch name.
        /// </summary>
        private void AdjustColorPressed(object o)
        {
            this.RaiseNavigationRequired("color-edit");
        }

        private void BrightContrastPressed(object o)
        {
            this.RaiseNavigationRequired("britCont");
        }

        private void RedeyePressed(object o)
        {
            this.RaiseNavigationRequired("redEye");
        }

        private void ColorRestorePressed(object o)
        {
            this.RaiseNavigationRequired("vibrancy-edit");
        }

        /// <summary>
        /// Expects the stored state's "image-to-edit" entry to be an IEditImage. If a text edit is
        /// already in that image's edit chain, the press opens "modifyText" instead of "addText".
        /// </summary>
        private void AddTextPressed(object o)
        {
            IEditImage image = this._state["image-to-edit"] as IEditImage;
            string launchName = "addText";

            if (image.EditIsInChain(EditNames.TextName))
            {
                launchName = "modifyText";
            }

            this.RaiseNavigationRequired(launchName);
        }

        /// <summary>
        /// If the image's edit chain already holds a creative compose edit, the press goes to the
        /// combined "borderzoomcrop-edit" screen rather than "zoomCrop".
        /// </summary>
        private void ZoomCropPressed(object o)
        {
            IEditImage image = this._state["image-to-edit"] as IEditImage;
            string launchName = "zoomCrop";

            if (image.EditIsInChain(EditNames.CreativeComposeName))
            {
                launchName = "borderzoomcrop-edit";
            }

            this.RaiseNavigationRequired(launchName);
        }

        /// <summary>
        /// Uses the same creative compose check as ZoomCropPressed. Once that edit is in the chain,
        /// the border and zoom-crop buttons both open "borderzoomcrop-edit"; otherwise this one
        /// opens "AddBorder".
        /// </summary>
        private void AddBorderPressed(object o)
        {
            IEditImage image = this._state["image-to-edit"] as IEditImage;
            string launchName = "AddBorder";

            if (image.EditIsInChain(EditNames.CreativeComposeName))
            {
                launchName = "borderzoomcrop-edit";
            }

            this.RaiseNavigationRequired(launchName);
        }

        private void PeteyePressed(object o)
        {
            this.RaiseNavigationRequired("petEye");
        }

        private void RetouchPressed(object o)
        {
            this.RaiseNavigationRequired("retouch");
        }

        /// <summary>
        /// Make copy and double prints do not navigate. They only invoke their Action fields,
        /// leaving the work to whichever listener is attached.
        /// </summary>
        private void MakeCopyPressed(object o)
        {
            if (this.MakeCopyRequested != null)
            {
                this.MakeCopyRequested();
            }
        }

        private void DoublePrintsPressed(object o)
        {
            if (this.DoublePrintsRequested != null)
            {
                this.DoublePrintsRequested();
            }
        }

        #endregion
    }
}
