namespace Velneto.DPS.SimpleOrders
{
    partial class FormSimpleOrderDetails
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Velneto.DPS.SimpleOrders.WPF.SimpleOrderDetails simpleOrderDetails1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.simpleOrderDetails1 = new Velneto.DPS.SimpleOrders.WPF.SimpleOrderDetails();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(1024, 768);
            this.elementHost1.TabIndex = 25;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.simpleOrderDetails1;
            // 
            // FormSimpleOrderDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.elementHost1);
            this.MessageVisible = false;
            this.Name = "FormSimpleOrderDetails";
            this.Text = "FormSimpleOrderDetails";
            this.Controls.SetChildIndex(this.elementHost1, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
