using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.CommonForms
{
    /// <summary>
    /// The pages of option buttons (FormOptions) as the XL setup screens show them (217 FormUserModeSettings2XL: the
    /// user modes and their settings categories): FormOptions' options, layout and paging.
    /// </summary>
    public class FormOptionsXL : FormOptions
    {
        public FormOptionsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
        }
    }
}
