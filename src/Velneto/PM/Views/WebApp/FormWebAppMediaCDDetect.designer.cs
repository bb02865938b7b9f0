namespace Velneto.PM.Views.WebApp
{
    public partial class FormWebAppMediaCDDetectXL
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                RemoveMessageBox();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
