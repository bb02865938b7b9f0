using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.SimplePassports
{
    /// <summary>
    /// The base form of the simple passports' XL (1920x1080) screens: the simple passport base (title, the three steps and
    /// their progress bar, Cancel and Continue) laid out over the XL screen.
    /// </summary>
    public class FormSimplePassportBaseXL : FormSimplePassportBase
    {
        public FormSimplePassportBaseXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            ScaleToXL();
        }

        public FormSimplePassportBaseXL()
        {
            ScaleToXL();
        }

        private void ScaleToXL()
        {
            Scale(new SizeF(1920F / 1024F, 1080F / 768F));
        }
    }
}
