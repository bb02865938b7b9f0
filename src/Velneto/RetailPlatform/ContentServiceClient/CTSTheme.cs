/*
 * Converts a theme's layout list to and from its ROX form. ConvertToROXObject copies each layout's
 * id, CTS file name and input count into a new ROX.CTSTheme, and LoadFromROXObject rebuilds the
 * list from one. Both link the ROX object back to this theme through RetailObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    /// <summary>
    /// A theme of CTS layouts, kept with the specialty product that uses it and written into (and loaded from) the
    /// product's ROX as a ROX.CTSTheme.
    /// </summary>
    [Serializable]
    public class CTSTheme : ICTSTheme, IConvertToROXObject, ILoadFromROXObject<ROX.CTSTheme>
    {
        /// <summary>
        /// Loading clears and refills this same list, so references held to Layouts stay current.
        /// </summary>
        private readonly List<ICTSLayout> mLayouts = new List<ICTSLayout>();

        public List<ICTSLayout> Layouts
        {
            get { return mLayouts; }
        }

        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            // A cancelled conversion returns null before building anything.
            if (check != null && check.ConversionCancelled)
            {
                err = ConversionErrorType.Cancelled;
                return null;
            }
            ROX.CTSTheme roxTheme = new ROX.CTSTheme();
            // For a CTSLayout with no stored count, reading MaxNumInputs opens its CTS file to
            // count image holes.
            roxTheme.Layouts = mLayouts.Select(layout => new ROX.CTSLayout { Id = layout.Id, CTSFileName = layout.CTSFileName, MaxNumInputs = layout.MaxNumInputs }).ToArray();
            roxTheme.RetailObject = this;
            err = ConversionErrorType.NoError;
            return roxTheme;
        }

        public void DumpROXLabels()
        {
        }

        public void LoadFromROXObject(ROX.CTSTheme obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // A ROX theme with null Layouts loads as an empty list.
            mLayouts.Clear();
            if (obj.Layouts != null)
            {
                // Setting MaxNumInputs stores the saved count, so the layout never reads its CTS
                // file.
                mLayouts.AddRange(obj.Layouts.Select(layout => (ICTSLayout)new CTSLayout { Id = layout.Id, CTSFileName = layout.CTSFileName, MaxNumInputs = layout.MaxNumInputs }));
            }
            obj.RetailObject = this;
            if (tracker != null)
            {
                tracker.ObjectLoaded();
            }
        }
    }
}
