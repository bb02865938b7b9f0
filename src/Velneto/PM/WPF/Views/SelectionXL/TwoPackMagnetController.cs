using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Controller for the two pack magnet workflow.
    /// </summary>
    internal class TwoPackMagnetController : PrintsAndEnlargementsExController
    {
        /// <summary>
        /// Inializes instance of TwoPackMagnetController class
        /// </summary>
        /// <param name="navigator"></param>
        public TwoPackMagnetController(Navigator navigator) : base(navigator) { }

        /// <summary>
        /// Initialize the media types
        /// </summary>
        protected override void InitializeMediaType()
        {
            MediaType = "";
        }

        /// <summary>
        /// Initialize the categories
        /// </summary>
        protected override void InitializeCategories()
        {
            if (this.State.Contains("categories"))
            {
                Categories = this.State["categories"].ToString();
                return;
            }
            Categories = "ProdCat_TwoPackMagnets";
        }

        /// <summary>
        /// Temporary workflow title
        /// </summary>
        public override string WorkflowInformationText
        {
            get
            {
                return "ROBIN TWO PACK MAGNET APP";
            }
        }
    }
}
