/*
 * Shows a popup of thumbnail previews, one per color effect, and applies the chosen effect to the
 * user's image. Init renders the current image once to a temporary JPEG. Item 0 shows that file
 * unaltered, and every other item previews one effect through a single shared edit session on a
 * second source for the same file. Each item's render-done event raises a shared counter, and the
 * session is ended uncommitted once all items have reported. Presses go through one shared
 * command, which writes or removes the BW/sepia edit on the user's image and then raises
 * ColorEffectCommitted.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;

using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class ColorEffectsPopupViewModel : PopupViewModel, ISingleSelection
    {
        protected override string LoggingSource { get { return "ColorEffectsPopupViewModel"; } }

        public bool ShowPopup(IRenderable currentImage, BatchInformation currentBatch)
        {
            if (currentImage == null)
                return false;

            if (!Init(currentImage, currentBatch))
                return false;

            base.ShowPopup();

            return true;
        }

        /// <summary>
        /// Returns the effect id of the first selected item. With no batch or no selected item it
        /// yields 0, which is also the id of the no-effect item.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (_currentBatch != null)
                {
                    return Items
                        .Select(x => x)
                        .Where(x => ((ColorEffectsModel)x).IsSelected)
                        .Select(x => ((ColorEffectsModel)x).EffectedId)
                        .FirstOrDefault();
                }

                return 0;
            }
        }

        /// <summary>
        /// Null when no item is selected.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return Items.FirstOrDefault(x => ((ColorEffectsModel)x).IsSelected);
            }
        }

        string[] _effectNames = null;
        /// <summary>
        /// Built once from BWSepiaHelper.ColorEffects and then cached. Index 0 labels the unaltered
        /// thumbnail, and each later index i is the effect id of item i.
        /// </summary>
        private string[] ColorEffectNames
        {
            get
            {
                if (_effectNames == null)
                {
                    _effectNames = Array.ConvertAll(BWSepiaHelper.ColorEffects, delegate(ColorEffectInfo cei) { return cei.EffectName; });
                }
                return _effectNames;
            }
        }

        private IRenderable _currentImage;
        private string _copiedSrcFilename;
        private BatchInformation _currentBatch;
        private DelegateCommand _colorEffectSelectedCommand;
        private bool _beginEditStart = false;
        /// <summary>
        /// Counts render-done events against the item count to know when the shared preview edit
        /// can be ended.
        /// </summary>
        private int _renderDoneCounter = 0;
        private ImageEdits _effectedImageEdit;
        /// <summary>
        /// Raised after every handled press, even when applying or removing the edit threw.
        /// </summary>
        public Action ColorEffectCommitted;

        public ColorEffectsPopupViewModel() : base()
        {
            _colorEffectSelectedCommand = new DelegateCommand(o => SelectedEffectPressed(o), o => true);
        }

        private bool Init(IRenderable currentImage, BatchInformation currentBatch)
        {
            // A session left open by an earlier popup is closed uncommitted before its edit object
            // is replaced.
            if (_beginEditStart)
            {
                _effectedImageEdit.EndEdit(false);
            }

            _currentImage = currentImage;
            _currentBatch = currentBatch;

            ObservableCollection<object> items = new ObservableCollection<object>();

            try
            {
                ColorEffectsModel cem = new ColorEffectsModel();
                cem.RenderSize = 100u;
                cem.EffectedImageRes = ImageSize.Thumbnail;
                string srcFilename = CreateSrcFileName(_currentImage, cem.RenderSize);
                FileImageSource fis = new FileImageSource(srcFilename);
                ImageEdits ie = new ImageEdits(fis);
                cem.CurrentUserImageEdits = _currentImage as ProductEdits;
                cem.RenderableImage = ie;
                cem.ShowRenderDone += new EventHandler(model_ShowRenderDone);
                cem.RpTextTag = "ColorEffect." + ColorEffectNames[0];
                cem.RpFontTag = "FONTCAT_LABEL_LARGE";
                cem.TextColorTag = "Popup.ItemText";
                cem.TextWrapping = TextWrapping.Wrap;
                cem.EffectedId = 0;
                cem.Command = _colorEffectSelectedCommand;
                items.Add(cem);

                // A second source on the same file backs the shared preview edit, and only this
                // source has its enhance mode override set to "None".
                FileImageSource fisEffected = new FileImageSource(srcFilename);
                fisEffected.OnRampEnhanceModeOverride = "None";
                _effectedImageEdit = new ImageEdits(fisEffected);
                // One editor is shared by all effect items, each EffectRenderable getting its own
                // effect index. The session stays open until model_ShowRenderDone or a later Init
                // ends it.
                IEditFormHelper bwsepiaEditor = _effectedImageEdit.BeginEdit(EditNames.BWSepiaName, true);
                _beginEditStart = true;
                _renderDoneCounter = 0;

                // Starts at 1 because index 0 is the unaltered item built above, so with 5 names
                // this adds items 1 to 4.
                for (int i = 1; i < ColorEffectNames.Length; i++)
                {
                    IRenderable effectRenderable = new EffectRenderable(_effectedImageEdit, bwsepiaEditor, i);
                    ColorEffectsModel cem1 = new ColorEffectsModel();
                    cem1.RenderableImage = effectRenderable;
                    cem1.CurrentUserImageEdits = _currentImage as ProductEdits;
                    cem1.ShowRenderDone += new EventHandler(model_ShowRenderDone);
                    cem1.RpTextTag = "ColorEffect." + ColorEffectNames[i];
                    cem1.RpFontTag = "FONTCAT_LABEL_LARGE";
                    cem1.TextColorTag = "Popup.ItemText";
                    cem1.TextWrapping = TextWrapping.Wrap;
                    cem1.EffectedId = i;
                    cem1.RenderSize = 100u;
                    cem1.EffectedImageRes = ImageSize.Thumbnail;
                    cem1.Command = _colorEffectSelectedCommand;
                    items.Add(cem1);
                }
            }
            catch (Exception ex)
            {
                // On failure Items keeps its previous value and ShowPopup returns false without
                // showing the popup.
                _logger.LogErr("Exception Occured on applying ColorEffects to thumbnails: {0}", ex.ToString());
                if (_effectedImageEdit != null)
                {
                    _effectedImageEdit.EndEdit(false);
                }
                _beginEditStart = false;
                return false;
            }

            Items = items;

            return true;
        }

        /// <summary>
        /// Renders the image once, at most maxDimension pixels (100 from Init), into a new
        /// temporary .jpg path. It stores that path in _copiedSrcFilename and returns it. Render
        /// errors are rethrown as a plain Exception carrying only the inner message, which Init
        /// catches.
        /// </summary>
        private string CreateSrcFileName(IRenderable renderableImage, uint maxDimension)
        {
            if (null == renderableImage)
                throw new Exception("Image data supplier does not implement IRenderable");

            // Get the name of a temporary file.
            _copiedSrcFilename = Path.GetTempFileName();

            //Force the extension for Reencoding.
            string tmpExt = _copiedSrcFilename;
            _copiedSrcFilename = Path.ChangeExtension(_copiedSrcFilename, "jpg");
            // GetTempFileName created an empty .tmp file, but only the .jpg name is used. The .tmp
            // file is removed, and the .jpg is written by RenderToFile.
            File.Delete(tmpExt);

            ITransform destChain = null;
            try
            {
                string editList = null;
                StringBuilder sb = new StringBuilder(EditNames.BWSepiaName);
                sb.Append(",");
                sb.Append(EditNames.BorderName);
                editList = sb.ToString();

                // get the edit chain
                destChain = renderableImage.GetChain(ColorSpaceNames.Srgb8, ImageSize.NativeWebSize, editList);

                // render the image and save to file
                RenderUtilities.RenderToFile(destChain, _copiedSrcFilename, Convert.ToInt32(maxDimension));
            }
            catch (Exception ex)
            {
                throw new Exception("Error during synchronous render original image: " + ex.Message);
            }
            finally
            {
                // The chain is released whether or not the render succeeded.
                if (destChain != null)
                {
                    destChain.Release();
                    destChain = null;
                }
            }

            return _copiedSrcFilename;
        }

        void model_ShowRenderDone(object sender, EventArgs e)
        {
            _renderDoneCounter++;
            
            // Every item, including item 0, raises this once per render, so with 5 names the fifth
            // event ends the session. The flag keeps a session already closed by Init from being
            // ended twice.
            if (_beginEditStart && _renderDoneCounter >= ColorEffectNames.Length)
            {
                _effectedImageEdit.EndEdit(false);
                _beginEditStart = false;
            }
        }

        private void SelectedEffectPressed(object o)
        {
            ColorEffectsModel ceM = o as ColorEffectsModel;
            if (ceM != null)
            {
                ProductEdits pe = _currentImage as ProductEdits;
                // Id 0 means no effect, so the BW/sepia edit is removed and committed. Nothing is
                // done if that edit is not in the chain.
                if (ceM.EffectedId == 0)
                {
                    if (pe.EditIsInChain(EditNames.BWSepiaName))
                    {
                        try
                        {
                            pe.BeginEdit(EditNames.BWSepiaName, true);
                            pe.RemoveEdit(EditNames.BWSepiaName);
                            pe.EndEdit(true);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogErr("Exception Occured on removing the ColorEffect to Users Image: {0}", ex.ToString());
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Other ids write the chosen effect id into the BW/sepia edit and commit
                        // it with EndEdit(true).
                        IEditFormHelper bwsepiaEditor = pe.BeginEdit(EditNames.BWSepiaName, true);
                        bwsepiaEditor.WriteNamedIntParameter(BWSepiaHelper.parmColorEffectID, ceM.EffectedId);
                        pe.EndEdit(true);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception Occured on applying the ColorEffect to Users Image: {0}", ex.ToString());
                    }
                }
                if(ColorEffectCommitted != null)
                {
                    ColorEffectCommitted();
                }
            }
        }

    }
}
