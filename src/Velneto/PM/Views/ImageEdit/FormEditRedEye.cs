/*
 * Red-eye editing form that reuses the pet-eye editing form unchanged, setting only its own logger
 * name and designer layout: a 1024x768 client area, a hidden platform button and its message text
 * key.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditRedEye : FormEditPetEye, IKioskActionSettings,IKioskViewTransition
    {
        public FormEditRedEye(ViewSettings viewSettings)
            : base(viewSettings)
        {
            m_EventLogger = new LoggingHelper("FormEditRedEye");
            InitializeComponent();
        }

        
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.MessageTextKey = "FormEditRedEye.Message";
            this.Name = "FormEditRedEye";
            this.ResumeLayout(false);
        }
    }
}
