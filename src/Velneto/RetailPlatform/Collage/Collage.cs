using System;
using System.IO;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Styles;

namespace Velneto.RetailPlatform.Collage
{
    /// <summary>
    /// The collage specialty product: one page (CollageNGLUPage) whose pictures the NGLU layout selector lays out
    /// in the collage's layout style.
    /// </summary>
    [Serializable]
    public class Collage : SpecialtyProduct.Common.SpecialtyProduct, ICollage
    {
        private int? mMaxNumInputsPerPage;

        public Collage() : base(null, false)
        {
        }

        /// <summary>
        /// A collage of the product, for the destination (null: the product's), laid out in the layout style of
        /// that id (null: the layout selector's own layouts).
        /// </summary>
        public Collage(string productIdentifier, string destination, string layoutStyleId)
            : base(null, false)
        {
            if (string.IsNullOrEmpty(productIdentifier))
            {
                throw new ArgumentNullException("productIdentifier");
            }
            ProductIdentifier = productIdentifier;
            if (!string.IsNullOrEmpty(destination))
            {
                ProductDestinationTag = destination;
            }
            if (!string.IsNullOrEmpty(layoutStyleId))
            {
                LayoutStyle = LoadLayoutStyle(layoutStyleId);
            }

            if (!NGLULayoutSelector.SetPageSize(Width, Height, 0))
            {
                throw new Exception(string.Format("NGLULayoutSelector.SetPageSize({0}, {1}, 0) returned false", Width, Height));
            }
            Dirty = true;
        }

        protected override string ClassName
        {
            get { return "Collage"; }
        }

        /// <summary>
        /// The collage's page; null until the first pictures are added.
        /// </summary>
        public CollageNGLUPage CollagePage
        {
            get { return NumberOfParts > 0 ? GetPart(0) as CollageNGLUPage : null; }
        }

        /// <summary>
        /// The most pictures the page takes: the product's MaxNumInputsPerPage property, else the layout selector's.
        /// </summary>
        public int MaxNumInputsPerPage
        {
            get
            {
                if (mMaxNumInputsPerPage == null)
                {
                    object value = GetProductProperty("MaxNumInputsPerPage", null);
                    int max;
                    mMaxNumInputsPerPage = value != null && int.TryParse(value.ToString(), out max)
                        ? max : NGLULayoutSelector.MaxNumImagesPerPage();
                }
                return mMaxNumInputsPerPage.Value;
            }
        }

        public void AddInput(IProductCompoundInput input)
        {
            if (input == null)
            {
                return;
            }
            AddInputs(input);
        }

        /// <summary>
        /// Puts the pictures on the collage's page; the first pictures make the page (the layout selector lays out a
        /// page of its pictures).
        /// </summary>
        public void AddInputs(params IProductCompoundInput[] inputs)
        {
            if (inputs == null || inputs.Length == 0)
            {
                return;
            }
            if (CollagePage == null)
            {
                CreatePage(inputs);
            }
            else
            {
                if (!CollagePage.AddInputs(inputs))
                {
                    Log.LogWarn("Collage.AddInputs - the page took not all of the {0} inputs", inputs.Length);
                }
                CollagePage.CreateHoles();   // the page laid out again with its new pictures
            }
            Dirty = true;
        }

        public void RemoveInput(IProductCompoundInput input)
        {
            if (input == null || CollagePage == null || !CollagePage.InputsAreOnPart(new IProductCompoundInput[] { input }))
            {
                return;
            }
            CollageNGLUPage page = CollagePage;
            if (page.Holes.Count(h => h.Input != null) == 1)
            {
                // the last picture goes with its page
                NGLULayoutSelector.DeletePage(0);
                RemovePartFromProduct(0, page);
                Parts.Remove(page);
            }
            else
            {
                page.RemoveInput(input);
                page.CreateHoles();
            }
            Dirty = true;
        }

        public override ISpecialtyProductPart SpecializedInsertIntoPart(IProductCompoundInput input, int partIndex, int regionIndex)
        {
            if (partIndex != 0 || CollagePage == null)
            {
                throw new Exception(string.Format("Invalid partIndex {0} passed to Collage.InsertIntoPart", partIndex));
            }
            if (!CollagePage.AddInput(input, regionIndex))
            {
                throw new Exception(string.Format("Call to AddInput in Collage.InsertIntoPart({0},{1}) returned false", partIndex, regionIndex));
            }
            return CollagePage;
        }

        protected override StoryDocComLib.ISdkObject SpecializedAddObjectToCustomerProject(StoryDocComLib.IStorySegment segment,
                                                                                           ICustomerProjectContext context)
        {
            throw new NotImplementedException("Collage.SpecializedAddObjectToCustomerProject not yet implemented");
        }

        // a collage is an ordered item of its own, never an input of another product
        protected override IBusinessObj SpecializedAddProductInputToOrder(IBusinessObj order, IBusinessObj product,
                                                                          ICheckConversionCancellation check, out ConversionErrorType err)
        {
            throw new NotSupportedException("Collage.AddProductInputToOrder: a collage is not an input of another product");
        }

        // the collage keeps no business objects itself: its page's inputs do
        protected override void SpecializedDumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects)
        {
            if (!bForwardCallToUpstreamObjects)
            {
                return;
            }
            foreach (ISpecialtyProductPart part in Parts)
            {
                foreach (IProductInputHole hole in part.Holes)
                {
                    IConvertProductInput input = hole.Input as IConvertProductInput;
                    if (input != null)
                    {
                        input.DumpCachedInputBOReferences(true);
                    }
                }
            }
        }

        private void CreatePage(IProductCompoundInput[] inputs)
        {
            if (!NGLULayoutSelector.InsertPage(inputs, 0, LayoutStyle))   // the collage's one page is page 0
            {
                throw new Exception("NGLULayoutSelector.InsertPage failed");
            }
            CollageNGLUPage page = new CollageNGLUPage(ProductIdentifier, NGLULayoutSelector, 0, null);
            ((ISpecialtyProductPartInternal)page).MySpecialtyProduct = this;
            ((ISpecialtyProductPartInternal)page).PartType = PartType.Standard;
            page.ProductMaxNumInputsPerPage = MaxNumInputsPerPage;
            if (LayoutStyle != null)
            {
                page.LayoutStyle = LayoutStyle;
            }
            AddPartToProduct(0, page);
        }

        /// <summary>
        /// The layout style file of that id in the system base's NGLU layout styles folder; null without one.
        /// </summary>
        private ILayoutStyle LoadLayoutStyle(string layoutStyleId)
        {
            string fileName = Path.Combine(Path.Combine(PathAccessor.GetPath("NGLU-root"), "NGLULayoutStyles"), layoutStyleId + ".xml");
            if (!File.Exists(fileName))
            {
                Log.LogWarn("Collage - no layout style file {0}", fileName);
                return null;
            }
            LayoutStyle style = new LayoutStyle();
            if (style.LoadStyle(fileName) != LoadSaveStatus.Success)
            {
                Log.LogWarn("Collage - the layout style file {0} did not load", fileName);
                return null;
            }
            return style;
        }
    }
}
