using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.EnablerManagement;
using Velneto.PM.CMSSupport;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Base of the setup screens (the 1024x768 twin of SetupKioskFormBaseXL): changes are kept only when
    /// the user saves, so leaving with Previous or Start Over asks first when PromptForVerify says so.
    /// </summary>
    public class SetupKioskFormBase : KioskFormBase, IKioskActionSettings2
    {
        #region Fields
        private bool DisableIfLocked = false;
        private bool mBorderPanelVisible = true;
        #endregion

        #region Constructors

        public SetupKioskFormBase()
            : base()
        {
            ButtonPlatformVisible = true;
        }

        public SetupKioskFormBase(ViewSettings viewSettings)
            : base(viewSettings)
        {
            string attr;
            attr = viewSettings.Navigator.GetAttribute("AudioKey", "");
            if (attr != null && attr.Length > 0)
            {
                this.AudioKey = attr;
            }

            attr = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            if (attr != null && attr.Length > 0)
            {
                this.MessageTextKey = attr;
            }

            attr = viewSettings.Navigator.GetAttribute("CanBeLockedKey", "");
            if (attr != null && attr.Length > 0)
            {
                DisableIfLocked = attr.ToLower().Contains("true");
            }

            InitializeComponent();          
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SetupKioskFormBase
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Name = "SetupKioskFormBase";
            this.ResumeLayout(false);
        }

        #endregion

        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        #region IKioskActionSettings2 Members

        public virtual void KioskViewUpdateActionEnabled()
        {
            this.ActionEnabled = !DisableIfLocked
                              || !EnablerManager.IsDeviceEnabled("CMS")
                              || !CMSLockAgentHelper.IsLocked;
        }

        protected override bool VerifyStartOver()
        {
            // Settings Menu are treated different from the other workflows
            // The basic systems is that any changes made in the Settings Menus
            // will not be saved unless the user presses the Save Button.
            // 
            if (PromptForVerify())
            {
                //Verify that the user would like to exit any changes since no changes
                //where saved.
                KioskMessageBox verifyDialog = new KioskMessageBox();
                verifyDialog.TextColor = System.Drawing.Color.White;
                verifyDialog.LabelDatabaseKeys = "Common.Yes,Common.No";
                verifyDialog.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
                verifyDialog.MessageDatabaseKey = "Dialog.SaveChangesMsg";
                verifyDialog.BackgroundDatabaseKey = "Dialog.Background.Question";

                verifyDialog.ShowDialog();

                return (verifyDialog.ButtonPressed != 1);
            }
            return true;
        }

        protected override bool VerifyPrevious()
        {
            // Settings Menu are treated different from the other workflows
            // The basic systems is that any changes made in the Settings Menus
            // will not be saved unless the user presses the Save Button.
            // 
            if (PromptForVerify())
            {
                //Verify that the user would like to exit any changes since no changes
                //where saved.
                KioskMessageBox verifyDialog = new KioskMessageBox();
                verifyDialog.TextColor = System.Drawing.Color.White;
                verifyDialog.LabelDatabaseKeys = "Common.Yes,Common.No";
                verifyDialog.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
                verifyDialog.MessageDatabaseKey = "Setup.VerifyPrevious";
                verifyDialog.BackgroundDatabaseKey = "Dialog.Background.Question";

                verifyDialog.ShowDialog();

                return (verifyDialog.ButtonPressed != 1);
            }
            return true;
        }

        protected virtual bool PromptForVerify()
        {
            return false;
        }
        #endregion

        public override bool HandleStartOver()
        {
            if (!this.VerifyStartOver())
            {
                return false;
            }

            if (this.Controller is IKioskStartOverHandler)
            {
                return ((IKioskStartOverHandler)this.Controller).HandleStartOver();
            }

            return false;
        }

        public override void HandleTimeout()
        {
            // Don't do anything.
        }

        [DefaultValue(true)]
        public bool BorderPanelVisible 
        {
            get { return mBorderPanelVisible; }
            set { mBorderPanelVisible = value; }
        }
    }
}
