/*
 * Runs the kiosk screen where the user picks borders to install. Activation asks the controller to
 * check borders before the base view activates. The action button validates the selection and free
 * space, prepares the controller and shows a modal progress dialog. Only an OK result leads to the
 * success message and the base action. Border labels come from the first sub-border's localized
 * message, falling back to the media text for the border name, and fixed keys set up the install
 * button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.InstallBorders
{
    public class FormSelectBordersToInstallXL : SelectBordersFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        #region 构造函数
        /// <summary>
        /// Constructor for the <c>FormSelectBordersToInstall</c>.  This constructor is public so that form instantiation through reflection will work.
        /// <c>构造FormSelectBordersToInstall</c>的构造器.这个构造器是公开的,所以实例化窗体通过
        /// 反射才能工作.
        /// </summary>
        public FormSelectBordersToInstallXL(ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion
        #region ActivateKioskView
        /// <summary>
        /// The border check runs before the base activation, so the base view works with borders
        /// the controller has already checked.
        /// </summary>
        public override void KioskViewActivated()
        {
            //检查边框.
            MyController.CheckBorderInstance();
            base.KioskViewActivated();
        }
        #endregion
        #region HandleAction
        /// <summary>
        /// Install the selected borders
        /// </summary>
        public override void HandleAction()
        {
            
            // One alert box serves every outcome below, and only its message key changes; it
            // closes itself after 20 seconds if nobody taps it.
            KioskMessageBoxXL ErrorInformationMessage = new KioskMessageBoxXL();
            ErrorInformationMessage.TextColor = Color.White;
            ErrorInformationMessage.LabelDatabaseKeys = "Common.OK";
            ErrorInformationMessage.ButtonDatabaseKeys = "Common.SmallDone";
            ErrorInformationMessage.BackgroundDatabaseKey = "Dialog.Background.Alert";
            ErrorInformationMessage.AutoDismissSeconds = 20;
            
            // The selection check comes before the space check, so a user who selected nothing
            // sees that message even when space is also short.
            if (!hasDataChanged())
            {
                ErrorInformationMessage.MessageDatabaseKey = @"FormSelectBordersToInstall.SelectNoneBorderToInstall";
                ErrorInformationMessage.ShowDialog();
                return;
            }

            if (!checkCanInstall)
            {
                ErrorInformationMessage.MessageDatabaseKey = @"FormSelectBordersToInstall.NoSpaceToInstall";
                ErrorInformationMessage.ShowDialog();
                return;
            }
            // Runs only after both checks pass, and before the progress dialog opens.
            MyController.DoBeforeAction();
            // Show the progress dialog
            ProgressDialogInstallCDBordersXL progressInstall = new ProgressDialogInstallCDBordersXL();
            // ShowDialog blocks until the progress dialog closes, so the result below reflects the
            // finished or interrupted install.
            DialogResult resultProgress = progressInstall.ShowDialog();
            // Any result other than OK skips both the success message and the base action, and the
            // user stays on this screen.
            if (resultProgress == DialogResult.OK)
            {
                ErrorInformationMessage.MessageDatabaseKey = @"FormSelectBordersToInstall.SuccessMessage";
                ErrorInformationMessage.ShowDialog();
                // The base action runs only after the success box is closed or dismisses itself.
                base.HandleAction();
            }
        }
        #endregion

        #region methods for derivied classes
        #region protected virtual void InitLocalizationMessage() 设置本地化所需要的字符串
        /// <summary>
        /// 设置本地化所需要的字符串
        /// </summary>
        protected override void InitLocalizationMessage()
        {
            this.MessageTextKey = "FormSelectBordersToInstall.Message";
        }
        #endregion
        /// <summary>
        /// Returns the label shown for a border in the current language.
        /// </summary>
        protected override String getBorderLanguageText(BorderBase _borderbaseInstance)
        {
            try
            {
                // If reading the first sub-border's message throws for any reason, the catch below
                // supplies the label instead.
                return _borderbaseInstance.SubBorders[0].LangMessage[Languages.Current].ToString();
            }
            catch
            {
                // Looks up the border's name as a key in the media text table for the current
                // language.
                return _mm.GetTextString(_borderbaseInstance.Name, Languages.Current);
            }
        }

        #endregion

        #region 辅助函数 -- SyscharnizeData
        protected virtual void SyscharnizeData()
        {
            return;
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit dispose, not during
            // finalization.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region IKioskActionSettings成员

        /// <summary>
        /// The install button is always visible on this screen.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }
        //To get action and text key name for the action button
        public string ActionGraphicKey
        {
            // Keys, not literal text; the graphic and caption are resolved elsewhere from these
            // names.
            get { return @"Common.Install"; }
        }
        public string ActionTextKey
        {
            get { return @"Setup.Install"; }
        }
        #endregion

        #region Windows Form Designer generated code

        #region 类实例成员变量
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region InitializeComponent()
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(1920, 1080);
            this.Text = @"FormSelectBordersToInstall";
        }
        #endregion
        #endregion


    }
}
