/*
 * Works out which media surface a product uses, with a label key to show for it, and whether a
 * product must be glossy. GetMediaSurface reads the product's "mediasurface" attribute, parses its
 * text into a MediaSurface value, and maps that value to one of the label constants through its
 * out parameter. IsForceGlossyForProduct looks the product ID up in two product categories. Both
 * methods are static and share no state.
 */
using System;
using System.Linq;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.MultiPanel;

namespace Velneto.PM.MIKEObjects
{
    public class MediaSurfaceHelper
    {
        public static readonly string LABEL_FINISH_GLOSSY = "labelFinishGlossy";
        public static readonly string LABEL_FINISH_MATTE = "labelFinishMatte";
        public static readonly string LABEL_FINISH_LUSTRE = "labelFinishSatin";
        public static readonly string LABEL_FINISH_SMOOTH_LUSTRE = "labelFinishLustre";
        public static readonly string LABEL_FINISH_FAUX_CANVAS = "labelFinishFauxCanvas";
        public static readonly string LABEL_FINISH_MUTED_MATTE = "labelFinishFauxCanvas";//uses the same label as FauxCanvas
        public static readonly string LABEL_FINISH_SEMI_GLOSS = "labelFinishCanvas";//uses the same label as Canvas
        
        public static MediaSurface GetMediaSurface(IProductInstance prod, out string surfaceTag)
        {
            object objSurface = null;
            surfaceTag = null;
            MediaSurface media_surface_var = MediaSurface.noSurface;
            // Photo books are tested first, so a photo book that also implements
            // IMultiPageProductInstance2 reads its global attribute through the first branch.
            if (prod is PhotoBookProductInstance)
            {
                objSurface = ((PhotoBookProductInstance)prod).GetGlobalAttribute("mediasurface");
            }
            else if (prod is IMultiPageProductInstance2)
            {
                objSurface = ((IMultiPageProductInstance2)prod).GetGlobalAttribute("mediasurface");

            }
            else
            {
                objSurface = prod.GetAttribute("mediasurface");
            }
            if (objSurface != null)
            {
                string strSurface = objSurface.ToString();
                bool isPass;
                // The generic Enum.TryParse overload is case-sensitive and also accepts numeric
                // text, so "matte" parses to MediaSurface.matte, "Matte" fails, and a digit string
                // can yield a value no case below handles.
                isPass = Enum.TryParse<MediaSurface>(strSurface, out media_surface_var);
                // A failed parse leaves the out value at the enum's default, which need not be
                // noSurface, so it is reset explicitly.
                if (!isPass)
                {
                    media_surface_var = MediaSurface.noSurface;
                }
            }

            // surfaceTag stays null for noSurface, a missing attribute or any value that reaches
            // the default case, so callers must allow for a null label.
            if (media_surface_var != MediaSurface.noSurface)
            {
                switch (media_surface_var)
                {
                    case MediaSurface.glossy:
                        surfaceTag = LABEL_FINISH_GLOSSY;
                        break;
                    case MediaSurface.matte:
                        surfaceTag = LABEL_FINISH_MATTE;
                        break;
                    case MediaSurface.lustre:
                        surfaceTag = LABEL_FINISH_LUSTRE;
                        break;
                    case MediaSurface.smoothLustre:
                        surfaceTag = LABEL_FINISH_SMOOTH_LUSTRE;
                        break;
                    case MediaSurface.fauxCanvas:
                        surfaceTag = LABEL_FINISH_FAUX_CANVAS;
                        break;
                    case MediaSurface.mutedMatte:
                        surfaceTag = LABEL_FINISH_MUTED_MATTE;
                        break;
                    case MediaSurface.canvas:
                        surfaceTag = LABEL_FINISH_SEMI_GLOSS;
                        break;
                    default:
                        break;
                }

            }
            return media_surface_var;
        }

        public static bool IsForceGlossyForProduct(string productID)
        {
            bool forceGlossy = false;
            string[] arrayProductId;

            // A null category array counts as not containing the ID, and the match is exact; the
            // second category is queried only when the first gives no match.
            arrayProductId = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductsInCategory("ProdCat_ThermalStitchedProducts");

            if (arrayProductId != null && arrayProductId.Contains(productID))
            {
                forceGlossy = true;
            }

            if (!forceGlossy)
            {
                arrayProductId = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductsInCategory("ProdCat_PrintFinishGlossyOnlyProducts");

                if (arrayProductId != null && arrayProductId.Contains(productID))
                {
                    forceGlossy = true;
                }
            }

            return forceGlossy;
        }
    }
}
