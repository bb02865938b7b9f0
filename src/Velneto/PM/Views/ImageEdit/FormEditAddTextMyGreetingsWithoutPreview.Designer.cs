using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This form is a temporary workaround to testing.  This form is to 
    /// replace the keyboard form.  This form is a good example of 
    /// a form with interaction between the View and the Controller, and 
    /// this form is good for unit testing.
    /// </summary>
    public class TempKeyboard : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition
    {
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDone;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TempKeyboard(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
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

        private void InitializeComponent()
        {
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(244, 144);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(536, 264);
            this.richTextBox1.TabIndex = 4;
            this.richTextBox1.Text = "";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(327, 480);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(623, 480);
            this.btnDone.Name = "btnDone";
            this.btnDone.TabIndex = 6;
            this.btnDone.Text = "Done";
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // TempKeyboard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.richTextBox1);
            this.Name = "TempKeyboard";
            this.Controls.SetChildIndex(this.richTextBox1, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnDone, 0);
            this.ResumeLayout(false);

        }
        #endregion

        // *********************************************************************
        // IKioskActionSettings Implementation
        // *********************************************************************

        #region IKioskActionSettings Implementation
        /// <summary>
        /// Do not display this view in the kiosk Action Button bar, because this
        /// View won't be in a normal place in the control flow
        /// </summary>
        public bool ActionVisible
        {
            get{ return false; }
        }

        /// <summary>
        /// Use the "Save" logo that is registered for AppObject manager.
        /// </summary>
        public string ActionGraphicKey
        {
            get{ return "ICE_SAVE"; }
        }

        /// <summary>
        /// Use the "Save" text that is registered for the text resource manager
        /// </summary>
        public string ActionTextKey
        {
            get{ return "ICE_SAVE"; }
        }

        public void KioskViewActivated()
        {
            if (MyController.EditInProgress == true)
            {
                this.richTextBox1.Text = MyController.Caption;
            }
        }

        #endregion


        //------------------------------------------------------------
        private void btnDone_Click(object sender, System.EventArgs e)
        {
            if (MyController.EditInProgress == false)
            {
                MyController.BeginEditing();
            }
            // This controller has a callback in it, so set the property.
            MyController.Caption = this.richTextBox1.Text;

            MyController.Next();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (MyController.EditInProgress == false)
            {
                MyController.Cancel();
            }
            else
            {
                MyController.Next();
            }
        }

        private FormEditAddTextController MyController
        {
            get
            {
                return (FormEditAddTextController)(object)this.Controller;
            }
        }
        //------------------------------------------------------------


    }
}
