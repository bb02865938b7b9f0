using System;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
    public class DialogFindSettingsGroupsXL : DialogProgressXL
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        public bool ProgressAbortIndicator;

        public DialogFindSettingsGroupsXL()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            

            this.MyController.ProgressAbort = false;
            this.ProgressAbortIndicator = false;
            this.DisableProgressButton();
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Text = "FindSettingsGroups";
        }
        #endregion


        private DialogFindSettingsGroupsController dlg;
        public override IDialogProgressController MyController
        {
            get
            {
                if (dlg == null)
                    dlg = new DialogFindSettingsGroupsController(this);
                return dlg;
            }
        }


        protected override void cancelButton_Click(object sender, EventArgs e)
        {
            ProgressAbortIndicator = true;
            this.MyController.ProgressAbort = true;
            // cancel the process and close the dialog.  
            Close();
        }
        
    
    }
}
