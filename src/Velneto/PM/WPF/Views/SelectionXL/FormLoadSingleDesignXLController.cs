using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.ContentInteractor;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Controller of the single design load screen (FormLoadSingleDesignXL, LoadSingleDesignContainer): a product made
    /// in one design skips the design selection; this screen loads that design (the content ID in
    /// State["Creative-ProductID"]) as the task's creative content (State["CreativeGreetingsProductContentInfo"]) and
    /// goes on with "continue". Without a design, or when the content service does not know it, it goes back ("previous").
    /// </summary>
    public class FormLoadSingleDesignXLController : KpkFormController, FormLoadSingleDesignXL.IController
    {
        private readonly LoggingHelper _logger = new LoggingHelper("FormLoadSingleDesignXLController");

        public FormLoadSingleDesignXLController(Navigator navigator)
            : base(navigator)
        {
        }

        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.AcceptShow;
        }

        public override void EnteringForm()
        {
            string designId = State.Contains("Creative-ProductID") ? State["Creative-ProductID"] as string : null;
            if (string.IsNullOrEmpty(designId))
            {
                _logger.LogErr("No single design to load (Creative-ProductID)");
                Navigate("previous");
                return;
            }

            try
            {
                State["CreativeGreetingsProductContentInfo"] = new ContentInfo(Languages.Current, new ContentAccess().GetContentInfo(designId));
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error loading the single design {0}: {1}", designId, ex.Message);
                Navigate("previous");
                return;
            }

            _logger.LogInfo("Single design loaded - " + designId);
            Navigate("continue");
        }
    }
}
