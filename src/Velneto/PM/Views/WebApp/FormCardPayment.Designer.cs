namespace Velneto.PM.Views.WebApp
{
	partial class FormCardPayment
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FormCardPayment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.MessageTextKey = "WebApp.Payment.Instructions";
			this.Name = "FormCardPayment";
			this.Text = "FormCardPayment";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
