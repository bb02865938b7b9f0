/*
 * Builds the shared frame of the admin setup screens: a title over a band with a white rule, and
 * Save and Cancel image buttons with labels below. Each button's Click goes through a private
 * handler to a virtual method that derived screens override; the base versions do nothing.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.Admin
{
    /// <summary>
    /// Base of the DPS admin setup screens: the station's tab bar (FormDPSBase) with the screen's title over a rule and
    /// the Save and Cancel buttons with their labels, on a platform (the band behind the title). The screens set the title's text key and override the buttons'
    /// handlers, whose controllers save or drop the settings and return (FormDPrintSetup calls these after its controller's).
    /// </summary>
    public class FormSetupBase : FormDPSBase
    {
        protected ImageBox platform;
        protected TransparentLabel lblTitle;
        protected ImageBox rule;
        protected ImageButton btnSave;
        protected TransparentLabel lblSave;
        protected ImageButton btnCancel;
        protected TransparentLabel lblCancel;

        public FormSetupBase(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        public FormSetupBase()
        {
            InitializeComponent();
        }

        protected virtual void btnSave_Click(object sender, EventArgs e)
        {
        }

        protected virtual void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// InitializeComponent subscribes this private handler, so a derived override takes effect
        /// without subscribing again.
        /// </summary>
        private void btnSave_ClickHandler(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
        }

        private void btnCancel_ClickHandler(object sender, EventArgs e)
        {
            btnCancel_Click(sender, e);
        }

        /// <summary>
        /// lblTitle is added before platform, which it overlaps. It therefore gets the lower child
        /// index and is drawn above the band.
        /// </summary>
        private void InitializeComponent()
        {
            this.platform = new ImageBox();
            this.lblTitle = new TransparentLabel();
            this.rule = new ImageBox();
            this.btnSave = new ImageButton();
            this.lblSave = new TransparentLabel();
            this.btnCancel = new ImageButton();
            this.lblCancel = new TransparentLabel();
            this.SuspendLayout();
            this.platform.Location = new System.Drawing.Point(0, 64);
            this.platform.Size = new System.Drawing.Size(1024, 52);
            this.platform.Name = "platform";
            this.lblTitle.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(24, 70);
            this.lblTitle.Size = new System.Drawing.Size(976, 40);
            this.lblTitle.Name = "lblTitle";
            this.rule.BackColor = System.Drawing.Color.White;
            this.rule.Location = new System.Drawing.Point(24, 112);
            this.rule.Size = new System.Drawing.Size(976, 2);
            this.rule.Name = "rule";
            this.btnSave.Location = new System.Drawing.Point(700, 680);
            this.btnSave.Size = new System.Drawing.Size(60, 60);
            this.btnSave.DatabaseKey = "FormSetupBase.btnSave";
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new EventHandler(this.btnSave_ClickHandler);
            this.lblSave.ForeColor = System.Drawing.Color.White;
            this.lblSave.Location = new System.Drawing.Point(764, 695);
            this.lblSave.Size = new System.Drawing.Size(90, 30);
            this.lblSave.TextDatabaseKey = "FormSetupBase.lblSave";
            this.lblSave.Name = "lblSave";
            this.btnCancel.Location = new System.Drawing.Point(860, 680);
            this.btnCancel.Size = new System.Drawing.Size(60, 60);
            this.btnCancel.DatabaseKey = "FormSetupBase.btnCancel";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_ClickHandler);
            this.lblCancel.ForeColor = System.Drawing.Color.White;
            this.lblCancel.Location = new System.Drawing.Point(924, 695);
            this.lblCancel.Size = new System.Drawing.Size(90, 30);
            this.lblCancel.TextDatabaseKey = "FormSetupBase.lblCancel";
            this.lblCancel.Name = "lblCancel";
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.platform);
            this.Controls.Add(this.rule);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblCancel);
            this.Name = "FormSetupBase";
            this.ResumeLayout(false);
        }
    }
}
