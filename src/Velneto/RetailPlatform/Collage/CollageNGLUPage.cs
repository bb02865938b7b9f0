using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.Collage
{
    /// <summary>
    /// The page of a collage, laid out by the NGLU layout selector in the collage's layout style.
    /// </summary>
    [Serializable]
    public class CollageNGLUPage : SpecialtyNGLUPage
    {
        private Color? mBackgroundUserTint;

        public CollageNGLUPage(string pageProductIdentifier, INGLULayoutSelector ngluLayoutSelector, int pageIndex, string folder)
            : base(pageProductIdentifier, ngluLayoutSelector, pageIndex, folder)
        {
        }

        protected override string ClassName
        {
            get { return "Collage"; }
        }

        public override string SpecialtyProductCfgKey
        {
            get { return "Collage"; }
        }

        public override string StorageName
        {
            get { return "CollagePage"; }
        }

        /// <summary>
        /// The tint the customer chose for a texture background; null for the texture's own colours.
        /// </summary>
        public Color? BackgroundUserTint
        {
            get { return mBackgroundUserTint; }
            set
            {
                mBackgroundUserTint = value;
                Dirty = true;
            }
        }

        /// <summary>
        /// The id of the page's layout style (the collage's layout option).
        /// </summary>
        public string LayoutStyleID
        {
            get { return LayoutStyle == null ? null : LayoutStyle.StyleId; }
        }

        /// <summary>
        /// Puts the replacement where the existing input was; the page is laid out again with its inputs.
        /// </summary>
        public void ReplaceExistingInput(IProductCompoundInput existingInput, IProductCompoundInput replacementInput)
        {
            List<IProductInputHole> holes = Holes.Where(h => h.Input != null).ToList();
            int index = holes.FindIndex(h => object.ReferenceEquals(h.Input, existingInput));
            if (index < 0)
            {
                throw new ArgumentException("CollageNGLUPage.ReplaceExistingInput: the input is not on the page", "existingInput");
            }
            ReplaceInputs(holes.Select((h, i) => new HoleDescriptor(HoleTypeEnum.InputImage, i == index ? replacementInput : h.Input,
                h.InputNonNormalizedRoi)).ToArray());
        }
    }
}
