/*
 * Presents three mutually exclusive collage start options and maps each one to a pair of flags on
 * the controller: Express sets express only, Guide Me sets guide-me only, and Ask sets both. Each
 * click handler unchecks the other two buttons and writes both flags, so the buttons behave as a
 * radio group. On activation the controller reloads its stored settings through EnteringForm
 * before the checked button is derived from its flags. The action button saves through the
 * controller, and PromptForVerify reports pending edits.
 */
using System;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
    public partial class FormSetupCollageXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        /// <summary>
        /// Contract the form expects from its controller; the two flags hold the edited choice, and
        /// ChangesMade tells whether it differs from what was loaded.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            bool SaveSettings();

            bool ChangesMade { get; }

            bool ExpressCollageEnabled { get; set; }

            bool GuideMeCollageEnabled { get; set; }
        }

        public FormSetupCollageXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Implementation of IKioskViewTransition

        public void KioskViewActivated()
        {
            // All three buttons are cleared first so that exactly one ends up checked after the
            // flags are read.
            ExpressButtonWithLabel.Checked = false;
            GuideMeButtonWithLabel.Checked = false;
            AskButtonWithLabel.Checked = false;

            if (MyController != null)
                MyController.EnteringForm();

            // Both flags true selects Ask, express alone selects Express, and every other case,
            // including both false, falls to Guide Me, since no button writes that pair.
            if (MyController.ExpressCollageEnabled && MyController.GuideMeCollageEnabled)
                AskButtonWithLabel.Checked = true;
            else if (MyController.ExpressCollageEnabled)
                ExpressButtonWithLabel.Checked = true;
            else
                GuideMeButtonWithLabel.Checked = true;
        }

        #endregion Implementation of IKioskViewTransition

        #region Implementation of IKioskActionSettings

        public bool ActionVisible { get { return true; } }

        public String ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public String ActionTextKey
        {
            get
            {
                return "Navigate.Save";
            }
        }

        public override void HandleAction()
        {
            // Saving is skipped when no controller is attached, but the base action still runs.
            if (MyController != null)
                MyController.SaveSettings();

            base.HandleAction();
        }

        protected override bool PromptForVerify()
        {
            // Verification is asked for only when a controller is attached and reports unsaved
            // edits.
            return MyController != null && MyController.ChangesMade;
        }

        #endregion Implementation of IKioskActionSettings

        private void ExpressButtonWithLabel_Click(object sender, EventArgs e)
        {
            GuideMeButtonWithLabel.Checked = false;
            AskButtonWithLabel.Checked = false;
            ExpressButtonWithLabel.Checked = true;

            if (MyController != null)
            {
                MyController.ExpressCollageEnabled = true;
                MyController.GuideMeCollageEnabled = false;
            }
        }

        private void GuideMeButtonWithLabel_Click(object sender, EventArgs e)
        {
            ExpressButtonWithLabel.Checked = false;
            AskButtonWithLabel.Checked = false;
            GuideMeButtonWithLabel.Checked = true;

            if (MyController != null)
            {
                MyController.ExpressCollageEnabled = false;
                MyController.GuideMeCollageEnabled = true;
            }
        }

        private void AskButtonWithLabel_Click(object sender, EventArgs e)
        {
            ExpressButtonWithLabel.Checked = false;
            GuideMeButtonWithLabel.Checked = false;
            AskButtonWithLabel.Checked = true;

            if (MyController != null)
            {
                MyController.ExpressCollageEnabled = true;
                MyController.GuideMeCollageEnabled = true;
            }
        }

        /// <summary>
        /// The cast runs on every access and yields null when the attached controller does not
        /// implement IController, which the handlers check for.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }
    }
}
