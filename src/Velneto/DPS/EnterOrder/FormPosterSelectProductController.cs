/*
 * Configures the generic product-selection controller for posters by setting its log source and
 * product category.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.CommonForms;


using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.EnterOrder
{
    public class FormPosterSelectProductController :
        FormGenericSelectProductController
    {

        public FormPosterSelectProductController( Navigator navigator )
            :
            base( navigator )
        {
            m_log.Source = "FormPosterSelectProductController";
            // This runs after the base constructor, so it replaces any category value the base
            // left.
            m_Category = ProductSetupHelper.CAT_Poster;
        }
    }
}
