using System;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A copy of the customer's picture with one colour effect: the black and white / sepia edit begun on the copy is
    /// set to the effect each time the picture is rendered (the tiles of the colour effects popup share the edit)
    /// </summary>
    public class EffectRenderable : IRenderable
    {
        private readonly ImageEdits _imageEdits;
        private readonly IEditFormHelper _bwSepiaEditor;
        private readonly int _effectId;

        public EffectRenderable(ImageEdits imageEdits, IEditFormHelper bwSepiaEditor, int effectId)
        {
            _imageEdits = imageEdits;
            _bwSepiaEditor = bwSepiaEditor;
            _effectId = effectId;
        }

        public bool SuppliesChain
        {
            get { return true; }
        }

        public System.Drawing.Image GetImage(uint maxSize)
        {
            lock (_bwSepiaEditor)
            {
                _bwSepiaEditor.WriteNamedIntParameter(BWSepiaHelper.parmColorEffectID, _effectId);
                return ((IRenderable)_imageEdits).GetImage(maxSize);
            }
        }

        public ITransform GetChain(string colorSpace, ImageSize res, String editExclusions)
        {
            lock (_bwSepiaEditor)
            {
                _bwSepiaEditor.WriteNamedIntParameter(BWSepiaHelper.parmColorEffectID, _effectId);
                return ((IRenderable)_imageEdits).GetChain(colorSpace, res, editExclusions);
            }
        }
    }
}
