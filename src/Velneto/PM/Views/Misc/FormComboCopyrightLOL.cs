using System;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Misc
{
    public partial class FormComboCopyrightLOL : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
    {
        private LoggingHelper m_EventLogger;

        public FormComboCopyrightLOL(ViewSettings viewSettings) : base(viewSettings)
        {
            m_EventLogger = new LoggingHelper("FormComboCopyrightLOL");
            InitializeComponent();
        }



        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // Cleared here and assigned again only after the font category below has been chosen.
            this.copyrightTextLabel.TextDatabaseKey = "";
            AudioKey = MyController.GetAudioKey();
            // Reset to 18pt regular on every activation, because only the combined branch below
            // changes it (to 9pt bold) and the other branches never restore it.
            this.copyrightTextLabel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            if (MyController.ShowLOL() && moreThanOneNoticeToShow)
            {
                this.copyrightTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SingleCopyright_LOL_TEXT;
                this.copyrightTextLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.copyrightTextLabel.Update();
            }
            else
            {
                if (MyController.ShowLOL())
                {
                    this.copyrightTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LABEL;
                    this.copyrightTextLabel.Update();
                }
                else
                {
                    this.copyrightTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.COPYRIGHT_TEXT;
                }
            }
            // Receives the full body text the controller assembled from the enabled notices.
            this.copyrightTextLabel.TextDatabaseKey = MyController.GetBodyText();


            // The instruction key and audio key also depend on the controller's flags, so they are
            // refreshed on each activation.
            this.MessageTextKey = MyController.GetMessageText();
            PlayAudio();
        }

        #endregion

        /// <summary>
        /// The base controller cast to IController; every call in this form goes through it.
        /// </summary>
        private IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }

        /// <summary>
        /// The controller's flags are set only by its own InitializeKioskFormView, so this must run
        /// before KioskViewActivated reads them.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {

            ViewChange returnValue = MyController.InitializeKioskFormView();

            return returnValue;
        }

        private void agreeButton_Click(object sender, EventArgs e)
        {
            m_EventLogger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, agreeButton.Name);
            MyController.AcceptCopyrightLOL();
        }

        private void disagreeButton_Click(object sender, EventArgs e)
        {
            m_EventLogger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, disagreeButton.Name);
            MyController.DoNotAcceptCopyrightLOL();
        }

        /// <summary>
        /// Determine if more than one notice should be displayed (Copyright,LOL, or DataPrivacy)
        /// </summary>
        private bool moreThanOneNoticeToShow
        {
            get
            {
                int count = 0;
                if (MyController.ShowCopyright())
                    count++;

                if (MyController.ShowLOL())
                    count++;

                if (MyController.ShowDataPrivacy())
                    count++;

                return (count > 1);
            }
        }


        public interface IController
        {
            void AcceptCopyrightLOL();

            void DoNotAcceptCopyrightLOL();

            ViewChange InitializeKioskFormView();

            bool ShowLOL();
            bool ShowCopyright();
            bool ShowDataPrivacy();

            string GetAudioKey();
            string GetBodyText();
            string GetMessageText();

        }
    }
}
