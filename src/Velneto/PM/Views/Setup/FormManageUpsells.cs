/*
 * Loads four upsell options from the controller, lets the user pick one and adjust the trigger
 * quantity of the first three, then saves the list back. KioskViewActivated fills mUpsellList and
 * maps it onto the controls by fixed index: 0 and 1 are the bundles, 2 is auto-collage and 3 is
 * the no-upsell choice. The spin handlers change the entries of that same array in place, and
 * HandleAction turns the radio choice into Selected flags before handing the array to SaveUpsells.
 * mUpsellList, mUpsellRG and MaxTriggerQuantity are only set in KioskViewActivated, so it has to
 * run before any click or save.
 */
#region Using directives

using System;
using System.Windows.Forms;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;

#endregion
namespace Velneto.PM.Views.Setup
{
	public partial class FormManageUpsells : SetupKioskFormBase, IKioskViewTransition
                                     , IKioskActionSettings
    {
		private LoggingHelper _logger;

        /// <summary>
        /// Config set and key read by Cfg.GetInt in KioskViewActivated to get the upper limit for
        /// the spin buttons.
        /// </summary>
        public static readonly string FormManageUpsellsConfigSet     = "FormManageUpsellsPrivate";
        public static readonly string FMUPMaxTriggerQuantity         = "MaxTriggerQuantity";

        #region Form controller

        /// <summary>
        /// Controller interface used by this form
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            UpsellInfo[] LoadUpsells();
            void SaveUpsells(UpsellInfo [] list);
        }

        /// <summary>
        /// Dummy controller
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            /// <summary>
            /// Used by MyController when no real controller is attached and DebugMode is true.
            /// </summary>
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            #region IController Members
            public void EnteringForm()
            {
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.None;
            }

            public UpsellInfo[] LoadUpsells()
            {
                // The entries are in the index order KioskViewActivated expects, and only the last
                // one starts selected, which matches the radio group's starting state.
                UpsellInfo[] tmpList = new UpsellInfo[4];
                tmpList[0].Name = "Bundle 1";
                tmpList[0].RequiredQuantity = 25;
                tmpList[0].RequiredProduct = "thermal 4x6 prints";
                tmpList[0].Selectable = true;
                tmpList[0].Selected = false;

                tmpList[1].Name = "Bundle 2";
                tmpList[1].RequiredQuantity = 25;
                tmpList[1].RequiredProduct = "lab 4x6 prints";
                tmpList[1].Selectable = true;
                tmpList[1].Selected = false;

                tmpList[2].Name = "Auto-Collage";
                tmpList[2].RequiredQuantity = 3;
                tmpList[2].RequiredProduct = "images";
                tmpList[2].Selectable = true;
                tmpList[2].Selected = false;

                tmpList[3].Name = "Do not offer an upsell";
                tmpList[3].Selectable = true;
                tmpList[3].Selected = true;

                return tmpList;
            }

            public void SaveUpsells(UpsellInfo [] list)
            {
            }
            #endregion
        }

		#endregion Form controller

		#region Form controller
		/// <summary>
		/// Falls back to the cached dummy only when Controller is null and DebugMode is true.
		/// Otherwise it casts with as, so a controller that does not implement IController gives
		/// null, and HandleAction then skips saving.
		/// </summary>
		private IController MyController
		{
			get
			{
				if ((Controller == null) && (DebugMode == true))
				{
					if (_dummy == null)
						_dummy = new DummyController(null);
					return _dummy;
				}
                else
				    return Controller as IController;
			}
		}
		private DummyController _dummy;
		#endregion Form controller

        private UpsellInfo[] mUpsellList = null;
        private RadioGroup   mUpsellRG   = null;
        private int MaxTriggerQuantity;


		/// <summary>
		/// InitializeComponent must come first so the controls exist. The MessageTextKey read from
		/// the navigator attribute replaces the value the designer set.
		/// </summary>
		public FormManageUpsells(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

            _logger = new LoggingHelper("FormManageUpsells");
			MessageTextKey = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
        }

        #region Overrides

        #region IKioskViewTransitions Members
		public void KioskViewActivated()
		{
			MyController.EnteringForm();

            mUpsellList = MyController.LoadUpsells();
            bundle1ToggleButton.Enabled  = mUpsellList[0].Selectable;
            bundle1ToggleButton.Checked  = mUpsellList[0].Selected;
            bundle1Label.Text            = mUpsellList[0].Name;
            triggerQty1.Text             = mUpsellList[0].RequiredQuantity.ToString();
            product1Label.Text           = mUpsellList[0].RequiredProduct;

            bundle2ToggleButton.Enabled  = mUpsellList[1].Selectable;
            bundle2ToggleButton.Checked  = mUpsellList[1].Selected;
            bundle2Label.Text            = mUpsellList[1].Name;
            triggerQty2.Text             = mUpsellList[1].RequiredQuantity.ToString();
            product2Label.Text           = mUpsellList[1].RequiredProduct;

            autoCollageToggleButton.Enabled  = mUpsellList[2].Selectable;
            autoCollageToggleButton.Checked  = mUpsellList[2].Selected;
            autoCollageLabel.Text            = mUpsellList[2].Name;
            triggerQty3.Text                 = mUpsellList[2].RequiredQuantity.ToString();
            product3Label.Text               = mUpsellList[2].RequiredProduct;

            // Entry 3 has no quantity or product, so only its checked state and name are shown.
            // Its button's Enabled is left as it is.
            noUpsellToggleButton.Checked = mUpsellList[3].Selected;
            noUpsellLabel.Text           = mUpsellList[3].Name;

            // The button order must match the list indices, because HandleAction uses
            // CheckedButtonIndex directly as an index into mUpsellList.
            mUpsellRG         = new RadioGroup(new ImageToggleButton [] { bundle1ToggleButton, bundle2ToggleButton, autoCollageToggleButton, noUpsellToggleButton });
            mUpsellRG.AlwaysOneChecked = true;
            mUpsellRG.Initialize();

            MaxTriggerQuantity = Cfg.GetInt(FormManageUpsellsConfigSet, FMUPMaxTriggerQuantity);
            // Sets the starting enabled state of each pair from the loaded quantity, before the
            // user clicks anything.
            FixQuantityButtons(mUpsellList[0].RequiredQuantity, trigger1Up, trigger1Down);
            FixQuantityButtons(mUpsellList[1].RequiredQuantity, trigger2Up, trigger2Down);
            FixQuantityButtons(mUpsellList[2].RequiredQuantity, trigger3Up, trigger3Down);
		}

        /// <summary>
        /// The designer wires both Click and AutoClick to this handler, so holding the button
        /// repeats the step about ten times a second. FixQuantityButtons disables the button at the
        /// limit, which stops the repeat going past MaxTriggerQuantity.
        /// </summary>
        private void trigger1Up_Click(object sender, System.EventArgs e)
        {
            mUpsellList[0].RequiredQuantity++;

            triggerQty1.Text = mUpsellList[0].RequiredQuantity.ToString();
            FixQuantityButtons(mUpsellList[0].RequiredQuantity, trigger1Up, trigger1Down);
        }

        private void trigger1Down_Click(object sender, System.EventArgs e)
        {
            mUpsellList[0].RequiredQuantity--;

            triggerQty1.Text = mUpsellList[0].RequiredQuantity.ToString();
            FixQuantityButtons(mUpsellList[0].RequiredQuantity, trigger1Up, trigger1Down);
        }

        private void trigger2Up_Click(object sender, System.EventArgs e)
        {
            mUpsellList[1].RequiredQuantity++;

            triggerQty2.Text = mUpsellList[1].RequiredQuantity.ToString();
            FixQuantityButtons(mUpsellList[1].RequiredQuantity, trigger2Up, trigger2Down);
        }

        private void trigger2Down_Click(object sender, System.EventArgs e)
        {
            mUpsellList[1].RequiredQuantity--;

            triggerQty2.Text = mUpsellList[1].RequiredQuantity.ToString();
            FixQuantityButtons(mUpsellList[1].RequiredQuantity, trigger2Up, trigger2Down);
        }

        private void trigger3Up_Click(object sender, System.EventArgs e)
        {
            mUpsellList[2].RequiredQuantity++;

            triggerQty3.Text = mUpsellList[2].RequiredQuantity.ToString();
            FixQuantityButtons(mUpsellList[2].RequiredQuantity, trigger3Up, trigger3Down);
        }

        private void trigger3Down_Click(object sender, System.EventArgs e)
        {
            mUpsellList[2].RequiredQuantity--;

            triggerQty3.Text = mUpsellList[2].RequiredQuantity.ToString();
            FixQuantityButtons(mUpsellList[2].RequiredQuantity, trigger3Up, trigger3Down);
        }

        /// <summary>
        /// Example with MaxTriggerQuantity 50: qty 49 leaves up enabled, one click gives 50 and
        /// disables up. qty 2 leaves down enabled, one click gives 1 and disables down, so the
        /// buttons keep the quantity between 1 and the maximum. If the configured maximum is 1 or
        /// less, up is never enabled.
        /// </summary>
        private void FixQuantityButtons(int qty, ImageButton upBtn, ImageButton downBtn)
        {
            downBtn.Enabled = (qty > 1);
            upBtn.Enabled   = (qty < MaxTriggerQuantity);
        }
        #endregion

        #region IKioskActionInfo

        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return ("Navigate.Action.Done"); }
        }

        public string ActionTextKey
        {
            get { return ("Navigate.Save"); }
        }

        /// <summary>
        /// Saving happens only when a controller is available, but base.HandleAction runs in either
        /// case.
        /// </summary>
        public override void HandleAction()
        {
            if (MyController != null)
            {
                int selectedButton = mUpsellRG.CheckedButtonIndex;

                // All flags are cleared first, so exactly one entry ends up Selected even if the
                // loaded list had several set.
                for (int i=0; i<mUpsellList.Length; i++)
                {
                    mUpsellList[i].Selected = false;
                }

                mUpsellList[selectedButton].Selected = true;

                MyController.SaveUpsells(mUpsellList);
            }

            base.HandleAction();
        }
        #endregion
        #endregion
    }
}
