/*
 * Builds the display data each edit button needs: text and content resource keys, a command, an
 * image key, an enabled flag, visibility and an optional container, chosen by EditOptions value.
 * It then turns button presses either into named navigation requests or into parameterless
 * callbacks raised to the hosting screen. The constructor creates one always-executable
 * DelegateCommand per button, and GetEditButtonInfo hands out these shared instances.
 * GetEditButtonInfo also stores the State it receives; the add-text, zoom-crop and add-border
 * handlers later read the image under "image-to-edit" from that stored State to pick between two
 * navigation names. Callers subscribe to NavigationRequired and the Requested actions, and a press
 * with no subscriber does nothing.
 */
using System;
using System.Windows.Input;
using Velneto.PM.WPF.Models;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.WPF.CommonXL;
using KRI = Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// This class manages a common set of functionality which is shared between
    /// the Edit tab on the Selection screen, and the MoreEdits popup.  
    /// </summary>
    public class EditControlHelper
    {        
        #region Logging
        /// <summary>
        /// Handles all logging activity for this object
        /// </summary>
        protected LoggingHelper _logger;
        #endregion

        /// <summary>
        /// State object which needs to be persisted as an instance reference.
        /// </summary>
        private State _state;

        #region Control button commands
        /// <summary>
        /// Each command is created once in the constructor and reused by every GetEditButtonInfo
        /// call, so all buttons built for the same option share one instance and one handler.
        /// </summary>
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
        #endregion

        #region Actions exposed to the Selection screen
        /// <summary>
        /// These are public delegate fields, and every press handler checks for null before
        /// invoking, so an unsubscribed action turns the press into a no-op. NavigationRequired
        /// receives the name of the view to open, for example "redEye" for the red-eye button.
        /// </summary>
        public Action<string> NavigationRequired;
        /// <summary>
        /// These are raised by presses that the hosting screen handles itself rather than through a
        /// navigation name; each carries no arguments, so the host must already know the current
        /// product or image.
        /// </summary>
        public Action FullImageCropRequested;
        public Action RotateFrameRequested;
        public Action RotatePictureRequested;
        public Action MoreEditsRequested;
        public Action ColorEffectsEditRequested;
        #endregion
        
        /// <summary>
        /// Constructor
        /// </summary>
        public EditControlHelper()
        {		
            _logger = new LoggingHelper("EditControlHelper");
            // The commands must exist before GetEditButtonInfo runs, otherwise every button it
            // builds would get a null command.
            InitModelCommands();
        }        

        /// <summary>
        /// Logging object
        /// </summary>
        protected LoggingHelper Log
        {
            get
            {
                return _logger;
            }
        }

        /// <summary>
        /// Main driver method for assigning the appropriate display metadata for the edit buttons.  
        /// </summary>
        /// <param name="editCode"></param>
        /// <param name="currentThumbnailProd"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public ContentItem_EditButton GetEditButtonInfo(EditOptions editCode, TnProduct currentThumbnailProd, State state)
        {
            // Kept for the press handlers that inspect the image being edited; each call
            // overwrites it, so handlers always see the State from the most recent call, whichever
            // button it was for.
            _state = state;
            string theEditTextResKey = null;
            ICommand theControlCommand = null;
            string theContentResKey = null;
            // Defaults for options that do not override them are an empty image key,
            // isButtonEnabled false, no container and visible. For example ColorEffect sets only
            // its two keys and a command, so it is built with isButtonEnabled false, visible, and
            // an empty image key.
            string theContentImageResKey = "";
            bool isButtonEnabled = false;
            IEditButton theContainer = null;
            bool isControlVisible = true;

            switch (editCode)
            {
                // None still yields a button, with "None" for both keys and a null command, after
                // logging an error.
                case EditOptions.None:
                    Log.LogErr("Error on initializing edit button command.  No command for EditOptions.None.");
                    theEditTextResKey = "None";
                    theContentResKey = "None";
                    break;
                // ColorEffect and MoreEdits use commands that raise host callbacks instead of
                // navigating to a named view.
                case EditOptions.ColorEffect:
                    theEditTextResKey = "Edit.ColorEffects";
                    theContentResKey = "Edit.ColorEffects";
                    theControlCommand = _colorEffectsCommand;
                    break;
                case EditOptions.MoreEdits:
                    theEditTextResKey = "Edit.MoreEdits";
                    theContentResKey = "Edit.MoreEdits";
                    theControlCommand = _moreEditsCommand;
                    break;
                case EditOptions.Enhance:
                    theEditTextResKey = "Edit.Enhancement";
                    theContentResKey = "Edit.Enhancement";
                    theControlCommand = _enhanceEditCommand;
                    // Only some options carry an image key; None, ColorEffect, MoreEdits,
                    // ToggleCrop, RotateFrame and ClockWise keep the empty default.
                    theContentImageResKey = "UM_AUTO_ENHANCE_ENABLED";
                    break;
                case EditOptions.ToggleCrop:
                    // The label follows the product's FullImageMode: when it is true the button
                    // offers to leave full-image crop, otherwise to enter it; a null product gets
                    // the enter label.
                    if (currentThumbnailProd != null && currentThumbnailProd.FullImageMode)
                    {
                        theEditTextResKey = "Edit.NoFullImageCrop";
                        theContentResKey = "Edit.NoFullImageCrop";
                    }
                    else
                    {
                        theEditTextResKey = "Edit.FullImageCrop";
                        theContentResKey = "Edit.FullImageCrop";
                    }
                    theControlCommand = _fullImageCropCommand;
                    // Hidden when the product item has a creative, and visible when there is no
                    // product at all.
                    isControlVisible = (currentThumbnailProd != null) ? !currentThumbnailProd.ProductItemHasCreative : true;
                    // ToggleCrop, RotateFrame and AddBorder are the only options built with
                    // isButtonEnabled set to true.
                    isButtonEnabled = true;
                    break;
                case EditOptions.RotateFrame:
                    theEditTextResKey = "Edit.RotateFrame";
                    theContentResKey = "Edit.RotateFrame";
                    theControlCommand = _rotateFrameCommand;
                    isButtonEnabled = true;
                    // Visible only when the product is neither in full-image mode nor has a
                    // creative; for example FullImageMode true hides it whatever the creative flag
                    // says. A null product leaves it visible.
                    isControlVisible = (currentThumbnailProd != null) ? !currentThumbnailProd.FullImageMode && !currentThumbnailProd.ProductItemHasCreative : true;
                    break;
                // ClockWise uses the rotate-picture command, which raises RotatePictureRequested
                // rather than navigating.
                case EditOptions.ClockWise:
                    theEditTextResKey = "Edit.RotatePicture";
                    theContentResKey = "Edit.RotatePicture";
                    theControlCommand = _rotatePictureCommand;
                    break;
                case EditOptions.AddText:
                    theEditTextResKey = "Edit.AddText";
                    theContentResKey = "Edit.AddText";
                    theControlCommand = _addTextCommand;
                    theContentImageResKey = "UM_EDIT_TEXT_ENABLED";
                    break;
                case EditOptions.AdjColor:
                    theEditTextResKey = "Edit.AdjustColor";
                    theContentResKey = "Edit.AdjustColor";
                    theControlCommand = _adjustColorCommand;
                    theContentImageResKey = "UM_EDIT_COLOR_ENABLED";
                    break;
                case EditOptions.BriCon:
                    theEditTextResKey = "Edit.BrightnessContrast";
                    theContentResKey = "Edit.BrightnessContrast";
                    theControlCommand = _brightnessContrastCommand;
                    theContentImageResKey = "UM_EDIT_BRITCONT_ENABLED";
                    break;
                case EditOptions.ColorRest:
                    theEditTextResKey = "Edit.Vibrancy";
                    theContentResKey = "Edit.Vibrancy";
                    theControlCommand = _colorRestoreCommand;
                    theContentImageResKey = "UM_EDIT_COLOR_RESTORE_ENABLED";
                    break;
                case EditOptions.Redeye:
                    theEditTextResKey = "Edit.RedEye";
                    theContentResKey = "Edit.RedEye";
                    theControlCommand = _redEyeCommand;
                    theContentImageResKey = "UM_EDIT_REDEYE_ENABLED";
                    break;
                case EditOptions.ZoomCrop:
                    theEditTextResKey = "Edit.ZoomCrop";
                    theContentResKey = "Edit.ZoomCrop";
                    theControlCommand = _zoomCropCommand;
                    theContentImageResKey = "UM_EDIT_ZOOMCROP_ENABLED";
                    break;
                case EditOptions.Peteye:
                    theEditTextResKey = "Edit.PetEye";
                    theContentResKey = "Edit.PetEye";
                    theControlCommand = _peteyeCommand;
                    theContentImageResKey = "UM_EDIT_PETEYE_ENABLED";
                    break;
                case EditOptions.Retouch:
                    // Retouch is the only option whose edit text key differs from its content key.
                    theEditTextResKey = "Common.Retouch";
                    theContentResKey = "Edit.FacialRetouch";
                    theControlCommand = _retouchCommand;
                    theContentImageResKey = "UM_EDIT_RETOUCH_ENABLED";
                    break;
                case EditOptions.AddBorder:
                    theEditTextResKey = "Edit.AddBorder";
                    theContentResKey = "Edit.AddBorder";
                    theControlCommand = _addBorderCommand;
                    theContentImageResKey = "UM_EDIT_ADD_BORDER_ENABLED";
                    isButtonEnabled = true;
                    // Only AddBorder supplies a container; it receives the image key and the
                    // State, and its StateData is then set to the same State.
                    theContainer = new AddBorderButton(theContentImageResKey, state);
                    theContainer.StateData = state;
                    break;

                // Unlisted options fall through with every default: null text and content keys and
                // a null command.
                default:
                    break;
            }

            // The factory takes the content key before the edit text key, the reverse of the order
            // they are assigned above.
            return ContentItem_EditButton.Create(theContentResKey, theEditTextResKey, editCode, theControlCommand, theContentImageResKey, isButtonEnabled, theContainer, isControlVisible);
        }


        /// <summary>
        /// Home-made delegate commands for handling control pressed events
        /// </summary>
        private void InitModelCommands()
        {
            // Every can-execute predicate returns true, so no button is disabled through its
            // command; the command parameter is passed to each handler, and none of the handlers
            // use it.
            this._enhanceEditCommand = new DelegateCommand(o => this.EnhanceEditButtonPressed(o), o => true);
            this._rotatePictureCommand = new DelegateCommand(o => this.RotatePicturePressed(o), o => true);
            this._rotateFrameCommand = new DelegateCommand(o => this.RotateFramePressed(o), o => true);           
            this._moreEditsCommand = new DelegateCommand(o => this.MoreEditsPressed(o), o => true);
            this._fullImageCropCommand = new DelegateCommand(o => this.FullImageCropPressed(o), o => true);
            this._colorEffectsCommand = new DelegateCommand(o => this.ColorEffectsPressed(o), o => true);
            this._zoomCropCommand = new DelegateCommand(o => this.ZoomCropPressed(o), o => true);
            this._addTextCommand = new DelegateCommand(o => this.AddTextPressed(o), o => true);
            this._colorRestoreCommand = new DelegateCommand(o => this.ColorRestorePressed(o), o => true);
            this._redEyeCommand = new DelegateCommand(o => this.RedeyePressed(o), o => true);
            this._brightnessContrastCommand = new DelegateCommand(o => this.BrightContrastPressed(o), o => true);
            this._adjustColorCommand = new DelegateCommand(o => this.AdjustColorPressed(o), o => true);
            this._peteyeCommand = new DelegateCommand(o => this.PeteyePressed(o), o => true);
            this._retouchCommand = new DelegateCommand(o => this.RetouchPressed(o), o => true);
            this._addBorderCommand = new DelegateCommand(o => this.AddBorderPressed(o), o => true);                        
        }

        #region Event Raisers
        /// <summary>
        /// Shared by all handlers that open a view by name; when nothing is subscribed the request
        /// is dropped silently.
        /// </summary>
        private void RaiseNavigationRequired(string launchName)
        {
            if (this.NavigationRequired != null)
                NavigationRequired(launchName);
        }        
        #endregion

        #region Command Delegate Methods 
        /// <summary>
        /// Handle auto-enhance button press
        /// </summary>
        /// <param name="o"></param>
        private void EnhanceEditButtonPressed(object o)
        {
            this.RaiseNavigationRequired("autoEnhance");
        }

        /// <summary>
        /// Handle full-image-crop button press
        /// </summary>
        /// <param name="o"></param>
        private void FullImageCropPressed(object o)
        {
            // The host performs the crop toggle itself; this helper keeps no crop state, so the
            // button label changes only when GetEditButtonInfo is called again with the updated
            // product.
            if (this.FullImageCropRequested != null)
                this.FullImageCropRequested();
        }

        /// <summary>
        /// Handle request by view for this object to respond to rotate frame
        /// </summary>
        /// <param name="o"></param>
        private void RotateFramePressed(object o)
        {
            // Rotate frame is handed to the host, which owns the frame orientation; the button
            // only exists visibly for products that are not in full-image mode and have no
            // creative.
            if (this.RotateFrameRequested != null)
                this.RotateFrameRequested();
        }

        /// <summary>
        /// Handle request by view for object to respond to to see it's rotate picture control has been pressed.
        /// </summary>
        /// <param name="o"></param>
        private void RotatePicturePressed(object o)
        {
            if (this.RotatePictureRequested != null)
                this.RotatePictureRequested();
        }

        /// <summary>
        /// Handle the more edits button pressed
        /// </summary>
        /// <param name="o"></param>
        private void MoreEditsPressed(object o)
        {
            if (this.MoreEditsRequested != null)
                this.MoreEditsRequested();
        }

        /// <summary>
        /// Handle the color-effects button pressed
        /// </summary>
        /// <param name="o"></param>
        private void ColorEffectsPressed(object o)
        {
            if (this.ColorEffectsEditRequested != null)
                this.ColorEffectsEditRequested();
        }

        /// <summary>
        /// Handle the adjust-color button pressed by requesting to the main object to request the 
        /// correct view to be navigated to.
        /// </summary>
        /// <param name="o"></param>
        private void AdjustColorPressed(object o)
        {
            // The names passed to RaiseNavigationRequired are the identifiers the subscriber uses
            // to pick a view, so they must match what the host expects exactly, including case.
            this.RaiseNavigationRequired("color-edit");            
        }

        /// <summary>
        /// Bright-contrast button pressed
        /// </summary>
        /// <param name="o"></param>
        private void BrightContrastPressed(object o)
        {
            this.RaiseNavigationRequired("britCont");            
        }

        /// <summary>
        /// Red-eye button has been pressed
        /// </summary>
        /// <param name="o"></param>
        private void RedeyePressed(object o)
        {
            this.RaiseNavigationRequired("redEye");            
        }

        /// <summary>
        /// Vibrancy restore button has been pressed
        /// </summary>
        /// <param name="o"></param>
        private void ColorRestorePressed(object o)
        {
            this.RaiseNavigationRequired("vibrancy-edit");            
        }

        /// <summary>
        /// Add text button has been pressed
        /// </summary>
        /// <param name="o"></param>
        private void AddTextPressed(object o)
        {   
            // Reads the image stored under "image-to-edit" in the State from the latest
            // GetEditButtonInfo call, so that method must have run before this button is pressed.
            Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage currImage =  _state["image-to-edit"] as Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage;
            string editTextNav = "addText";

            // When a text edit already exists in the image's edit chain, the press leads to
            // modifying it instead of adding a second one.
            if (currImage.EditIsInChain(KRI.Common.EditNames.TextName))
            {
                editTextNav = "modifyText";
            }
            this.RaiseNavigationRequired(editTextNav);            
        }
        
        /// <summary>
        /// Zoom crop button has been pressed
        /// </summary>
        /// <param name="o"></param>
        private void ZoomCropPressed(object o)
        {
            Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage currImage = _state["image-to-edit"] as Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage;
            string navigateToName = "zoomCrop";

            // An image whose chain already contains a creative compose edit is sent to
            // "borderzoomcrop-edit", the same target AddBorderPressed uses in that case, instead
            // of the plain zoom crop view.
            if (currImage.EditIsInChain(KRI.Common.EditNames.CreativeComposeName))
            {
                navigateToName = "borderzoomcrop-edit";
            }

            this.RaiseNavigationRequired(navigateToName);            
        }

        /// <summary>
        /// Chooses the view the same way as ZoomCropPressed: "AddBorder" by default, or
        /// "borderzoomcrop-edit" once a creative compose edit is in the image's chain, so both
        /// buttons lead to one view for such images. Like the other image checks it relies on
        /// _state having been set by GetEditButtonInfo.
        /// </summary>
        private void AddBorderPressed(object o)
        {
            Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage currImage = _state["image-to-edit"] as Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage;
            string navigateToName = "AddBorder";
            
            if (currImage.EditIsInChain(KRI.Common.EditNames.CreativeComposeName))
            {
                navigateToName = "borderzoomcrop-edit";
            }

            this.RaiseNavigationRequired(navigateToName);  
        }

        /// <summary>
        /// Pet eye button has been pressed
        /// </summary>
        /// <param name="o"></param>
        private void PeteyePressed(object o)
        {
            // Pet eye has no image-dependent variant and always requests the same view.
            this.RaiseNavigationRequired("petEye");
        }

        /// <summary>
        /// Retouch button has been pressed
        /// </summary>
        /// <param name="o"></param>
        private void RetouchPressed(object o)
        {
            // Retouch's button shows the "Common.Retouch" text key, but the press navigates by its
            // own name regardless of that key.
            this.RaiseNavigationRequired("retouch");            
        }
        #endregion
    }
}
