using Microsoft.ApplicationBlocks.UIProcess;
using System.ComponentModel;


namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Summary description for UpdateOnlineStatusForm.
	/// </summary>
	public class UpdateOnlineStatusForm :  KioskFormBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private IUpdateOnlineStatusController MyController
		{
			get { return (IUpdateOnlineStatusController)base.Controller; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.SuspendLayout();
			// 
			// UpdateOnlineStatusForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Name = "UpdateOnlineStatusForm";
			this.Text = "FormUpdateOnlineStatus";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public UpdateOnlineStatusForm()
		{
		}

		#region IUpdateOnlineStatusController
		public interface IUpdateOnlineStatusController
		{
			bool IsUpdateStatusEnabled		/* for button / label enable */
			{
				get;
			}

			bool IsOrderThatAllowsStatusUpdate	
			{
				get;
			}

			bool IsUsersPermissionNeeded		/* if users and passwords are supported */
			{
				get;
			}

			string StatusUpdateProviderID
			{
				get;
				set;
			}

			string StatusMessage		/* Message */
			{
				get;
			}

			string StatusName			/* Name */
			{
				get;
			}

			string StatusCaption		/* Caption */
			{
				get ;
			}

			string StatusPictureUrl	/* PictureUrl */
			{
				get ;
			}
			string TextDbKeyPrefix		// Used for retrieval of text customization for image
			{
				get ;
			}
			void				ViewActivated();
			bool				SendStatusUpdate();
			void				NavigateContinue();

		}
		#endregion
	}
}
