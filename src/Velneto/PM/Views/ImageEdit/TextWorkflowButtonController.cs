/*
 * Picks the text workflow to launch: "modifyText-edit" when the shared-state image already has a
 * text edit in its chain, otherwise "addText-edit".
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.ImageEdit
{
    public class TextWorkflowButtonController : EditWorkflowButtonController
    {
        public TextWorkflowButtonController(Navigator navigator) : base(navigator)
        {
        }

        public override void LaunchUIP()
        {
            // The cast fails unless State holds an IEditImage under this key.
            IEditImage image = (IEditImage)State["image-to-edit"];

            if (image.EditIsInChain(EditNames.TextName))
            {
                LaunchName = "modifyText-edit";
            }
            else
            {
                LaunchName = "addText-edit";
            }
            base.LaunchUIP();
        }
    }
}
