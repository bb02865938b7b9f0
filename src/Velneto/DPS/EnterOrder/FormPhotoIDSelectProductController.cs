/*
 * Adapts the generic product-selection controller to ID-photo products by setting its log source
 * and product category when it is built.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.CommonForms;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.EnterOrder
{
    public class FormPhotoIDSelectProductController : FormGenericSelectProductController, FormGenericSelectProduct.IController
    {
        public FormPhotoIDSelectProductController(Navigator navigator)
            : base(navigator)
        {
            m_log.Source = "FormPhotoIDSelectProductController";
            // Set after the base constructor has run, so the inherited logic sees the ID-photo
            // category only once construction finishes.
            m_Category = ProductSetupHelper.CAT_IDPhoto;
        }
    }
}
