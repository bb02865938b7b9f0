using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
namespace Velneto.PM.Views.InstallBorders
{
    public class ProgressDialogInstallBordersXL : Velneto.PM.CommonForms.DialogProgressXL
    {
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        #region ProgressAbortIndicator 旗标，指示是否终止进度
        public bool ProgressAbortIndicator;
        #endregion

        #region 构造函数ProgressDialogInstallBorders(
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProgressDialogInstallBordersXL()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Clear the Abort flag when this dialog is instantiated.  This allows the user to cancel a previous confirmation dialog and restart.
            this.MyController.ProgressAbort = false;
            this.ProgressAbortIndicator = false;			
			this.TopMost = false;
            // Disable the progress button
            this.DisableProgressButton();

            // Initialize the message displayed on the progress dialog
            this.SetMessageLabel(_mm.GetTextString("ProgressDialogInstallBorders.PleaseWait"));
            
            // Set the dialog's position
			this.Location = new Point(0, 0);
        }
        #endregion

        #region 类清理方法Dispose(bool disposing)
        #region protected override void Dispose(bool disposing)
        /// <summary>
        /// destructor for the ProgressDialogInstallBorders form. This will ensure cleanup
        /// of all resources associated with the dialog.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #endregion

        #region IContainer components 容器实例
        /// <summary>
        /// <summary xml:lang="en-US">  
        /// Required designer variable.
        /// </summary>
        /// <summary xml:lang="zh-CN">
        /// 设计器变量
        /// </summary>
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region 初始化组件InitializeComponent
        /// <summary>
        /// Initializes the components of the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Text = "InstallBordersProgress";
        }
        #endregion

        #region 实现接口IDialogProgressController
		#region 属性MyController
		protected IDialogProgressController myController;
		public override IDialogProgressController MyController
        {
            get
            {
                //先实例化控制器
                if (myController == null)	// one controller: the dialog listens to the one that runs the install
                    myController = new ProgressDialogInstallBordersController(this);
                return myController;
            }
        }
        #endregion
        #endregion

        #region 几个简单的事件处理函数的重载
        #region protected override void cancelButton_Click(object sender, EventArgs e)
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void cancelButton_Click(object sender, EventArgs e)
        {
            this.ProgressAbortIndicator = true;
            return;
        }
        #endregion
        #endregion
    }
}
